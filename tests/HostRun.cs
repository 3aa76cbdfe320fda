using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>Runs the host as a player would: typed commands in, the printed screens out.</summary>
public static class HostRun
{
	public static string NewData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A save folder past the start: the tutorial offered, today's reward taken, so the host starts at Title.</summary>
	public static string NewUser(string more = "")
	{
		string data = NewData();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"string\":{\"gIsFirstCourse\":\"False\",\"gUserName\":\"a\",\"gLastTime\":\"" + DateTime.Now + "\"" + more + "}}");
		return data;
	}

	/// <summary>A value the game saved in the folder's PlayerPrefs.</summary>
	public static string Saved(string data, string key)
	{
		return Regex.Match(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")), "\"" + key + "\": \"([^\"]*)\"").Groups[1].Value;
	}

	/// <summary>The host's screens for these commands; a line "sleep S" is S seconds of the device clock passing before the next command is typed.</summary>
	public static string Run(string data, string commands, string server = null, string device = null, string scene = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8, StandardInputEncoding = new UTF8Encoding(false),
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(data);
		if (server != null)
		{
			start.ArgumentList.Add("--server");
			start.ArgumentList.Add(server);
		}
		if (device != null)
		{
			start.ArgumentList.Add("--device");
			start.ArgumentList.Add(device);
		}
		if (scene != null)
		{
			start.ArgumentList.Add("--scene");
			start.ArgumentList.Add(scene);
		}
		using (Process host = Process.Start(start))
		{
			var error = host.StandardError.ReadToEndAsync();
			var output = host.StandardOutput.ReadToEndAsync();
			foreach (string line in (commands.Replace("\r", "") + "\nquit").Split('\n'))
			{
				if (line.StartsWith("sleep ")) Thread.Sleep(int.Parse(line.Substring(6)) * 1000);
				else host.StandardInput.WriteLine(line);
			}
			host.StandardInput.Close();
			if (!host.WaitForExit(120000)) host.Kill();
			return output.Result + error.Result;
		}
	}

	/// <summary>The screen printed after the last command.</summary>
	public static string Last(string output)
	{
		int at = output.LastIndexOf("\n> ", StringComparison.Ordinal);
		return at < 0 ? output : output.Substring(at);
	}
}
