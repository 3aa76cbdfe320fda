// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine API): typed key/value pairs kept in
// persistentDataPath/PlayerPrefs.json ({"int": {...}, "float": {...}, "string": {...}}), read by
// Player.Start and written on Save and on Application.Quit.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void Save()
		{
			var doc = new Dictionary<string, Dictionary<string, object>>
				{ ["int"] = new Dictionary<string, object>(), ["float"] = new Dictionary<string, object>(), ["string"] = new Dictionary<string, object>() };
			foreach (var kv in values) doc[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
			try
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(doc, new JsonSerializerOptions { WriteIndented = true }));
			}
			catch (IOException e) { Runtime.Report("PlayerPrefs: cannot write " + FilePath + ": " + e.Message); }
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
			foreach (JsonProperty group in doc.RootElement.EnumerateObject())
				foreach (JsonProperty kv in group.Value.EnumerateObject())
					values[kv.Name] = group.Name == "int" ? kv.Value.GetInt32() : group.Name == "float" ? kv.Value.GetSingle() : (object)kv.Value.GetString();
		}
	}
}
