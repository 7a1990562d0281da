// Does the engine's and the player's part: loads the scene, plays one session as a player would and prints what
// the player would see after each step, then launches again to show what the first session saved.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads each manager through its Instance and the active vehicle, so it can run only after
	/// Launch has built the scene and run a frame.
	/// </summary>
	static void Show(string Step, string Detail)
	{
		Console.WriteLine("== " + Step + ": " + ScreenManager.Instance.CurrentScreen + " screen, camera " + CameraManager.Instance.CurrentCameraMode + " (angle " + CameraManager.Instance.CameraAngle + ", FOV " + CameraManager.Instance.MainCamera.fieldOfView + "), " + VehicleManager.Instance.GetActiveVehicle().BikeName + "; " + Detail);
	}

	static void Launch()
	{
		Scene.Build();
		EngineHost.Launch();
		EngineHost.Frame();
	}

	/// <summary>
	/// Runs a frame after each press so that the scripts' Update reads the key before the next step
	/// is shown.
	/// </summary>
	static void Press(KeyCode Key)
	{
		Input.Press(Key);
		EngineHost.Frame();
	}

	public static void Main()
	{
		// A fresh install: nothing saved yet.
		PlayerPrefs.FilePath= Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		// File.Delete does nothing when the file is absent; with no keys saved, SaveDataManager
		// starts from its defaults.
		File.Delete(PlayerPrefs.FilePath);

		Launch();
		// Sounds[0] is MenuMusic, the first SoundList entry.
		Show("Launch", "menu music playing: " + SoundManager.Instance.Sounds[0].isPlaying);

		GameManager.Instance.SetMap(1);
		// Vehicle 1 is the Interceptor, the second vehicle Scene adds.
		VehicleManager.Instance.OnVehicleChanged(1);
		Show("Map 1 and the Interceptor chosen", "at " + VehicleManager.Instance.GetActiveVehicle().Container.transform.position);

		Input.acceleration= new Vector3(0f, -0.3f, -0.95f);
		GameManager.Instance.EnterGame();
		EngineHost.Run(2f);
		Show("Play", "traffic " + TrafficLaneManager.Instance.TotalAIVehicles + " cars, fuel " + FuelManager.Instance.Fuel);

		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Tilt);
		Show("Tilt chosen", "tilt controls shown: " + GameManager.Instance.TiltControlsContainer.activeSelf);

		// The player holds the throttle; the host's physics moves the car.
		VehicleData Car= VehicleManager.Instance.GetActiveVehicle();
		// Taking 300 frames as the 5 s this step names, the car covers 100 m, about 0.062 miles.
		// That is past the Police Bike's 0.05, and at FuelPerMile 10 it comes to about 0.62 fuel.
		for(int Frame=0; Frame<300; Frame++)
		{
			// Set every frame, so whatever the scripts or physics did to the velocity since the
			// last frame is replaced.
			Car.SelfRigidbody.velocity= Car.Container.transform.forward*20f;
			EngineHost.Frame();
		}
		Show("Driving 5 s at 20 m/s", VehicleManager.Instance.IngameSpeedometerLabel.text + ", " + VehicleManager.Instance.IngameTotalDriveDistanceLabel.text + ", fuel " + FuelManager.Instance.Fuel.ToString("F2") + ", message \"" + IngameMessageManager.Instance.MessageLabel.text.Replace("\n", " ") + "\"");

		Press(KeyCode.Escape);
		Show("Back key", "paused: " + GameManager.Instance.IsPaused + ", time scale " + Time.timeScale);
		Press(KeyCode.Escape);
		Show("Back key again", "backscreen open: " + GameManager.Instance.IsBackscreenOpen);
		Press(KeyCode.Escape);
		Show("Back key a third time", "backscreen open: " + GameManager.Instance.IsBackscreenOpen + ", paused: " + GameManager.Instance.IsPaused);
		// The Pause screen's resume button.
		ScreenManager.Instance.HideScreen(ScreenManager.ScreenType.Pause);
		GameManager.Instance.SetPausedState(false);
		Show("Resume", "paused: " + GameManager.Instance.IsPaused);

		// Not yet in controller mode, this first controller button also makes InputManager switch
		// the UI over in this frame's Update.
		Press(KeyCode.JoystickButton3);
		Show("Controller's top button", "touch controls shown: " + GameManager.Instance.ControllerInputToggleObjects[0].activeSelf + ", message \"" + IngameMessageManager.Instance.MessageLabel.text + "\"");
		Press(KeyCode.JoystickButton1);
		Show("Controller's right button", "siren " + Car.ActiveSirenType + ", stinger playing: " + Car.CarScript.SelfVehicleAudio.StingerSiren.isPlaying);

		// The Ingame screen's menu button.
		GameManager.Instance.CleanupLevel();
		// As a main screen, Menu replaces the current screen and hides that screen's object.
		ScreenManager.Instance.SetScreen(ScreenManager.ScreenType.Menu, true);
		EngineHost.Frame();
		Show("Leave game", "traffic " + TrafficLaneManager.Instance.TotalAIVehicles + " cars, car shown: " + Car.Container.activeSelf);
		EngineHost.Quit();

		// Each manager's Awake keeps an earlier Instance unless it compares equal to null, as a
		// destroyed object does. So this scene's managers take over only if Quit destroyed the
		// first ones.
		Launch();
		// Vehicles[2] is the Police Bike.
		Show("Second launch", "control method " + GameManager.Instance.SelectedControlMethod + ", " + VehicleManager.Instance.TotalDriveDistance.ToString("F2") + " miles, Police Bike unlocked: " + VehicleManager.Instance.Vehicles[2].IsUnlocked);
		EngineHost.Quit();
	}
}
