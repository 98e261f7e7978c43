// Stand-in for Unity's engine, so that the game's scripts build and run on .NET: the host's
// controls (build list, frame loop, timers) and the static services the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// The host's part: fill the build list, load the first scene, run frames, press a key and
	/// change focus. Invokes, coroutines and delayed destroys wait here in scaled time.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 0.02f;
		public static readonly List<(string name, Action create)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int activeScene, frame;
		internal static int? pendingScene;
		internal static KeyCode? key;
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly List<(Object owner, Func<bool> ready, Action act)> timers = new List<(Object, Func<bool>, Action)>();
		static bool loading;

		public static void Start(string scene)
		{
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			timers.Clear();
			loads.Clear();
			Switch(SceneManagement.SceneManager.IndexOf(scene));
			Frame();
		}

		/// <summary>
		/// One frame: loads move on, new behaviours start, the input (a click or a key) lands,
		/// every active behaviour updates, due timers run, and a requested scene switches in.
		/// </summary>
		public static void Frame(Action input = null, float length = FrameLength)
		{
			frame++;
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (AsyncOperation load in loads.ToArray())
			{
				load.progress = Math.Min(1f, load.progress + 0.25f);
				if (load.isDone)
				{
					loads.Remove(load);
					pendingScene = load.scene;
				}
			}
			foreach (Behaviour behaviour in Behaviours().Where(b => b.isActiveAndEnabled && !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			if (input != null)
			{
				Guard(input);
			}
			Broadcast("Update");
			foreach (var timer in timers.ToArray())
			{
				if (!timer.owner || timer.ready())
				{
					timers.Remove(timer);
					if (timer.owner)
					{
						Guard(timer.act);
					}
				}
			}
			key = null;
			if (pendingScene != null)
			{
				Switch(pendingScene.Value);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameLength); i > 0 && !quit; i--)
			{
				Frame();
			}
		}

		public static void Press(KeyCode pressed) => Frame(() => key = pressed);

		public static void Focus(bool hasFocus) => Frame(() => Broadcast("OnApplicationFocus", hasFocus));

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (Behaviour behaviour in Behaviours().Where(b => b.isActiveAndEnabled))
			{
				Send(behaviour, message, args);
			}
		}

		internal static void Schedule(Object owner, Func<bool> ready, Action act) => timers.Add((owner, ready, act));

		/// <summary>Ready once that many seconds of scaled time have passed.</summary>
		internal static Func<bool> After(float seconds)
		{
			float at = Time.time + seconds;
			return () => Time.time >= at;
		}

		internal static void Send(Component component, string message, params object[] args)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Guard(() => method?.Invoke(component, args));
		}

		/// <summary>
		/// Awake runs once when an object is first active, OnEnable on each activation.
		/// </summary>
		internal static void Wake()
		{
			if (loading)
			{
				return;
			}
			foreach (Behaviour behaviour in Behaviours())
			{
				if (behaviour.gameObject.activeInHierarchy && !behaviour.awake)
				{
					behaviour.awake = true;
					Send(behaviour, "Awake");
				}
				bool on = behaviour.isActiveAndEnabled;
				if (on && !behaviour.live)
				{
					Send(behaviour, "OnEnable");
				}
				behaviour.live = on;
			}
		}

		static void Switch(int index)
		{
			pendingScene = null;
			objects.ToList().ForEach(o => o.Remove());
			activeScene = index;
			loading = true;
			scenes[index].create();
			loading = false;
			Wake();
		}

		static List<Behaviour> Behaviours() => objects.ToList().SelectMany(o => o.GetComponents<Behaviour>()).ToList();

		static void Guard(Action act)
		{
			// As in Unity, an exception in a script is logged and the frame goes on.
			try
			{
				act();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.InnerException ?? e);
			}
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Application
	{
		public static string version = "1.0";

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Broadcast("OnApplicationQuit");
		}

		public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 point;
				do
				{
					point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				}
				while (point.magnitude > 1);
				return point;
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>A scene load whose progress climbs to 1 over four frames, then the scene switches.</summary>
	public class AsyncOperation
	{
		public float progress;
		internal int scene;

		public bool isDone => progress >= 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
		}

		public static void LoadScene(int index) => Engine.pendingScene = index;

		public static void LoadScene(string name) => LoadScene(IndexOf(name));

		public static AsyncOperation LoadSceneAsync(int index)
		{
			AsyncOperation load = new AsyncOperation { scene = index };
			Engine.loads.Add(load);
			return load;
		}

		public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(IndexOf(name));

		internal static int IndexOf(string name) => Engine.scenes.FindIndex(s => s.name == name);
	}
}
