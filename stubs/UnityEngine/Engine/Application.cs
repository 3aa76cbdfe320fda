// Stand-in for UnityEngine.Application (Unity 4 engine API): scenes are the GameLevelType names in
// enum order (index = value), then "Exit"; a load happens at the end of the frame (an async one a
// frame later), clears what DontDestroyOnLoad did not keep and asks the host (Player.BuildScene)
// to build the new scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Platform, reachability and screen size are fixed values in this stub, whereas Unity reports
	/// those of the device.
	/// </summary>
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public sealed class Application
	{
		internal static List<string> scenes;
		internal static int level = -1, pendingLevel = -1, pendingSince;
		internal static AsyncOperation pendingOp;
		internal static bool quit;
		static readonly List<KeyValuePair<string, int>> shots = new List<KeyValuePair<string, int>>();

		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		// The host stands in for an Android device (the plug-in stand-ins are the Android side).
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return level >= 0 ? Scenes()[level] : ""; } }

		internal static List<string> Scenes()
		{
			if (scenes != null) return scenes;
			scenes = new List<string>();
			Type t = Serializer.FindType("GameLevelType");
			if (t != null && t.IsEnum)
			{
				var values = (Array)Enum.GetValues(t);
				Array.Sort(values);
				foreach (object v in values) if (v.ToString() != "Count") scenes.Add(v.ToString());
			}
			scenes.Add("Exit");
			return scenes;
		}

		public static bool CanStreamedLevelBeLoaded(string levelName) { return Scenes().Contains(levelName); }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex >= 0 && levelIndex < Scenes().Count; }

		public static void LoadLevel(string name) { Request(Scenes().IndexOf(name), name, null); }
		public static void LoadLevel(int index) { Request(index, index.ToString(), null); }
		public static AsyncOperation LoadLevelAsync(string levelName) { var op = new AsyncOperation(); Request(Scenes().IndexOf(levelName), levelName, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { var op = new AsyncOperation(); Request(index, index.ToString(), op); return op; }

		static void Request(int index, string what, AsyncOperation op)
		{
			if (index < 0 || index >= Scenes().Count)
			{
				Debug.LogError("Level '" + what + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (pendingOp != null && pendingOp != op) pendingOp.done = true;
			pendingLevel = index; pendingOp = op; pendingSince = Time.frames + (Player.inStep ? 0 : 1);
		}

		// End of frame: a pending load runs (an async one in the frame after it was asked).
		internal static void EndOfFrame()
		{
			foreach (var s in shots) WriteBlankPng(s.Key, s.Value);
			shots.Clear();
			if (pendingLevel < 0) return;
			if (pendingOp != null && Time.frames <= pendingSince) return;
			LoadNow(pendingLevel);
		}
		internal static void LoadNow(int index)
		{
			AsyncOperation op = pendingOp;
			pendingLevel = -1; pendingOp = null;
			Runtime.ClearScene();
			level = index;
			if (Player.BuildScene != null)
				try { Player.BuildScene(Scenes()[index]); }
				catch (Exception e) { Runtime.Report("Exception building scene " + Scenes()[index] + ": " + e); }
			if (op != null) op.done = true;
		}

		public static void Quit()
		{
			if (quit) return;
			quit = true;
			Runtime.All("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which opens the URL in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { }

		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }
		public static void CaptureScreenshot(string filename, int superSize) { shots.Add(new KeyValuePair<string, int>(filename, Math.Max(superSize, 1))); }

		// A black RGB image of the screen's size (times superSize), as a valid PNG.
		static void WriteBlankPng(string file, int k)
		{
			string path = Path.IsPathRooted(file) ? file : Path.Combine(persistentDataPath, file);
			int w = Math.Max(1, Screen.width * k), h = Math.Max(1, Screen.height * k);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + 3 * w];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w); BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			try { Directory.CreateDirectory(Path.GetDirectoryName(path)); File.WriteAllBytes(path, png.ToArray()); }
			catch (IOException e) { Debug.LogError("CaptureScreenshot: " + e.Message); }
		}
		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int b = 0; b < 8; b++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, ~crc);
			s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub, unlike Unity, where width and height follow the actual
		/// display.
		/// </summary>
		internal static int w = 800, h = 480;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public sealed class Handheld
	{
		/// <summary>
		/// Empty in this stub, unlike Unity, which vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}
}
