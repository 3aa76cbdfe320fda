// Stand-in for the Unity player itself (no Unity API): what the host and tests call to run the
// scripts. Entry points:
//   Player.BuildScene = name => ...   set by the host: builds a scene's root objects; called with the
//                                      scene name right after a load cleared the old scene.
//   Player.Start(persistentDataPath[, scene]) resets the engine, sets the data folder, loads PlayerPrefs
//                                      from it and loads scene 0 (Loading), or the scene named (one the
//                                      build does not list, as the editor plays it, goes after the others).
//   Player.Step()                     one frame of 1/30 s real time: input for this frame, Start of new
//                                      scripts, FixedUpdate (0.02 s steps of scaled time), Update,
//                                      coroutines and invokes, LateUpdate, OnGUI, end-of-frame coroutines,
//                                      destroys and screenshots, then a pending scene load.
//   Player.KeyUp(key)                 that key is released in the next frame (Input.GetKeyUp).
//   Player.Touch(pos, phase[, finger]) queues one touch for the next frame that has none for that
//                                      finger; a finger down and not moved reports Stationary.
//   Player.Trigger(message, a, b)     the physics reports a contact: message ("OnTriggerEnter", ...)
//                                      goes to a's object with b and to b's object with a.
//   Player.Pause(paused)              OnApplicationPause(paused) to every active script.
//   Player.Press(text)                a tap on the IMGUI button with that text: an OnGUI pass in which
//                                      GUI.Button answers true for it once.
//   Player.BuildFromJson(json)        a live object tree made from the prefab JSON shape (see
//                                      Resources); paths in fields may also name scene objects.
//   Player.HasQuit, Player.Roots (active scene roots in creation order), Player.Buttons (the texts
//   GUI.Button drew in the last OnGUI pass).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class Player
	{
		public static Action<string> BuildScene;
		public static readonly List<string> Buttons = new List<string>();
		internal static string pressed;

		static readonly List<KeyCode> keyUps = new List<KeyCode>();
		static readonly List<global::UnityEngine.Touch> queued = new List<global::UnityEngine.Touch>();
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static float fixedAccum;
		internal static bool inStep;

		public static bool HasQuit { get { return Application.quit; } }

		public static GameObject[] Roots
		{
			get
			{
				var l = new List<GameObject>();
				foreach (GameObject go in Runtime.objects) if (!go.destroyed && go.transform.parent == null && go.activeSelf) l.Add(go);
				return l.ToArray();
			}
		}

		public static void Start(string persistentDataPath, string firstScene = null)
		{
			Runtime.Reset(); Time.Reset(); Input.Reset(); Resources.Reset();
			keyUps.Clear(); queued.Clear(); fingers.Clear(); Buttons.Clear();
			fixedAccum = 0f;
			AudioListener.volume = 1f;
			Application.scenes = null; Application.level = Application.pendingLevel = -1; Application.pendingOp = null; Application.quit = false;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
			int first = firstScene == null ? 0 : Application.Scenes().IndexOf(firstScene);
			if (first < 0) { Application.scenes.Add(firstScene); first = Application.scenes.Count - 1; }
			Application.LoadNow(first);
		}

		public static void Step()
		{
			if (HasQuit) return;
			inStep = true;
			try { Frame(); }
			finally { inStep = false; }
		}
		static void Frame()
		{
			Time.Advance();
			Runtime.frame++;
			ApplyInput();
			Runtime.Starts();
			fixedAccum += Time.delta;
			for (int n = 0; fixedAccum >= Time.fixedStep && n < 10; n++)
			{
				fixedAccum -= Time.fixedStep;
				Time.fixedNow += Time.fixedStep;
				Time.inFixed = true;
				try { Runtime.Each("FixedUpdate"); }
				finally { Time.inFixed = false; }
			}
			Runtime.Starts();
			Runtime.Each("Update");
			Runtime.RunCoroutines(false);
			Runtime.RunInvokes();
			Runtime.Each("LateUpdate");
			Gui();
			Runtime.RunCoroutines(true);
			Runtime.EndOfFrameDestroys();
			Application.EndOfFrame();
			Input.down.Clear(); Input.up.Clear();
			Input.frameTouches = new global::UnityEngine.Touch[0];
		}

		public static void KeyUp(KeyCode key) { keyUps.Add(key); }
		public static void Touch(Vector2 position, TouchPhase phase) { Touch(position, phase, 0); }
		public static void Touch(Vector2 position, TouchPhase phase, int fingerId)
		{
			queued.Add(new global::UnityEngine.Touch { fingerId = fingerId, position = position, phase = phase });
		}

		static void ApplyInput()
		{
			foreach (KeyCode k in keyUps) { Input.up.Add(k); Input.held.Remove(k); }
			keyUps.Clear();
			var now = new SortedDictionary<int, global::UnityEngine.Touch>();
			for (int i = 0; i < queued.Count;)
				if (!now.ContainsKey(queued[i].fingerId)) { now[queued[i].fingerId] = queued[i]; queued.RemoveAt(i); }
				else i++;
			foreach (var f in fingers)
				if (!now.ContainsKey(f.Key)) now[f.Key] = new global::UnityEngine.Touch { fingerId = f.Key, position = f.Value, phase = TouchPhase.Stationary };
			var list = new List<global::UnityEngine.Touch>();
			foreach (var t in now.Values)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) fingers.Remove(t.fingerId);
				else fingers[t.fingerId] = t.position;
				list.Add(t);
			}
			Input.frameTouches = list.ToArray();
		}

		public static void Trigger(string message, Collider a, Collider b)
		{
			if (a) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (b) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}
		public static void Pause(bool paused) { Runtime.All("OnApplicationPause", paused); }

		public static void Press(string button)
		{
			pressed = button;
			Gui();
			pressed = null;
		}
		static void Gui() { Buttons.Clear(); Runtime.Each("OnGUI"); }

		public static GameObject BuildFromJson(string json)
		{
			using JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			GameObject root = Serializer.BuildTree(doc.RootElement, "GameObject", true);
			Runtime.MakeLive(root);
			return root;
		}
	}
}
