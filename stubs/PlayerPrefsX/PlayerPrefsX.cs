// Replacement for PlayerPrefsX: bools, longs and int/float/bool arrays stored over UnityEngine.PlayerPrefs (an array is one comma-separated string).
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

	public static string GetString(string key) { return PlayerPrefs.GetString(key, ""); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

	public static long GetLong(string key) { return GetLong(key, 0L); }

	public static long GetLong(string key, long defaultValue)
	{
		long value;
		if (PlayerPrefs.HasKey(key) && long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0) == 1 : defaultValue;
	}

	public static bool SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		return true;
	}

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

	public static bool SetIntArray(string key, int[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string[] parts = GetParts(key);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
		return values;
	}

	public static bool SetFloatArray(string key, float[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		string[] parts = GetParts(key);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
		return values;
	}

	public static bool SetBoolArray(string key, bool[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i] ? "1" : "0";
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		string[] parts = GetParts(key);
		bool[] values = new bool[parts.Length];
		for (int i = 0; i < parts.Length; i++) values[i] = parts[i] == "1";
		return values;
	}

	static string[] GetParts(string key)
	{
		string text = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, "") : "";
		return string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
	}
}
