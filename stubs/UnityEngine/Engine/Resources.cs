// Stand-in for UnityEngine.Resources (Unity 4 engine API): Load reads Resources/<path>.json next to
// the binaries. {"type": "X", ...} is a ScriptableObject of class X with those fields; otherwise the
// file is a prefab: {"name", "active", "layer", "tag", "position", "rotation", "scale",
// "components": [{"type": "C", <field>: <value>...}], "children": [...]}, loaded as an inactive
// template outside the scene (Instantiate makes the live copy). Field values are described in
// Serializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static void Reset() { loaded.Clear(); Serializer.ResetAssets(); }

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object o) && o) return o;
			string file = Locate(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".json");
			if (file == null) return null;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			JsonElement root = doc.RootElement;
			string name = Path.GetFileName(path);
			if (root.TryGetProperty("type", out JsonElement type) && !root.TryGetProperty("components", out _) && !root.TryGetProperty("children", out _))
			{
				Type t = Serializer.FindType(type.GetString());
				if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) { Runtime.Report("Resources: no ScriptableObject class " + type.GetString() + " for " + path); return null; }
				ScriptableObject s = ScriptableObject.CreateInstance(t);
				s.name = name;
				loaded[path] = s;
				Serializer.Fill(s, root, null);
				o = s;
			}
			else o = loaded[path] = Serializer.BuildTree(root, name);
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		// The exact file, else the same path matched without regard to case (as Unity loads).
		static string Locate(string dir, string rel)
		{
			string exact = Path.Combine(dir, rel);
			if (File.Exists(exact)) return exact;
			foreach (string part in rel.Replace('\\', '/').Split('/'))
			{
				if (!Directory.Exists(dir)) return null;
				string next = null;
				foreach (string e in Directory.EnumerateFileSystemEntries(dir))
					if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { next = e; break; }
				if (next == null) return null;
				dir = next;
			}
			return File.Exists(dir) ? dir : null;
		}
	}
}
