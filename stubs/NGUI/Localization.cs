// Stand-in for NGUI's Localization: a key/value table per language, loaded from a TextAsset.
// Format: CSV whose first line is `KEY,Language1,Language2...` and then `key,value1,value2...` rows
// (a value may be quoted, with "" for a quote; \n in a value is a new line), or plain `key = value` lines
// (the table then takes the asset's name as its language). Lines starting with // are skipped.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	public delegate void OnLocalizeNotification();

	public static OnLocalizeNotification onLocalize;
	public static bool localizationHasBeenSet;

	static readonly Dictionary<string, Dictionary<string, string>> mTables = new Dictionary<string, Dictionary<string, string>>();
	static readonly List<string> mLanguages = new List<string>();
	static string mLanguage;

	public static string[] knownLanguages { get { return mLanguages.ToArray(); } }

	public static string language
	{
		// Gives an empty string until a language is set or a table loaded, whereas NGUI reads the
		// choice saved in PlayerPrefs, defaulting to English, and loads it.
		get { return mLanguage ?? ""; }
		set
		{
			// Only switches the current table, even to a language with no table loaded; NGUI's
			// setter loads that language's data and saves the choice in PlayerPrefs.
			if (mLanguage == value) return;
			mLanguage = value;
			if (onLocalize != null) onLocalize();
		}
	}

	public static Dictionary<string, string> dictionary
	{
		get { Dictionary<string, string> t; return mLanguage != null && mTables.TryGetValue(mLanguage, out t) ? t : new Dictionary<string, string>(); }
	}

	static Dictionary<string, string> Table(string lang)
	{
		Dictionary<string, string> t;
		if (!mTables.TryGetValue(lang, out t))
		{
			t = new Dictionary<string, string>();
			mTables[lang] = t;
			mLanguages.Add(lang);
		}
		return t;
	}

	public static void Load(TextAsset asset)
	{
		if (asset == null) return;
		string lang = LoadText(asset.text, asset.name);
		if (lang != null) language = lang;
	}

	public static bool LoadCSV(TextAsset asset) { return asset != null && LoadText(asset.text, asset.name) != null; }

	// Reads the table; returns the language to use afterwards (null when nothing was read).
	static string LoadText(string text, string name)
	{
		if (string.IsNullOrEmpty(text)) return null;
		if (text[0] == '\uFEFF') text = text.Substring(1);
		localizationHasBeenSet = true;
		List<List<string>> rows = ReadCsv(text);
		if (rows.Count > 0 && rows[0].Count > 1 && rows[0][0].Trim().Equals("KEY", StringComparison.OrdinalIgnoreCase))
		{
			List<string> header = rows[0];
			for (int r = 1; r < rows.Count; ++r)
			{
				List<string> row = rows[r];
				string key = row[0].Trim();
				if (key.Length == 0 || key.StartsWith("//")) continue;
				for (int c = 1; c < header.Count && c < row.Count; ++c) Table(header[c].Trim())[key] = Unescape(row[c]);
			}
			string first = header[1].Trim();
			return mLanguage != null && mTables.ContainsKey(mLanguage) && header.Exists(h => h.Trim() == mLanguage) ? mLanguage : first;
		}

		string lang = string.IsNullOrEmpty(name) ? "Default" : name;
		Dictionary<string, string> table = Table(lang);
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			table[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1).Trim());
		}
		return lang;
	}

	static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false, any = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"') { sb.Append('"'); ++i; }
					else quoted = false;
				}
				else sb.Append(c);
			}
			else if (c == '"' && sb.Length == 0) { quoted = true; any = true; }
			else if (c == ',') { row.Add(sb.ToString()); sb.Length = 0; any = true; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				if (any || sb.Length > 0) { row.Add(sb.ToString()); rows.Add(row); }
				row = new List<string>();
				sb.Length = 0;
				any = false;
			}
			else { sb.Append(c); any = true; }
		}
		if (any || sb.Length > 0) { row.Add(sb.ToString()); rows.Add(row); }
		return rows;
	}

	static string Unescape(string s)
	{
		return s.Replace("\\n", "\n").Replace("\\t", "\t");
	}

	public static void Set(string languageName, Dictionary<string, string> dict)
	{
		Dictionary<string, string> t = Table(languageName);
		foreach (KeyValuePair<string, string> kv in dict) t[kv.Key] = kv.Value;
		localizationHasBeenSet = true;
		language = languageName;
	}

	// The value of key in the current language, or the key itself when the table lacks it.
	public static string Get(string key)
	{
		if (key == null) return null;
		Dictionary<string, string> t;
		string val;
		if (mLanguage != null && mTables.TryGetValue(mLanguage, out t) && t.TryGetValue(key, out val)) return val;
		return key;
	}

	public static bool Exists(string key)
	{
		Dictionary<string, string> t;
		return key != null && mLanguage != null && mTables.TryGetValue(mLanguage, out t) && t.ContainsKey(key);
	}

	public static string Format(string key, params object[] parameters) { return string.Format(Get(key), parameters); }
}
