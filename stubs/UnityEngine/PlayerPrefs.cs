// Stand-in for the Unity engine: PlayerPrefs kept as JSON in Application.persistentDataPath/PlayerPrefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
						data[p.Key] = p.Value[0] == "i" ? int.Parse(p.Value[1], CultureInfo.InvariantCulture)
							: p.Value[0] == "f" ? float.Parse(p.Value[1], CultureInfo.InvariantCulture) : (object)p.Value[1];
				return data;
			}
		}

		public static void Reload() { data = null; }

		/// <summary>
		/// Changes stay in memory until Save is called; Unity also writes PlayerPrefs to disk on
		/// its own when the application quits.
		/// </summary>
		public static void Save()
		{
			var file = new Dictionary<string, string[]>();
			foreach (var p in Data)
				file[p.Key] = p.Value is int i ? new[] { "i", i.ToString(CultureInfo.InvariantCulture) }
					: p.Value is float f ? new[] { "f", f.ToString("R", CultureInfo.InvariantCulture) } : new[] { "s", (string)p.Value };
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void DeleteAll() { Data.Clear(); }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
	}
}
