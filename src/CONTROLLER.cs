// The global state: build settings, menus, teams, match, tournament, challenge and web-edition state.
using System;
using UnityEngine;

/// <summary>
/// Global state shared by every scene, held in static fields like Unity script globals. The store,
/// platform and edition are build-time choices: Game.csproj writes them into the assembly, and they
/// are readonly so nothing can switch them while the game runs.
/// </summary>
public static class CONTROLLER
{
	#region Build settings

	public static readonly string STORE = BuildSetting("Store");
	public static readonly string TargetPlatform = BuildSetting("TargetPlatform");
	public static readonly bool isFreeVersion = BuildSetting("Edition") == "free";
	// Set only in a WPL-only build, which has no landing page and starts in WPL mode.
	public static readonly bool WCCBuilt = false;

	public static int versionNumber = 1;
	public static bool isChallengeOn = true;

	#endregion

	#region Screen positions

	// Screens are shown by moving their root into view and hidden by moving it far off to the side.
	public static Vector3 SHOWPOS = new Vector3(0, 0, 0);
	public static Vector3 HIDEPOS = new Vector3(5000, 0, 0);
	public static float xOffSet = 0;

	#endregion

	#region Menus and scenes

	public static string CurrentMenu = "MainMenu";
	public static string gameMode = "WCC";
	public static int PlayModeSelected = 0;
	public static int PrefabCallingType = 0;
	public static int currentPageIndex = 0;
	public static string PopupText = string.Empty;
	public static bool SceneIsLoading = false;
	public static bool GameIsOnFocus = true;
	public static bool gameCompleted = false;
	public static bool GameStartsFromSave = false;
	public static string controlPageKeyOrTouch = "touch";
	public static string graphicsLevel = "high";
	public static bool LowEndMobile = false;
	public static bool isFullScreen = false;
	public static HelpTextInfo[] HelpText = new HelpTextInfo[0];

	#endregion

	#region Settings

	public static int BGMusicVal = 1;
	public static int CommentaryVal = 1;
	public static int ConfidenceVal = 0;
	public static int FacebookVal = 0;
	public static string difficultyMode = "medium";
	public static int BallSimulationToggle = 1;
	public static int tutorialToggle = 1;
	public static int wagonWheelToggle = 1;
	public static int infographicToggle = 1;
	public static bool canShowReplay = true;
	public static bool canShowProfiler = true;
	public static bool isConfidenceLevel = false;
	public static bool postToFB = false;
	public static bool canShowManualInst = true;
	public static string canShowReview = string.Empty;

	// Sound is a device here: the controller keeps what the game asks of it.
	public static SoundController sndController = new SoundController();

	#endregion

	#region Points, power-ups and achievements

	public static int PowerUpPoints = 0;
	public static int SelectedPowerup = 0;
	public static int TotalBattingPowerUps = 4;
	public static int TotalBowlingPowerUps = 5;
	public static bool powerUpIntroIsPlaying = false;
	// Ids of the achievements won in the current match, comma separated ("3,7").
	public static string achievements = string.Empty;

	// Seconds since the daily points were last given and since the update popup was last shown,
	// worked out as LoadPlayerPrefs does: from the second count saved under the key, or the whole
	// current second count when nothing is saved yet.
	public static long PointsAwardTimeDiff = SecondsSinceSaved("pointsinaday");
	public static long UpdateWizardTimeDiff = SecondsSinceSaved("newupdate");

	#endregion

	#region Teams and the match

	// Null until the team XML is first read; LoadPlayerPrefs uses that to run the one-time start.
	public static Team[] TeamList = null;
	public static int[] Overs = new int[] { 5, 10, 15, 20, 25, 30 };
	public static int oversSelectedIndex = 0;
	public static int totalOvers = 0;
	public static int totalWickets = 10;
	public static int myTeamIndex = 0;
	public static int opponentTeamIndex = 1;
	public static int EditTeamIndex = 0;
	public static int EditPlayerIndex = 0;
	public static bool TeamEdited = false;
	public static bool GoodMatch = false;
	public static int tossWonBy = 0;
	public static int meFirstBatting = 0;
	public static int gameWonBy = 0;
	public static int TargetToChase = 0;
	public static int BattingTeamIndex = 0;
	public static int BowlingTeamIndex = 1;
	public static int StrikerIndex = 0;
	public static int NonStrikerIndex = 1;
	public static string StrikerHand = "right";
	public static int CurrentBowlerIndex = 0;
	public static int BowlerType = 0;
	public static int wickerKeeperIndex = 0;
	public static int[] FielderArray = new int[10];
	public static int fielderChangeIndex = 0;
	public static bool PowerPlay = false;
	public static int firstTimeInTheGame = 0;
	public static int[] barChartDisplayOver = new int[3];

	#endregion

	#region WCC tournament

	public static int TournamentStage = 0;
	public static bool TournamentStart = false;
	public static int TournamentWonCount = 0;
	public static int TournamentSixes = 0;
	public static int GroupMatchID = 0;
	public static int QualifierMatchID = 0;
	public static int previousWinCount = 0;
	public static int NextRoundQualification = 3;
	public static int myTeamPosition = 0;
	public static int oppTeamPosition = 0;
	public static string storedLeagueResult = string.Empty;
	public static string QuaterFinalList = string.Empty;
	public static string SemiFinalList = string.Empty;
	public static string FinalList = string.Empty;

	#endregion

