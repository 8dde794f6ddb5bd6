// Part of the stand-in for the game engine's scripting API: saved preferences, kept in a file under EngineHost.DataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Preferences live in a text file under EngineHost.DataPath, one tab-separated type, key and
	/// value line each, and are reloaded when that path changes. They are written by Save, about
	/// once a second while changed, and at process exit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;
		static bool dirty;
		static DateTime lastFlush;

		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (values != null && loadedFrom == path) return values;
				if (values != null && dirty) Write(loadedFrom);
				values = new Dictionary<string, object>();
				loadedFrom = path;
				dirty = false;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string key = Unescape(parts[1]), text = Unescape(parts[2]);
						if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						else values[key] = text;
					}
				return values;
			}
		}

		static void Set(string key, object value) { Values[key] = value; dirty = true; }
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); dirty = true; Save(); }

		public static void Save()
		{
			if (values == null) return;
			Write(loadedFrom);
		}

		// The stand-in also saves on its own about once a second of wall time, so nothing is lost when the host stops.
		internal static void FlushNowAndThen()
		{
			if (!dirty || (DateTime.UtcNow - lastFlush).TotalSeconds < 1) return;
			Save();
		}

		static void Write(string path)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, sb.ToString());
			dirty = false;
			lastFlush = DateTime.UtcNow;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static PlayerPrefs()
		{
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { if (dirty) Save(); } catch (Exception) { } };
		}
	}
}
