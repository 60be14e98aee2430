// Stand-in for the game's PHP server and the other hosts the game calls: answers each request from its host, path and
// form fields, in the reply layout XMLReader reads (a reply's values are the root's attributes; lists are elements).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class GameServer
{
	/// <summary>The version the update server offers: newer than the game's own (CONTROLLER.versionNumber 1).</summary>
	public const int OfferedVersion = 2;
	const string Site = "http://www.game-server.example/app/challenge/";
	// A 1x1 transparent PNG: every picture the game loads.
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	class User
	{
		public string Uid, Email = string.Empty, UserName, Password, FbId, Pic = string.Empty;
		public HashSet<string> Buddies = new HashSet<string>();
	}

	class Challenge
	{
		public string Id, From, To, Mode, Type, Reward, Comment, Runs, Overs, FromTeam, ToTeam;
		// "new" until the opponent plays it, then "won", "lost" or "tied" as the opponent reported it.
		public string Result = "new";
		public DateTime Sent = DateTime.Now;
		public HashSet<string> HiddenBy = new HashSet<string>();
	}

	readonly List<User> users = new List<User>();
	readonly List<Challenge> challenges = new List<Challenge>();
	readonly Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]>();
	readonly List<string> devices = new List<string>();
	int webMatches = 1000;

	public Reply Answer(Request r)
	{
		if (r.Host == "www.game-server.example" && r.Path == "/app/challenge/challenge.php")
			return Xml(Action(r));
		if (r.Host == "www.game-server.example" && r.Path == "/app/challenge/uploadimage.php")
			return Xml(Upload(r));
		if (r.Host == "www.game-server.example" && r.Path == "/app/unity/unity.php")
			return Xml(WebEdition(r));
		if (r.Host == "www.game-server.example" && r.Path.StartsWith("/app/challenge/image/"))
		{
			byte[] png;
			return new Reply(200, "image/png", pictures.TryGetValue(r.Path.Substring(21).Replace(".png", string.Empty), out png) ? png : BlankPng);
		}
		if (r.Host == "www.updates.example" && r.Path.StartsWith("/mobile/appversionxml/"))
			return Xml(Version(r.Path.Substring(22).Replace(".xml", string.Empty)));
		if (r.Host == "www.google.com")
			return new Reply(200, "text/html", "<!doctype html><html itemscope itemtype=\"http://schema.org/WebPage\"><head><title>Search</title></head><body></body></html>");
		if (r.Host == "graph.facebook.com" && r.Path.EndsWith("/picture"))
			return new Reply(200, "image/png", BlankPng);
		if (r.Host == "graph.facebook.com")
		{
			string id = r.Path.Trim('/');
			return new Reply(200, "application/json", "{\"id\":\"" + id + "\",\"picture\":{\"data\":{\"url\":\"http://graph.facebook.com/" + id + "/picture\",\"is_silhouette\":true}}}");
		}
		return new Reply(404, "text/plain", "no such page");
	}

	static Reply Xml(XElement e) { return new Reply(200, "text/xml", e.ToString(SaveOptions.DisableFormatting)); }

	static XElement Status(int status, params object[] content) { return new XElement("reply", new XAttribute("status", status), content); }

	// The version XML, in the layout SavePlayerPrefs.SetVersionUpdate keeps: name is store + "free" or "paid".
	static XElement Version(string name)
	{
		string edition = name.EndsWith("free") ? "free" : "paid";
		return new XElement("wcc",
			new XElement("store", name.Substring(0, name.Length - 4) + "-" + edition),
			new XElement("version", OfferedVersion),
			new XElement("description", "Faster challenges against your friends.|New grounds for the WPL and FCL."),
			new XElement("link", "http://www.updates.example/mobile/download/" + name));
	}

	User ById(string uid) { return users.FirstOrDefault(u => u.Uid == uid); }

	User ByEmail(string email) { return users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)); }

	static object[] Account(User u) { return new object[] { new XAttribute("uid", u.Uid), new XAttribute("username", u.UserName), new XAttribute("email", u.Email), new XAttribute("pic", u.Pic) }; }

	static XElement Player(User u, User me) { return new XElement("user", Account(u), new XAttribute("buddy", me.Buddies.Contains(u.Uid) ? 1 : 0)); }

	XElement Action(Request r)
	{
		// The player asking: userid, or Challengeruid in newChallenge and challengeresult.
		User me = ById(r["userid"]) ?? ById(r["Challengeruid"]);
		switch (r["action"])
		{
			case "emailvalidate":
				return Status(ByEmail(r["email"]) != null ? 1 : 0);
			case "emailregister":
			{
				if (ByEmail(r["email"]) != null || r["password"].Length == 0)
					return Status(0);
				User u = new User { Uid = (users.Count + 1).ToString(), Email = r["email"], UserName = r["username"], Password = r["password"] };
				users.Add(u);
				return Status(1, new XAttribute("uid", u.Uid));
			}
			case "emaillogin":
			{
				User u = ByEmail(r["email"]);
				return u == null || u.Password != r["password"] ? Status(0) : Status(1, Account(u));
			}
			case "facebookregister":
			{
				User u = users.FirstOrDefault(x => x.FbId == r["fbuserid"] && x.FbId.Length > 0);
				if (u == null)
					users.Add(u = new User { Uid = (users.Count + 1).ToString(), FbId = r["fbuserid"] });
				u.UserName = r["username"];
				u.Email = r["emailid"];
				u.Pic = r["picture"];
				return Status(1, Account(u));
			}
			case "registerdevice":
			case "registeruserdevice":
				devices.Add(r["userid"] + ":" + r["registerid"]);
				return Status(1);
			case "unregisteruserdevice":
				devices.Remove(r["userid"] + ":" + r["registerid"]);
				return Status(1);
		}
		if (me == null)
			return Status(0);
		switch (r["action"])
		{
			case "userdetails":
				return Status(1,
					new XElement("yourturn", Mine(me).Where(c => c.To == me.Uid && c.Result == "new").Select(c => Entry(c, me))),
					new XElement("theirturn", Mine(me).Where(c => c.From == me.Uid).Select(c => Entry(c, me))));
			case "fbfriendlist":
			{
				string[] ids = r["id"].Split(',');
				return Status(1, users.Where(u => u != me && u.FbId != null && ids.Contains(u.FbId)).Select(u => Player(u, me)));
			}
			case "emailOpponent":
			{
				User u = ByEmail(r["email"]);
				return u == null ? Status(0) : u == me ? Status(2) : Status(1, Player(u, me).Attributes());
			}
			case "randommultiple":
				return Status(1, users.Where(u => u != me).OrderBy(u => Guid.NewGuid()).Take(10).Select(u => Player(u, me)));
			case "buddylist":
				return Status(1, me.Buddies.Select(ById).Select(u => Player(u, me)));
			case "recentplayed":
				return Status(1, challenges.Where(c => (c.From == me.Uid || c.To == me.Uid) && c.Result != "new").Reverse().Take(10).Select(c => Entry(c, me)));
			case "newChallenge":
			{
				if (ById(r["opponentuid"]) == null || r["Challengeruid"] != me.Uid)
					return Status(0);
				Challenge c = new Challenge
				{
					Id = (challenges.Count + 1).ToString(), From = me.Uid, To = r["opponentuid"], Mode = r["mode"], Type = r["type"], Runs = r["runs"],
					Overs = r["overs"], Reward = r["reward"], Comment = r["comment"], FromTeam = r["Challengerteam"], ToTeam = r["Opponentteam"]
				};
				challenges.Add(c);
				return Status(1, new XAttribute("matchid", c.Id));
			}
			case "challengeresult":
			{
				Challenge c = challenges.FirstOrDefault(x => x.Id == r["matchid"] && x.To == me.Uid);
				if (c == null)
					return Status(0);
				if (c.Result != "new")
					return Status(2);
				c.Result = r["result"];
				return Status(1);
			}
			case "hidechallenge":
			case "clearcompletedchallenges":
			{
				List<Challenge> found = Mine(me).Where(c => r["matchid"].Split(',').Contains(c.Id)).ToList();
				found.ForEach(c => c.HiddenBy.Add(me.Uid));
				return Status(found.Count > 0 ? 1 : 0);
			}
			case "statistics":
			{
				List<string> results = challenges.Where(c => (c.From == me.Uid || c.To == me.Uid) && c.Result != "new").Select(c => ResultFor(c, me)).ToList();
				return Status(1, new XAttribute("played", results.Count), new XAttribute("won", results.Count(x => x == "won")),
					new XAttribute("lost", results.Count(x => x == "lost")), new XAttribute("tied", results.Count(x => x == "tied")));
			}
			case "savechanges":
				// 2: the old password is wrong (a new password needs the old one).
				if (r["newpassword"].Length > 0 && r["oldpassword"] != me.Password)
					return Status(2);
				me.UserName = r["username"].Length > 0 ? r["username"] : me.UserName;
				me.Password = r["newpassword"].Length > 0 ? r["newpassword"] : me.Password;
				return Status(1);
			case "setbuddy":
			case "removebuddy":
				if (ById(r["buddyid"]) == null)
					return Status(0);
				if (r["action"] == "setbuddy")
					me.Buddies.Add(r["buddyid"]);
				else
					me.Buddies.Remove(r["buddyid"]);
				return Status(1);
		}
		return Status(0);
	}

	IEnumerable<Challenge> Mine(User me) { return challenges.Where(c => (c.From == me.Uid || c.To == me.Uid) && !c.HiddenBy.Contains(me.Uid)); }

	// The result as the viewer sees it: the opponent reported it, so the challenger sees it the other way round.
	static string ResultFor(Challenge c, User viewer)
	{
		if (viewer.Uid == c.To || c.Result == "new" || c.Result == "tied")
			return c.Result;
		return c.Result == "won" ? "lost" : "won";
	}

	// A challenge as the viewer sees it: uid, username and pic are the other player's.
	XElement Entry(Challenge c, User viewer)
	{
		User other = ById(c.From == viewer.Uid ? c.To : c.From);
		return new XElement("challenge", new XAttribute("matchid", c.Id), new XAttribute("uid", other.Uid), new XAttribute("username", other.UserName),
			new XAttribute("pic", other.Pic), new XAttribute("buddy", viewer.Buddies.Contains(other.Uid) ? 1 : 0), new XAttribute("mode", c.Mode),
			new XAttribute("type", c.Type), new XAttribute("runs", c.Runs), new XAttribute("overs", c.Overs), new XAttribute("reward", c.Reward),
			new XAttribute("comment", c.Comment), new XAttribute("challengerteam", c.FromTeam), new XAttribute("opponentteam", c.ToTeam),
			new XAttribute("result", ResultFor(c, viewer)), new XAttribute("daysleft", Math.Max(0, 7 - (int)(DateTime.Now - c.Sent).TotalDays)));
	}

	XElement Upload(Request r)
	{
		User u = ById(r["uid"]);
		byte[] image;
		if (u == null || !r.Files.TryGetValue("image", out image))
			return Status(0);
		pictures[u.Uid] = image;
		u.Pic = Site + "image/" + u.Uid + ".png";
		return Status(1, new XAttribute("pic", u.Pic));
	}

	// The web edition keeps each player's state (by Facebook uid) under the names the game sends it.
	static readonly string[] Kept = { "settings", "currencyPoints", "capValue", "numofwin", "numofloss", "tournamentWonCount",
		"tournamentSixes", "tournamentStage", "tournamentPlay", "pointsTable", "BattingPowerUps", "BowlingPowerUps" };
	readonly Dictionary<string, Dictionary<string, string>> webPlayers = new Dictionary<string, Dictionary<string, string>>();

	// A request with an empty access token finds the Facebook session expired (status 0). Cricket (the page's match)
	// and ContinueTournament (a new match) get the match id and the player's state; the others save what they send
	// of it, and a challenge sent (GameOver of "SendChallenge") is answered with the page function to call.
	XElement WebEdition(Request r)
	{
		if (r.Form.ContainsKey("token") && r["token"].Length == 0)
			return Status(0);
		Dictionary<string, string> state;
		if (!webPlayers.TryGetValue(r["uid"], out state))
			webPlayers[r["uid"]] = state = new Dictionary<string, string>();
		if (r["action"] == "Cricket" || r["action"] == "ContinueTournament")
			return Status(1, new XAttribute("matchid", r["action"] == "Cricket" ? r["matchid"] : (++webMatches).ToString()), state.Select(kv => new XAttribute(kv.Key, kv.Value)));
		foreach (string field in Kept.Where(r.Form.ContainsKey))
			state[field] = r[field];
		return r["matchResult"] == "SendChallenge" ? Status(1, new XAttribute("func", "sendChallenge")) : Status(1);
	}
}
