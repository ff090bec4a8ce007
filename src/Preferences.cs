/*
 * Static wrappers over Unity's PlayerPrefs that pass the same keys and defaults straight through.
 * A bool reads back true only when the stored integer is exactly 1.
 */
using UnityEngine;

/// <summary>
/// Saved settings, over PlayerPrefs; bools are stored as 1 or 0.
/// </summary>
public class Preferences {

	public static string BACKGROUND_MUSIC = "backgroundMusic";
	public static string SOUND = "sound";

	public static bool GetBool(string key, bool defaultValue) {
		// The default goes in as 1 or 0, so a key that was never set reads back as defaultValue.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static float GetFloat(string key, float defaultValue) {
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
	}

	public static string GetString(string key, string defaultValue) {
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}
}
