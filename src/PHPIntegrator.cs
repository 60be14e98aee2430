/*
 * Connects the cricket game to a PHP game server reached through a web page. It reads launch
 * parameters into the static CONTROLLER state, posts form requests for match data, settings,
 * results, challenges, achievements and power-ups, and passes the replies to XMLReader. Awake
 * registers the instance and starts reading parameters. sendunityUrl parses them, GetFacebookData
 * fetches match data, and FacebookDataReaded and then ImageLoaded set up tournament state and
 * spawn the LoadScene prefab. Each request carries the uid and the game type and mode that
 * ParseParams stored, so parsing must happen first. In the editor some requests use bundled text
 * instead of the network, and network requests append their outcome to CONTROLLER.PHPData.
 */
using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Kept alive across scene loads by Awake, so coroutines started on it keep running after the scene
/// changes.
/// </summary>
[Serializable]
public class PHPIntegrator : MonoBehaviour
{
	/// <summary>
	/// Static handle to the component; the most recent Awake overwrites it, so with several copies
	/// only the last one is reachable here.
	/// </summary>
	[NonSerialized]
	public static PHPIntegrator instance;
	/// <summary>
	/// XML reply text that GetFacebookData and GetNewMatchID parse in the editor instead of calling
	/// the server; it must be assigned for those editor paths to work.
	/// </summary>
	public TextAsset tempFBXML;
	// Use this for initialization
	protected virtual void Awake ()
	{
		// Registers this object before anything else so that other code and XMLReader can reach it
		// as soon as the scene starts.
		instance = this;
		// XMLReader keeps a reference to this GameObject.
		XMLReader.PHPHandler = gameObject;
		// Without this the handler and its running requests would be destroyed on the next scene
		// load.
		DontDestroyOnLoad (gameObject);
		// The if/else below has no braces, so it is the only statement governed by this check: on
		// any other STORE value, no parameters are read at startup.
		if (CONTROLLER.STORE == "facebook")
		if (Application.isEditor)//In Web player : TRUE, but in Browser : FALSE
			sendunityUrl ("http://203.0.113.219/gameserver/unity/unity.php&uid=100000000000001&matchid=1142&gametype=2&gamemode=0&token=YOUR_ACCESS_TOKEN");
		else
			Application.ExternalCall ("sendunityUrl");
		
	}
	
	/// <summary>
	/// Entry point that only starts the match-data coroutine; StartCoroutine needs this object to
	/// be active.
	/// </summary>
	public virtual void GetPHPLink()
	{
		StartCoroutine (GetFacebookData ());
	}
	
	/// <summary>
	/// Takes the launch string in the form
	/// "base&amp;uid=..&amp;matchid=..&amp;gametype=..&amp;gamemode=..[&amp;token=..]" and then
	/// flags test mode. It is called directly in the editor, and outside the editor ExternalCall
	/// invokes the page function of the same name.
	/// </summary>
	public virtual void sendunityUrl (string basePath)
	{
		// Parsing must finish before the comparison below, because it is what sets PHPBaseURL.
		ParseParams (basePath);
		
		// fbTesting is true only when the parsed base path equals the fixed path that Awake passes
		// in the editor.
		if (CONTROLLER.PHPBaseURL == "http://203.0.113.219/gameserver/unity/unity.php")
			CONTROLLER.fbTesting = true; 
		else
			CONTROLLER.fbTesting = false;
	}
	
	#region Facebook Data Fetching
	
	/// <summary>
	/// Reads the parameters by position, not by key name, so their order in the string is what
	/// counts. Example: "base&amp;uid=7&amp;matchid=3&amp;gametype=2&amp;gamemode=0" sets
	/// PHPBaseURL "base", user "7", match "3", type 2 (gameMode "WPL") and mode 0. With fewer than
	/// five '&amp;' segments, or a segment without '=', the array indexing throws.
	/// </summary>
	private void ParseParams (string url)
	{
		string strPath;
		string[] tempStr;
		string[] strParams;
		strParams = url.Split (new char[]{'&'});
		strPath = strParams [0] as string;
		CONTROLLER.PHPBaseURL = strPath;
		strPath = strParams [1] as string;
		// Only the text after the first '=' is kept; a value that itself contains '=' would be cut
		// at its next '='.
		tempStr = strPath.Split (new char[]{'='});
		CONTROLLER.facebookUserID = tempStr [1] as string;
		strPath = strParams [2] as string;
		tempStr = strPath.Split (new char[]{'='});
		CONTROLLER.facebookMatchID = tempStr [1] as string;
		strPath = strParams [3] as string;
		tempStr = strPath.Split (new char[]{'='});
		// Throws FormatException if the value is not an integer.
		CONTROLLER.faceBookGameType = int.Parse (tempStr [1] as string);
		// Types 1, 2 and 3 map to the mode names used throughout the game. Any other number leaves
		// CONTROLLER.gameMode as it was.
		if (CONTROLLER.faceBookGameType == 1)
			CONTROLLER.gameMode = "WCC";
		else if (CONTROLLER.faceBookGameType == 2)
			CONTROLLER.gameMode = "WPL";
		else if (CONTROLLER.faceBookGameType == 3)
			CONTROLLER.gameMode = "FCL";
		strPath = strParams [4] as string;
		tempStr = strPath.Split (new char[]{'='});
		CONTROLLER.faceBookGameMode = int.Parse (tempStr [1] as string);
		// The token segment is optional. When it is absent, accessToken keeps whatever value it
		// already had.
		if (strParams.Length >= 6) {
			strPath = strParams [5] as string;
			tempStr = strPath.Split (new char[]{'='});
			CONTROLLER.accessToken = tempStr [1] as string;
		}
		
	}
	
	
	/// <summary>
	/// Resets the local settings to defaults, then asks the server for the match data and passes
	/// the reply to XMLReader.FaceBookParseXML.
	/// </summary>
	public virtual IEnumerator GetFacebookData()
	{
		// These defaults are set before the request in both editor and player, so a reply that
		// carries settings can overwrite them.
		CONTROLLER.BGMusicVal = 1;
		CONTROLLER.CommentaryVal = 1;
		CONTROLLER.difficultyMode = "medium";
		CONTROLLER.ConfidenceVal = 0;
		CONTROLLER.FacebookVal = 0;
		
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "Cricket");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("token", CONTROLLER.accessToken);
		
