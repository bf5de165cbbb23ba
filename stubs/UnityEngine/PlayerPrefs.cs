// Stand-in for UnityEngine.PlayerPrefs: kept in memory; when FilePath is set, written there (JSON) on every change and read by Load().
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_FilePath;

		// Setting it loads the file when it exists.
		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				if (value != null && File.Exists(value))
					Load();
			}
		}

		public static void Load()
		{
			s_Values.Clear();
			// An empty file, as touch makes it, holds no prefs yet.
			if (s_FilePath == null || !File.Exists(s_FilePath) || new FileInfo(s_FilePath).Length == 0)
				return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(s_FilePath)))
			{
				JsonElement part;
				if (doc.RootElement.TryGetProperty("int", out part))
					foreach (JsonProperty p in part.EnumerateObject())
						s_Values[p.Name] = p.Value.GetInt32();
				if (doc.RootElement.TryGetProperty("string", out part))
					foreach (JsonProperty p in part.EnumerateObject())
						s_Values[p.Name] = p.Value.GetString();
			}
		}

		public static void Save()
		{
			if (s_FilePath == null)
				return;
			Dictionary<string, int> ints = new Dictionary<string, int>();
			Dictionary<string, string> strings = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				if (kv.Value is int)
					ints[kv.Key] = (int)kv.Value;
				else
					strings[kv.Key] = (string)kv.Value;
			}
			Dictionary<string, object> all = new Dictionary<string, object>();
			all["int"] = ints;
			all["string"] = strings;
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_FilePath));
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(s_FilePath, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void ClearMemory()
		{
			s_Values.Clear();
		}

		static void Set(string key, object value)
		{
			s_Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return s_Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (s_Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			s_Values.Clear();
			Save();
		}
	}
}
