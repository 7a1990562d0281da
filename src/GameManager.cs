/*
 * Coordinates game-wide state. It opens the menu, applies saved control and handedness settings,
 * runs the staged entry into a level and cleans up when the level ends. Backscreen, pause and mute
 * stack their saved states. Opening the backscreen pauses the game, and pausing mutes audio and
 * freezes time. Closing each one restores what it saved. Update sends the back key to pause or to
 * the backscreen, and maps controller buttons to camera and siren changes. SeamlessTeleport moves
 * the active vehicle and the camera together, so a world shift keeps their motion.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
	public enum ControlMethods
	{
		Joystick=0,
		Tilt=1
	}
	
	/// <summary>
	/// The first instance to wake keeps this slot.
	/// </summary>
	public static GameManager Instance;
	public AudioMixer MainAudioMixer;
	public ControlMethods SelectedControlMethod;
	
	public bool IsPaused {get; set;}
	public bool IsMuted {get; set;}
	
	public bool InterstitialWanted {get; set;}
	public bool WasPausedBeforeBackscreen {get; set;}
	public bool IsBackscreenOpen {get; set;}
	
	float TimescaleBeforePause;
	bool MutedStateBeforePause;
	
	public GameObject ButtonControlsContainer;
	public GameObject TiltControlsContainer;
	
	public bool AlwaysAskControlSelection;

	public bool IsAndroidTVBuild;

	public string MoreGamesURL= "https://play.google.com/store/apps/developer?id=";

	public float MaxInterstitialWaitTime= 3f;

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
		// -1 is Unity's SleepTimeout.NeverSleep value, so the screen stays on.
		Screen.sleepTimeout= -1;
		Application.runInBackground= true;
		Application.targetFrameRate= 60;


		if(ControllerInputToggleObjects.Count>0)
		{
			// Records the starting active state of the first toggle object. SetTouchUIMode and
			// SetControllerUIMode compare entry 2 against it to tell which mode is showing.
			TouchModeFirstObjRef= ControllerInputToggleObjects[0].activeSelf;
		}
	}
	
	#region MapManager
	/// <summary>
	/// One object per map. SetMap enables only the one at MapID, and SpawnPositions uses the same
	/// index.
	/// </summary>
	public List<GameObject> MapObjects= new List<GameObject>();
	public int ActiveMapID {get; set;}
	
	public float TimeSinceLevelEnter {get; set;}
	public List<Transform> SpawnPositions= new List<Transform>();
	#endregion
	
	#region NGUI Hooks
	public List<GameObject> ControllerInputToggleObjects= new List<GameObject>(); //ControllerTouchManager (0) and ControllerCanvas (1) for NGUI/ControllerCanvas (2)/PlayerUI/Controller (3) for normal=
	
	bool TouchModeFirstObjRef;
	/// <summary>
	/// Does nothing if the list is empty or entry 2 already matches the recorded state, so the list
	/// must hold at least three objects. Otherwise it shows all toggle objects. It then reapplies
	/// the saved control method without saving, which also hides the ControlSelect screen.
	/// </summary>
	public void SetTouchUIMode()
	{
		if(ControllerInputToggleObjects.Count<=0)
		{
			return;
		}
		
		if(ControllerInputToggleObjects[2].activeSelf==TouchModeFirstObjRef)
		{
			return;
		}
		
		foreach(GameObject JoystickObject in ControllerInputToggleObjects)
		{
			JoystickObject.SetActive(true);
		}
		
		SetControlMethod(SaveDataManager.Instance.PlayerSettings.ControlMethod, false);
	}
	
	/// <summary>
	/// Mirror of SetTouchUIMode: it acts only while entry 2 still matches the recorded touch state,
	/// and then hides every toggle object.
	/// </summary>
	public void SetControllerUIMode()
	{
		if(ControllerInputToggleObjects.Count<=0)
		{
			return;
		}
		
		if(ControllerInputToggleObjects[2].activeSelf!=TouchModeFirstObjRef)
		{
			return;
		}
		
		foreach(GameObject JoystickObject in ControllerInputToggleObjects)
		{
			JoystickObject.SetActive(false);
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		// The control method is applied without saving, but handedness is passed true, so it is
		// written back to the settings file.
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Menu, true);
		SetControlMethod(SaveDataManager.Instance.PlayerSettings.ControlMethod, false);
		SetHandedMode(SaveDataManager.Instance.PlayerSettings.IsRightHanded, true);
		VehicleManager.Instance.LoadSavedVehicleSelection();
	}
	
	public void SetControlMethod(ControlMethods InMethod, bool IsUserAction=true)
	{
		SelectedControlMethod= InMethod;
		
		// The player's own choice is stored and marks the controls as chosen.
		if(IsUserAction)
		{
			SaveDataManager.Instance.PlayerSettings.ControlMethod= InMethod;
			SaveDataManager.Instance.PlayerAnalytics.HasSelectedControls= true;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Analytics);
		}
		
		// While a controller is active, the on-screen control containers are left as they are.
		if(!InputManager.Instance.IsControllerActive)
		{
			switch(SelectedControlMethod)
			{
				case ControlMethods.Joystick:
				// Any unlisted value falls back to the joystick layout.
				default:
					ButtonControlsContainer.SetActive(true);
					TiltControlsContainer.SetActive(false);
					break;
				case ControlMethods.Tilt:
					ButtonControlsContainer.SetActive(false);
					TiltControlsContainer.SetActive(true);
					break;
			}
		}
		
		// Hides the control selection screen on every call, including those from Start and
		// SetTouchUIMode.
		ScreenManager.Instance.HideScreen(ScreenManager.ScreenType.ControlSelect);
	}

	#region Handed UI Settings
	bool IsRightHandedMode= true;
	public List<GameObject> RightHandedObjects= new List<GameObject>();
	public List<GameObject> LeftHandedObjects= new List<GameObject>();
	public UILabel HandedModeLabel;
	public UITweener BikeSelectFlash;
	public void ToggleHandedMode()
	{
		SetHandedMode(!IsRightHandedMode, true);
	}
	
	/// <summary>
	/// Each list is shown only for its own hand, and the label offers the opposite hand.
	/// </summary>
	public void SetHandedMode(bool WantRightHandedMode, bool IsUserAction=true)
	{
		IsRightHandedMode= WantRightHandedMode;
		
		foreach(GameObject RightHanded in RightHandedObjects)
		{
			RightHanded.SetActive(IsRightHandedMode);
		}
		
		foreach(GameObject LeftHanded in LeftHandedObjects)
		{
			LeftHanded.SetActive(!IsRightHandedMode);
		}
		
		HandedModeLabel.text= "Switch to " + ((IsRightHandedMode)?"left":"right") + " handed mode";
		
		if(IsUserAction)
		{
			SaveDataManager.Instance.PlayerSettings.IsRightHanded= WantRightHandedMode;
			SaveDataManager.Instance.SaveSingle(SaveDataManager.SaveDataTypes.SavedData_Settings);
		}
	}
	#endregion
	
	#region NGUI Screen Manager
	public UIRoot NGUIUIRoot;
	public Camera NGUIUICamera;
	#endregion
	
	// Update is called once per frame
	void Update () 
	{
		// Counts scaled time, so it stops while paused.
		if(ScreenManager.Instance.IsIngame())
		{
			TimeSinceLevelEnter+= Time.deltaTime;
		}

		// When ingame and not paused, the back key opens the pause screen. Everywhere else it
		// toggles the backscreen.
		if(InputManager.Instance.GetBackscreenKey())
		{
			JarLoader.DoHapticFeedback(1);
			if(ScreenManager.Instance.IsIngame() && !IsPaused)
			{
				ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Pause, true);
				SetPausedState(true);
			}
			else
			{
				ToggleBackscreen();
			}
		}
		
		if(InputManager.Instance.IsControllerActive)
		{
			if(ScreenManager.Instance.IsIngame())
			{
				if(InputManager.Instance.GetTopButton())
				{
					CameraManager.Instance.NextCameraAngle();
				}
				
				if(InputManager.Instance.GetRightButton())
				{
					VehicleManager.Instance.NextSiren();
				}
			}
		}
	}
	
	/// <summary>
	/// Activates one map and moves the active vehicle to that map's spawn point. MapID must be a
	/// valid index into both MapObjects and SpawnPositions.
	/// </summary>
	public void SetMap(int MapID)
	{
		ActiveMapID= MapID;
		
		foreach(GameObject Map in MapObjects)
		{
			Map.SetActive(false);
		}
		
		MapObjects[MapID].SetActive(true);
		
		if(TrafficLaneManager.Instance!=null)
		{
			// Notifies the traffic manager, if there is one, before the vehicle is placed.
			TrafficLaneManager.Instance.OnActiveMapChange();
		}

		VehicleManager.Instance.GetActiveVehicle().Container.transform.position= SpawnPositions[ActiveMapID].position;
		VehicleManager.Instance.GetActiveVehicle().Container.transform.rotation= SpawnPositions[ActiveMapID].rotation;
	}

	#region Ingame

	public int AnalyticsTotalRefuels {get; set;}
	public int AnalyticsTotalInterstitialImpressions {get; set;}
	public int AnalyticsTotalBannerImpressions {get; set;}

	void OnApplicationQuit()
	{
		// Each event carries the refuel count in its action text and one session figure in its
		// label, with value 0.
		GoogleAnalytics.Instance.LogEvent("Session Exit Stats", AnalyticsTotalRefuels + " Refuels", AnalyticsTotalInterstitialImpressions.ToString() + " Interstitial Impressions", 0);
		GoogleAnalytics.Instance.LogEvent("Session Exit Stats", AnalyticsTotalRefuels + " Refuels", AnalyticsTotalBannerImpressions.ToString() + " Banner Impressions", 0);
		GoogleAnalytics.Instance.LogEvent("Session Exit Stats", AnalyticsTotalRefuels + " Refuels", VehicleManager.Instance.TotalDriveDistanceSession.ToString() + " Miles Driven (Session)", 0);
		GoogleAnalytics.Instance.LogEvent("Session Exit Stats", AnalyticsTotalRefuels + " Refuels", VehicleManager.Instance.TotalDriveDistance.ToString() + " Miles Driven (Total)", 0);
	}

	public void EnterGame()
	{
		StartCoroutine(LevelEnterCoroutine());
	}
	
	/// <summary>
	/// Uses realtime waits, so it keeps running while Time.timeScale is 0. The stages run in order:
	/// loading screen, optional interstitial wait, traffic spawn, vehicle placement, then the
	/// camera and screen switch. End-of-frame yields separate the stages.
	/// </summary>
	IEnumerator LevelEnterCoroutine()
	{
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Loading, true);
		yield return new WaitForSecondsRealtime(0.5f);

		if(InterstitialWanted==true && !IsAndroidTVBuild)
		{
			AdMob_Manager.Instance.LoadInterstitial(true, false);
			
			float TotalWaitTime=0f;
			// Waits while the ad is loading and not yet ready, up to MaxInterstitialWaitTime of
			// scaled delta time. With the default of 3, that is about 180 frames at 60 frames per
			// second.
			while(AdMob_Manager.Instance.IntIsReady==false && AdMob_Manager.Instance.IntIsLoading==true && TotalWaitTime<=MaxInterstitialWaitTime)
			{
				TotalWaitTime+= Time.deltaTime;
				yield return null;
			}
			
			// Sets fuel to minimum if the ad became ready, is no longer wanted, or stopped
			// loading. A timeout while it is still loading skips this.
			if(AdMob_Manager.Instance.IntIsReady==true || AdMob_Manager.Instance.IntWantedVisible==false || AdMob_Manager.Instance.IntIsLoading==false)
			{
				yield return new WaitForEndOfFrame();
				yield return new WaitForSecondsRealtime(0.5f);
			
				FuelManager.Instance.SetMinFuel();
			}
		}
		else
		{
			yield return new WaitForSecondsRealtime(0.5f);
		}
		
		// Cancels any pending interstitial on every path before the level starts.
		AdMob_Manager.Instance.CancelInterstitial();
		
		// Lets ten frames pass before traffic spawns.
		for(int i=0; i<10; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		
		//spawn random traffic vehicles until the map's traffic count is reached
		if(TrafficLaneManager.Instance!=null)
		{
			// Map 0 fills to 100 AI vehicles and map 1 to 300; other map IDs spawn none here. Each
			// loop spawns all of its vehicles within one frame.
			switch(ActiveMapID)
			{
				case 0:
					while(TrafficLaneManager.Instance.TotalAIVehicles<100)
					{
						TrafficLaneManager.Instance.SpawnRandomTrafficVehicle();
					}
					break;
				case 1:
					while(TrafficLaneManager.Instance.TotalAIVehicles<300)
					{
						TrafficLaneManager.Instance.SpawnRandomTrafficVehicle();
					}
					break;
			}
		}

		yield return new WaitForEndOfFrame();
		// The timer restarts only after the vehicle is placed, so loading time is not counted.
		TimeSinceLevelEnter= 0f;
		VehicleManager.Instance.GetActiveVehicle().Container.transform.position= SpawnPositions[ActiveMapID].position;
		VehicleManager.Instance.GetActiveVehicle().Container.transform.rotation= SpawnPositions[ActiveMapID].rotation;
		VehicleManager.Instance.GetActiveVehicle().Container.SetActive(true);
		VehicleManager.Instance.SaveDriveDistance();
		
		AccelerometerManager.Instance.SetCalibrationAngle();
		//camera follow target
		CameraManager.Instance.SetFollowTarget(VehicleManager.Instance.GetActiveVehicle().Camera3rdPersonTransform);

		// The follow target above is set before Ingame mode begins below, so the first ingame
		// LateUpdate already has a target.
		yield return new WaitForEndOfFrame();

		//setup camera
		CameraManager.Instance.SetCameraMode(CameraManager.CameraMode.Ingame);
		//screen ingame
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Ingame, true);
		//update camera angle
		CameraManager.Instance.SetCameraAngle(CameraManager.Instance.CameraAngle, false);
		
		// With AlwaysAskControlSelection off, the selection screen appears only until the player
		// has chosen controls once. With it on, the screen appears on every entry unless a
		// controller is active.
		if(AlwaysAskControlSelection==false)
		{
			//if first run and has never set control selection
			if(SaveDataManager.Instance.PlayerAnalytics.HasSelectedControls==false)
			{
				ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.ControlSelect, true);//only set it on first run
			}
		}
		else if(!InputManager.Instance.IsControllerActive)
		{
			ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.ControlSelect, true);
		}
	}
	
	/// <summary>
	/// Turning the flash off rewinds and disables the tween and resets the widget to white, so it
	/// does not stop mid-flash.
	/// </summary>
	public void SetIngameBikeSelectFlashState(bool IsFlashing)
	{
		if(IsFlashing)
		{
			BikeSelectFlash.PlayForward();
		}
		else
		{
			BikeSelectFlash.ResetToBeginning();
			BikeSelectFlash.enabled=false;
			BikeSelectFlash.GetComponent<UIWidget>().color= Color.white;
		}
	}
	
	//called when an ingame scene unloads
	public void CleanupLevel()
	{
		// Unpauses first so time scale and sound are restored before menu mode resumes.
		SetPausedState(false);
		
		//setup camera
		CameraManager.Instance.SetCameraMode(CameraManager.CameraMode.Menu);
		
		//update vehicle states
		for(int i=0; i<VehicleManager.Instance.Vehicles.Count; i++)
		{
			// Every vehicle, not only the active one, is stopped, reset by its bike or car script,
			// and hidden.
			Rigidbody VehicleRB= VehicleManager.Instance.Vehicles[i].SelfRigidbody;
			VehicleRB.velocity= Vector3.zero;
			VehicleRB.angularVelocity= Vector3.zero;
			VehicleRB.drag= 0f;
			
			if(VehicleManager.Instance.Vehicles[i].BikeScript!=null)//BIKE
			{
				VehicleManager.Instance.Vehicles[i].BikeScript.SelfBikeAnimation.Respawn();
			}
			else if(VehicleManager.Instance.Vehicles[i].CarScript!=null)
			{
				//CAR
				//reset vehicle to prevent fail
				VehicleManager.Instance.Vehicles[i].CarScript.ResetVehicle();
			}
			
			VehicleManager.Instance.Vehicles[i].Container.SetActive(false);
		}

		//despawn all traffic
		if(TrafficLaneManager.Instance!=null)
		{
			TrafficLaneManager.Instance.DespawnAllTraffic();
		}
		
		//reset joystick
		if(Joystick_NGUI.Instance!=null)
		{
			Joystick_NGUI.Instance.ResetPosition();
		}
		
		if(InputManager.Instance!=null)
		{
			// Clears the touch axes so no input carries over into the next level.
			InputManager.Instance.SetAxis("Vertical_TouchInput", 0f);
			InputManager.Instance.SetAxis("Lean_TouchInput", 0f);
			InputManager.Instance.SetAxis("Horizontal_TouchInput", 0f);
			InputManager.Instance.SetAxis("Acceleration", 0f);
		}
	}
	
	void OnApplicationFocus(bool IsFocused)
	{
		//reset joystick
		if(Joystick_NGUI.Instance!=null)
		{
			Joystick_NGUI.Instance.ResetPosition();
		}
		
		if(InputManager.Instance!=null)
		{
			// Runs both when focus is gained and when it is lost, and clears the joystick and
			// touch axes either way.
			InputManager.Instance.SetAxis("Vertical_TouchInput", 0f);
			InputManager.Instance.SetAxis("Lean_TouchInput", 0f);
			InputManager.Instance.SetAxis("Horizontal_TouchInput", 0f);
			InputManager.Instance.SetAxis("Acceleration", 0f);
		}
	}
	
	//called when any vehicle is completely destroyed
	public void CarDestroyed()
	{
		VehicleManager.Instance.FlipVehicle();
	}
	
	/// <summary>
	/// A car is made kinematic for the move, and its linear and angular velocity are restored
	/// afterward.
	/// </summary>
	public void SeamlessTeleport(Vector3 MovementAmount)
	{
		VehicleData ActiveVehicle= VehicleManager.Instance.GetActiveVehicle();
		
		if(ActiveVehicle.CarScript!=null)
		{
			//keep these values and reset after the move
			Vector3 VelocityRef= ActiveVehicle.CarScript.SelfRigidbody.velocity;
			Vector3 AngularRef= ActiveVehicle.CarScript.SelfRigidbody.angularVelocity;
			
			//set vehicle rigidbody kinematic true and move by the provided amount
			ActiveVehicle.CarScript.SelfRigidbody.isKinematic= true;
			
			Vector3 NewPosition=ActiveVehicle.CarScript.transform.position + MovementAmount;
			
			RaycastHit ClosestGroundResult;
			// Casts down from 10 units above the new spot and snaps to the first hit.
			// MovementAmount is recomputed so the camera shifts by the corrected amount. Example:
			// moving (100,0,0) onto ground 2 units lower gives (100,-2,0).
			if(Physics.Raycast(NewPosition+(Vector3.up*10f), Vector3.down, out ClosestGroundResult))
			{
				NewPosition= ClosestGroundResult.point;
				MovementAmount= NewPosition-ActiveVehicle.CarScript.transform.position;
			}
			
			ActiveVehicle.CarScript.SelfRigidbody.position= NewPosition;
			ActiveVehicle.CarScript.SelfRigidbody.isKinematic= false;
			
			//reset rigidbody velocity to maintain regular behavior
			ActiveVehicle.CarScript.SelfRigidbody.velocity= VelocityRef;
			ActiveVehicle.CarScript.SelfRigidbody.angularVelocity= AngularRef;
		}
		else if(ActiveVehicle.BikeScript!=null)
		{
			// Bikes are moved through their transform, with no ground snap.
			ActiveVehicle.BikeScript.transform.position+= MovementAmount;
		}
		
		//seamless move camera
		CameraManager.Instance.SeamlessTeleport(MovementAmount);
	}
	#endregion

	#region Backscreens
	//this script is for backscreen management, pausing, etc. ALL SCREENS ARE MANAGED BY ScreenManager.cs
	public void ToggleBackscreen()
	{
		SetBackscreenState(!IsBackscreenOpen);
	}
	
	/// <summary>
	/// Does nothing if the backscreen is already in the requested state. Opening it saves the pause
	/// state and pauses. Closing it restores that saved state rather than always unpausing.
	/// </summary>
	public void SetBackscreenState(bool BackscreenState)
	{
		if(IsBackscreenOpen==BackscreenState)
		{
			return;
		}
		
		IsBackscreenOpen= BackscreenState;
		
		if(IsBackscreenOpen)
		{
			WasPausedBeforeBackscreen= IsPaused;
			SetPausedState(true);
			
			//handle ads
			IAS_Manager.Instance.ResetMainBanners();
			
			ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Backscreen, false);
		}
		else
		{
			SetPausedState(WasPausedBeforeBackscreen);
			
			//handle ads
			IAS_Manager.Instance.ResetBackscreenBanners();
			
			ScreenManager.Instance.HideScreen(ScreenManager.ScreenType.Backscreen);
		}
	}
	#endregion
	
	#region Pausing
	public void TogglePausedState()
	{
		SetPausedState(!IsPaused);
	}
	
	/// <summary>
	/// Saves the mute state and time scale on pause and restores both on resume. A repeated call
	/// with the same state is ignored, so the saved values are not overwritten.
	/// </summary>
	public void SetPausedState(bool PauseState)
	{
		if(IsPaused==PauseState)
		{
			return;
		}
		
		IsPaused= PauseState;
		
		if(PauseState)
		{
			MutedStateBeforePause= IsMuted;
			TimescaleBeforePause= Time.timeScale;
			
			SetMutedState(true);
			Time.timeScale= 0f;
		}
		else
		{
			SetMutedState(MutedStateBeforePause);
			Time.timeScale= TimescaleBeforePause;
		}
	}
	#endregion
	
	#region Mute
	public void SetMutedState(bool MutedState)
	{
		if(IsMuted==MutedState)
		{
			return;
		}
		
		IsMuted=MutedState;
		
		// Needs an exposed mixer parameter named MasterVolume. -80 dB is the mixer's lowest level
		// and 0 dB is the unchanged level.
		MainAudioMixer.SetFloat("MasterVolume", ((MutedState==true)?-80f:0f));
	}
	#endregion
	
	#region External Links
	public void OpenMoreGamesLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Tri+Stick+Games");
	}
	
	public void OpenRateLink()
	{
		// Builds the store page link from the app's own identifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	#endregion
}