	#region WPL/FCL tournament

	public static int TotalWPLTeams = 30;
	public static int PlayingWPLTeams = 10;
	public static int[] WPLTeamList = new int[0];
	public static string[] WPLLeagueMatches = new string[0];
	public static string[] WPLPointsTable = new string[0];
	public static int[] SortedPointsTable = new int[0];
	public static int WPLMyTeamIndex = 0;
	public static int WPLTeamIndexA = 0;
	public static int WPLTeamIndexB = 1;
	public static int WPLPlayingTeamA = 0;
	public static int WPLPlayingTeamB = 1;
	public static int WPLBattingTeamIndex = 0;
	public static int WPLBowlingTeamIndex = 1;
	public static string PlayOffMode = string.Empty;
	public static int PlayOffMatchID = 0;

	#endregion

	#region Online challenges

	public static string PHPChallengeURL = "http://www.game-server.example/app/challenge/challenge.php";
	public static string UploadImagePHP = "http://www.game-server.example/app/challenge/uploadimage.php";
	public static ChallengeLoginInfo ChallengeLoginData = new ChallengeLoginInfo();
	// Null while no one is signed in.
	public static string ChallengeMyUid = null;
	public static string ChallengeMyPic = string.Empty;
	public static Texture2D MyProfileImage = null;
	public static Texture2D DefaultFbpic = null;
	public static ChallengeData[] ChallengeYourTurnList = new ChallengeData[0];
	public static ChallengeData[] ChallengeTheirTurnList = new ChallengeData[0];
	public static ChallengeData[] RecentlyPlayedList = new ChallengeData[0];
	public static FriendInfo[] PlayFriendList = new FriendInfo[0];
	public static string ChallengeCurrentMatchid = string.Empty;
	public static string challengeOppUserid = string.Empty;
	public static string challengeStatus = string.Empty;
	public static int challengeModeIndex = 0;
	public static int difficultyIndex = 1;
	public static string RandomOppUserid = string.Empty;
	public static string RandomOppUsername = string.Empty;
	public static string RandomOppFbpic = string.Empty;
	public static int ChOpponentIsMyBuddy = 0;
	public static string FbFriendIDStr = string.Empty;
	public static string username = string.Empty;
	public static bool ChallengeRecursion = false;
	public static int ChallengeRecursionStart = 0;
	public static bool showChallengedPopup = false;
	public static bool isTimedOut = false;
	public static bool isTimedOutDuringLogin = false;
	public static bool canSendPushNotification = true;
	public static string deviceRegistrationID = string.Empty;
	// The player's challenge statistics, read by XMLReader.StatisticsXML: finished challenges and their results.
	public static int ChStatPlayed = 0, ChStatWon = 0, ChStatLost = 0, ChStatTied = 0;

	#endregion

	#region Web ("facebook") edition

	public static string PHPBaseURL = "http://www.game-server.example/app/unity/unity.php";
	public static string PHPData = string.Empty;
	public static string facebookUserID = string.Empty;
	public static string facebookMatchID = string.Empty;
	public static string accessToken = string.Empty;
	public static int faceBookGameType = 0;
	public static int faceBookGameMode = 0;
	public static string faceBookDifficulty = "medium";
	public static int faceBookOvers = 0;
	public static int facebookGameStatus = 0;
	public static string fbSettings = string.Empty;
	public static string fbPointTable = string.Empty;
	public static string fbTournamentPlay = string.Empty;
	public static string fbTournamentStage = string.Empty;
	public static string fbChallengeFunc = string.Empty;
	public static int fbChallengeStatus = 0;
	public static int fbMyTeamLogo = 0;
	public static int fbMyTeamUniform = 0;
	public static int fbOppTeamLogo = 1;
	public static int fbOppTeamUniform = 1;
	public static bool fbLogout = false;
	public static bool fbTesting = false;

	#endregion

	#region Ads and app updates

	public static string adType = string.Empty;
	public static bool receivedAdEvent = false;
	public static string updateAppXMLLink = string.Empty;
	public static string updateAppLink = string.Empty;
	public static string updateDescription = string.Empty;
	public static int updatedVersion = 0;

	#endregion

	#region Functions

	public static void QuitApp()
	{
		Application.Quit();
	}

	/// <summary>
	/// Returns src with every occurrence of find replaced by replaceWith; a null or empty src comes
	/// back unchanged.
	/// </summary>
	public static string ReplaceStr(string src, string find, string replaceWith)
	{
		if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(find))
		{
			return src;
		}
		return src.Replace(find, replaceWith ?? string.Empty);
	}

	// Log of the game-server requests and replies.
	public static void XMLLog(string msg)
	{
		Debug.Log("XML: " + msg);
	}

	// Log of the steps of the in-app Facebook sign-in.
	public static void inAppLog(string msg)
	{
		Debug.Log("InApp: " + msg);
	}

	private static string BuildSetting(string key)
	{
		foreach (System.Reflection.AssemblyMetadataAttribute metadata in typeof(CONTROLLER).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
		{
			if (metadata.Key == key)
			{
				return metadata.Value;
			}
		}
		return null;
	}

	private static long SecondsSinceSaved(string key)
	{
		long now = DateTime.Now.Ticks / 10000000;
		long saved;
		if (PlayerPrefs.HasKey(key) && long.TryParse(PlayerPrefs.GetString(key), out saved))
		{
			return now - saved;
		}
		return now;
	}

	#endregion
}
