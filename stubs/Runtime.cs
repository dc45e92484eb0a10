// Stand-in for the Unity player's runtime services: time, keys, scene loading, the screen, the log,
// PlayerPrefs (in memory) and Resources (blank placeholders: the game's prefabs are not written).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { Escape = 27 }

	public enum SystemLanguage { Belarusian = 2, English = 10, Russian = 30, Ukrainian = 37 }

	public static class Time {
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		/// <summary>The host presses a key; it reads as down during the next frame.</summary>
		public static void Press (KeyCode key) {
			pressed.Add (key);
		}

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);

		internal static void NextFrame () {
			down = pressed;
			pressed = new HashSet<KeyCode> ();
		}
	}

	public static class Application {
		/// <summary>The build index of the scene in play; the host sets it (a level's is its number + 4).</summary>
		public static int loadedLevel;
		/// <summary>The scene last asked for, by name or by build index.</summary>
		public static string loadedLevelName;
		public static bool quitAsked;
		public static string openedURL;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isEditor => false;
		public static string persistentDataPath => Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "persistentDataPath")).FullName;

		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}

		public static void LoadLevel (int index) {
			loadedLevel = index;
			loadedLevelName = index.ToString ();
		}

		public static void Quit () {
			quitAsked = true;
		}

		public static void OpenURL (string url) {
			openedURL = url;
		}
	}

	public static class Screen {
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key) => prefs.TryGetValue (key, out object v) && v is int i ? i : 0;
		public static float GetFloat (string key) => prefs.TryGetValue (key, out object v) && v is float f ? f : 0;
		public static string GetString (string key) => prefs.TryGetValue (key, out object v) && v is string s ? s : string.Empty;
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void SetFloat (string key, float value) => prefs [key] = value;
		public static void SetString (string key, string value) => prefs [key] = value;
	}

	public static class Resources {
		public static Object Load (string path) {
			return new GameObject (path, false);
		}
	}
}