		// In the editor the form built above is not sent; the bundled XML is parsed at once, so
		// this path needs no server.
		if (Application.isEditor) {
			XMLReader.FaceBookParseXML (tempFBXML.text);
			yield break;	
		} else {
			WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
			// Suspends the coroutine until the request finishes or fails; download.error is empty
			// on success.
			yield return download;
			
			if (!String.IsNullOrEmpty (download.error)) {
				// PHPData grows with every request as a running text log of actions and replies.
				CONTROLLER.PHPData += "action = cricket error" + "\n" + download.error ;
				ShowErrorPopup (download.error);
				yield break;
			} else {
				CONTROLLER.PHPData += "action = cricket success" + "\n" + download.text ;
				XMLReader.FaceBookParseXML (download.text);
				yield break;	
			}
		}
	}
	
	/// <summary>
	/// Shows a "Saving data..." loading page and posts a ContinueTournament request with
	/// difficulty, confidence and overs. The reply goes through the same XML parser as the initial
	/// match data.
	/// </summary>
	public virtual IEnumerator GetNewMatchID()
	{
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		// The loading page is not destroyed in this method, so whatever handles the parsed reply
		// has to remove or replace it.
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "23_LoadingPage";
		tempGO.transform.localPosition = new Vector3(0,0,1);
		tempGO.SendMessage("UpdateText","Saving data...");

		WWWForm form = new WWWForm ();
		form.AddField ("action", "ContinueTournament");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("difficulty", CONTROLLER.faceBookDifficulty);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("overs", CONTROLLER.faceBookOvers);
		form.AddField ("token", CONTROLLER.accessToken);

		if (Application.isEditor) {
			XMLReader.FaceBookParseXML (tempFBXML.text);
			yield break;	
		} else {
			WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
			yield return download;

			// Unlike GetFacebookData, a failure here shows no popup and instead sends the page
			// back through the "home" callback.
			if (!String.IsNullOrEmpty (download.error)) {
				CONTROLLER.PHPData += "action = cricket error" + "\n" + download.error;
				CallBackToPHP ("home");//if save fails call home
				yield break;
			} else {
				CONTROLLER.PHPData += "action = cricket success" + "\n" + download.text;
				XMLReader.FaceBookParseXML (download.text);
				yield break;	
			}
		}
	}
	
	
	
	/// <summary>
	/// Outside the editor the profile images are downloaded before ImageLoaded continues setup; in
	/// the editor the downloads are skipped.
	/// </summary>
	public virtual void FacebookDataReaded()
	{
		if(Application.isEditor)
			ImageLoaded();
		else
			StartCoroutine (LoadfacebookImages ());
	}
	
	/// <summary>
	/// Visits every player of every team in CONTROLLER.TeamList one after another, each waiting for
	/// its download to finish, then calls ImageLoaded once all are done. Total time is the sum of
	/// the downloads.
	/// </summary>
	private IEnumerator LoadfacebookImages ()
	{
		//For 2 Teams
		int i;
		int j;
		int noOfTeams = 2;
		int noOfPlayers = 11;
		for (i = 0; i < CONTROLLER.TeamList.Length; i += 1) {
			for (j = 0; j < CONTROLLER.TeamList[i].PlayerList.Length; j += 1) {
				// A new 4x4 placeholder texture is made for every player first, so each player has
				// a texture object even before loading.
				CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = new Texture2D (4, 4, TextureFormat.ARGB32, false);
				
				// Players with a null or empty URL go straight to the bundled default profile
				// picture.
				if (CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl != string.Empty && CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl != null) {
					WWW www = null;
					www = new WWW (CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl);
					yield return www;
					// On success the downloaded image replaces the placeholder's contents; any
					// error falls back to the default picture instead.
					if (www.isDone && (www.error == null || www.error == string.Empty)) {
						www.LoadImageIntoTexture (CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D);
					} else {
						CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = Resources.Load("Uniform/FBProfile") as Texture2D;
					}
				} else {
					CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = Resources.Load("Uniform/FBProfile") as Texture2D;
				}
			}
		}
		// Called only after the loops finish, so scene loading starts once every player's picture
		// is settled.
		ImageLoaded ();
	}
	
	/// <summary>
	/// Turns the tournament strings from the server into CONTROLLER state, then spawns the
	/// LoadScene prefab. Game mode 3 is the tournament path; every other mode becomes a single
	/// match with my team 0 against team 1.
	/// </summary>
	public virtual void ImageLoaded()
	{
		int i;
		int j;
		
		if (CONTROLLER.faceBookGameMode == 3)
		{
			CONTROLLER.PlayModeSelected = 1;
			// An empty or null stage string means a fresh tournament: progress counters are reset
			// and, for the league modes, team order and points are started from scratch.
			if (CONTROLLER.fbTournamentStage == string.Empty || CONTROLLER.fbTournamentStage == null)
			{
				CONTROLLER.TournamentStage = 0;
				CONTROLLER.previousWinCount = 0;
				CONTROLLER.GroupMatchID = 0;
				CONTROLLER.storedLeagueResult = string.Empty;
				
				if (CONTROLLER.gameMode == "WCC")
				{
					// In the world cup mode the player's team is the logo index from the server
					// rather than slot 0.
					CONTROLLER.myTeamIndex = CONTROLLER.fbMyTeamLogo;
				}
				else if (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
				{
					CONTROLLER.myTeamIndex = 0;
					
					// The team list is always 10 long but filled only up to PlayingWPLTeams, so
					// that count must not exceed 10.
					CONTROLLER.WPLTeamList = new int[10];
					for( i = 0; i < CONTROLLER.PlayingWPLTeams; i += 1)
						CONTROLLER.WPLTeamList[i] = i;
					
					CONTROLLER.WPLPointsTable = new string[CONTROLLER.PlayingWPLTeams];
					for(i = 0; i < CONTROLLER.PlayingWPLTeams; i += 1)
						CONTROLLER.WPLPointsTable[i] = "0&0&0&0&0&0";
				}
			}
			else
			{
				string[] tempStr = null;
				// fbTournamentPlay is "teamIndex|oversIndex", the same shape SendGameOverData
				// sends back as tournamentPlay. Example: "4|1" gives team 4 and overs index 1.
				tempStr = CONTROLLER.fbTournamentPlay.Split('|');
				
				CONTROLLER.myTeamIndex = int.Parse(tempStr[0] as string);
				CONTROLLER.WPLMyTeamIndex = int.Parse(tempStr[0] as string);
				CONTROLLER.oversSelectedIndex = int.Parse(tempStr[1] as string);
				
				if (CONTROLLER.gameMode == "WCC")
				{
					// World cup stage string: the stage number first, then three fields whose
					// meaning depends on the stage. Example: "0|2|5|r" is the group stage with 2
					// previous wins, group match 5 and stored results "r".
					tempStr = CONTROLLER.fbTournamentStage.Split('|');
					CONTROLLER.TournamentStage = int.Parse(tempStr[0] as string);
					
					if (CONTROLLER.TournamentStage == 0)
					{
						CONTROLLER.previousWinCount = int.Parse(tempStr[1] as string);
						CONTROLLER.GroupMatchID = int.Parse(tempStr[2] as string);
						CONTROLLER.storedLeagueResult = tempStr[3] as string;
					}
					else if (CONTROLLER.TournamentStage == 1)
					{
						CONTROLLER.myTeamPosition = int.Parse(tempStr[1] as string);
						CONTROLLER.oppTeamPosition = int.Parse(tempStr[2] as string);
						CONTROLLER.QuaterFinalList = tempStr[3] as string;
					}
					else if (CONTROLLER.TournamentStage == 2)
					{
						CONTROLLER.myTeamPosition = int.Parse(tempStr[1] as string);
						CONTROLLER.oppTeamPosition = int.Parse(tempStr[2] as string);
						CONTROLLER.SemiFinalList = tempStr[3] as string;
					}
					else if (CONTROLLER.TournamentStage == 3)
					{
						CONTROLLER.myTeamPosition = int.Parse(tempStr[1] as string);
						CONTROLLER.oppTeamPosition = int.Parse(tempStr[2] as string);
						CONTROLLER.FinalList = tempStr[3] as string;
					}
				}
				else if (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
				{
					// League stage string: stage 0 carries the group match and stored results,
					// stage 1 three playoff fields rejoined with '|', and stage 2 one playoff
					// field.
					tempStr = CONTROLLER.fbTournamentStage.Split('|');
					CONTROLLER.TournamentStage = int.Parse(tempStr[0] as string);
					
					if (CONTROLLER.TournamentStage == 0)
					{
						CONTROLLER.GroupMatchID = int.Parse(tempStr[1] as string);
						CONTROLLER.storedLeagueResult = tempStr[2] as string;
					}
					else if (CONTROLLER.TournamentStage == 1)
					{
						CONTROLLER.PlayOffMode = tempStr[1] as string;
						CONTROLLER.PlayOffMode += "|" + (tempStr[2] as string);
						CONTROLLER.PlayOffMode += "|" + (tempStr[3] as string);
					}
					else if (CONTROLLER.TournamentStage == 2)
					{
						CONTROLLER.PlayOffMode = tempStr[1] as string;
					}
					
					// The team list and points table are rebuilt on every resume. Points are
					// restored only in the group stage, so in playoff stages the table holds
					// nulls.
					CONTROLLER.WPLTeamList = new int[10];
					for(i = 0; i < CONTROLLER.PlayingWPLTeams; i += 1)
						CONTROLLER.WPLTeamList[i] = i;
					
					CONTROLLER.WPLPointsTable = new string[CONTROLLER.PlayingWPLTeams];
					
					if (CONTROLLER.TournamentStage == 0)
					{
						// fbPointTable must have at least PlayingWPLTeams '|'-separated entries,
						// one per team in slot order, or the indexing throws.
						string[] tempPointStr = CONTROLLER.fbPointTable.Split('|');
						for(i = 0; i < CONTROLLER.PlayingWPLTeams; i += 1)
							CONTROLLER.WPLPointsTable[i] = tempPointStr[i] as string;
					}
				}
			}
		}
		else
		{
			CONTROLLER.PlayModeSelected = 0;
			CONTROLLER.myTeamIndex = 0;
			CONTROLLER.opponentTeamIndex = 1;
		}
		
		
		// Spawning this prefab is the handoff to the next scene for both the tournament and
		// single-match paths.
		GameObject prefabGO = Resources.Load("Prefabs/LoadScene") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "LoadScene";
		tempGO.transform.localPosition = new Vector3(0,0,1);
	}
	#endregion
	
	/// <summary>
	/// Sends the chosen confidence and difficulty to the server and passes the reply to
	/// XMLReader.SendSettingsReplyXML. In the editor it uses the bundled SettingsReply text and
	/// replaces the PHPData log with it instead of appending.
	/// </summary>
	public virtual IEnumerator SaveChallengeSettings ()
	{
		
		
		
		if (Application.isEditor) {
			TextAsset tmpTxt = Resources.Load ("SettingsReply") as TextAsset;
			
			CONTROLLER.PHPData = tmpTxt.text;
			XMLReader.SendSettingsReplyXML(tmpTxt.text);
			
			yield break;	
		}
		
		int diffint = 0;
		// Difficulty is sent as a number: "easy" is 0, "medium" is 1, and any other value,
		// including null, is 2.
		if (CONTROLLER.difficultyMode == "easy")
			diffint = 0;
		else if (CONTROLLER.difficultyMode == "medium")
			diffint = 1;
		else
			diffint = 2;
		
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "confidenceLevel");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		// The match and user ids are sent a second time under camelCase keys beside the lowercase
		// ones.
		form.AddField ("matchID", CONTROLLER.facebookMatchID);
		form.AddField ("userID", CONTROLLER.facebookUserID);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("difficulty", diffint);
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = confidenceLevel failed" + "\n" + download.error;
			ShowErrorPopup (download.error);
			yield break;
		}
		
		CONTROLLER.PHPData += "action = confidenceLevel success" + "\n" + download.text;
		XMLReader.SendSettingsReplyXML(download.text);
		
	}
	
	/// <summary>
	/// Posts an achievement id and the player's permission to post. The caption, picture, link and
	/// description are always sent empty, whatever the arguments hold. The reply goes to
	/// XMLReader.ReplyFromPHP tagged "AchievementsPosting".
	/// </summary>
	public virtual IEnumerator PostToFacebook (int ID, string facebookStr, string caption, string picPath, string link)
	{
		string canFBPost = null;
		// The flag is sent as the literal text "true" or "false", not as a number.
		if (CONTROLLER.postToFB)
			canFBPost = "true";
		else
			canFBPost = "false";
		
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "AchievementsPosting");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("post", canFBPost);
		form.AddField ("AchieveID", ID);
		form.AddField ("description", string.Empty);
		form.AddField ("link", string.Empty);
		form.AddField ("caption", string.Empty);
		form.AddField ("picture", string.Empty);
		
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = AchievementsPosting failed" + "\n" + download.error;
			ShowErrorPopup (download.error);
			yield break;
		}
		
		CONTROLLER.PHPData += "action = AchievementsPosting success" + "\n" + download.text;
		
		XMLReader.ReplyFromPHP ("AchievementsPosting", download.text);		
	}
	
	/// <summary>
	/// Sends the full end-of-match record: scores for both sides, tournament progress, currency,
	/// caps, win and loss streaks, settings and token. It shows a "Please wait..." page and sets
	/// powerUpIntroIsPlaying until the reply arrives.
	/// </summary>
	public virtual IEnumerator SendGameOverData (string resultStr, string tournamentStage, string WPLPointsTable)
	{
		CONTROLLER.powerUpIntroIsPlaying = true;
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "23_LoadingPage";
		tempGO.SendMessage("UpdateText","Please wait...");
		tempGO.transform.localPosition = new Vector3(0,0,1);
		
		// Fours are worth 6, sixes 8, wickets 10, and maidens and HOF entries 50 each, while runs,
		// winning and round-entry points count once. Example: 40 runs, 3 fours, 2 sixes and 1
		// wicket give 40+18+16+10 = 84.
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) +
			(CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + 
				CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;
		
		// Caps for this match are a plain sum of the eight cap sources; capValue below adds them
		// to beforeMatchCaps without changing it.
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + 
			UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + 
				UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		int difficultyIndex;
		if (CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if (CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1;
		else
			difficultyIndex = 2;
		
		// Every '&' in the stage and points strings is sent as '$'. For example, a points entry
		// "0&0&0&0&0&0" travels as "0$0$0$0$0$0".
		string tourStage = CONTROLLER.ReplaceStr(tournamentStage, "&", "$");
		WPLPointsTable = CONTROLLER.ReplaceStr(WPLPointsTable, "&", "$");

		WWWForm form = new WWWForm ();
		form.AddField ("action", "GameOver");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("matchResult", resultStr);
		form.AddField ("matchStats", CONTROLLER.facebookGameStatus);
		// Batting figures come from my team's entry and bowling figures from the opponent's, so
		// myTeamIndex and opponentTeamIndex must both be valid indexes into TeamList.
		form.AddField ("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField ("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField ("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField ("sixes", CurrencyPoints.SixPoints);
		form.AddField ("fours", CurrencyPoints.FourPoints);
		form.AddField ("runsGiven", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores);
		form.AddField ("ballsBowled", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchBalls);
		form.AddField ("wicketsTaken", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets);
		form.AddField ("extrasBowled", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchExtras);
		form.AddField ("tournamentStage", tourStage);
		// Rebuilds the "teamIndex|oversIndex" string that ImageLoaded reads back from
		// fbTournamentPlay on resume.
		form.AddField ("tournamentPlay", (CONTROLLER.myTeamIndex + "|" + CONTROLLER.oversSelectedIndex));
		form.AddField ("tournamentSixes", CONTROLLER.TournamentSixes);
		form.AddField ("pointsTable", WPLPointsTable);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField ("numofwin", AchievementList.NoOfWinInRow);
		form.AddField ("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("currentcapValue", UserStarCaps.inMatchCaps);
		int _gameType;
		// This numeric type is derived from the mode name: WCC gives 1, WPL gives 2, and anything
		// else gives 3.
		if (CONTROLLER.gameMode == "WCC")
			_gameType = 1;
		else if (CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;
		
		form.AddField ("gameType", _gameType);
		form.AddField ("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField ("achievements", CONTROLLER.achievements);
		// Settings are six '|'-separated fields: music, commentary, confidence, replay, profiler
		// and difficulty name. AcceptChallengeDataToPHP reads fields 2 and 5 of this layout back
		// from fbSettings.
		form.AddField ("settings", CONTROLLER.BGMusicVal + "|" + CONTROLLER.CommentaryVal + "|" + CONTROLLER.ConfidenceVal + "|" + CONTROLLER.canShowReplay + "|" + CONTROLLER.canShowProfiler + "|" + CONTROLLER.difficultyMode);
		form.AddField ("tournamentWonCount", CONTROLLER.TournamentWonCount);

		form.AddField("token", CONTROLLER.accessToken);

		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;

		// The loading page is removed and the intro flag cleared before the error check, so both
		// happen on success and on failure.
		if (tempGO != null)
			Destroy(tempGO);

		CONTROLLER.powerUpIntroIsPlaying = false;

		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.error;
			// The two fixed download-failure messages for the game server, one over http and one
			// over https, are logged but show no popup; any other error does.
			if(download.error != "Failed downloading https://www.game-server.example/app/unity/unity.php"
			   && download.error != "Failed downloading http://www.game-server.example/app/unity/unity.php")
				ShowErrorPopup (download.error);
			yield break;
		}
		
		CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.text;
		
		// On success the reply goes to XMLReader.ReplyFromPHP tagged "GameOver".
		XMLReader.ReplyFromPHP ("GameOver", download.text);
		
		
	}
	
	
	/// <summary>
	/// Sends a GameOver record like SendGameOverData, but with every match statistic set to zero
	/// and no loading page. It does not recompute inMatchPoints or inMatchCaps, so it sends
	/// whatever values they hold from earlier.
	/// </summary>
	public virtual IEnumerator SendAutoGenerateDetails (string resultStr, string tournamentStage, string WPLPointsTable)
	{
		string tourStage = CONTROLLER.ReplaceStr(tournamentStage, "&", "$");
		WPLPointsTable = CONTROLLER.ReplaceStr(WPLPointsTable, "&", "$");
		
		int difficultyIndex;
		if (CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if (CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1;
		else
			difficultyIndex = 2;
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "GameOver");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("matchResult", resultStr);
		form.AddField ("matchStats", CONTROLLER.facebookGameStatus);
		form.AddField ("runsScored", 0);
		form.AddField ("ballsFaced", 0);
		form.AddField ("wicketsFall", 0);
		form.AddField ("sixes", 0);
		form.AddField ("fours", 0);
		form.AddField ("runsGiven", 0);
		form.AddField ("ballsBowled", 0);
		form.AddField ("wicketsTaken", 0);
		form.AddField ("extrasBowled", 0);
		form.AddField ("tournamentStage", tourStage);
		form.AddField ("tournamentPlay", (CONTROLLER.myTeamIndex + "|" + CONTROLLER.oversSelectedIndex));
		form.AddField ("tournamentSixes", CONTROLLER.TournamentSixes);
		form.AddField ("pointsTable", WPLPointsTable);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField ("numofwin", AchievementList.NoOfWinInRow);
		form.AddField ("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField ("currentcapValue", UserStarCaps.inMatchCaps);
		int _gameType;
		if (CONTROLLER.gameMode == "WCC")
			_gameType = 1;
		else if (CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;
		
		form.AddField ("gameType", _gameType);
		form.AddField ("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField ("achievements", CONTROLLER.achievements);
		form.AddField ("settings", CONTROLLER.BGMusicVal + "|" + CONTROLLER.CommentaryVal + "|" + CONTROLLER.ConfidenceVal + "|" + CONTROLLER.canShowReplay + "|" + CONTROLLER.canShowProfiler + "|" + CONTROLLER.difficultyMode);
		form.AddField ("tournamentWonCount", CONTROLLER.TournamentWonCount);

		form.AddField("token", CONTROLLER.accessToken);
		
		// Runs after the form is filled, so this request still sends the old beforeMatchCaps plus
		// inMatchCaps. Every later capValue starts from the new total, and calling this twice adds
		// inMatchCaps twice.
		UserStarCaps.beforeMatchCaps += UserStarCaps.inMatchCaps;
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.error;
			if(download.error != "Failed downloading https://www.game-server.example/app/unity/unity.php"
			   && download.error != "Failed downloading http://www.game-server.example/app/unity/unity.php")
				ShowErrorPopup (download.error);
			yield break;
		}
		
		CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.text;
		
		XMLReader.ReplyFromPHP ("GameOver", download.text);
		
		
	}
	
	
	
	
	/// <summary>
	/// Reports the challenger's finished innings as a GameOver with matchResult "SendChallenge",
	/// then hands control back to the page. Unlike SendGameOverData, it sends no tournament stage,
	/// points table or sixes.
	/// </summary>
	public virtual IEnumerator SendChallengeToPHP ()
	{
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) +
			(CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + 
				CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;
		
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + 
			UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + 
				UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "23_LoadingPage";
		tempGO.SendMessage("UpdateText","Saving data...");
		tempGO.transform.localPosition = new Vector3(0,0,1);

		int difficultyIndex;
		if (CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if (CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1;
		else
			difficultyIndex = 2;
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "GameOver");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("matchResult", "SendChallenge");
		form.AddField ("matchStats", 0);
		form.AddField ("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField ("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField ("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField ("sixes", CurrencyPoints.SixPoints);
		form.AddField ("fours", CurrencyPoints.FourPoints);
		form.AddField ("runsGiven", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores);
		form.AddField ("ballsBowled", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchBalls);
		form.AddField ("wicketsTaken", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets);
		form.AddField ("extrasBowled", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchExtras);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField ("numofwin", AchievementList.NoOfWinInRow);
		form.AddField ("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField ("currentcapValue", UserStarCaps.inMatchCaps);
		int _gameType;
		if (CONTROLLER.gameMode == "WCC")
			_gameType = 1;
		else if (CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;
		
		form.AddField ("gameType", _gameType);
		form.AddField ("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField ("achievements", CONTROLLER.achievements);
		form.AddField ("settings", CONTROLLER.BGMusicVal + "|" + CONTROLLER.CommentaryVal + "|" + CONTROLLER.ConfidenceVal + "|" + CONTROLLER.canShowReplay + "|" + CONTROLLER.canShowProfiler + "|" + CONTROLLER.difficultyMode);
		form.AddField ("tournamentWonCount", CONTROLLER.TournamentWonCount);

		form.AddField("token", CONTROLLER.accessToken);
		
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;
		
		// Here the two fixed download-failure messages are swapped for a general communication
		// message, so every failure shows a popup.
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.error;
			if(download.error != "Failed downloading https://www.game-server.example/app/unity/unity.php"
			    && download.error != "Failed downloading http://www.game-server.example/app/unity/unity.php")
				ShowErrorPopup (download.error);
			else
				ShowErrorPopup ("There seems to be some problem in communication!");
			yield break;
		}
		
		CONTROLLER.PHPData += "action = GameOver failed" + "\n" + download.text;
		
		// The challenge fields checked below are read after SendChallengeReplyXML has handled the
		// reply.
		XMLReader.SendChallengeReplyXML (download.text);
		
		// A null fbChallengeFunc is not equal to string.Empty, so null takes the first branch, the
		// same as a set value. In that branch a status other than 1 makes no callback at all.
		if (CONTROLLER.fbChallengeFunc != string.Empty)
		{
			if (CONTROLLER.fbChallengeStatus == 1)
				CallBackToPHPWithoutLoadingPage ("sendChallenge");
		}
		else
			CallBackToPHP ("home");
		
	}
	
	/// <summary>
	/// Tells the page the challenge result for the current match id and user id. The page-side
	/// ChallengeResult function handles it.
	/// </summary>
	public virtual void AcceptChallengeToPHP ()
	{
		
		Application.ExternalCall ("ChallengeResult", CONTROLLER.facebookMatchID, CONTROLLER.facebookUserID);
	}
	
	
	/// <summary>
	/// Posts the accepting player's innings and the target chased as acceptChallengeResult. On
	/// success it passes the reply to XMLReader and then calls AcceptChallengeToPHP.
	/// </summary>
	public virtual IEnumerator AcceptChallengeDataToPHP ()
	{
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "23_LoadingPage";
		tempGO.SendMessage("UpdateText","Saving data...");
		tempGO.transform.localPosition = new Vector3(0,0,1);

		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) +
			(CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + 
				CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;
		
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + 
			UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + 
				UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		string settingsStr = string.Empty;
		// Confidence (field 2) and difficulty name (field 5) are taken from the stored fbSettings,
		// and the other fields come from current values. Example: fbSettings "1|1|3|1|0|hard"
		// gives "music|commentary|3|replay|profiler|hard". Field 2 must parse as an integer, and
		// there must be at least six fields.
		if (CONTROLLER.fbSettings != string.Empty && CONTROLLER.fbSettings != null) {
			string[] settingsArray = CONTROLLER.fbSettings.Split ('|');
			settingsStr = CONTROLLER.BGMusicVal + "|" + CONTROLLER.CommentaryVal + "|" + int.Parse (settingsArray[2]) + "|" + CONTROLLER.canShowReplay + "|" + CONTROLLER.canShowProfiler + "|" + settingsArray[5];
		} else
			settingsStr = CONTROLLER.BGMusicVal + "|" + CONTROLLER.CommentaryVal + "|" + 0 + "|" + CONTROLLER.canShowReplay + "|" + CONTROLLER.canShowProfiler + "|" + "medium";
		
		
		int difficultyIndex;
		if (CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if (CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1;
		else
			difficultyIndex = 2;

		WWWForm form = new WWWForm ();
		form.AddField ("action", "acceptChallengeResult");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField ("confidence", CONTROLLER.ConfidenceVal);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("matchResult", "SendChallenge");
		form.AddField ("matchStats", 0);
		form.AddField ("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField ("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField ("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField ("sixes", CurrencyPoints.SixPoints);
		form.AddField ("fours", CurrencyPoints.FourPoints);
		// This request sends the chase target in place of the runs-given, balls-bowled,
		// wickets-taken and extras fields.
		form.AddField ("target", CONTROLLER.TargetToChase);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField ("numofwin", AchievementList.NoOfWinInRow);
		form.AddField ("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField ("difficulty", difficultyIndex);
		form.AddField ("currentcapValue", UserStarCaps.inMatchCaps);
		int _gameType;
		if (CONTROLLER.gameMode == "WCC")
			_gameType = 1;
		else if (CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;
		
		form.AddField ("gameType", _gameType);
		form.AddField ("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField ("achievements", CONTROLLER.achievements);
		form.AddField ("settings", settingsStr);
		form.AddField ("tournamentWonCount", CONTROLLER.TournamentWonCount);

		form.AddField("token", CONTROLLER.accessToken);
		
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = acceptChallengeResult failed" + "\n" + download.error;
			
			if(download.error != "Failed downloading https://www.game-server.example/app/unity/unity.php"
			   && download.error != "Failed downloading http://www.game-server.example/app/unity/unity.php")
				ShowErrorPopup (download.error);
			yield break;
		}
		
		
		CONTROLLER.PHPData += "action = acceptChallengeResult success" + "\n" + download.text;
		
		XMLReader.ReplyFromPHP ("acceptChallengeResult", download.text);
		// The page is notified only after a successful save; on failure the coroutine ends before
		// this point.
		AcceptChallengeToPHP ();
		
	}
	
	
	#region Powerups
	/// <summary>
	/// Adds this match's batting power-up counts to the running totals, then sends the totals as
	/// "a|b|c|d" in the order SplitBattingPowerups reads them. BattingArray needs at least four
	/// entries. Example: totals 2,0,1,0 plus [1,0,0,0] send "3|0|1|0".
	/// </summary>
	public virtual IEnumerator SendBattingPowerups (int[] BattingArray)
	{
		string PowerUpString = string.Empty;
		// The totals are updated before the request, so a failed request still leaves them raised
		// locally.
		PowerUpPoints.TotalAstroBalls += BattingArray[0];
		PowerUpPoints.TotalZombielders += BattingArray[1];
		PowerUpPoints.TotalBadCalls += BattingArray[2];
		PowerUpPoints.TotalVeteransCalls += BattingArray[3];
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalAstroBalls + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalZombielders + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalBadCalls + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalVeteransCalls;		
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "BattingPowerups");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("BattingPowerUps", PowerUpString);

		form.AddField("token", CONTROLLER.accessToken);
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = BattingPowerups failed" + "\n" + download.error;
			ShowErrorPopup (download.error);
			yield break;
		}
		
		// A successful reply is only logged; nothing parses it.
		CONTROLLER.PHPData += "action = BattingPowerups success" + "\n" + download.text;
	}

	/// <summary>
	/// Same as the batting version, but with five bowling totals joined by '|' in the order
	/// SplitBowlingPowerups reads them. BowlingArray needs at least five entries.
	/// </summary>
	public virtual IEnumerator SendBowlingPowerups (int[] BowlingArray)
	{
		string PowerUpString = string.Empty;
		PowerUpPoints.TotalSuperEleven += BowlingArray[0];
		PowerUpPoints.TotalGooglyballs += BowlingArray[1];
		PowerUpPoints.TotalPsychOuts += BowlingArray[2];
		PowerUpPoints.TotalBallOPhobia += BowlingArray[3];
		// The fifth total has no trailing '|', so the string ends up with exactly five fields.
		PowerUpPoints.TotalFireballs += BowlingArray[4];
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalSuperEleven + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalGooglyballs + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalPsychOuts + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalBallOPhobia + "|";
		PowerUpString = PowerUpString + "" + PowerUpPoints.TotalFireballs;
		
		WWWForm form = new WWWForm ();
		form.AddField ("action", "BowlingPowerUps");
		form.AddField ("uid", CONTROLLER.facebookUserID);
		form.AddField ("matchid", CONTROLLER.facebookMatchID);
		form.AddField ("gametype", CONTROLLER.faceBookGameType);
		form.AddField ("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField ("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField ("BowlingPowerUps", PowerUpString);

		form.AddField("token", CONTROLLER.accessToken);
		
		WWW download = new WWW (CONTROLLER.PHPBaseURL, form);
		yield return download;
		
		if (!String.IsNullOrEmpty (download.error)) {
			CONTROLLER.PHPData += "action = BowlingPowerUps failed" + "\n" + download.error;
			ShowErrorPopup (download.error);
			yield break;
		}
		
		CONTROLLER.PHPData += "action = BowlingPowerUps success" + "\n" + download.text;
	}
	#endregion
	
	//Facebook Callback Functions
	public virtual void SettingsReply (int status)
	{
		
		
		GameObject prefabGO;
		// Only status 1 loads the next scene; any other status leaves the current screen as it is.
		if (status == 1) {
			prefabGO = Resources.Load ("Prefabs/LoadScene") as GameObject;
			GameObject tempGO = Instantiate (prefabGO) as GameObject;
			tempGO.name = "LoadScene";
			tempGO.transform.localPosition = new Vector3 (0, 0, 1);
		}
	}
	

	
	/// <summary>
	/// Spawns the error popup just in front of the scene at z 0.5. If the prefab has no ErrorMsg
	/// component, the popup appears without the message.
	/// </summary>
	private void ShowErrorPopup (string errorStr)
	{
		GameObject prefabGO;
		GameObject tempGO;
		ErrorMsg errorScript;
		prefabGO = Resources.Load ("Prefabs/ErrorPopup") as GameObject;
		tempGO = Instantiate (prefabGO) as GameObject;
		tempGO.name = "ErrorPopup";
		tempGO.transform.localPosition = new Vector3 (0, 0, .5f);
		errorScript = tempGO.GetComponent ("ErrorMsg") as ErrorMsg;
		if (errorScript != null)
			errorScript.DisplayError (errorStr);
	}
	
	/// <summary>
	/// Sets fbLogout, shows a session-expired popup and sets Time.timeScale to 0. This halts
	/// time-scaled updates until something restores the time scale.
	/// </summary>
	public virtual void LogoutFromFacebook ()
	{
		CONTROLLER.fbLogout = true;
		
		GameObject prefabGO;
		GameObject tempGO;
		ErrorMsg errorScript;
		prefabGO = Resources.Load ("Prefabs/ErrorPopup") as GameObject;
		tempGO = Instantiate (prefabGO) as GameObject;
		tempGO.name = "ErrorPopup";
		tempGO.transform.localPosition = new Vector3 (0, 0, .5f);
		errorScript = tempGO.GetComponent ("ErrorMsg") as ErrorMsg;
		if (errorScript != null)
			errorScript.DisplayError ("Session expired. Please log in to continue");
		Time.timeScale = 0;
		
	}
	
	/// <summary>
	/// Shows a loading page, then calls the named page function with
	/// "matchid=..&amp;gametype=..&amp;gamemode=..". Example: match "3", gameMode "WPL" and mode 0
	/// give "matchid=3&amp;gametype=2&amp;gamemode=0".
	/// </summary>
	public virtual void CallBackToPHP (string callbackfunction)
	{
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject tempGO = Instantiate(prefabGO) as GameObject;
		tempGO.name = "23_LoadingPage";
		// The loading text reads "Saving data..." after a completed game and "Please wait..."
		// otherwise.
		if(CONTROLLER.gameCompleted)
			tempGO.SendMessage("UpdateText","Saving data...");
		else
			tempGO.SendMessage("UpdateText","Please wait...");
		tempGO.transform.localPosition = new Vector3(0,0,.5f);
		string CallString;
		CallString = "matchid=" + CONTROLLER.facebookMatchID + "&";
		// gametype is derived from the mode name, not from faceBookGameType, so any name other
		// than WCC or WPL is sent as 3.
		if (CONTROLLER.gameMode == "WCC")
			CallString += "gametype=1&";
		else if (CONTROLLER.gameMode == "WPL")
			CallString += "gametype=2&";
		else
			CallString += "gametype=3&";

		CallString += "gamemode=" + CONTROLLER.faceBookGameMode;
		
		Application.ExternalCall (callbackfunction, CallString);
		
	}

	/// <summary>
	/// Builds the same callback string as CallBackToPHP but shows no loading page.
	/// SendChallengeToPHP uses it for "sendChallenge".
	/// </summary>
	public virtual void CallBackToPHPWithoutLoadingPage (string callbackfunction)
		{
		string CallString;
		
		CallString = "matchid=" + CONTROLLER.facebookMatchID + "&";
		if (CONTROLLER.gameMode == "WCC")
			CallString += "gametype=1&";
		else if (CONTROLLER.gameMode == "WPL")
			CallString += "gametype=2&";
		else
			CallString += "gametype=3&";
		
		CallString += "gamemode=" + CONTROLLER.faceBookGameMode;

		Application.ExternalCall (callbackfunction, CallString);
		
	}
	/// <summary>
	/// Reads the "a|b|c|d" string that SendBattingPowerups sends and copies the four totals into
	/// UserProfileList.BattingPowerUp. Null or empty input resets all four to 0. Fewer than four
	/// fields or a non-numeric field throws.
	/// </summary>
	public virtual void SplitBattingPowerups (string SavedStr)
	{
		if (SavedStr != null && SavedStr != string.Empty) {
			string[] PowerArray = SavedStr.Split ('|');
			PowerUpPoints.TotalAstroBalls = int.Parse (PowerArray[0]);
			PowerUpPoints.TotalZombielders = int.Parse (PowerArray[1]);
			PowerUpPoints.TotalBadCalls = int.Parse (PowerArray[2]);
			PowerUpPoints.TotalVeteransCalls = int.Parse (PowerArray[3]);
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
		} else {
			PowerUpPoints.TotalAstroBalls = 0;
			PowerUpPoints.TotalZombielders = 0;
			PowerUpPoints.TotalBadCalls = 0;
			PowerUpPoints.TotalVeteransCalls = 0;
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
		}
	}
	
	/// <summary>
	/// The bowling counterpart: reads five '|'-separated totals into PowerUpPoints and
	/// UserProfileList.BowlingPowerUp, or zeroes them all when the input is null or empty.
	/// </summary>
	public virtual void SplitBowlingPowerups (string SavedStr)
	{
		if (SavedStr != null && SavedStr != string.Empty) {
			string[] PowerArray = SavedStr.Split ('|');
			PowerUpPoints.TotalSuperEleven = int.Parse (PowerArray[0]);
			PowerUpPoints.TotalGooglyballs = int.Parse (PowerArray[1]);
			PowerUpPoints.TotalPsychOuts = int.Parse (PowerArray[2]);
			PowerUpPoints.TotalBallOPhobia = int.Parse (PowerArray[3]);
			PowerUpPoints.TotalFireballs = int.Parse (PowerArray[4]);
			UserProfileList.BowlingPowerUp[0] = PowerUpPoints.TotalSuperEleven;
			UserProfileList.BowlingPowerUp[1] = PowerUpPoints.TotalGooglyballs;
			UserProfileList.BowlingPowerUp[2] = PowerUpPoints.TotalPsychOuts;
			UserProfileList.BowlingPowerUp[3] = PowerUpPoints.TotalBallOPhobia;
			UserProfileList.BowlingPowerUp[4] = PowerUpPoints.TotalFireballs;
		} else {
			PowerUpPoints.TotalSuperEleven = 0;
			PowerUpPoints.TotalGooglyballs = 0;
			PowerUpPoints.TotalPsychOuts = 0;
			PowerUpPoints.TotalBallOPhobia = 0;
			PowerUpPoints.TotalFireballs = 0;
			UserProfileList.BowlingPowerUp[0] = PowerUpPoints.TotalSuperEleven;
			UserProfileList.BowlingPowerUp[1] = PowerUpPoints.TotalGooglyballs;
			UserProfileList.BowlingPowerUp[2] = PowerUpPoints.TotalPsychOuts;
			UserProfileList.BowlingPowerUp[3] = PowerUpPoints.TotalBallOPhobia;
			UserProfileList.BowlingPowerUp[4] = PowerUpPoints.TotalFireballs;
		}
	}
	
	
	/// <summary>
	/// Applies a completed purchase: hides the loading page if there is one and adds the purchased
	/// points to PowerUpPoints. The confirmation goes to PowerUpPage when it exists, otherwise to a
	/// new popup holder.
	/// </summary>
	public virtual void InappStatus (string points)
	{
		
		if (LoadingPage.instance != null )
			LoadingPage.instance.HideMe ();	
		// A non-numeric points string throws here, after the loading page is hidden but before any
		// points are added or a popup is shown.
		CONTROLLER.PowerUpPoints = CONTROLLER.PowerUpPoints + int.Parse (points);
		if (PowerUpPage.instance != null) {
			CONTROLLER.PopupText = "Purchase successfully done.";
			PowerUpPage.instance.ShowPopUp ();	
		} else
			ShowPopUp ();
		
	}
	
	/// <summary>
	/// The holder is placed at CONTROLLER.SHOWPOS, and only its depth is then forced to 0.5.
	/// </summary>
	private void ShowPopUp ()
	{
		GameObject popupHolderPrefab;
		GameObject popupHolderGO;
		popupHolderPrefab = Resources.Load ("Prefabs/22_PopupHolder") as GameObject;
		popupHolderGO = Instantiate (popupHolderPrefab) as GameObject;
		popupHolderGO.name = "PopupHolder";
		
		popupHolderGO.transform.localPosition = CONTROLLER.SHOWPOS;
		Vector3 holderPos = popupHolderGO.transform.localPosition;
		holderPos.z = 0.5f;
		popupHolderGO.transform.localPosition = holderPos;
	}
	
	
}
