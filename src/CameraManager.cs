/*
 * Drives the main camera each frame according to a mode. In the menu it drifts slowly backward. In
 * game it follows a target transform using one of five angle presets, and steers its heading from
 * the target's measured horizontal velocity. SetCameraMode and SetCameraAngle set the clip plane,
 * the field of view and the menu music state. LateUpdate moves the camera and switches the
 * underwater overlay from the camera's water detector. Follow state carries over between frames,
 * so SetFollowTarget must be called before Ingame mode runs, and SeamlessTeleport shifts that
 * state along with the camera.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public enum CameraMode
	{
		Menu=0,
		Cutscene=1,
		Ingame=2
	}
	
	/// <summary>
	/// Awake sets this to the first instance that wakes; later instances leave it unchanged.
	/// </summary>
	public static CameraManager Instance;
	public Camera MainCamera;
	public Camera SkyboxCamera;
	public Camera UICamera;
	public GameObject UnderwaterUIOverlay;
	/// <summary>
	/// Preset index from 0 to 4. SetCameraAngle saves it to PlayerPrefs and Start reads it back.
	/// Angle 1 is the first-person mount, and UpdateIngameCam handles the others.
	/// </summary>
	public int CameraAngle=0;
	public WaterDetectionHandler MainCameraWaterDetectionHandler {get; set;}
	public CameraMode CurrentCameraMode {get; set;}
	/// <summary>
	/// Target position plus offset from the previous follow update; the difference from it each
	/// frame gives the measured velocity.
	/// </summary>
	Vector3 LastPosition= Vector3.zero;
	/// <summary>
	/// Horizontal velocity smoothed over frames; its direction sets LastTargetAngle, the heading
	/// the camera turns toward.
	/// </summary>
	Vector3 LastVelocity= Vector3.zero;
	float LastTargetAngle;
	
	bool UnderwaterEffectActive=false;
	
	bool IsHalfFOVMode=false;
	/// <summary>
	/// Full field of view set by SetCameraFOV; UpdateFOV applies either this value or one halfway
	/// between it and 60.
	/// </summary>
	float ActiveFOVFull=60f;
	
	Transform ActiveFollowTarget=null;
	
	/// <summary>
	/// While UseVelocityOverride is set, UpdateIngameCam uses this in place of the measured
	/// per-frame movement.
	/// </summary>
	Vector3 VelocityOverride;
	bool UseVelocityOverride=false;
	
	/// <summary>
	/// Set by SeamlessTeleport. While it is set, UpdateIngameCam skips any frame where the target
	/// is still 50 units or more from LastPosition.
	/// </summary>
	bool HasBeenTeleported=false;
	/// <summary>
	/// Pitch offset held between -1 and 0.3. It shifts the camera height by -3 to 0.9 units and
	/// tilts the view by -10 to 3 degrees.
	/// </summary>
	float LookChangePercent;
	
	
	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
		// MainCamera must carry a WaterDetectionHandler, because LateUpdate reads it every frame.
		MainCameraWaterDetectionHandler= MainCamera.GetComponent<WaterDetectionHandler>();
		// Starting in Menu mode resets the clip plane and field of view and unpauses the menu
		// music.
		SetCameraMode(CameraMode.Menu);
	}
	
	// Use this for initialization
	void Start () 
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlaySound(SoundManager.SoundList.MenuMusic, 1f, 1f, true);
		}
		
		// Restores the saved angle without calling SetCameraAngle, so that angle's clip plane and
		// FOV are not applied here.
		if(PlayerPrefs.HasKey("CameraAngle"))
		{
			CameraAngle= PlayerPrefs.GetInt("CameraAngle");
		}
	}
	
	/// <summary>
	/// Stores the new full FOV, then reapplies the current half mode so the camera ends at the
	/// matching value.
	/// </summary>
	public void SetCameraFOV(float Amount)
	{
		ActiveFOVFull= Amount;
		MainCamera.fieldOfView= Amount;
		UpdateFOV(IsHalfFOVMode);
	}
	
	/// <summary>
	/// Scales only the part of the FOV above or below 60. Example: a full FOV of 80 gives dif 20,
	/// so halved mode shows 70 and normal mode shows 80.
	/// </summary>
	public void UpdateFOV(bool UseHalfed)
	{
		float dif= ActiveFOVFull-60f;
		IsHalfFOVMode= UseHalfed;
		MainCamera.fieldOfView= 60f+ (dif*((UseHalfed)?0.5f:1f));
	}
	
	public void SetCameraMode(CameraMode RequestedMode)
	{
		CurrentCameraMode= RequestedMode;

		MainCamera.nearClipPlane= 0.1f;
		// Clears half mode first. SetCameraFOV then resets the full FOV to 60, so any mode change
		// drops a custom FOV.
		UpdateFOV(false);
		SetCameraFOV(60f);

		switch(RequestedMode)
		{
			case CameraMode.Menu:
			{
				if(SoundManager.Instance!=null)
				{
					SoundManager.Instance.UnPauseSound(SoundManager.SoundList.MenuMusic);
				}
			}
			break;
			case CameraMode.Ingame:
			{
				if(SoundManager.Instance!=null)
				{
					SoundManager.Instance.PauseSound(SoundManager.SoundList.MenuMusic);
				}
			}
			break;
		}
	}

	void LateUpdate()
	{
		// The camera moves here, after all Update calls, so it uses the target's position for the
		// current frame.
		switch(CurrentCameraMode)
		{
			case CameraMode.Ingame:
			{
				switch(CameraAngle)
				{
					case 0:
						// Angles 0, 2 and 3 snap to the computed pose each frame (LerpValue 1).
						// Angle 4 moves only a deltaTime fraction toward it, so the camera lags
						// behind.
						UpdateIngameCam(MainCamera.transform, ActiveFollowTarget, Vector3.zero);
						break;
					case 4:
						UpdateIngameCam(MainCamera.transform, ActiveFollowTarget, Vector3.zero, Time.deltaTime);
						break;
					case 1:
					{
						// First person copies the vehicle mount's position exactly and eases
						// toward its rotation at 8 times deltaTime.
						MainCamera.transform.position= VehicleManager.Instance.GetActiveVehicle().Camera1stPersonTransform.position;
						MainCamera.transform.rotation= Quaternion.Lerp(MainCamera.transform.rotation, VehicleManager.Instance.GetActiveVehicle().Camera1stPersonTransform.rotation, 8f*Time.deltaTime);
					}
					break;
					case 2:
						UpdateIngameCam(MainCamera.transform, ActiveFollowTarget, Vector3.zero);
						break;
					case 3:
						UpdateIngameCam(MainCamera.transform, ActiveFollowTarget, Vector3.zero);
						break;
				}
			}
			break;
			case CameraMode.Menu:
			{
				// Uses unscaled time so the drift continues while Time.timeScale is 0. Each frame
				// it moves back by 15 times the squared delta, about 0.004 units at 60 frames per
				// second.
				MainCamera.transform.position=  Vector3.Lerp(MainCamera.transform.position, MainCamera.transform.position+(Vector3.back*Time.unscaledDeltaTime*15f), Time.unscaledDeltaTime);
			}
			break;
		}

		// Checked every frame in every mode; SetUnderwaterEffects ignores calls that do not change
		// the state.
		if(MainCameraWaterDetectionHandler.IsInWater)
		{
			SetUnderwaterEffects(true);
		}
		else
		{
			SetUnderwaterEffects(false);
		}
	}

	public void SetUnderwaterEffects(bool Active)
	{
		// The overlay is switched only when the state changes, so the per-frame calls do no extra
		// work.
		if(UnderwaterEffectActive!=Active)
		{
			UnderwaterUIOverlay.SetActive(Active);
			UnderwaterEffectActive= Active;
		}
	}
	
	/// <summary>
	/// Moves LastPosition together with the camera so the next velocity sample does not read the
	/// jump as speed.
	/// </summary>
	public void SeamlessTeleport(Vector3 Movement)
	{
		LastPosition+= Movement;
		MainCamera.transform.position+= Movement;
		HasBeenTeleported= true;
	}
	
	public void EnableOverrideVelocity(Vector3 WantedVelocity)
	{
		UseVelocityOverride= true;
		VelocityOverride= WantedVelocity;
	}
	
	public void DisableOverrideVelocity()
	{
		UseVelocityOverride= false;
	}
	
	/// <summary>
	/// Builds the camera pose in three steps. First it measures horizontal velocity to update the
	/// heading. Then it places the camera at the angle's distance and height. Finally it aims above
	/// the target and adds a pitch offset from LookChangePercent. LerpValue 1 snaps to this pose;
	/// smaller values ease toward it.
	/// </summary>
	public void UpdateIngameCam(Transform self, Transform target, Vector3 targetOffset, float LerpValue=1f)
	{
		Vector3 Velocity= Vector3.zero;
		if(!UseVelocityOverride)
		{
			// Velocity is the distance moved since the last frame divided by unscaled delta.
			// Example: 0.5 units in 1/60 s gives 30 units per second.
			Velocity= ((target.position+targetOffset)-LastPosition)/Time.unscaledDeltaTime;
		}
		else
		{
			// The override is treated as a per-frame displacement and divided by delta in the same
			// way.
			Velocity= VelocityOverride/Time.unscaledDeltaTime;
		}
		
		if(HasBeenTeleported)
		{
			// After a teleport, the whole update is skipped, including the LastPosition write,
			// until the target comes within 50 units of the shifted LastPosition.
			if(Vector3.Distance(target.position, LastPosition)>=50f)
			{
				return;
			}
			else
			{
				HasBeenTeleported= false;
			}
		}
			
		LastPosition= target.position+targetOffset;
		Velocity.y=0f;
		// Below 1 unit per second the heading is left alone, so a nearly still target keeps its
		// last heading.
		if(Velocity.magnitude>1f)
		{
			// Smoothing runs at 25 times delta with an override and 5 times delta otherwise.
			// Atan2(x, z) then gives a heading in degrees, with +Z as 0 and +X as 90.
			LastVelocity= Vector3.Lerp(LastVelocity, Velocity, ((UseVelocityOverride)?25f:5f)*Time.unscaledDeltaTime);
			LastTargetAngle= Mathf.Atan2(LastVelocity.x, LastVelocity.z)*Mathf.Rad2Deg;
		}
		
		
		//set y height
		float desiredHeight= target.position.y+targetOffset.y;
		// Height above the target is 3 for angle 0, 2.5 for the side view and 10 for the far and
		// chase views; other angles add nothing.
		switch(CameraAngle)
		{
			case 0:
				desiredHeight+=3f;
			break;
			case 2:
				desiredHeight+=2.5f;
				break;
			case 3:
			case 4:
				desiredHeight+=10f;
				break;
		}
		
		
		float calculatedAngle= self.eulerAngles.y;
		// Turns the current yaw toward the velocity heading at 3 times delta per frame, taking the
		// shorter way around 360.
		calculatedAngle= Mathf.LerpAngle(calculatedAngle, LastTargetAngle, 3f*Time.unscaledDeltaTime);
		
		Quaternion RotationRef= Quaternion.Euler(0f, calculatedAngle, 0f);
		Vector3 CalcedPos= target.position;
		switch(CameraAngle)
		{
			case 0:
			{
				CalcedPos+= (RotationRef*Vector3.forward*-6f);
			}
			break;
			case 2:
			{
				// The side view ignores the smoothed heading. It sits 2.5 units to the left of and
				// 2.5 units behind the vehicle's third-person mount, measured along that mount's
				// own axes.
				Transform CamTransform= VehicleManager.Instance.GetActiveVehicle().Camera3rdPersonTransform.transform;
				CalcedPos+= (CamTransform.right*-2.5f) + (CamTransform.forward*-2.5f);
			}
			break;
			case 3:
			case 4:
			{
				CalcedPos+= (RotationRef*(Vector3.forward*-15f));
			}
			break;
		}
		// The height is assigned rather than added, so it replaces any y change from the offsets
		// above.
		CalcedPos.y= desiredHeight;
		CalcedPos.y+= LookChangePercent*3f;
		self.position= Vector3.Lerp(self.position, CalcedPos, LerpValue);
	
		Quaternion Calced;
		
		// Aims 0.75 units above the target in the side view and 1.5 units above it otherwise.
		Calced= Quaternion.LookRotation((target.position+targetOffset+(Vector3.up*((CameraAngle==2)?0.75f:1.5f)))-self.position);

		float TargetAngle= target.rotation.eulerAngles.x;
		// An AngleDif over 90 degrees means the camera faces against the target's yaw, so the
		// pitch rules below swap direction.
		float AngleDif= Mathf.Abs(Mathf.DeltaAngle(target.rotation.eulerAngles.y, calculatedAngle));
		float Delta= 2f*Time.unscaledDeltaTime;
		// The target's pitch must pass 15 degrees to start an adjustment, but only needs to stay
		// past 5 to keep one going.
		float TestAngle= ((LookChangePercent==0f)?15f:5f);
		
		// Euler x runs from 0 to 360, split into TestAngle to 180 and 180 to 360 minus TestAngle.
		// LookChangePercent steps by Delta toward 0.3 or -1, or decays to 0 when the pitch is near
		// level. At 60 frames per second Delta is about 0.033, so reaching 0.3 takes 9 frames.
		if(AngleDif<=90f)
		{
			//check if car is facing forwards 
			if(TargetAngle>=TestAngle && TargetAngle<=180f)
			{
				LookChangePercent=((LookChangePercent+Delta)>=0.3f)?0.3f:(LookChangePercent+Delta);
			}
			else if(TargetAngle<=360f-TestAngle && TargetAngle>180f)
			{
				LookChangePercent= ((LookChangePercent-Delta)<=-1f)?-1f:(LookChangePercent-Delta);
			}
			else
			{
				if(LookChangePercent>0f)
				{
					LookChangePercent= ((LookChangePercent-Delta)<=0f)?0f:(LookChangePercent-Delta);
				}
				else if(LookChangePercent<0f)
				{
					LookChangePercent= ((LookChangePercent+Delta)>=0f)?0f:(LookChangePercent+Delta);
				}
			}
		}
		else
		{
			//check if car is facing backwards
			if(TargetAngle>=TestAngle && TargetAngle<=180f)
			{
				LookChangePercent= ((LookChangePercent-Delta)<=-1f)?-1f:(LookChangePercent-Delta);
			}
			else if(TargetAngle<=360f-TestAngle && TargetAngle>180f)
			{
				LookChangePercent=((LookChangePercent+Delta)>=0.3f)?0.3f:(LookChangePercent+Delta);
			}
			else
			{
				if(LookChangePercent>0f)
				{
					LookChangePercent= ((LookChangePercent-Delta)<=0f)?0f:(LookChangePercent-Delta);
				}
				else if(LookChangePercent<0f)
				{
					LookChangePercent= ((LookChangePercent+Delta)>=0f)?0f:(LookChangePercent+Delta);
				}
			}
		}
		
		// Applies the pitch offset as an extra local x rotation of LookChangePercent times 10
		// degrees on top of the look rotation.
		Calced*= Quaternion.Euler(new Vector3(LookChangePercent*10f, 0f, 0f));
		
		self.rotation= Quaternion.Lerp(self.rotation, Calced, LerpValue);
	}
	
	public void SetFollowTarget(Transform Target)
	{
		ActiveFollowTarget= Target;
	}

	/// <summary>
	/// First person uses a 0.01 near clip plane and half FOV; every other angle uses 0.1 and full
	/// FOV. The angle name appears only for changes the player makes. Outside Ingame mode no camera
	/// settings change, but the value is still saved.
	/// </summary>
	public void SetCameraAngle(int AngleID, bool IsUserSet=false)
	{
		// An angle out of range, such as NextCameraAngle's step past 4, wraps back to 0 here.
		CameraAngle= AngleID;
		if(CameraAngle<0 || CameraAngle>=5)
		{
			CameraAngle= 0;
		}
		
		switch(CurrentCameraMode)
		{
			case CameraMode.Ingame:
			{
				switch(CameraAngle)
				{
					case 0:
							MainCamera.nearClipPlane= 0.1f;
							UpdateFOV(false);
							if(IsUserSet)
							{
								IngameMessageManager.Instance.ShowMessage("3rd Person Camera", 1f, 0.2f, true);
							}
						break;
					case 1:
							MainCamera.nearClipPlane= 0.01f;
							UpdateFOV(true);
							if(IsUserSet)
							{
								IngameMessageManager.Instance.ShowMessage("1st Person Camera", 1f, 0.2f, true);
							}
						break;
					case 2:
							MainCamera.nearClipPlane= 0.1f;
							UpdateFOV(false);
							if(IsUserSet)
							{
								IngameMessageManager.Instance.ShowMessage("Side Camera", 1f, 0.2f, true);
							}
						break;
					case 3:
							MainCamera.nearClipPlane= 0.1f;
							UpdateFOV(false);
							if(IsUserSet)
							{
								IngameMessageManager.Instance.ShowMessage("Far Camera", 1f, 0.2f, true);
							}
						break;
					case 4:
							MainCamera.nearClipPlane= 0.1f;
							UpdateFOV(false);
							if(IsUserSet)
							{
								IngameMessageManager.Instance.ShowMessage("Cinematic Chase Camera", 1f, 0.2f, true);
							}
						break;
				}
				break;
			}
		}
		
		PlayerPrefs.SetInt("CameraAngle", CameraAngle);
	}

	float TimeSinceLastCameraAnalyticsLog= 0f;
	bool HasCameraAngleBeenChangedThisSession= false;
	void Update ()
	{
		// Outside gameplay no analytics time builds up.
		if(!ScreenManager.Instance.IsIngame())
		{
			return;
		}

		// Counts scaled time, so the timer stops while the game is paused. Every full second it
		// logs one event for the current angle, split by whether the player changed angle this
		// session.
		TimeSinceLastCameraAnalyticsLog+= Time.deltaTime;

		if(TimeSinceLastCameraAnalyticsLog>=1f)
		{
			TimeSinceLastCameraAnalyticsLog= 0f;
			if(HasCameraAngleBeenChangedThisSession)
			{
				GoogleAnalytics.Instance.LogEvent("Camera Stats", "Time in mode (Changed this session)", "Camera angle " + CameraAngle.ToString(), 1);
			}
			else
			{
				GoogleAnalytics.Instance.LogEvent("Camera Stats", "Time in mode (Unchanged this session)", "Camera angle " + CameraAngle.ToString(), 1);
			}
		}
	}

	public void NextCameraAngle()
	{
		HasCameraAngleBeenChangedThisSession= true;
		// Resets the analytics timer so the next one-second log counts time spent in the new
		// angle.
		TimeSinceLastCameraAnalyticsLog= 0f;
		CameraAngle++;
		SetCameraAngle(CameraAngle, true);
	}
}
