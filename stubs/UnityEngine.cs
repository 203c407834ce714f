// Stand-in for the Unity engine: only the members the game's scripts call, and the engine's
// frame loop (Engine) that runs them as Unity does. It draws nothing; what would change on
// screen is printed, one line a change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Keeps the object (for a component, its GameObject) through level loads.</summary>
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.Send (behaviour, "Awake", null);
				Engine.Send (behaviour, "OnEnable", null);
				Engine.starting.Add (behaviour);
			}
			return component;
		}

		public void SetActive (bool value)
		{
			activeSelf = Log.Change ("object", name, activeSelf, value);
		}

		/// <summary>Calls the method of that name, private ones included, on every component
		/// that has one, as a button's tap does; says whether any had it.</summary>
		public bool SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToArray ())
				received |= Engine.Send (component, methodName, value);
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component
		{
			return gameObject.components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.routines.Add (new Engine.Routine { owner = this, steps = routine });
		}
	}

	public class Collider : Component
	{
		public string tag;
	}

	public class Light : Component
	{
		private float brightness = 1f;
		public float intensity {
			get { return brightness; }
			set { brightness = Log.Change ("light", gameObject.name, brightness, value); }
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = Log.Change ("particles", gameObject.name, isPlaying, true); }
		public void Stop () { isPlaying = Log.Change ("particles", gameObject.name, isPlaying, false); }
	}

	public class Renderer : Component
	{
		private Material shown;
		public Material material {
			get { return shown; }
			set {
				Log.Change ("material", gameObject.name, shown == null ? null : shown.name, value.name);
				shown = value;
			}
		}
	}

	public class Texture : Object
	{
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Material ()
		{
		}

		public Material (Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}

		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets [propertyName] = offset; }

		public Vector2 GetTextureOffset (string propertyName)
		{
			Vector2 offset;
			offsets.TryGetValue (propertyName, out offset);
			return offset;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float timeScale = 1f;
		internal static float frame;
		public static float deltaTime { get { return frame * timeScale; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>Takes effect at the end of the frame; the caller goes on in the old scene.</summary>
		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in a plain file in the working folder, read at the first use after a start.</summary>
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, string> saved;

		private static Dictionary<string, string> Saved {
			get {
				if (saved == null)
					saved = File.Exists (FileName) ? File.ReadAllLines (FileName).Select (line => line.Split ('\t')).ToDictionary (pair => pair [0], pair => pair [1]) : new Dictionary<string, string> ();
				return saved;
			}
		}

		internal static void Forget () { saved = null; }
		public static bool HasKey (string key) { return Saved.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue) { return HasKey (key) ? int.Parse (Saved [key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt (string key, int value) { Saved [key] = value.ToString (CultureInfo.InvariantCulture); }
		public static float GetFloat (string key, float defaultValue) { return HasKey (key) ? float.Parse (Saved [key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat (string key, float value) { Saved [key] = value.ToString (CultureInfo.InvariantCulture); }
		public static void Save () { File.WriteAllLines (FileName, Saved.Select (pair => pair.Key + "\t" + pair.Value)); }

		public static void DeleteAll ()
		{
			Saved.Clear ();
			Save ();
		}
	}

	/// <summary>The engine's frame loop: Start once for each new behaviour, then Update, then the
	/// coroutines, then the answers plugins give a frame later, then a level load asked for.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float waited;
		}

		/// <summary>The levels Application.LoadLevel can load, each laid out by its builder.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<Action> nextFrame = new List<Action> ();
		internal static string levelToLoad;

		/// <summary>A fresh start of the program: every object goes, saved preferences are read again.</summary>
		public static void Boot ()
		{
			Drop (objects.ToArray ());
			nextFrame.Clear ();
			levelToLoad = null;
			Time.timeScale = 1f;
			PlayerPrefs.Forget ();
			AudioController.Reset ();
		}

		/// <summary>Runs frames, each 1/targetFrameRate long, for that many seconds (at least one frame).</summary>
		public static void Run (float seconds)
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			for (int i = Math.Max (1, (int)Math.Round (seconds * fps)); i > 0; i--)
				Frame (1f / fps);
		}

		private static void Frame (float length)
		{
			Time.frame = length;
			MonoBehaviour[] newcomers = starting.ToArray ();
			starting.RemoveRange (0, newcomers.Length);
			foreach (MonoBehaviour behaviour in newcomers)
				Send (behaviour, "Start", null);
			foreach (GameObject go in objects.ToArray ())
				foreach (Component component in go.components.OfType<MonoBehaviour> ().ToArray ())
					Send (component, "Update", null);
			foreach (Routine routine in routines.ToArray ()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				if (wait != null && (routine.waited += Time.deltaTime) < wait.seconds)
					continue;
				routine.waited = 0;
				if (!routine.steps.MoveNext ())
					routines.Remove (routine);
			}
			Action[] answers = nextFrame.ToArray ();
			nextFrame.RemoveRange (0, answers.Length);
			foreach (Action answer in answers)
				answer ();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Drop (objects.Where (go => !go.kept).ToArray ());
				scenes [level] ();
			}
		}

		private static void Drop (GameObject[] gone)
		{
			foreach (GameObject go in gone) {
				objects.Remove (go);
				foreach (Component component in go.components)
					Send (component, "OnDisable", null);
			}
			starting.RemoveAll (behaviour => gone.Contains (behaviour.gameObject));
			routines.RemoveAll (routine => gone.Contains (routine.owner.gameObject));
		}

		internal static bool Send (Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] arguments = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}
	}

	/// <summary>Prints what a player would see change, once for each change.</summary>
	internal static class Log
	{
		internal static T Change<T> (string kind, string what, T was, T now)
		{
			if (!Equals (was, now))
				Console.WriteLine ("[" + kind + "] " + what + ": " + (now is bool ? ((bool)(object)now ? "shown" : "hidden") : string.Format (CultureInfo.InvariantCulture, "{0}", now)));
			return now;
		}
	}
}
