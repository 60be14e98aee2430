// The XML reader: reads the team XML, help texts, the update server's version XML and the game server's replies, and reports back with SendMessage.
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// Every parser fills CONTROLLER and then calls back the handler GameObject that its caller set
/// beforehand: Loader for the game's own assets, PHPChallengeHandler for the challenge server's
/// replies, PHPHandler for the web edition's. A game-server reply is read by name: a value is the
/// root element's attribute of that name or, failing that, the text of the first element of that
/// name, e.g. &lt;reply status="1" uid="42"/&gt; or &lt;reply&gt;&lt;status&gt;1&lt;/status&gt;&lt;/reply&gt;.
/// A reply that cannot be read gives the status -1.
/// </summary>
public class XMLReader
{
	public static GameObject Loader;
	public static GameObject PHPChallengeHandler;
	public static GameObject PHPHandler;

	#region Team XML, help texts, version XML

	/// <summary>
	/// Reads the team XML in the layout SavePlayerPrefs.SetTeamList writes:
	/// cricket/schedule/League/team (name, group, abbrevation, ranking), each holding its fixtures as
	/// match elements (the opponent's team index) and its squad as PlayerDetails/player. The teams
	/// replace CONTROLLER.TeamList at once, then Loader gets XMLLoaded.
	/// </summary>
	public static void ParseXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		if (doc == null)
		{
			Debug.LogError("XMLReader: the team XML cannot be read.");
			return;
		}
		XmlNodeList teamNodes = doc.SelectNodes("/cricket/schedule/League/team");
		Team[] teams = new Team[teamNodes.Count];
		for (int i = 0; i < teamNodes.Count; i++)
		{
			teams[i] = ReadTeam(teamNodes[i]);
		}
		CONTROLLER.TeamList = teams;
		Reply(Loader, "XMLLoaded", null);
	}

	private static Team ReadTeam(XmlNode node)
	{
		Team team = new Team();
		team.teamName = Attr(node, "name", team.teamName);
		team.teamGroup = Attr(node, "group", team.teamGroup);
		team.abbrevation = Attr(node, "abbrevation", team.abbrevation);
		team.rank = Attr(node, "ranking", team.rank);

		XmlNodeList matchNodes = node.SelectNodes("match");
		team.MatchList = new MatchInfo[matchNodes.Count];
		for (int j = 0; j < matchNodes.Count; j++)
		{
			team.MatchList[j] = new MatchInfo();
			team.MatchList[j].teamID = ToInt(matchNodes[j].InnerText, 0);
		}

		XmlNodeList playerNodes = node.SelectNodes("PlayerDetails/player");
		team.PlayerList = new Player[playerNodes.Count];
		for (int k = 0; k < playerNodes.Count; k++)
		{
			XmlNode p = playerNodes[k];
			Player player = new Player();
			player.PlayerName = Attr(p, "name", player.PlayerName);
			player.ScoreboardName = player.PlayerName;
			player.PlayedMatches = Attr(p, "matches", player.PlayedMatches);
			player.PlayedInnings = Attr(p, "innings", player.PlayedInnings);
			player.PlayerAge = Attr(p, "age", player.PlayerAge);

			BatsmanInfo bat = player.BatsmanList;
			bat.BattingHand = Attr(p, "battingHand", bat.BattingHand);
			bat.Style = Attr(p, "battingStyle", bat.Style);
			bat.Runs = Attr(p, "runs", bat.Runs);
			bat.Average = Attr(p, "battingAverage", bat.Average);
			bat.Hundreds = Attr(p, "hundreds", bat.Hundreds);
			bat.Fifties = Attr(p, "fifties", bat.Fifties);
			bat.SRate = Attr(p, "strikeRate", bat.SRate);
			bat.Best = Attr(p, "battingBest", bat.Best);

			BowlerInfo bowl = player.BowlerList;
			bowl.BowlingHand = Attr(p, "bowlingHand", bowl.BowlingHand);
			bowl.Style = Attr(p, "bowlingStyle", bowl.Style);
			bowl.Wickets = Attr(p, "wickets", bowl.Wickets);
			bowl.Average = Attr(p, "bowlingAverage", bowl.Average);
			bowl.Economy = Attr(p, "econ", bowl.Economy);
			bowl.Best = Attr(p, "bowlingBest", bowl.Best);
			bowl.bowlingRank = Attr(p, "bowlingType", bowl.bowlingRank);
			bowl.bowlingOrder = ToInt(Attr(p, "bowlingOrder", null), bowl.bowlingOrder);

			// The writer adds isKeeper and isCaptain only to the player who is one.
			player.isKeeper = Attr(p, "isKeeper", "0") == "1";
			player.isCaptain = Attr(p, "isCaptain", "0") == "1";
			if (player.isKeeper)
			{
				team.KeeperIndex = k;
			}
			if (player.isCaptain)
			{
				team.CaptainIndex = k;
			}
			team.PlayerList[k] = player;
		}
		return team;
	}

	/// <summary>
	/// Reads help topics, &lt;helptexts&gt;&lt;help title="..."&gt;text&lt;/help&gt;...&lt;/helptexts&gt;,
	/// into CONTROLLER.HelpText in order, then Loader gets HelpLoaded.
	/// </summary>
	public static void LoadHelpText(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		if (doc == null)
		{
			Debug.LogError("XMLReader: the help text cannot be read.");
			return;
		}
		XmlNodeList nodes = doc.SelectNodes("/helptexts/help");
		HelpTextInfo[] help = new HelpTextInfo[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			help[i] = new HelpTextInfo();
			help[i].title = Attr(nodes[i], "title", string.Empty);
			help[i].desc = nodes[i].InnerText.Trim();
		}
		CONTROLLER.HelpText = help;
		Reply(Loader, "HelpLoaded", null);
	}

	/// <summary>
	/// Reads the update server's version XML, in the layout SavePlayerPrefs.SetVersionUpdate keeps
	/// it: wcc/store, version (a whole number), description (lines joined with '|') and link. Loader
	/// gets updateAppXMLLoaded; an unreadable version XML is logged and dropped.
	/// </summary>
	public static void versionParseXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int version;
		if (doc == null || !int.TryParse(ChildText(doc.DocumentElement, "version"), out version))
		{
			Debug.Log("App XML cannot be read.");
			return;
		}
		CONTROLLER.updatedVersion = version;
		CONTROLLER.updateDescription = ChildText(doc.DocumentElement, "description");
		CONTROLLER.updateAppLink = ChildText(doc.DocumentElement, "link");
		Reply(Loader, "updateAppXMLLoaded", null);
	}

	#endregion

	#region Challenge server replies

	// Status 0: the email is new (sign up), 1: it has an account (log in).
	public static void ValidateEmailXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "EmailValidateResponse", ReadStatus(Load(xmlStr)));
	}

	// The handler reads "1" (status), "2" (the new user id) and "3" (-1 when the reply is unreadable).
	public static void EmailRegisterXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		Hashtable table = new Hashtable();
		table["1"] = status;
		table["2"] = Value(doc, "uid");
		table["3"] = status == -1 ? -1 : 0;
		Reply(PHPChallengeHandler, "EmailRegisterResponse", table);
	}

	// Status 1: signed in, with the account's uid, username and picture; 0: wrong password.
	public static void EmailLoginXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			ReadAccount(doc);
		}
		Reply(PHPChallengeHandler, "EmailLoginResponse", status);
	}

	// Status 1: the picture is saved; its address, when given, becomes the player's picture.
	public static void UploadImageXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		string pic = Value(doc, "pic");
		if (status == 1 && pic != string.Empty)
		{
			CONTROLLER.ChallengeMyPic = pic;
		}
		Reply(PHPChallengeHandler, "UploadImageXMLResponse", status);
	}

	// Status 1: the Facebook user is registered, with their uid, username and picture.
	public static void FacebookRegisterXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			ReadAccount(doc);
		}
		Reply(PHPChallengeHandler, "FacebookRegisterResponse", status);
	}

	// Status 1: the player's challenges, those waiting for the player and those the player sent,
	// <reply status="1"><yourturn><challenge .../>...</yourturn><theirturn>...</theirturn></reply>
	// (each challenge as ReadChallenge reads it).
	public static void ChallengeXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			CONTROLLER.ChallengeYourTurnList = ReadChallenges(doc, "/*/yourturn/challenge");
			CONTROLLER.ChallengeTheirTurnList = ReadChallenges(doc, "/*/theirturn/challenge");
		}
		Reply(PHPChallengeHandler, "ChallengeXMLResponse", status);
	}

	// Status 1: the player's Facebook friends who play, as user elements (see ReadPlayers).
	public static void FBFriendXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "FacebookFriendsResponse", ReadPlayers(Load(xmlStr)));
	}

	// Status 1: found, with the opponent's uid, username, picture and buddy flag; 0: no one has
	// that email; 2: it is the player's own email.
	public static void EmailOpponentXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			CONTROLLER.RandomOppUserid = Value(doc, "uid");
			CONTROLLER.RandomOppUsername = Value(doc, "username");
			CONTROLLER.RandomOppFbpic = Value(doc, "pic");
			CONTROLLER.ChOpponentIsMyBuddy = ToInt(Value(doc, "buddy"), 0);
		}
		Reply(PHPChallengeHandler, "EmailOpponentResponse", status);
	}

	// Status 1: some players picked at random, as user elements.
	public static void RandomOpponentXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "RandomOpponentResponse", ReadPlayers(Load(xmlStr)));
	}

	// Status 1: the player's buddies, as user elements.
	public static void BuddyListXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "BuddyListXMLResponse", ReadPlayers(Load(xmlStr)));
	}

	// Status 1: the player's finished challenges, latest first, as challenge elements.
	public static void RecentlyPlayedListXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			CONTROLLER.RecentlyPlayedList = ReadChallenges(doc, "/*/challenge");
		}
		Reply(PHPChallengeHandler, "RecentlyPlayedListResponse", status);
	}

	public static void NewChallengeXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "NewChallengeResponse", ReadStatus(Load(xmlStr)));
	}

	// Status 1: the result is recorded; 2: the challenge was played already.
	public static void ChallengeResultXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "ChallengeResultResponse", ReadStatus(Load(xmlStr)));
	}

	public static void HideChallengeXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "HideChallengeResponse", ReadStatus(Load(xmlStr)));
	}

	// Status 1: the player's finished challenges counted: played, won, lost and tied.
	public static void StatisticsXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		int status = ReadStatus(doc);
		if (status == 1)
		{
			CONTROLLER.ChStatPlayed = ToInt(Value(doc, "played"), 0);
			CONTROLLER.ChStatWon = ToInt(Value(doc, "won"), 0);
			CONTROLLER.ChStatLost = ToInt(Value(doc, "lost"), 0);
			CONTROLLER.ChStatTied = ToInt(Value(doc, "tied"), 0);
		}
		Reply(PHPChallengeHandler, "StatisticsResponse", status);
	}

	public static void SaveChangesXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "SaveChangesXMLResponse", ReadStatus(Load(xmlStr)));
	}

	public static void setAsMyBuddyXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "setAsMyBuddyXMLResponse", ReadStatus(Load(xmlStr)));
	}

	public static void removeAsMyBuddyXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "removeAsMyBuddyXMLResponse", ReadStatus(Load(xmlStr)));
	}

	public static void clearChallengesXML(string xmlStr)
	{
		Reply(PHPChallengeHandler, "clearChallengesResponse", ReadStatus(Load(xmlStr)));
	}

	// The signed-in account of an email login or a Facebook registration.
	private static void ReadAccount(XmlDocument doc)
	{
		CONTROLLER.ChallengeMyUid = Value(doc, "uid");
		string name = Value(doc, "username");
		if (name != string.Empty)
		{
			CONTROLLER.ChallengeLoginData.UserName = name;
		}
		string email = Value(doc, "email");
		if (email != string.Empty)
		{
			CONTROLLER.ChallengeLoginData.Email = email;
		}
		CONTROLLER.ChallengeMyPic = Value(doc, "pic");
	}

	// Players in reply to a search, &lt;user uid="" username="" pic="" buddy="0|1"/&gt; each, become
	// CONTROLLER.PlayFriendList when the status is 1. Returns the status.
	private static int ReadPlayers(XmlDocument doc)
	{
		int status = ReadStatus(doc);
		if (status != 1)
		{
			return status;
		}
		XmlNodeList nodes = doc.SelectNodes("/*/user");
		FriendInfo[] players = new FriendInfo[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			players[i] = new FriendInfo();
			players[i].Uid = Attr(nodes[i], "uid", string.Empty);
			players[i].UserName = Attr(nodes[i], "username", string.Empty);
			players[i].ProfilePicture = Attr(nodes[i], "pic", string.Empty);
			players[i].IsBuddy = ToInt(Attr(nodes[i], "buddy", null), 0);
		}
		CONTROLLER.PlayFriendList = players;
		return status;
	}

	// A challenge from the player's side: matchid; uid, username, pic and buddy of the other player;
	// mode, type, runs, overs, reward and comment as the challenger sent them; challengerteam and
	// opponentteam; result ("new", "won", "lost", "tied") and daysleft.
	private static ChallengeData[] ReadChallenges(XmlDocument doc, string path)
	{
		XmlNodeList nodes = doc.SelectNodes(path);
		ChallengeData[] list = new ChallengeData[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			XmlNode n = nodes[i];
			ChallengeData c = new ChallengeData();
			c.MatchID = Attr(n, "matchid", c.MatchID);
			c.ChallengerUid = Attr(n, "uid", c.ChallengerUid);
			c.ChallengerName = Attr(n, "username", c.ChallengerName);
			c.ChallengerProfilePicture = Attr(n, "pic", c.ChallengerProfilePicture);
			c.IsBuddy = ToInt(Attr(n, "buddy", null), c.IsBuddy);
			c.Mode = Attr(n, "mode", c.Mode);
			c.Type = Attr(n, "type", c.Type);
			c.Runs = ToInt(Attr(n, "runs", null), c.Runs);
			c.Overs = ToInt(Attr(n, "overs", null), c.Overs);
			c.Reward = Attr(n, "reward", c.Reward);
			c.Comment = Attr(n, "comment", c.Comment);
			c.ChallengerTeam = ToInt(Attr(n, "challengerteam", null), c.ChallengerTeam);
			c.OpponentTeam = ToInt(Attr(n, "opponentteam", null), c.OpponentTeam);
			c.Result = Attr(n, "result", c.Result);
			c.DaysLeft = ToInt(Attr(n, "daysleft", null), c.DaysLeft);
			list[i] = c;
		}
		return list;
	}

	#endregion

	#region Web edition replies

	// The reply to Cricket and ContinueTournament. Status 1: the match id and the player's state as the game
	// server keeps it, under the names the game sends it (GameOver, the power-up actions): settings
	// ("music|commentary|confidence|replay|profiler|difficulty"), currencyPoints, capValue, numofwin, numofloss,
	// tournamentWonCount, tournamentSixes, tournamentStage, tournamentPlay, pointsTable ('&' sent as '$'),
	// BattingPowerUps, BowlingPowerUps; then the handler gets FacebookDataReaded. Any other status: the Facebook
	// session has expired, and the handler gets LogoutFromFacebook.
	public static void FaceBookParseXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		if (ReadStatus(doc) != 1)
		{
			Reply(PHPHandler, "LogoutFromFacebook", null);
			return;
		}
		CONTROLLER.facebookMatchID = Value(doc, "matchid");
		CONTROLLER.fbSettings = Value(doc, "settings");
		string[] settings = CONTROLLER.fbSettings.Split('|');
		if (settings.Length == 6)
		{
			CONTROLLER.BGMusicVal = ToInt(settings[0], CONTROLLER.BGMusicVal);
			CONTROLLER.CommentaryVal = ToInt(settings[1], CONTROLLER.CommentaryVal);
			CONTROLLER.ConfidenceVal = ToInt(settings[2], CONTROLLER.ConfidenceVal);
			CONTROLLER.canShowReplay = settings[3] == "True";
			CONTROLLER.canShowProfiler = settings[4] == "True";
			CONTROLLER.faceBookDifficulty = CONTROLLER.difficultyMode = settings[5];
		}
		CONTROLLER.PowerUpPoints = ToInt(Value(doc, "currencyPoints"), 0);
		UserStarCaps.beforeMatchCaps = ToInt(Value(doc, "capValue"), 0);
		AchievementList.NoOfWinInRow = ToInt(Value(doc, "numofwin"), 0);
		AchievementList.NoOfLoseInRow = ToInt(Value(doc, "numofloss"), 0);
		CONTROLLER.TournamentWonCount = ToInt(Value(doc, "tournamentWonCount"), 0);
		CONTROLLER.TournamentSixes = ToInt(Value(doc, "tournamentSixes"), 0);
		CONTROLLER.fbTournamentStage = Value(doc, "tournamentStage").Replace("$", "&");
		CONTROLLER.fbTournamentPlay = Value(doc, "tournamentPlay");
		// "team|overs": the overs index goes back with ContinueTournament.
		string[] play = CONTROLLER.fbTournamentPlay.Split('|');
		CONTROLLER.faceBookOvers = play.Length > 1 ? ToInt(play[1], 0) : 0;
		CONTROLLER.fbPointTable = Value(doc, "pointsTable").Replace("$", "&");
		PHPIntegrator.instance.SplitBattingPowerups(Value(doc, "BattingPowerUps"));
		PHPIntegrator.instance.SplitBowlingPowerups(Value(doc, "BowlingPowerUps"));
		Reply(PHPHandler, "FacebookDataReaded", null);
	}

	// Status 1: the settings are saved (the handler then loads the match).
	public static void SendSettingsReplyXML(string xmlStr)
	{
		Reply(PHPHandler, "SettingsReply", ReadStatus(Load(xmlStr)));
	}

	// The web edition's challenge reply, <reply status="1" func="sendChallenge"/>: the page function to call (with
	// none, the page is told "home") and the status (1: the page is told "sendChallenge").
	public static void SendChallengeReplyXML(string xmlStr)
	{
		XmlDocument doc = Load(xmlStr);
		CONTROLLER.fbChallengeFunc = Value(doc, "func");
		CONTROLLER.fbChallengeStatus = ReadStatus(doc);
	}

	// The web edition's acknowledgements (GameOver, AchievementsPosting, ...) have no callback: the
	// status is logged.
	public static void ReplyFromPHP(string action, string xmlStr)
	{
		CONTROLLER.XMLLog(action + " reply = " + ReadStatus(Load(xmlStr)));
	}

	#endregion

	#region Helpers

	// The parsed document, or null when the text is not well-formed XML.
	private static XmlDocument Load(string xmlStr)
	{
		if (string.IsNullOrEmpty(xmlStr))
		{
			return null;
		}
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlStr.Trim().TrimStart('\uFEFF'));
			return doc;
		}
		catch (XmlException)
		{
			return null;
		}
	}

	private static int ReadStatus(XmlDocument doc)
	{
		return ToInt(Value(doc, "status"), -1);
	}

	// The root's attribute of that name, else the text of the first element of that name, else "".
	private static string Value(XmlDocument doc, string name)
	{
		if (doc == null || doc.DocumentElement == null)
		{
			return string.Empty;
		}
		XmlAttribute attr = doc.DocumentElement.Attributes[name];
		if (attr != null)
		{
			return attr.Value.Trim();
		}
		XmlNodeList nodes = doc.GetElementsByTagName(name);
		if (nodes.Count > 0)
		{
			return nodes[0].InnerText.Trim();
		}
		return string.Empty;
	}

	private static string ChildText(XmlNode node, string name)
	{
		XmlNode child = node == null ? null : node.SelectSingleNode(name);
		return child == null ? string.Empty : child.InnerText.Trim();
	}

	private static string Attr(XmlNode node, string name, string fallback)
	{
		XmlAttribute attr = node.Attributes[name];
		return attr == null ? fallback : attr.Value;
	}

	private static int ToInt(string text, int fallback)
	{
		int value;
		if (text != null && int.TryParse(text.Trim(), out value))
		{
			return value;
		}
		return fallback;
	}

	private static void Reply(GameObject handler, string method, object value)
	{
		if (handler == null)
		{
			Debug.LogError("XMLReader: no handler for " + method);
			return;
		}
		if (value == null)
		{
			handler.SendMessage(method);
		}
		else
		{
			handler.SendMessage(method, value);
		}
	}

	#endregion
}
