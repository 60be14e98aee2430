// The start's player: does the Unity player's part for the game's scripts. It points the engine stand-in at the
// scenes (example/Scenes), Resources/ and the PlayerPrefs file, loads the Preloader scene, runs frames and carries
// out typed commands: tap, type, key, alert, ball, pause, resume, page, wait, show, scene, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class UnityPlayer
{
	/// <summary>Seconds of game time run after each command.</summary>
	public const float SettleTime = 0.2f;

	public static string FindRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
				return d.FullName;
		return Directory.GetCurrentDirectory();
	}

	/// <summary>Starts the player as a device would: a fresh engine, then the first scene.</summary>
	public static void Boot()
	{
		string root = FindRoot();
		Engine.Reset();
		Engine.ScenesPath = Path.Combine(root, "example", "Scenes");
		Resources.RootPath = Path.Combine(root, "Resources");
		if (!Engine.Assemblies.Contains(typeof(LoadPlayerPrefs).Assembly))
			Engine.Assemblies.Add(typeof(LoadPlayerPrefs).Assembly);
		Application.ExternalCallHandler = HostingPage;
		// The device the build is made for.
		Application.platform = CONTROLLER.TargetPlatform == "android" ? RuntimePlatform.Android : CONTROLLER.TargetPlatform == "ios" ? RuntimePlatform.IPhonePlayer
			: CONTROLLER.TargetPlatform == "web" ? RuntimePlatform.WindowsWebPlayer : RuntimePlatform.WindowsPlayer;
		Engine.LoadNow("Preloader");
		Engine.Run(SettleTime);
	}

	/// <summary>
	/// The web edition's hosting page (every call the game makes to it is printed): it answers "sendunityUrl" with
	/// the game server's address and the page's parameters (WEB_PAGE, by default a signed-in test user's quick play),
	/// and "purchase" with the points paid for, none, as nothing is paid here.
	/// </summary>
	static void HostingPage(string function, object[] args)
	{
		string page = Environment.GetEnvironmentVariable("WEB_PAGE") ?? "uid=100000000000001&matchid=1&gametype=1&gamemode=0&token=token-100000000000001";
		if (function == "sendunityUrl")
			PHPIntegrator.instance.gameObject.SendMessage("sendunityUrl", "http://www.game-server.example/app/unity/unity.php&" + page);
		else if (function == "purchase")
			PHPIntegrator.instance.gameObject.SendMessage("InappStatus", "0");
	}

	// The game hides a control by moving it off to the side, or behind the UI camera (ControlPage's z -100); z -10
	// brings one forward.
	static bool InView(GameObject go)
	{
		Vector3 p = go.transform.position;
		return Math.Abs(p.x) < 1000 && Math.Abs(p.y) < 1000 && p.z > -50;
	}

	static bool Visible(GameObject go)
	{
		Renderer r = go.GetComponent<Renderer>();
		AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
		SpriteText text = go.GetComponent<SpriteText>();
		return go.activeInHierarchy && InView(go) && (r == null || r.enabled)
			&& (control == null || !control.IsHidden()) && (text == null || !text.IsHidden());
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>Finds an object by its path of names; among several, the one in view.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (go.name != parts[0] || !go.activeInHierarchy)
				continue;
			Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
			if (t != null && t.gameObject.activeInHierarchy)
				found.Add(t.gameObject);
		}
		return found.FirstOrDefault(Visible) ?? found.FirstOrDefault();
	}

	/// <summary>What is in view: every visible text and control, with its path.</summary>
	public static string Show()
	{
		StringWriter w = new StringWriter();
		foreach (GameObject go in Engine.SceneObjects().Where(g => g.transform.parent == null))
			ShowTree(go, w);
		if (EtceteraAndroidManager.AlertOpen)
			w.WriteLine("alert: " + EtceteraAndroidManager.LastAlert.Replace("\n", " | "));
		return w.ToString();
	}

	static void ShowTree(GameObject go, TextWriter w)
	{
		if (!go.activeInHierarchy)
			return;
		if (Visible(go))
		{
			AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>();
			SpriteText text = go.GetComponent<SpriteText>();
			string label = text != null ? text.Text : control != null ? control.Text : null;
			// EZGUI draws an inline RGBA(...) code as a colour, not as text.
			label = label == null ? null : System.Text.RegularExpressions.Regex.Replace(label, "RGBA\\([^)]*\\)", "");
			if (control != null || !string.IsNullOrEmpty(label))
				w.WriteLine(PathOf(go) + (control != null ? " [" + control.GetType().Name + StateText(control) + "]" : "") + (string.IsNullOrEmpty(label) ? "" : " \"" + label.Replace("\n", "\\n") + "\""));
		}
		foreach (Transform child in go.transform)
			ShowTree(child.gameObject, w);
	}

	static string StateText(AutoSpriteControlBase control)
	{
		if (control is UIStateToggleBtn)
			return " " + ((UIStateToggleBtn)control).StateName;
		if (control is UIRadioBtn)
			return ((UIRadioBtn)control).Value ? " on" : " off";
		return control.controlIsEnabled ? "" : " disabled";
	}

	static readonly string[] PageCalls = { "SaveChallengeSettings", "GetNewMatchID" };

	/// <summary>Carries out one typed command; returns false when the player should stop.</summary>
	public static bool Command(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
			case "press":
			{
				GameObject go = Find(arg);
				AutoSpriteControlBase control = go == null ? null : go.GetComponent<AutoSpriteControlBase>();
				if (control == null)
					output.WriteLine("no control " + arg);
				else if (!Visible(go))
					output.WriteLine("not in view " + arg);
				else if (words[0] == "press")
					Engine.Guard("press " + arg, control.Press);
				else
					Engine.Guard("tap " + arg, control.Tap);
				break;
			}
			case "type":
			{
				string[] p = arg.Split(new[] { ' ' }, 2);
				GameObject go = Find(p[0]);
				UITextField field = go == null ? null : go.GetComponent<UITextField>();
				if (field == null)
					output.WriteLine("no text field " + p[0]);
				else
					field.Text = p.Length > 1 ? p[1] : "";
				break;
			}
			case "key":
				Input.PressKey(arg.ToLowerInvariant() == "escape" ? KeyCode.Escape : KeyCode.S);
				break;
			case "alert":
				Engine.Guard("alert " + arg, () => EtceteraAndroidManager.PressAlertButton(arg));
				break;
			case "ball":
				// A delivery's outcome, standing in for the engine's run-up, shot and fielding; not while the app is
				// in the background or its blocker is up.
				bool bowled = false;
				if (GameModel.instance != null && CONTROLLER.GameIsOnFocus)
					Engine.Guard("ball " + arg, () => bowled = GameModel.instance.BallResult(arg));
				if (!bowled)
					output.WriteLine("no delivery " + arg);
				break;
			case "pause":
			case "resume":
				// The app goes to the background or comes back.
				foreach (GameObject go in Engine.SceneObjects())
					go.SendMessage("OnApplicationPause", words[0] == "pause", SendMessageOptions.DontRequireReceiver);
				break;
			case "page":
			{
				// The web edition's hosting page calls into the game: PHPIntegrator's SaveChallengeSettings or GetNewMatchID.
				string[] p = arg.Split(' ');
				GameObject go = GameObject.Find("PHPIntegrator");
				if (CONTROLLER.STORE != "facebook" || go == null || p.Length != 2 || p[0] != "PHPIntegrator" || !PageCalls.Contains(p[1]))
					output.WriteLine("no page call " + arg);
				else
					Engine.Guard("page " + arg, () => go.SendMessage(p[1]));
				break;
			}
			case "wait":
				Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return !Engine.QuitRequested;
			case "show":
				output.Write(Show());
				return true;
			case "scene":
				output.WriteLine("scene " + Application.loadedLevelName);
				return true;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command " + words[0]);
				return true;
		}
		Engine.Run(SettleTime);
		return !Engine.QuitRequested;
	}
}
