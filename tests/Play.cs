using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static Instance singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization= true)]

// The player's and the engine's part, as example/Program.cs plays it.
public static class Play
{
	public static StringWriter Log;

	// Launches the scene; Fresh starts with nothing saved.
	public static void Launch(bool Fresh= true)
	{
		EngineHost.Unload();
		PlayerPrefs.FilePath= Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		if(Fresh)
		{
			File.Delete(PlayerPrefs.FilePath);
		}
		Log= new StringWriter();
		System.Console.SetOut(Log);
		Input.touchCount= 0;
		Scene.Build();
		EngineHost.Launch();
		EngineHost.Frame();
	}

	public static void Relaunch()
	{
		EngineHost.Quit();
		Launch(false);
	}

	public static void EnterGame()
	{
		GameManager.Instance.EnterGame();
		EngineHost.Run(2f);
	}

	// Enters the game and picks the joystick on the ControlSelect screen.
	public static void EnterWithJoystick()
	{
		Launch();
		EnterGame();
		GameManager.Instance.SetControlMethod(GameManager.ControlMethods.Joystick);
	}

	public static void Press(KeyCode Key)
	{
		Input.Press(Key);
		EngineHost.Frame();
	}

	public static VehicleData Active {get{return VehicleManager.Instance.GetActiveVehicle();}}

	public static void Drive(Vector3 Velocity, float Seconds)
	{
		for(float Time= 0f; Time<Seconds; Time+= 1f/60f)
		{
			Active.SelfRigidbody.velocity= Velocity;
			EngineHost.Frame();
		}
	}

	public static GameObject Screen(ScreenManager.ScreenType Type)
	{
		return ScreenManager.Instance.Screens[(int)Type];
	}
}
