using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>Runs the host as a player would: typed commands in, the printed screens out.</summary>
public static class HostRun
{
	public static string NewData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string data, string commands, string server = null, string device = null)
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
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
			host.StandardInput.Close();
			var error = host.StandardError.ReadToEndAsync();
			string output = host.StandardOutput.ReadToEnd();
			if (!host.WaitForExit(120000)) host.Kill();
			return output + error.Result;
		}
	}

	/// <summary>The screen printed after the last command.</summary>
	public static string Last(string output)
	{
		int at = output.LastIndexOf("\n> ", StringComparison.Ordinal);
		return at < 0 ? output : output.Substring(at);
	}
}
