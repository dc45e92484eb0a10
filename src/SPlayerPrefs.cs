/*
 * Forwards every save read and write unchanged to Unity's PlayerPrefs, so callers get its
 * defaults: a missing key reads as 0, 0f or an empty string.
 */
using UnityEngine;

// Сохранения игры, напрямую через PlayerPrefs
public static class SPlayerPrefs {

	public static int GetInt (string key) {
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value) {
		PlayerPrefs.SetInt (key, value);
	}

	public static string GetString (string key) {
		return PlayerPrefs.GetString (key);
	}

	public static void SetString (string key, string value) {
		PlayerPrefs.SetString (key, value);
	}

	public static float GetFloat (string key) {
		return PlayerPrefs.GetFloat (key);
	}

	public static void SetFloat (string key, float value) {
		PlayerPrefs.SetFloat (key, value);
	}
}
