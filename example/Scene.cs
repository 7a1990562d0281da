// Builds in code what the game's scene holds, its fields filled as the engine's editor would; blank objects stand
// for the art. The example and the tests load this scene.
using UnityEngine;
using UnityEngine.Audio;

public static class Scene
{
	public static GRCamRotate MenuTurntable;

	/// <summary>
	/// Setting the parent keeps the new object's world position, the origin, so a child sits at the
	/// world origin rather than on its parent until its position is set. The active state is set
	/// last; IsActive false leaves prefabs, vehicles and screens hidden.
	/// </summary>
	static GameObject Make(string Name, GameObject Parent= null, bool IsActive= true)
	{
		GameObject Made= new GameObject(Name);
		Made.transform.parent= (Parent!=null)?Parent.transform:null;
		Made.SetActive(IsActive);
		return Made;
	}

	static T Make<T>(string Name, GameObject Parent= null) where T : Component, new()
	{
		return Make(Name, Parent).AddComponent<T>();
	}

	public static void Build()
	{
		// Input first, so that a controller press is seen before the other scripts read it in the same frame.
		Make<InputManager>("InputManager");

		GameManager Game= Make<GameManager>("GameManager");
		Game.MainAudioMixer= new AudioMixer();
		Game.ButtonControlsContainer= Make("ButtonControls");
		Make<Joystick_NGUI>("Joystick", Game.ButtonControlsContainer);
		Game.TiltControlsContainer= Make("TiltControls");
		foreach(string Name in new[]{"ControllerTouchManager", "ControllerCanvas", "NGUIControllerCanvas", "PlayerUIController"})
		{
			Game.ControllerInputToggleObjects.Add(Make(Name));
		}
		Game.RightHandedObjects.Add(Make("RightHandedButtons"));
		Game.LeftHandedObjects.Add(Make("LeftHandedButtons"));
		Game.HandedModeLabel= Make<UILabel>("HandedModeLabel");
		Game.BikeSelectFlash= Make<UITweener>("VehicleSelectButton");
		Game.BikeSelectFlash.gameObject.AddComponent<UIWidget>();
		// Starts disabled; UITweener.PlayForward turns it on.
		Game.BikeSelectFlash.enabled= false;
		Game.NGUIUIRoot= Make<UIRoot>("UIRoot");
		// The UI camera sits under the UI root, and CameraManager is handed the same camera below.
		Game.NGUIUICamera= Make<Camera>("UICamera", Game.NGUIUIRoot.gameObject);

		TrafficLaneManager Traffic= Make<TrafficLaneManager>("TrafficLaneManager");
		// Map m takes index m in MapObjects, SpawnPositions and MapLanePoints alike, which
		// TrafficLaneManager relies on when it picks lane points by ActiveMapID. Map 1 spawns at
		// (500, 0, 20) turned 90 degrees about y, with lane points at x 500, 504, 508, 512 and z
		// 0, 60, 120, 180.
		for(int Map=0; Map<2; Map++)
		{
			Game.MapObjects.Add(Make("Map" + Map));
			Game.SpawnPositions.Add(Make("Spawn", Game.MapObjects[Map]).transform);
			// Set after parenting, as a world position; the map object is at the origin, so world
			// and local agree.
			Game.SpawnPositions[Map].position= new Vector3(Map*500f, 0f, 20f);
			Game.SpawnPositions[Map].rotation= Quaternion.Euler(0f, Map*90f, 0f);
			GameObject Lanes= Make("Lanes", Game.MapObjects[Map]);
			for(int Point=0; Point<4; Point++)
			{
				Make("LanePoint", Lanes).transform.position= new Vector3((Map*500f)+(Point*4f), 0f, Point*60f);
			}
			Traffic.MapLanePoints.Add(Lanes.transform);
		}
		foreach(string Name in new[]{"TrafficSedan", "TrafficVan"})
		{
			// Left inactive so the prefab itself never drives; SpawnRandomTrafficVehicle activates
			// each copy. Instantiate points the copy's Refs at the copy's own rigidbody, handler,
			// horn, collider and wheels.
			GameObject Prefab= Make(Name, null, false);
			VehicleRefData Refs= Prefab.AddComponent<VehicleRefData>();
			Refs.Rigidbody= Prefab.AddComponent<Rigidbody>();
			Refs.CarHandlerScript= Prefab.AddComponent<AICarHandler>();
			Refs.HornAudio= Prefab.AddComponent<AudioSource>();
			Refs.ColliderObj= Make("Collider", Prefab);
			for(int Wheel=0; Wheel<4; Wheel++)
			{
				Refs.Wheels.Add(Make("Wheel", Prefab).transform);
			}
			Traffic.TrafficPrefabs.Add(Prefab);
		}

		CameraManager Cameras= Make<CameraManager>("CameraManager");
		Cameras.MainCamera= Make<Camera>("MainCamera");
		Cameras.MainCamera.transform.position= new Vector3(0f, 5f, 10f);
		// WaterDetectionHandler counts y below 0 as underwater; the camera starts at y 5.
		Cameras.MainCamera.gameObject.AddComponent<WaterDetectionHandler>();
		Cameras.SkyboxCamera= Make<Camera>("SkyboxCamera");
		Cameras.UICamera= Game.NGUIUICamera;
		Cameras.UnderwaterUIOverlay= Make("UnderwaterOverlay", null, false);

		VehicleManager Garage= Make<VehicleManager>("VehicleManager");
		Garage.IngameSpeedometerLabel= Make<UILabel>("SpeedometerLabel");
		Garage.IngameTotalDriveDistanceLabel= Make<UILabel>("OdometerLabel");
		// The list index is the vehicle's number: 0 Patrol Car without sirens, 1 Interceptor, 2
		// Police Bike with 0.05 as MilageNeededToUse.
		Garage.Vehicles.Add(MakeVehicle("Patrol Car", false, false, 0f));
		Garage.Vehicles.Add(MakeVehicle("Interceptor", false, true, 0f));
		Garage.Vehicles.Add(MakeVehicle("Police Bike", true, true, 0.05f));
		// MakeVehicle leaves every container hidden; only vehicle 0 starts shown.
		Garage.Vehicles[0].Container.SetActive(true);

		ScreenManager Screens= Make<ScreenManager>("ScreenManager");
		// One inactive object per ScreenType in enum order, because ScreenManager finds each
		// screen at its enum number.
		foreach(ScreenManager.ScreenType Type in System.Enum.GetValues(typeof(ScreenManager.ScreenType)))
		{
			Screens.Screens.Add(Make(Type + "Screen", null, false));
		}

		SoundManager Sounds= Make<SoundManager>("SoundManager");
		foreach(SoundManager.SoundList Sound in System.Enum.GetValues(typeof(SoundManager.SoundList)))
		{
			// One source per SoundList entry in enum order, as children of the SoundManager, since
			// PlaySound indexes them that way.
			Sounds.Sounds.Add(Make<AudioSource>(Sound.ToString(), Sounds.gameObject));
		}

		Make<SaveDataManager>("SaveDataManager");
		Make<IngameMessageManager>("IngameMessageManager").MessageLabel= Make<UILabel>("MessageLabel");
		Make<IngameLabelManager>("IngameLabelManager").Labels.Add(Make<UILabel>("SirenLabel"));
		Make<FuelManager>("FuelManager");
		Make<AccelerometerManager>("AccelerometerManager");
		Make<AdMob_Manager>("AdMob_Manager");
		Make<IAS_Manager>("IAS_Manager");
		Make<GoogleAnalytics>("GoogleAnalytics");
		MenuTurntable= Make<GRCamRotate>("MenuTurntable");
	}

