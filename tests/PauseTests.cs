/*
 * Checks pause and backscreen handling through GameManager: the back key's sequence in game and
 * over the menu, and what pausing does to the time scale and to the audio mixer's master volume.
 * Each change is expected to restore what was in place before it, including a time scale other
 * than 1 and a mute set before the pause.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void TheBackKeyPausesInGameThenTogglesTheBackscreenKeepingThePause()
	{
		Play.EnterWithJoystick();

		// The first press pauses into Pause, and the next two open and then close the backscreen
		// over it. Each press resets a banner set and gives one haptic pulse, three in all.
		Play.Press(KeyCode.Escape);
		Assert.Equal(ScreenManager.ScreenType.Pause, ScreenManager.Instance.CurrentScreen);
		Assert.True(GameManager.Instance.IsPaused);
		Play.Press(KeyCode.Escape);
		Assert.True(Play.Screen(ScreenManager.ScreenType.Backscreen).activeSelf);
		Assert.Contains("IAS_Manager: main banners reset", Play.Log.ToString());
		Play.Press(KeyCode.Escape);
		Assert.False(Play.Screen(ScreenManager.ScreenType.Backscreen).activeSelf);
		Assert.True(Play.Screen(ScreenManager.ScreenType.Pause).activeSelf);
		Assert.True(GameManager.Instance.IsPaused);
		Assert.Contains("IAS_Manager: backscreen banners reset", Play.Log.ToString());
		Assert.Equal(3, Regex.Matches(Play.Log.ToString(), "JarLoader: haptic feedback 1").Count);
	}

	[Fact]
	public void TheBackscreenOverTheMenuPausesAndClosingRestoresTheEarlierState()
	{
		Play.Launch();
		Play.Press(KeyCode.Escape);
		Assert.True(GameManager.Instance.IsPaused);
		Assert.True(Play.Screen(ScreenManager.ScreenType.Backscreen).activeSelf);
		Assert.True(Play.Screen(ScreenManager.ScreenType.Menu).activeSelf);

		// A repeated open keeps the state from before the first.
		GameManager.Instance.SetBackscreenState(true);
		Play.Press(KeyCode.Escape);
		Assert.False(GameManager.Instance.IsPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(ScreenManager.ScreenType.Menu, ScreenManager.Instance.CurrentScreen);
	}

	static float MasterVolume()
	{
		float Volume;
		// The mixer's MasterVolume reads -80 when muted or paused and 0 otherwise in these tests.
		GameManager.Instance.MainAudioMixer.GetFloat("MasterVolume", out Volume);
		return Volume;
	}

	[Fact]
	public void PausingStopsTimeAndMutesThenRestoresTheEarlierState()
	{
		Play.Launch();
		Time.timeScale= 0.5f;
		GameManager.Instance.TogglePausedState();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(-80f, MasterVolume());
		// Pausing again while already paused keeps the stored 0.5, so the next toggle puts back
		// 0.5 rather than 0 or 1.
		GameManager.Instance.SetPausedState(true);
		GameManager.Instance.TogglePausedState();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0f, MasterVolume());

		// Muted before the pause stays muted after it.
		GameManager.Instance.SetMutedState(true);
		GameManager.Instance.SetPausedState(true);
		GameManager.Instance.SetPausedState(false);
		Assert.True(GameManager.Instance.IsMuted);
		Assert.Equal(-80f, MasterVolume());
	}
}
