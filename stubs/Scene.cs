// Stand-in for the Unity engine's scene and for the host part of the Unity player: objects, their
// components and the messages the player sends them (Awake, OnEnable, Start, FixedUpdate, Update,
// Invoke). It is not the engine: one scene lives in memory, nothing is drawn, nothing moves by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object reads as null, as in Unity.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}
		public static bool operator == (Object a, Object b) {
			return (!a && !b) || ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Unity copies the original with all its components and children; this stub makes a new
		/// object with only a transform, named with (Clone), at the given place.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Unity destroys at the end of the frame and takes the children along; this stub marks and
		/// removes at once and leaves any children in the scene.
		/// </summary>
		public static void Destroy (Object target) {
			target.destroyed = true;
			if (target is GameObject g) {
				GameObject.scene.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			} else if (target is Component c) {
				c.gameObject.components.Remove (c);
			}
		}

		// One scene per run here: nothing is unloaded, so every object already outlives its scene.
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		bool self = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			// Every object here gets a RectTransform, where Unity gives one only to UI objects.
			transform = new RectTransform { gameObject = this };
			components.Add (transform);
			if (inScene)
				scene.Add (this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active => activeInHierarchy;

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (Engine.loaded && activeInHierarchy)
				Engine.Wake (c);
			return c;
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			self = value;
			if (Engine.loaded && was != activeInHierarchy)
				Engine.Activate (this, value);
		}

		// What the physics, the animations and the UI would send: a message to every script here.
		public void SendMessage (string methodName, object value = null) {
			int received = components.OfType<MonoBehaviour> ().ToList ().Count (c => Engine.Send (c, methodName, value));
			// Unity logs an error when no script receives the message; this stub throws.
			if (received == 0)
				throw new MissingMethodException (name + " has no receiver for " + methodName);
		}
	}

	public class Component : Object {
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here: setting it sends no OnEnable or OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}

		// The routine runs through to its end at once.
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) {
				if (routine.Current is IEnumerator inner)
					StartCoroutine (inner);
			}
		}
	}

	public class Transform : Component {
		Transform up;
		List<Transform> children = new List<Transform> ();
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public Transform parent {
			get => up;
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}

		public Transform Find (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}

		public Transform GetChild (int index) {
			return children [index];
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	/// <summary>The host's part: loads the scene built in code and runs its frames.</summary>
	public static class Engine {
		internal static bool loaded;
		internal static List<(MonoBehaviour who, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();

		/// <summary>Awake, then OnEnable, on every component of the active objects.</summary>
		public static void Load () {
			loaded = true;
			foreach (GameObject g in GameObject.scene.ToList ())
				foreach (Component c in g.components.ToList ())
					if (g.activeInHierarchy && !c.awake && !c.destroyed)
						Wake (c);
		}

		public static void Frame (float deltaTime = 0.02f) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame ();
			foreach (MonoBehaviour c in Running ())
				if (!c.started) {
					c.started = true;
					Send (c, "Start");
				}
			// Unity may run FixedUpdate several times or not at all in a frame; here it runs once
			// per frame.
			foreach (string message in new [] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour c in Running ())
					if (c.started && c.enabled && c.gameObject.activeInHierarchy && !c.destroyed)
						Send (c, message);
			foreach (var due in invokes.Where (i => i.at <= Time.time).ToList ()) {
				invokes.Remove (due);
				if (due.who)
					Send (due.who, due.method);
			}
		}

		/// <summary>An empty scene, prefs, time and records, between runs.</summary>
		public static void Reset () {
			GameObject.scene.ToList ().ForEach (Object.Destroy);
			invokes.Clear ();
			loaded = false;
			PlayerPrefs.prefs.Clear ();
			Time.time = 0;
			Time.deltaTime = 0.02f;
			Input.NextFrame ();
			Input.NextFrame ();
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Application.quitAsked = false;
			Application.openedURL = null;
			Application.systemLanguage = SystemLanguage.English;
			AudioListener.volume = 1;
			AndroidJavaObject.calls.Clear ();
			AndroidJavaObject.installed.Clear ();
			Social.Active = null;
			GooglePlayGames.PlayGamesPlatform.offline = false;
			GooglePlayGames.PlayGamesPlatform.InitializeInstance (null);
			AppodealAds.Unity.Api.Appodeal.loaded = true;
			AppodealAds.Unity.Api.Appodeal.shown = 0;
		}

		static List<MonoBehaviour> Running () {
			return GameObject.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ())
				.Where (c => c.awake && c.enabled).ToList ();
		}

		internal static void Wake (Component c) {
			if (!c.awake) {
				c.awake = true;
				Send (c, "Awake");
			}
			if (!(c is Behaviour b) || b.enabled)
				Send (c, "OnEnable");
		}

		internal static void Activate (GameObject g, bool on) {
			foreach (Component c in g.components.ToList ()) {
				if (on)
					Wake (c);
				else if (c.awake)
					Send (c, "OnDisable");
			}
			foreach (GameObject child in GameObject.scene.Where (o => o.transform.parent == g.transform && o.activeSelf).ToList ())
				Activate (child, on);
		}

		// Calls the script's method of that name, private ones included; false when it has none.
		internal static bool Send (Component c, string method, object value = null) {
			for (Type t = c.GetType (); t != null && c is MonoBehaviour; t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length <= 1);
				if (m != null) {
					m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 1 ? new [] { value } : null, null);
					return true;
				}
			}
			return false;
		}
	}
}
