/*
 * Exercises a whole play session through the manager singletons: entering through the loading and
 * control selection screens, driving with speedometer, mileage, fuel and unlocks, refuelling,
 * crashing, teleporting, level cleanup, switching between controller and touch input, and
 * analytics logging. Each test starts from Play.Launch or Play.EnterWithJoystick, so the saved
 * preferences file begins deleted. EngineHost then advances frames, and the test reads state back
 * from the managers, the screen objects and the console output captured in Play.Log. AssertOnSpawn
 * checks, to three decimals, that the active vehicle's container stands on the spawn point of the
 * active map.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	static void AssertOnSpawn()
	{
		Assert.Equal(0f, Vector3.Distance(GameManager.Instance.SpawnPositions[GameManager.Instance.ActiveMapID].position, Play.Active.Container.transform.position), 3);
	}

	[Fact]
	public void EnterGameWaitsForAWantedInterstitialThenSetsUpThePlay()
	{
		Play.Launch();
		// Fuel is emptied first so that the later check shows entry raising it to MinFuel.
		FuelManager.Instance.Fuel= 0f;
		GameManager.Instance.InterstitialWanted= true;
		// Any tilt reading will do; entry is expected to store exactly this value as the
		// accelerometer calibration.
		Input.acceleration= new Vector3(0.1f, -0.4f, -0.9f);
		GameManager.Instance.EnterGame();
		// Right after the call only the loading screen is current, and the setup lands within the
		// two seconds run below.
		Assert.Equal(ScreenManager.ScreenType.Loading, ScreenManager.Instance.CurrentScreen);

		EngineHost.Run(2f);
		Assert.Contains("AdMob_Manager: interstitial shown", Play.Log.ToString());
		Assert.Equal(FuelManager.Instance.MinFuel, FuelManager.Instance.Fuel);
		Assert.Equal(100, TrafficLaneManager.Instance.TotalAIVehicles);
		AssertOnSpawn();
		Assert.True(Play.Active.Container.activeSelf);
		Assert.Equal(Input.acceleration, AccelerometerManager.Instance.CalibrationAngle);
		Assert.Equal(CameraManager.CameraMode.Ingame, CameraManager.Instance.CurrentCameraMode);
		// A fresh launch has no stored control method, so entry stops on ControlSelect rather than
		// Ingame.
		Assert.Equal(ScreenManager.ScreenType.ControlSelect, ScreenManager.Instance.CurrentScreen);
		Assert.False(Play.Screen(ScreenManager.ScreenType.Loading).activeSelf);
	}

	[Fact]
	public void AnAndroidTVBuildShowsNoInterstitialAndBurnsNoFuel()
	{
		Play.Launch();
		// Both flags are set together so that the test shows the TV flag winning over a wanted
		// interstitial.
		GameManager.Instance.IsAndroidTVBuild= true;
		GameManager.Instance.InterstitialWanted= true;
		FuelManager.Instance.Fuel= 1f;
		Play.EnterGame();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Joystick);
		Play.Drive(Vector3.forward*20f, 1f);
		Assert.DoesNotContain("interstitial shown", Play.Log.ToString());
		// Fuel stays at exactly 1 while TotalDriveDistance grows, so no fuel is burned per mile on
		// this build.
		Assert.Equal(1f, FuelManager.Instance.Fuel);
		Assert.True(VehicleManager.Instance.TotalDriveDistance>0f);
	}

	[Fact]
	public void TheControlChoiceShowsItsControlsAndIsNotAskedAgain()
	{
		Play.Launch();
		Play.EnterGame();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Tilt);
		Assert.True(GameManager.Instance.TiltControlsContainer.activeSelf);
		Assert.False(GameManager.Instance.ButtonControlsContainer.activeSelf);
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
		Assert.False(Play.Screen(ScreenManager.ScreenType.ControlSelect).activeSelf);

		// After the choice, re-entering in the same run and after a relaunch both skip
		// ControlSelect. Relaunch keeps the preferences file, so the choice is read back from it.
		GameManager.Instance.CleanupLevel();
		Play.EnterGame();
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
		Play.Relaunch();
		Assert.Equal(GameManager.ControlMethods.Tilt, GameManager.Instance.SelectedControlMethod);
		Play.EnterGame();
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void AlwaysAskControlSelectionAsksEachEntryUnlessAControllerIsUsed()
	{
		Play.Launch();
		// With this flag set, ControlSelect appears even though a method was set before entering.
		// Only pressing a controller button lets the next entry go straight to Ingame.
		GameManager.Instance.AlwaysAskControlSelection= true;
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Joystick);
		Play.EnterGame();
		Assert.Equal(ScreenManager.ScreenType.ControlSelect, ScreenManager.Instance.CurrentScreen);

		Play.Press(KeyCode.JoystickButton0);
		GameManager.Instance.CleanupLevel();
		Play.EnterGame();
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void DrivingShowsSpeedAndMilesDrainsFuelAndTheDistanceIsSavedOnPause()
	{
		Play.EnterWithJoystick();
		Play.Drive(Vector3.forward*20f, 5f);
		// About 300 frames at 20 units per second cover about 100 metres. 20 m/s is about 44.7
		// mph, shown as 45, and 100 m is about 0.062 miles, shown as 0.06.
		Assert.Equal("45 mph", VehicleManager.Instance.IngameSpeedometerLabel.text);
		Assert.Equal("0.06 miles", VehicleManager.Instance.IngameTotalDriveDistanceLabel.text);
		float Miles= VehicleManager.Instance.TotalDriveDistance;
		// Fuel starts at 100 and falls by FuelPerMile for each mile driven, checked to two
		// decimals.
		Assert.Equal(100f-(Miles*FuelManager.Instance.FuelPerMile), FuelManager.Instance.Fuel, 2);

		// Reversing adds miles and burns fuel as well.
		Play.Drive(Vector3.back*20f, 5f);
		// Another 100 m in reverse brings the total to about 0.124 miles, so distance grows with
		// speed whatever the direction.
		Assert.Equal("0.12 miles", VehicleManager.Instance.IngameTotalDriveDistanceLabel.text);
		Miles= VehicleManager.Instance.TotalDriveDistance;
		Assert.Equal(100f-(Miles*FuelManager.Instance.FuelPerMile), FuelManager.Instance.Fuel, 2);

		// The application pause writes the mileage, and the launch without deleting the
		// preferences reads the same value back.
		EngineHost.SendAll("OnApplicationPause", true);
		Play.Launch(false);
		Assert.Equal(Miles, VehicleManager.Instance.TotalDriveDistance);
	}

	[Fact]
	public void WhileTheTiresSkidTheCameraHeadingFollowsTheCarsForward()
	{
		Play.EnterWithJoystick();
		// Velocity to the right of a car that faces forward makes it skid sideways. The camera's
		// yaw must stay within 15 degrees of the car's heading of 0 rather than swing toward the
		// motion.
		Play.Drive(Vector3.right*20f, 3f);
		Assert.InRange(Mathf.DeltaAngle(0f, CameraManager.Instance.MainCamera.transform.eulerAngles.y), -15f, 15f);
	}

	[Fact]
	public void AnEmptyTankRestartsTheLevelThroughARefuel()
	{
		Play.EnterWithJoystick();
		// 0.01 fuel runs out within the first metres at 20 per second, and three seconds give the
		// refuel time to finish restarting the level.
		FuelManager.Instance.Fuel= 0.01f;
		Play.Active.SelfRigidbody.velocity= Vector3.forward*20f;
		EngineHost.Run(3f);
		Assert.Equal(1, GameManager.Instance.AnalyticsTotalRefuels);
		Assert.True(GameManager.Instance.InterstitialWanted);
		Assert.Equal(1, GameManager.Instance.AnalyticsTotalInterstitialImpressions);
		Assert.Equal(FuelManager.Instance.MinFuel, FuelManager.Instance.Fuel);
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
		AssertOnSpawn();
	}

	[Fact]
	public void AVehicleUnlocksInPlayWithAMessageAndAFlashingButton()
	{
		Play.EnterWithJoystick();
		// Vehicle 2 needs 0.05 miles, as MenuTests checks. Five seconds at 20 give about 0.062,
		// enough to unlock it during play.
		Assert.False(VehicleManager.Instance.Vehicles[2].IsUnlocked);
		Play.Drive(Vector3.forward*20f, 5f);
		Assert.True(VehicleManager.Instance.Vehicles[2].IsUnlocked);
		Assert.Equal("New car unlocked!\nPolice Bike", IngameMessageManager.Instance.MessageLabel.text);
		Assert.True(GameManager.Instance.BikeSelectFlash.enabled);
	}

	[Fact]
	public void LeavingStopsResetsAndHidesEveryVehicleAndClearsTrafficAndInput()
	{
		Play.Launch();
		// Vehicle 2 is the bike, whose rider offset must be put back on cleanup.
		VehicleManager.Instance.OnVehicleChanged(2);
		Play.EnterGame();
		Transform Rider= Play.Active.BikeScript.SelfBikeAnimation.transform;
		Vector3 Seat= Rider.localPosition;
		Rider.localPosition= new Vector3(3f, 0f, 0f);
		// The car at index 0 is inactive by now, yet it is still expected to lose its velocity and
		// damage, so cleanup resets every vehicle and not only the active one.
		VehicleData Car= VehicleManager.Instance.Vehicles[0];
		Car.SelfRigidbody.velocity= Vector3.forward*20f;
		Car.CarScript.Damage= 50f;
		Joystick_NGUI.Instance.transform.localPosition= new Vector3(20f, 0f, 0f);
		InputManager.Instance.SetAxis("Horizontal_TouchInput", 1f);
		InputManager.Instance.SetAxis("Acceleration", 1f);
		// Pausing before cleanup lets the test show that cleanup also unpauses.
		GameManager.Instance.SetPausedState(true);

		GameManager.Instance.CleanupLevel();
		Assert.False(GameManager.Instance.IsPaused);
		Assert.Equal(CameraManager.CameraMode.Menu, CameraManager.Instance.CurrentCameraMode);
		Assert.All(VehicleManager.Instance.Vehicles, Vehicle => Assert.False(Vehicle.Container.activeSelf));
		Assert.Equal(Seat, Rider.localPosition);
		Assert.Equal(0f, Car.SelfRigidbody.velocity.magnitude);
		Assert.Equal(0f, Car.CarScript.Damage);
		Assert.Equal(0, TrafficLaneManager.Instance.TotalAIVehicles);
		Assert.Equal(Vector3.zero, Joystick_NGUI.Instance.transform.localPosition);
		Assert.Equal(0f, InputManager.Instance.GetAxis("Horizontal_TouchInput"));
		Assert.Equal(0f, InputManager.Instance.GetAxis("Acceleration"));
	}

	[Fact]
	public void AChangeOfFocusCentresTheJoystickAndZeroesTheAxes()
	{
		Play.Launch();
		Joystick_NGUI.Instance.transform.localPosition= new Vector3(20f, 0f, 0f);
		InputManager.Instance.SetAxis("Vertical_TouchInput", 1f);
		// Losing focus on the menu, with no level entered, is enough to centre the joystick and
		// zero the touch axes.
		EngineHost.SendAll("OnApplicationFocus", false);
		Assert.Equal(Vector3.zero, Joystick_NGUI.Instance.transform.localPosition);
		Assert.Equal(0f, InputManager.Instance.GetAxis("Vertical_TouchInput"));
	}

	[Fact]
	public void ACrashRestartsAtTheSpawnAndRepairMendsOnlyCars()
	{
		Play.EnterWithJoystick();
		Play.Drive(Vector3.forward*20f, 1f);
		GameManager.Instance.CarDestroyed();
		EngineHost.Run(2f);
		AssertOnSpawn();
		Assert.Equal(ScreenManager.ScreenType.Ingame, ScreenManager.Instance.CurrentScreen);
		Play.Active.CarScript.Damage= 40f;
		// RepairVehicle zeroes the car's damage. For the bike the test checks only that a flip
		// after driving returns it to the spawn.
		VehicleManager.Instance.RepairVehicle();
		Assert.Equal(0f, Play.Active.CarScript.Damage);

		VehicleManager.Instance.OnVehicleChanged(2);
		VehicleManager.Instance.RepairVehicle();
		Play.Drive(Vector3.forward*20f, 1f);
		VehicleManager.Instance.FlipVehicle();
		EngineHost.Run(2f);
		AssertOnSpawn();
	}

	[Fact]
	public void SeamlessTeleportMovesTheCarOntoTheGroundWithItsVelocityAndTheCameraAlong()
	{
		Play.EnterWithJoystick();
		Play.Drive(Vector3.forward*20f, 0.5f);
		Vector3 Car= Play.Active.Container.transform.position;
		Vector3 Camera= CameraManager.Instance.MainCamera.transform.position;
		// The target's x of 100 shifts the car and the camera by 100 on x. Its y of 5 does not
		// lift the car, which keeps its ground height and its velocity.
		GameManager.Instance.SeamlessTeleport(new Vector3(100f, 5f, 0f));
		Assert.Equal(0f, Vector3.Distance(Car+new Vector3(100f, 0f, 0f), Play.Active.Container.transform.position), 3);
		Assert.Equal(Vector3.forward*20f, Play.Active.SelfRigidbody.velocity);
		Assert.Equal(0f, Vector3.Distance(Camera+new Vector3(100f, 0f, 0f), CameraManager.Instance.MainCamera.transform.position), 3);

		VehicleManager.Instance.OnVehicleChanged(2);
		Vector3 Bike= Play.Active.Container.transform.position;
		// The bike is expected to rise by the full 5 on y, unlike the car above.
		GameManager.Instance.SeamlessTeleport(new Vector3(0f, 5f, 0f));
		Assert.Equal(0f, Vector3.Distance(Bike+new Vector3(0f, 5f, 0f), Play.Active.Container.transform.position), 3);
	}

	[Fact]
	public void ControllerInputHidesTheTouchControlsAndATouchBringsBackTheSavedMethod()
	{
		Play.Launch();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Tilt);
		// A controller button turns on controller mode and hides every object in
		// ControllerInputToggleObjects.
		Play.Press(KeyCode.JoystickButton0);
		Assert.True(InputManager.Instance.IsControllerActive);
		Assert.All(GameManager.Instance.ControllerInputToggleObjects, Toggled => Assert.False(Toggled.activeSelf));

		// With a controller the choice is stored but the on-screen controls stay as they are.
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Joystick);
		Assert.True(GameManager.Instance.TiltControlsContainer.activeSelf);
		// One touch in the next frame ends controller mode, shows the toggled objects again and
		// applies the joystick method stored while the controller was in use.
		Input.touchCount= 1;
		EngineHost.Frame();
		Assert.False(InputManager.Instance.IsControllerActive);
		Assert.All(GameManager.Instance.ControllerInputToggleObjects, Toggled => Assert.True(Toggled.activeSelf));
		Assert.True(GameManager.Instance.ButtonControlsContainer.activeSelf);
		Assert.False(GameManager.Instance.TiltControlsContainer.activeSelf);
	}

	[Fact]
	public void AnalyticsLogACameraEventEachSecondAndFourSessionEventsOnQuit()
	{
		Play.EnterWithJoystick();
		// The log is cleared so that the counts see only what follows. 1.05 seconds covers one
		// one-second tick with a little margin.
		Play.Log.GetStringBuilder().Clear();
		EngineHost.Run(1.05f);
		Assert.Single(Regex.Matches(Play.Log.ToString(), @"Camera Stats \| Time in mode \(Unchanged this session\) \| Camera angle 0"));
		CameraManager.Instance.NextCameraAngle();
		EngineHost.Run(1.05f);
		Assert.Contains("Camera Stats | Time in mode (Changed this session) | Camera angle 1", Play.Log.ToString());

		EngineHost.Quit();
		// Quitting writes exactly four session exit events.
		Assert.Equal(4, Regex.Matches(Play.Log.ToString(), "Session Exit Stats").Count);
	}

	[Fact]
	public void RestoreLastPlayerVelocitiesPutsBackThoseOfTheLastFixedUpdate()
	{
		Play.Launch();
		Play.Active.SelfRigidbody.velocity= new Vector3(1f, 2f, 3f);
		Play.Active.SelfRigidbody.angularVelocity= Vector3.up;
		// One frame lets a fixed update record the velocities before they are zeroed, and the
		// restore puts back those recorded values.
		EngineHost.Frame();
		Play.Active.SelfRigidbody.velocity= Vector3.zero;
		Play.Active.SelfRigidbody.angularVelocity= Vector3.zero;
		VehicleManager.Instance.RestoreLastPlayerVelocities();
		Assert.Equal(new Vector3(1f, 2f, 3f), Play.Active.SelfRigidbody.velocity);
		Assert.Equal(Vector3.up, Play.Active.SelfRigidbody.angularVelocity);
	}
}
