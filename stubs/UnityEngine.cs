// Stand-in for the Unity engine (UnityEngine), which is not here: a plain holder of the loaded
// scene's objects and components, the frame loop that sends the scripts their messages
// (Engine.cs) and the engine services the scripts call. Only the members that the game's
// scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Clones a prefab (or scene object) with its children and components, then wakes it.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
		{
			GameObject clone = Engine.Clone (original as GameObject, parent);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awaken (clone);
			return clone as T;
		}

		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				Engine.Remove (go);
			} else if (obj is Component c && c.gameObject != null) {
				// The component leaves its object's list at once, whereas Unity's Destroy takes
				// effect only at the end of the current frame.
				c.gameObject.components.Remove (c);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene;
		bool active = true;

		public string tag;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this };
			components.Add (transform);
			Engine.Add (this);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			if (value && inScene && !Engine.loading) {
				Engine.Awaken (this);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (inScene && !Engine.loading && activeInHierarchy) {
				Engine.Awaken (this);
			}
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () => Tree ().Where (o => o == this || o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();

		// Sends a message to every script on this object, as the physics and input do.
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Send (script, methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree () => new[] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Tree ()));
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) => Engine.Schedule (this, methodName, time, -1f);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.Schedule (this, methodName, time, repeatRate);
		/// <summary>
		/// This stub returns nothing, whereas Unity's StartCoroutine returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine (string methodName) => StartCoroutine (Engine.Send (this, methodName) as IEnumerator);
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent { get; private set; }

		public Transform GetChild (int index) => children [index];

		/// <summary>
		/// worldPositionStays is ignored, and position and rotation are plain fields that do not
		/// change with the parent, whereas Unity keeps the world pose when it is true.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays = true)
		{
			this.parent?.children.Remove (this);
			this.parent = parent;
			parent?.children.Add (this);
		}

		public void SetAsLastSibling ()
		{
			Transform p = parent;
			SetParent (p);
		}
	}

	// Every object's transform is a RectTransform here, as a UI object's is in Unity.
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> triggers = new List<string> ();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>
		/// A trigger stays in the list until ResetTrigger or Rebind, since no state machine
		/// consumes it, whereas Unity's Animator consumes it on a transition.
		/// </summary>
		public void SetTrigger (string name)
		{
			triggers.Remove (name);
			triggers.Add (name);
		}

		public void ResetTrigger (string name) => triggers.Remove (name);
		public void SetBool (string name, bool value) => bools [name] = value;

		public void Rebind ()
		{
			triggers.Clear ();
			bools.Clear ();
		}
	}

	public class RuntimeAnimatorController : Object { }
	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying is never reset in this stub, whereas Unity's turns false once the system has
		/// stopped and its particles are gone.
		/// </summary>
		public void Play () => isPlaying = true;
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public Collision2D (GameObject other) => gameObject = other;
		public GameObject gameObject { get; }
	}

	public enum RigidbodyType2D { Dynamic, Kinematic }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public Vector2 velocity;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public enum KeyCode { Escape, P, Joystick1Button15 }
	public enum TextAnchor { UpperCenter, MiddleCenter }
	public enum HorizontalWrapMode { Wrap, Overflow }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		/// <summary>
		/// This stub prints only x and y, unlike Unity's Vector3, which prints all three
		/// components.
		/// </summary>
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	// Keys and taps that the host pressed count for the one frame after.
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();
		static bool tapped, tapDown;

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		/// <summary>
		/// Only button 0 can read as down in this stub, whereas Unity reports each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && tapDown;

		public static void PressKey (KeyCode key) => pressed.Add (key);
		public static void Tap () => tapped = true;

		internal static void BeginFrame ()
		{
			down.UnionWith (pressed);
			pressed.Clear ();
			tapDown = tapped;
			tapped = false;
		}

		internal static void EndFrame ()
		{
			down.Clear ();
			tapDown = false;
		}
	}

	// Kept as Unity's player keeps them on the device: in PlayerPrefs.txt beside the program, a
	// line "key<tab>int or string<tab>value" each, read when the engine starts, written on each change.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static int GetInt (string key) => prefs.TryGetValue (key, out object v) && v is int i ? i : 0;
		public static string GetString (string key) => prefs.TryGetValue (key, out object v) && v is string s ? s : "";
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetString (string key, string value) => Set (key, value);

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Write ();
		}

		static void Set (string key, object value)
		{
			prefs [key] = value;
			Write ();
		}

		static void Write () => File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));

		internal static void Read ()
		{
			prefs.Clear ();
			if (!File.Exists (file)) {
				return;
			}
			foreach (string[] line in File.ReadAllLines (file).Select (l => l.Split ('\t', 3))) {
				prefs [line [0]] = line [1] == "int" ? int.Parse (line [2]) : line [2];
			}
		}
	}

	// Reads Resources/NAME.txt beside the program; a resource that is not there is null.
	public static class Resources
	{
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) } : null;
		}

		public static T Load<T> (string path) where T : Object => Load (path) as T;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
		public static float Min (float a, float b) => Math.Min (a, b);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static void OpenURL (string url) => Console.WriteLine ("opened " + url);

		// Ends the player: the host reads no further command.
		public static void Quit ()
		{
			Console.WriteLine ("application quit");
			Engine.HasQuit = true;
		}
	}

	// A local leaderboard: the best reported score per board.
	public static class Social
	{
		static readonly Dictionary<string, long> best = new Dictionary<string, long> ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			best [board] = Math.Max (score, best.GetValueOrDefault (board, long.MinValue));
			Console.WriteLine ("leaderboard " + board + ": score " + score + " reported");
			callback (true);
		}

		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine (best.Count == 0 ? "leaderboard: no scores" : string.Join ("; ", best.Select (b => "leaderboard " + b.Key + ": best " + b.Value)));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		// As in Unity, the scene changes at the end of the frame.
		public static void LoadScene (int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.sceneIndex };
	}
}
