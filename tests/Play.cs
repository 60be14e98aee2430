// Plays the game through the start (example/), as a person would: a new process on a device's PlayerPrefs file,
// typed commands on its standard input, and what it prints.
using System;
using System.Diagnostics;
using System.IO;

public class Play
{
	public string Output, Log;

	/// <summary>A fresh device: a PlayerPrefs file that does not exist yet.</summary>
	public static string NewDevice()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());
	}

	/// <summary>Starts the game on the device, types the commands, then quits.</summary>
	public static Play Run(string device, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.Environment["PLAYERPREFS_FILE"] = device;
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			System.Threading.Tasks.Task<string> log = p.StandardError.ReadToEndAsync();
			Play result = new Play { Output = p.StandardOutput.ReadToEnd() };
			p.WaitForExit();
			result.Log = log.Result;
			return result;
		}
	}

	/// <summary>Exceptions the game's scripts threw while it ran.</summary>
	public bool Failed { get { return Log.Contains("Exception in "); } }
}
