// The start: a console program that does the Unity player's part and no more. It loads the first
// scene, runs frames of 1/30 s, turns typed commands into the input Unity and NGUI would deliver,
// and prints what the screen would show (the commands are listed in README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Options come in pairs. A trailing option with no value, and any unknown option together with
	/// its value, are skipped. The data directory is created first, one frame runs before the first
	/// screen print, and the result is always 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string data = "save", scene = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--scene") scene = args[i + 1];
			else if (args[i] == "--device") com.alvovan.UnityPlugin.UnityPluginMain.DeviceMac = args[i + 1];
			else if (args[i] == "--server")
			{
				// Without a colon only the host changes; "h:8080" sets host h and port 8080.
				string[] hostPort = args[i + 1].Split(':');
				NwDataList.gHost = hostPort[0];
				if (hostPort.Length > 1) NwDataList.gPort = int.Parse(hostPort[1]);
			}
		}
		Directory.CreateDirectory(data);
		Player.BuildScene = Scenes.Build;
		Player.Start(Path.GetFullPath(data), scene);
		Frame();
		Console.Write(View.Show());
		string line;
		// The loop ends when the game quits or input runs out. In the second case Application.Quit
		// runs below.
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			// A failing command prints its message and the loop goes on; the screen is printed
			// after every command either way.
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Console.Write(View.Show());
		}
		if (!Player.HasQuit) Application.Quit();
		return 0;
	}

	/// <summary>One frame; a network batch in flight is waited for, so its answer comes in game time.</summary>
	public static void Frame()
	{
		Player.Step();
		// After the step, this polls every 5 ms, at most 2000 times (about 10 s), while the socket
		// reports a connection, so a reply lands before the next frame.
		for (int n = 0; n < 2000 && NwSocket.gInstance.isConnected; n++) Thread.Sleep(5);
	}

	public static void Wait(float seconds)
	{
		// Seconds become 30 frames each, rounded: 0.3 gives 9 frames, 1.25 gives 38. It stops
		// early if the game quits.
		for (int n = (int)Math.Round(seconds * 30); n > 0 && !Player.HasQuit; n--) Frame();
	}

	public static void Command(string line)
	{
		// At most three words: the command, its first argument, and the rest kept whole, so "type
		// Name two words" keeps the space.
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "click":
				// Click takes everything after "click ", so names with spaces work. If Find throws
				// and the text is a listed button, the button is pressed instead; otherwise the
				// error goes up.
				string text = line.Substring(6).Trim();
				GameObject target = null;
				try { target = Find(text); }
				catch (Exception) when (Player.Buttons.Contains(text)) { }
				if (target == null)
				{
					Player.Press(text);
					Frame();
					break;
				}
				UIButton button = target.GetComponent<UIButton>();
				// The error message names only the first word of the target.
				if (button != null && !button.isEnabled) throw new Exception(arg + " is disabled");
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Frame();
				break;
			case "press":
				GameObject pressed = Find(arg);
				pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				Frame();
				// The release is skipped when the object was destroyed during the frame.
				if (pressed) pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Frame();
				break;
			case "type":
				Find(arg).GetComponent<UILabel>().text = words.Length > 2 ? words[2] : "";
				Frame();
				break;
			case "key":
				// The name must match a KeyCode member exactly, and it is delivered as a key
				// release.
				Player.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Frame();
				break;
			case "swipe":
				// From x y to x y: the touch begins, moves at 1/3, 2/3 and 3/3 of the way, then
				// ends, taking five frames. For 0 0 90 30 the moves are (30,10), (60,20) and
				// (90,30).
				string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Vector2 from = new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
				Vector2 to = new Vector2(float.Parse(p[3], CultureInfo.InvariantCulture), float.Parse(p[4], CultureInfo.InvariantCulture));
				Player.Touch(from, TouchPhase.Began);
				Frame();
				for (int i = 1; i <= 3; i++)
				{
					Player.Touch(new Vector2(from.x + (to.x - from.x) * i / 3f, from.y + (to.y - from.y) * i / 3f), TouchPhase.Moved);
					Frame();
				}
				Player.Touch(to, TouchPhase.Ended);
				Frame();
				break;
			case "goal":
				int count = 1;
				// A number gives that many goals with a ball chosen automatically; any other word
				// names the ball; no argument gives one goal.
				if (arg != null && !int.TryParse(arg, out count)) { Goal(Find(arg)); break; }
				for (int i = 0; i < count; i++) Goal(null);
				break;
			case "pause":
			case "resume":
				Player.Pause(words[0] == "pause");
				break;
			// Nothing to do, since the screen is printed after each command.
			case "show":
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				throw new Exception("unknown command " + words[0]);
		}
	}

	/// <summary>An object by name, or by a path of names from a root object.</summary>
	public static GameObject Find(string path)
	{
		// GameObject.Find is tried first. Otherwise a root whose name is the first segment is
		// searched with the rest of the path, and the result must be active. For "Hud/Live/Live0"
		// that is root "Hud", then "Live/Live0". It throws rather than returning null.
		GameObject found = GameObject.Find(path);
		if (found == null)
		{
			string[] names = path.Split('/');
			foreach (GameObject root in Player.Roots)
			{
				if (root.name != names[0]) continue;
				Transform t = names.Length > 1 ? root.transform.Find(path.Substring(names[0].Length + 1)) : root.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			throw new Exception("no object " + path);
		}
		return found;
	}

	/// <summary>What the physics reports when a ball drops through the hoop: In, then Out.</summary>
	static void Goal(GameObject ball)
	{
		// The hoop is the first TriggerGoalIn found in root order. Without a named ball, the first
		// rigidbody with a non-trigger collider is used.
		TriggerGoalIn hoop = null;
		foreach (GameObject root in Player.Roots)
		{
			if (hoop == null) hoop = root.GetComponentInChildren<TriggerGoalIn>();
			foreach (Rigidbody body in root.GetComponentsInChildren<Rigidbody>())
			{
				if (ball == null && body.collider != null && !body.collider.isTrigger) ball = body.gameObject;
			}
		}
		if (hoop == null || ball == null) throw new Exception("no hoop or ball");
		Player.Trigger("OnTriggerEnter", hoop.collider, ball.collider);
		Frame();
		// The out trigger is entered only if the hoop has one and the ball still exists. Then 0.3
		// s (9 frames) pass.
		if (hoop.mOut && ball) Player.Trigger("OnTriggerEnter", hoop.mOut.collider, ball.collider);
		Wait(0.3f);
	}
}
