/*
 * Checks the menu side through the manager singletons: the menu screen with its camera, music and
 * turntable, saved choices coming back on a relaunch, switching maps and vehicles, a vehicle id
 * past the list, the mileage needed to use a vehicle, handed mode, and the store links written to
 * the log. Choices are made in one launch and read back after Play.Relaunch, which quits and
 * launches again without deleting the saved preferences.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LaunchShowsTheMenuWithItsCameraMusicAndTurntable()
	{
		Play.Launch();
		Assert.True(Play.Screen(ScreenManager.ScreenType.Menu).activeSelf);
		Assert.Equal(CameraManager.CameraMode.Menu, CameraManager.Instance.CurrentCameraMode);
		Assert.Equal(60f, CameraManager.Instance.MainCamera.fieldOfView);
		AudioSource Music= SoundManager.Instance.Sounds[(int)SoundManager.SoundList.MenuMusic];
		Assert.True(Music.isPlaying && Music.loop);

		// The camera drifts back on unscaled time, so also while paused.
		GameManager.Instance.SetPausedState(true);
		float CameraZ= CameraManager.Instance.MainCamera.transform.position.z;
		float TurntableYaw= Scene.MenuTurntable.transform.eulerAngles.y;
		EngineHost.Frame();
		// With time paused, a smaller z after a single frame shows that the camera still moved.
		Assert.True(CameraManager.Instance.MainCamera.transform.position.z<CameraZ);
		// The turntable turns by 0.3 degrees in that one paused frame, checked to three decimals.
		Assert.Equal(TurntableYaw+0.3f, Scene.MenuTurntable.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TheNextLaunchBringsBackTheSavedChoicesAndUnlocksSilently()
	{
		Play.Launch();
		VehicleManager.Instance.OnVehicleChanged(1);
		GameManager.Instance.ToggleHandedMode();
		Play.EnterGame();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Tilt);
		CameraManager.Instance.NextCameraAngle();
		// 0.06 miles is past the 0.05 that vehicle 2 needs, so the relaunch unlocks it, and the
		// empty message label shows this unlock happens without a message.
		VehicleManager.Instance.TotalDriveDistance= 0.06f;

		Play.Relaunch();
		Assert.Equal(1, CameraManager.Instance.CameraAngle);
		Assert.Equal(GameManager.ControlMethods.Tilt, GameManager.Instance.SelectedControlMethod);
		Assert.True(GameManager.Instance.TiltControlsContainer.activeSelf);
		// Handed mode was toggled once from its right-handed start, so left handed comes back.
		Assert.True(GameManager.Instance.LeftHandedObjects[0].activeSelf);
		Assert.Equal(1, VehicleManager.Instance.ActiveVehicleId);
		Assert.True(VehicleManager.Instance.Vehicles[1].Container.activeSelf);
		Assert.False(VehicleManager.Instance.Vehicles[0].Container.activeSelf);
		Assert.True(VehicleManager.Instance.Vehicles[2].IsUnlocked);
		Assert.Equal("", IngameMessageManager.Instance.MessageLabel.text);
	}

	[Fact]
	public void SetMapShowsOnlyThatMapClearsItsTrafficAndPutsTheVehicleOnItsSpawn()
	{
		Play.Launch();
		GameManager.Instance.SetMap(1);
		Play.EnterGame();
		// Map 1 is expected to hold 300 AI vehicles once entered, against the 100 GameTests
		// expects on the default map.
		Assert.Equal(300, TrafficLaneManager.Instance.TotalAIVehicles);

		// Switching maps mid-game shows only the new map's objects, empties the traffic and moves
		// the active vehicle onto that map's spawn.
		GameManager.Instance.SetMap(0);
		Assert.True(GameManager.Instance.MapObjects[0].activeSelf);
		Assert.False(GameManager.Instance.MapObjects[1].activeSelf);
		Assert.Equal(0, TrafficLaneManager.Instance.TotalAIVehicles);
		Assert.Equal(0f, Vector3.Distance(GameManager.Instance.SpawnPositions[0].position, Play.Active.Container.transform.position), 3);
	}

	[Fact]
	public void AVehicleChangeSwapsInPlaceIsFollowedAndSaved()
	{
		Play.EnterWithJoystick();
		// The swap happens during play: the old car is hidden, the new vehicle stands on spawn 0,
		// and its id is saved under LastSelectedVehicleID.
		VehicleManager.Instance.OnVehicleChanged(1);
		Assert.False(VehicleManager.Instance.Vehicles[0].Container.activeSelf);
		Assert.True(Play.Active.Container.activeSelf);
		Assert.Equal(0f, Vector3.Distance(GameManager.Instance.SpawnPositions[0].position, Play.Active.Container.transform.position), 3);
		Assert.Equal(1, PlayerPrefs.GetInt("LastSelectedVehicleID"));

		Play.Drive(Vector3.forward*20f, 2f);
		// The third person offset (0,3,-6) lies about 6.7 from its anchor, the square root of
		// 9+36. A distance of 5 to 8 shows the camera follows the swapped-in vehicle.
		Assert.InRange(Vector3.Distance(CameraManager.Instance.MainCamera.transform.position, Play.Active.Container.transform.position), 5f, 8f);
	}

	[Fact]
	public void AVehicleIdPastTheListOnlyWarnsAndMileageDecidesUse()
	{
		Play.Launch();
		// Id 3 lies past the list, whose last vehicle is index 2, so the call only logs a warning
		// and leaves vehicle 0 active.
		VehicleManager.Instance.OnVehicleChanged(3);
		Assert.Contains("Warning: Selected player vehicle does not exist", Play.Log.ToString());
		Assert.Equal(0, VehicleManager.Instance.ActiveVehicleId);
		Assert.True(VehicleManager.Instance.Vehicles[0].Container.activeSelf);

		Assert.False(VehicleManager.Instance.CanUseVehicle(2));
		// Vehicle 2 needs 0.05 miles, checked to four decimals. A total of exactly that amount
		// makes it usable, so reaching the threshold is enough.
		Assert.Equal(0.05f, VehicleManager.Instance.MilesNeededVehicle(2), 4);
		VehicleManager.Instance.TotalDriveDistance= 0.05f;
		Assert.True(VehicleManager.Instance.CanUseVehicle(2));
	}

	[Fact]
	public void ToggleHandedModeSwapsTheButtonsAndIsSaved()
	{
		Play.Launch();
		// A fresh launch is right handed, so the label offers left handed mode. Toggling stores 0
		// under IsRightHanded.
		Assert.Equal("Switch to left handed mode", GameManager.Instance.HandedModeLabel.text);
		GameManager.Instance.ToggleHandedMode();
		Assert.False(GameManager.Instance.RightHandedObjects[0].activeSelf);
		Assert.True(GameManager.Instance.LeftHandedObjects[0].activeSelf);
		Assert.Equal("Switch to right handed mode", GameManager.Instance.HandedModeLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("IsRightHanded"));
	}

	[Fact]
	public void TheLinksOpenTheirStoreAddresses()
	{
		Play.Launch();
		GameManager.Instance.OpenMoreGamesLink();
		GameManager.Instance.OpenRateLink();
		// Each OpenURL call is expected to write its address to the log, and the rate link ends
		// with the application identifier.
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Play.Log.ToString());
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + Application.identifier, Play.Log.ToString());
	}
}
