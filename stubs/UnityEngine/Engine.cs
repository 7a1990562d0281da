// Stand-in for the game engine (UnityEngine): time, input, saved preferences, camera, audio, physics and the
// player that runs a scene's frames (EngineHost). Nothing is drawn or heard; values are kept and worked on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime {get; internal set;}
		public static float unscaledDeltaTime {get; internal set;}
		public static float unscaledTime {get; internal set;}
		public static float timeScale= 1f;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static bool runInBackground;
		public static int targetFrameRate;
		/// <summary>
		/// This stub gives a fixed identifier, whereas Unity gives the bundle identifier set for
		/// the build.
		/// </summary>
		public static string identifier= "com.example.policedriving";

		public static void OpenURL(string Url)
		{
			// This stub only logs the address, whereas Unity opens it on the device.
			Debug.Log("OpenURL: " + Url);
		}
	}

	public static class Debug
	{
		public static void Log(object Message)
		{
			Console.WriteLine(Message);
		}

		public static void LogWarning(object Message)
		{
			Console.WriteLine("Warning: " + Message);
		}
	}

	// Keeps the values in a file, so that the next launch reads what this one saved.
	public static class PlayerPrefs
	{
		public static string FilePath= "PlayerPrefs.txt";
		static Dictionary<string, string> Loaded;

		static Dictionary<string, string> Values
		{
			get
			{
				if(Loaded == null)
				{
					Loaded= File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(Line => Line.Split('\t')).ToDictionary(Pair => Pair[0], Pair => Pair[1]) : new Dictionary<string, string>();
				}
				return Loaded;
			}
		}

		internal static void Reload()
		{
			Loaded= null;
		}

		public static bool HasKey(string Key) {return Values.ContainsKey(Key);}
		public static int GetInt(string Key, int Default= 0) {return HasKey(Key) ? int.Parse(Values[Key], CultureInfo.InvariantCulture) : Default;}
		public static float GetFloat(string Key, float Default= 0f) {return HasKey(Key) ? float.Parse(Values[Key], CultureInfo.InvariantCulture) : Default;}
		public static void SetInt(string Key, int Value) {Values[Key]= Value.ToString(CultureInfo.InvariantCulture);}
		public static void SetFloat(string Key, float Value) {Values[Key]= Value.ToString("R", CultureInfo.InvariantCulture);}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(Pair => Pair.Key + "\t" + Pair.Value));
		}
	}

	public enum KeyCode
	{
		Escape= 27,
		JoystickButton0= 330,
		JoystickButton1= 331,
		JoystickButton2= 332,
		JoystickButton3= 333
	}

	// The host (the device) feeds the keys pressed for the coming frame, the touches and the tilt.
	public static class Input
	{
		static HashSet<KeyCode> KeysDown= new HashSet<KeyCode>();
		public static Vector3 acceleration {get; set;}
		public static int touchCount {get; set;}

		public static bool GetKeyDown(KeyCode Key)
		{
			return KeysDown.Contains(Key);
		}

		public static void Press(KeyCode Key)
		{
			KeysDown.Add(Key);
		}

		internal static void EndFrame()
		{
			KeysDown.Clear();
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView= 60f;
		public float nearClipPlane= 0.3f;
	}

	public class AudioSource : Behaviour
	{
		public float volume= 1f;
		public float pitch= 1f;
		public bool loop;
		public bool isPlaying {get; private set;}
		bool IsPaused;

		public void Play() {isPlaying= true; IsPaused= false;}
		public void Stop() {isPlaying= false; IsPaused= false;}
		public void Pause() {IsPaused= isPlaying; isPlaying= false;}
		public void UnPause() {isPlaying= isPlaying || IsPaused; IsPaused= false;}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public bool isKinematic;
		public Vector3 position {get{return transform.position;} set{transform.position= value;}}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// The stand-in's world is a flat ground at y = 0.
	public static class Physics
	{
		public static bool Raycast(Vector3 Origin, Vector3 Direction, out RaycastHit Hit)
		{
			Hit= new RaycastHit();
			if(Direction.y >= 0f || Origin.y < 0f)
			{
				return false;
			}
			Hit.point= Origin + (Direction * (Origin.y / -Direction.y));
			return true;
		}
	}

	public class Coroutine {}
	public class WaitForEndOfFrame {}

	public class WaitForSecondsRealtime
	{
		public float Seconds;

		public WaitForSecondsRealtime(float Time)
		{
			Seconds= Time;
		}
	}

	// The engine's player: loads the scene built in code and runs its frames, sending each script its messages
	// (private methods found by name). Inactive objects get none.
	public static class EngineHost
	{
		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public int YieldStamp;
			public float ResumeTime;
		}

		internal static List<GameObject> Objects= new List<GameObject>();
		static List<Routine> Routines= new List<Routine>();
		static bool IsLoaded;
		static int FrameCount;
		// Three stamps a frame: its start, after Update and at its end, so that a coroutine resumes no earlier than it should.
		static int Stamp;

		// Starts the scene built since the last Unload as a new launch would: time, input and saved
		// preferences fresh, then Awake on every active object.
		public static void Launch()
		{
			Time.timeScale= 1f;
			Time.unscaledTime= 0f;
			FrameCount= Stamp= 0;
			Input.EndFrame();
			PlayerPrefs.Reload();
			IsLoaded= true;
			foreach(GameObject Root in Objects.Where(Obj => Obj.transform.parent == null).ToList())
			{
				AwakeTree(Root);
			}
		}

		// Ends the session: OnApplicationQuit, preferences written, every object gone.
		public static void Quit()
		{
			SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
			Unload();
		}

		public static void Unload()
		{
			Objects.ToList().ForEach(Forget);
			Routines.Clear();
			IsLoaded= false;
		}

		public static void Frame(float DeltaTime= 1f / 60f)
		{
			FrameCount++;
			Stamp= FrameCount * 3;
			Time.unscaledDeltaTime= DeltaTime;
			Time.unscaledTime+= DeltaTime;
			Time.deltaTime= DeltaTime * Time.timeScale;
			foreach(MonoBehaviour Script in Live().Where(Script => !Script.IsStarted))
			{
				Script.IsStarted= true;
				Send(Script, "Start");
			}
			if(Time.timeScale > 0f)
			{
				// This stub runs FixedUpdate once a frame with that frame's deltaTime, whereas
				// Unity runs it on its own fixed timestep, zero or more times a frame.
				SendAll("FixedUpdate");
				foreach(Rigidbody Body in Objects.Where(Obj => Obj.activeInHierarchy).SelectMany(Obj => Obj.Components.OfType<Rigidbody>()).Where(Body => !Body.isKinematic))
				{
					// This stub moves each non-kinematic body by its velocity alone, with no
					// gravity, drag or collisions, all of which Unity's physics applies.
					Body.position+= Body.velocity * Time.deltaTime;
				}
			}
			SendAll("Update");
			StepRoutines(false);
			SendAll("LateUpdate");
			StepRoutines(true);
			Input.EndFrame();
		}

		public static void Run(float Seconds)
		{
			for(float Elapsed= 0f; Elapsed < Seconds; Elapsed+= 1f / 60f)
			{
				Frame();
			}
		}

		public static void SendAll(string Message, params object[] Arguments)
		{
			foreach(MonoBehaviour Script in Live())
			{
				if(IsLive(Script))
				{
					Send(Script, Message, Arguments);
				}
			}
		}

		static bool IsLive(MonoBehaviour Script)
		{
			return Script.enabled && !Script.IsDestroyed && Script.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Live()
		{
			return Objects.SelectMany(Obj => Obj.Components.OfType<MonoBehaviour>()).Where(IsLive).ToList();
		}

		static void Send(Component Script, string Message, params object[] Arguments)
		{
			MethodInfo Method= Script.GetType().GetMethod(Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				Method?.Invoke(Script, Arguments.Length > 0 ? Arguments : null);
			}
			catch(TargetInvocationException Error)
			{
				// This stub rethrows the script's own exception, so one failing message ends the
				// frame, whereas Unity logs the error and goes on with the other scripts.
				ExceptionDispatchInfo.Capture(Error.InnerException).Throw();
			}
		}

		internal static void AwakeTree(GameObject Root)
		{
			if(!IsLoaded || !Root.activeInHierarchy)
			{
				return;
			}
			foreach(Component Script in Root.Components.Where(Script => !Script.IsAwake).ToList())
			{
				Script.IsAwake= true;
				Send(Script, "Awake");
			}
			foreach(Transform Child in Root.transform.Children.ToList())
			{
				AwakeTree(Child.gameObject);
			}
		}

		internal static void Forget(GameObject Obj)
		{
			Objects.Remove(Obj);
			Obj.IsDestroyed= true;
			Obj.Components.ForEach(Part => Part.IsDestroyed= true);
			Obj.transform.Children.ForEach(Child => Forget(Child.gameObject));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour Owner, IEnumerator Body)
		{
			Routine Started= new Routine{Owner= Owner, Body= Body};
			Routines.Add(Started);
			Advance(Started);
			return new Coroutine();
		}

		static void Advance(Routine Running)
		{
			if(!Running.Body.MoveNext())
			{
				Routines.Remove(Running);
				return;
			}
			Running.YieldStamp= Stamp;
			WaitForSecondsRealtime Wait= Running.Body.Current as WaitForSecondsRealtime;
			Running.ResumeTime= (Wait != null) ? Time.unscaledTime + Wait.Seconds : 0f;
		}

		// After Update: what waits a frame or real seconds; at the end of the frame: what waits for it.
		static void StepRoutines(bool IsEndOfFrame)
		{
			int FrameStart= FrameCount * 3;
			Stamp= FrameStart + (IsEndOfFrame ? 2 : 1);
			foreach(Routine Running in Routines.ToList())
			{
				if(Running.Owner.IsDestroyed || !Running.Owner.gameObject.activeInHierarchy)
				{
					Routines.Remove(Running);
				}
				else if((Running.Body.Current is WaitForEndOfFrame) == IsEndOfFrame && Running.YieldStamp < (IsEndOfFrame ? Stamp : FrameStart) && Time.unscaledTime >= Running.ResumeTime)
				{
					Advance(Running);
				}
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		Dictionary<string, float> Parameters= new Dictionary<string, float>();

		public bool SetFloat(string Name, float Value)
		{
			Parameters[Name]= Value;
			// This stub accepts any name and always reports success, whereas Unity returns false
			// for a name the mixer does not expose.
			return true;
		}

		public bool GetFloat(string Name, out float Value)
		{
			return Parameters.TryGetValue(Name, out Value);
		}
	}
}