	static VehicleData MakeVehicle(string Name, bool IsBike, bool HasSirens, float Milage)
	{
		VehicleData Vehicle= new VehicleData();
		Vehicle.BikeName= Name;
		Vehicle.MilageNeededToUse= Milage;
		Vehicle.Container= Make(Name, null, false);
		Vehicle.SelfRigidbody= Vehicle.Container.AddComponent<Rigidbody>();
		Vehicle.Camera3rdPersonTransform= Make("Camera3rdPerson", Vehicle.Container).transform;
		Vehicle.Camera3rdPersonTransform.localPosition= new Vector3(0f, 1f, 0f);
		Vehicle.Camera1stPersonTransform= Make("Camera1stPerson", Vehicle.Container).transform;
		Vehicle.Camera1stPersonTransform.localPosition= new Vector3(-0.4f, 1.2f, 0.2f);
		Vehicle.Siren= Vehicle.Container.AddComponent<Siren>();
		// A bike gets BikeSounds, which is a VehicleAudio, so the cast below holds and either kind
		// fills the same siren fields.
		VehicleAudio Audio= IsBike?Vehicle.Container.AddComponent<BikeSounds>():Vehicle.Container.AddComponent<VehicleAudio>();
		// Without sirens, SirenLights stays empty, so SetSirenState does nothing, and the three
		// sources stay null.
		if(HasSirens)
		{
			Vehicle.Siren.SirenLights.Add(Make("SirenLightRed", Vehicle.Container, false));
			Vehicle.Siren.SirenLights.Add(Make("SirenLightBlue", Vehicle.Container, false));
			Audio.StingerSiren= Make<AudioSource>("StingerSiren", Vehicle.Container);
			Audio.WailSiren= Make<AudioSource>("WailSiren", Vehicle.Container);
			Audio.YelpSiren= Make<AudioSource>("YelpSiren", Vehicle.Container);
		}

		if(IsBike)
		{
			Vehicle.BikeScript= Vehicle.Container.AddComponent<BikeControl>();
			Vehicle.BikeScript.BikeSounds= (BikeSounds)Audio;
			Vehicle.BikeScript.SelfBikeAnimation= Make<BikeAnimation>("Rider", Vehicle.Container);
			Vehicle.BikeScript.SelfBikeAnimation.transform.localPosition= new Vector3(0f, 0.8f, -0.2f);
		}
		else
		{
			Vehicle.CarScript= Vehicle.Container.AddComponent<VehicleHandler>();
			// The car script and its tire effects share the container's rigidbody.
			Vehicle.CarScript.SelfRigidbody= Vehicle.SelfRigidbody;
			Vehicle.CarScript.SelfVehicleAudio= Audio;
			Vehicle.CarScript.SelfVehicleTireEffects= Vehicle.Container.AddComponent<VehicleTireEffects>();
			Vehicle.CarScript.SelfVehicleTireEffects.SelfRigidbody= Vehicle.SelfRigidbody;
		}
		return Vehicle;
	}
}
