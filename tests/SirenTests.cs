/*
 * Checks the active vehicle's siren cycle through VehicleManager. Each step plays just one of the
 * stinger, wail and yelp sources with the siren lights on, and the step after yelp turns
 * everything off. Playing collects the three sources' playing flags in that order, so each step is
 * checked against one array.
 */
using UnityEngine;
using Xunit;

public class SirenTests
{
	static bool[] Playing(VehicleAudio Audio)
	{
		return new[]{Audio.StingerSiren.isPlaying, Audio.WailSiren.isPlaying, Audio.YelpSiren.isPlaying};
	}

	[Fact]
	public void NextSirenCyclesStingerWailYelpNonePlayingOnlyThatSiren()
	{
		Play.Launch();
		VehicleManager.Instance.OnVehicleChanged(1);
		Play.EnterGame();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Joystick);
		VehicleAudio Audio= Play.Active.CarScript.SelfVehicleAudio;
		// The message and the first label are filled beforehand so that the first step can show
		// label 0 being cleared.
		IngameMessageManager.Instance.MessageLabel.text= "";
		IngameLabelManager.Instance.Labels[0].text= "old";

		VehicleManager.Instance.NextSiren();
		Assert.Equal(VehicleManager.SirenTypes.Stinger, Play.Active.ActiveSirenType);
		Assert.Equal(new[]{true, false, false}, Playing(Audio));
		Assert.All(Play.Active.Siren.SirenLights, Light => Assert.True(Light.activeSelf));
		Assert.True(VehicleManager.Instance.IsActiveVehicleSirenOn());
		Assert.Equal("", IngameLabelManager.Instance.Labels[0].text);
		VehicleManager.Instance.NextSiren();
		Assert.Equal(new[]{false, true, false}, Playing(Audio));

		// A controller's right button.
		Play.Press(KeyCode.JoystickButton1);
		Assert.Equal(VehicleManager.SirenTypes.Yelp, Play.Active.ActiveSirenType);
		Assert.Equal(new[]{false, false, true}, Playing(Audio));
		VehicleManager.Instance.NextSiren();
		Assert.Equal(VehicleManager.SirenTypes.None, Play.Active.ActiveSirenType);
		Assert.Equal(new[]{false, false, false}, Playing(Audio));
		Assert.All(Play.Active.Siren.SirenLights, Light => Assert.False(Light.activeSelf));
		Assert.False(VehicleManager.Instance.IsActiveVehicleSirenOn());
		// With the siren switched off, the vehicle still counts as having one.
		Assert.True(VehicleManager.Instance.HasActiveVehicleGotSiren());
	}

	[Fact]
	public void AVehicleWithNoStingerSourceStaysAtNone()
	{
		Play.Launch();
		// Vehicle 0, active after a fresh launch, has no stinger source, so NextSiren leaves it at
		// None.
		VehicleManager.Instance.NextSiren();
		Assert.Equal(VehicleManager.SirenTypes.None, Play.Active.ActiveSirenType);
		Assert.False(VehicleManager.Instance.HasActiveVehicleGotSiren());
		Assert.False(VehicleManager.Instance.IsActiveVehicleSirenOn());
	}

	[Fact]
	public void TheBikeSirenPlaysThroughItsOwnSounds()
	{
		Play.Launch();
		VehicleManager.Instance.OnVehicleChanged(2);
		VehicleManager.Instance.NextSiren();
		// The bike's siren plays from its BikeSounds rather than from a car's vehicle audio.
		Assert.True(Play.Active.BikeScript.BikeSounds.StingerSiren.isPlaying);
		Assert.All(Play.Active.Siren.SirenLights, Light => Assert.True(Light.activeSelf));
	}
}
