// Plays the game through the start (example/), as a person would: a new process on a device's PlayerPrefs file,
// typed commands on its standard input, and what it prints.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Play
{
	public string Output, Log;

	/// <summary>A fresh device: a PlayerPrefs file that does not exist yet, in a folder of its own (the game keeps its files beside it).</summary>
	public static string NewDevice()
	{
		return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "device-" + Path.GetRandomFileName())).FullName, "prefs.txt");
	}

	/// <summary>
	/// Starts the game on the device, types the commands, then quits. As the start does, the game's http_proxy is
	/// the game server stand-in (started once for the test run), so no request leaves the machine.
	/// </summary>
	public static Play Run(string device, params string[] commands)
	{
		return Run(AppContext.BaseDirectory, null, device, commands, Proxy);
	}

	/// <summary>As Run, on a network that has dropped: only the connectivity check's page (www.google.com) answers.</summary>
	public static Play RunCutOff(string device, params string[] commands)
	{
		return Run(AppContext.BaseDirectory, null, device, commands, "http://127.0.0.1:" + cutOffPort.Value);
	}

	/// <summary>As Run, the web edition's build, its hosting page giving the parameters page (uid=...&amp;matchid=...).</summary>
	public static Play RunWeb(string page, string device, params string[] commands)
	{
		return Run(Path.Combine(AppContext.BaseDirectory, "web"), page, device, commands, Proxy);
	}

	static Play Run(string build, string page, string device, string[] commands, string proxy)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(build, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		if (page != null)
			start.Environment["WEB_PAGE"] = page;
		start.Environment["PLAYERPREFS_FILE"] = device;
		start.Environment["http_proxy"] = proxy;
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

	static readonly Lazy<int> serverPort = new Lazy<int>(StartServer);
	static readonly StringBuilder serverLog = new StringBuilder();
	static Process server;

	/// <summary>The game server stand-in as an http_proxy address.</summary>
	public static string Proxy { get { return "http://127.0.0.1:" + serverPort.Value; } }

	/// <summary>What the game server stand-in has logged so far: a line a request, with its answer.</summary>
	public static string ServerLog { get { lock (serverLog) return serverLog.ToString(); } }

	// The server ends when its standard input closes, that is when the test run ends.
	static int StartServer()
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " 0 --stdin")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		server = Process.Start(start);
		string first = server.StandardOutput.ReadLine();
		new Thread(delegate()
		{
			for (string line = server.StandardOutput.ReadLine(); line != null; line = server.StandardOutput.ReadLine())
				lock (serverLog)
					serverLog.AppendLine(line);
		}) { IsBackground = true }.Start();
		return int.Parse(first.Substring(first.LastIndexOf(':') + 1));
	}

	static readonly Lazy<int> cutOffPort = new Lazy<int>(StartCutOff);

	// The dropped network as a proxy: it answers the connectivity page and closes every other connection unanswered.
	static int StartCutOff()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(delegate()
		{
			while (true)
				using (TcpClient client = listener.AcceptTcpClient())
				{
					StreamReader request = new StreamReader(client.GetStream());
					string first = request.ReadLine();
					for (string line = first; !string.IsNullOrEmpty(line); line = request.ReadLine()) { }
					if (first != null && first.Contains("//www.google.com/"))
					{
						string page = "<html itemscope itemtype=\"http://schema.org/WebPage\"></html>";
						byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n" + page);
						client.GetStream().Write(reply, 0, reply.Length);
					}
				}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	/// <summary>Exceptions the game's scripts threw while it ran.</summary>
	public bool Failed { get { return Log.Contains("Exception in "); } }
}
