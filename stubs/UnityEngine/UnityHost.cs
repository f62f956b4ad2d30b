// Stand-in for the Unity player: it holds the loaded scene and runs it frame by frame as Unity does (Awake, Start,
// FixedUpdate, Update, coroutines, Invoke, deferred Destroy, scene loads), and it is the host part that the
// example and the tests drive: register scene builders, load a scene, run frames, press keys, start afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public double until; public int frame; }
		class Invocation { public MonoBehaviour owner; public string method; public double at; }

		/// <summary>Every object of the loaded scene, in the order it was made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>();
		public static string sceneName;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static double time;
		static int frame;
		static bool building;
		static AsyncOperation pendingLoad;

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>No objects, empty PlayerPrefs, time at 0, as a fresh start of the game.</summary>
		public static void Reset()
		{
			objects.Clear(); prefs.Clear(); doomed.Clear(); keys.Clear(); routines.Clear(); invocations.Clear();
			time = 0; frame = 0; quit = false; sceneName = null; pendingLoad = null;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		/// <summary>A template object outside the scene, as a prefab is.</summary>
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			objects.Remove(prefab);
			return prefab;
		}

		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>The key counts as pressed in the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>Loads the scene at once, as the player loads its first scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (var o in objects.ToList()) Remove(o);
			routines.Clear();
			invocations.Clear();
			sceneName = name;
			building = true;
			builders[name]();
			building = false;
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o);
			// Unity starts the new scene before it handles any input.
			StartAll();
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			if (!builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			return pendingLoad = new AsyncOperation { scene = name };
		}

		/// <summary>Frames of 1/60 s for that many seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		/// <summary>
		/// One frame. A scene asked for before this frame is loaded at its end: the old scene still runs this frame,
		/// with the load's progress at 0.9, as Unity holds a load before activating it.
		/// </summary>
		public static void Frame(float seconds = 1 / 60f)
		{
			frame++;
			AsyncOperation load = pendingLoad;
			pendingLoad = null;
			if (load != null) load.progress = 0.9f;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;

			StartAll();
			var live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var message in new[] { "FixedUpdate", "Update" })
				foreach (var b in live.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
					Send(b, message);
			keys.Clear();

			foreach (var call in invocations.Where(i => time >= i.at).ToList())
			{
				invocations.Remove(call);
				Send(call.owner, call.method);
			}
			foreach (var routine in routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.frame < frame && Ready(routine)) Step(routine);
			}

			foreach (var obj in doomed.ToList())
			{
				if (obj is GameObject go) Remove(go);
				else if (obj is Component component && !(component is Transform))
				{
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			}
			doomed.Clear();
			// What a destroyed behaviour started stops with it.
			routines.RemoveAll(r => r.owner.destroyed);
			invocations.RemoveAll(i => i.owner.destroyed);

			if (load != null)
			{
				LoadScene(load.scene);
				load.progress = 1;
				load.isDone = true;
			}
		}

		/// <summary>Start once for each enabled behaviour on an active object, before its first Update.</summary>
		static void StartAll()
		{
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started && b.enabled))
			{
				// A Start before this one may have deactivated its object.
				if (!b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start");
			}
		}

		/// <summary>Logs what the action throws, as Unity logs a script's exception and goes on.</summary>
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}

		internal static void Send(MonoBehaviour behaviour, string method, object value = null)
		{
			Guard(() =>
			{
				var m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(behaviour, m.GetParameters().Length == 0 ? null : new[] { value });
			});
		}

		/// <summary>Awake once for each behaviour of an object when it is first active in hierarchy, then its children.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			for (int i = 0; i < go.transform.childCount; i++) Wake(go.transform.GetChild(i).gameObject);
		}

		/// <summary>Runs the routine to its first yield at once.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = time + delay });
		}

		static void Step(Routine routine)
		{
			routine.frame = frame;
			bool more = false;
			Guard(() => more = routine.body.MoveNext());
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			routine.wait = routine.body.Current;
			var seconds = routine.wait as WaitForSeconds;
			if (seconds != null) routine.until = time + seconds.seconds;
		}

		static bool Ready(Routine routine)
		{
			if (routine.wait is WaitForSeconds) return time >= routine.until;
			var load = routine.wait as AsyncOperation;
			return load == null || load.isDone;
		}

		static void Remove(GameObject go)
		{
			while (go.transform.childCount > 0) Remove(go.transform.GetChild(0).gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove(go);
			foreach (var component in go.components) component.destroyed = true;
		}
	}
}
