/*
 * Loads saved player data from PlayerPrefs into the static CONTROLLER and related stores when a
 * scene starts. When a key is missing it seeds defaults and saves them. It also routes native
 * device events and key presses to whichever menu page is open. Awake sets the screen offset and
 * clears the loading flag; the Start coroutine then runs a one-time setup while
 * CONTROLLER.TeamList is null, and in the Preloader scene that setup ends by showing a daily bonus
 * alert or loading the menu scene. Stored records are pipe-separated strings read by position, so
 * the field order is a contract with whatever writes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LoadPlayerPrefs : MonoBehaviour
{
	/// <summary>
	/// Set in Awake each time a copy wakes, so with several copies it refers to the last one; Unity
	/// does not serialize static fields either way.
	/// </summary>
	[NonSerialized]
	public static LoadPlayerPrefs instance;
	/// <summary>
	/// Bundled team XML for WCC mode. It is parsed when no 'teamlist' key is saved, and by the
	/// facebook store build in WCC mode.
	/// </summary>
	public TextAsset xmlAsset;
	/// <summary>
	/// Bundled team XML shared by WPL and FCL modes; both fall back to it when their saved team
	/// list is missing.
	/// </summary>
	public TextAsset WPLTeams;
	/// <summary>
	/// Version XML used only inside the editor, in place of a cached or downloaded one.
	/// </summary>
	public TextAsset appVersionXML;
	/// <summary>
	/// Full-screen state seen on the previous web frame. Update compares it with the current state
	/// so each change is handled once. It starts false, so a web build that opens full-screen takes
	/// the entering branch on its first frame.
	/// </summary>
	private bool wasFullScreen;
	/// <summary>
	/// Fixed fixture table that InitializeGame copies into CONTROLLER.WPLLeagueMatches. Each entry
	/// joins two different digits from 0 to 9 with an X. The 45 entries hold each unordered pair of
	/// those ten digits exactly once, which matches the ten slots GetWPLTeams allocates.
	/// </summary>
	private UnityScript.Lang.Array WPLLeagueMatches	= new UnityScript.Lang.Array(new object[]{"0X5", "1X9", "2X8", "3X7", "4X6", "5X9", "6X8", "0X1", "2X9", "3X5", "8X9", "4X5", "6X7", "0X9", "1X2", "3X4", "6X9", "4X7", "0X2", "1X5", "2X7", "3X9", "4X8", "5X6", "7X9", "0X3", "1X6", "2X3", "7X8", "0X4", "1X3", "2X5", "0X6", "3X8", "4X9", "5X7", "0X8", "1X7", "2X4", "3X6", "1X8", "0X7", "2X6", "5X8", "1X4"});
	/// <summary>
	/// Subscribes to the native alert and image chooser events while this component is enabled;
	/// OnDisable must undo each one so a disabled or destroyed object is not called back.
	/// </summary>
	void  OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += new Action<string>( this.AlertSelected );
		EtceteraAndroidManager.photoChooserSucceededEvent += new Action<string,Texture2D>( this.photoChooserSucceededEvent );
		EtceteraAndroidManager.albumChooserSucceededEvent += new Action<string,Texture2D>( this.albumChooserSucceededEvent );
	}

	void  OnDisable()
	{
		// Removing a newly built delegate still detaches the earlier one, because delegates
		// compare equal when they wrap the same method on the same target.
		EtceteraAndroidManager.alertButtonClickedEvent -= new Action<string>( this.AlertSelected );
		EtceteraAndroidManager.photoChooserSucceededEvent -= new Action<string,Texture2D>( this.photoChooserSucceededEvent );
		EtceteraAndroidManager.albumChooserSucceededEvent -= new Action<string,Texture2D>( this.albumChooserSucceededEvent );
	}

	/// <summary>
	/// Runs before Start, so the offset and the loading flag are in place before the first Update
	/// reads SceneIsLoading.
	/// </summary>
	void  Awake()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while the game runs.
		Screen.sleepTimeout = -1;
		instance = this;
		if (Application.loadedLevelName == "MainMenu")
		{
			// The offset is half the width difference, in a layout 600 units high, between a 4:3
			// design and the real screen. On 1920x1080 the ratio is 1.778, so (1.333 - 1.778) *
			// 600 / 2 is about -133. A 4:3 screen gives 0 and a narrower screen gives a positive
			// value.
			float originalScreenRatio= (4f/3);
			float screenWidth= Screen.width;
			float screenHeight= Screen.height;
			float screenRatio=screenWidth/screenHeight;			
			CONTROLLER.xOffSet = (originalScreenRatio - screenRatio) * 600/2;
			CONTROLLER.gameCompleted = false;
		}
		// Cleared in every scene, which turns back on the key handling that Update skips while
		// this flag is true.
		CONTROLLER.SceneIsLoading = false;
	}

	/// <summary>
	/// Runs as a coroutine so it can wait one second between the menu setup and the Preloader work.
	/// The per-scene steps after the one-time block run in every scene that holds this component.
	/// </summary>
	IEnumerator  Start()
	{		
		if( GoogleAnalyticsBinder.instance != null )
			GoogleAnalyticsBinder.instance.PostPage();
		// CONTROLLER state is static and outlives scene loads, so this block runs only while
		// TeamList is still null. Once it is set, later scenes go straight to the per-scene steps
		// below.
		if(ReferenceEquals(CONTROLLER.TeamList, null))
		{
			InitializeGame();			
			// The facebook store skips these local reads, so its settings, profile, graphics and
			// power-up data are not loaded here.
			if(CONTROLLER.STORE != "facebook")
			{
				GetAchievementList();
				GetProfileList();
				GetSettingsList();
				getGraphicsLevel();
				GetBattingPowerUpList();
				GetBowlingPowerUpList();
				GetUserCaps();
			}
						
			// There are three outcomes. A WCC-built non-facebook build starts in WPL mode at the
			// main menu and loads its team list now. The facebook store starts at the controls
			// page, in WPL mode only when WCC-built. Any other build opens the game-mode chooser
			// with no team list loaded yet.
			if(CONTROLLER.WCCBuilt && CONTROLLER.STORE != "facebook")
			{
				CONTROLLER.gameMode = "WPL";
				CONTROLLER.CurrentMenu = "MainMenu";			
				GetTeamList();				
			}
			else if(CONTROLLER.STORE == "facebook")
			{
				if(CONTROLLER.WCCBuilt)
					CONTROLLER.gameMode = "WPL";
				CONTROLLER.CurrentMenu = "Controls";
			}
			else
			{
				CONTROLLER.CurrentMenu = "GameMode";
			}

			yield return new UnityEngine.WaitForSeconds(1f);
			
			// Preloader-only work for non-facebook stores. A LoginDone of 0 means logged out, and
			// any other value restores the saved user name. With no key, the newly built login
			// info keeps its defaults.
			if(Application.loadedLevelName == "Preloader" && CONTROLLER.STORE != "facebook")
			{
				CONTROLLER.ChallengeLoginData= new ChallengeLoginInfo();
				if(PlayerPrefs.HasKey("LoginDone"))
				{
					int LoginDone = PlayerPrefs.GetInt("LoginDone");
					if(LoginDone == 0)
					{
						CONTROLLER.ChallengeLoginData.InitialLogin = false;
					}
					else
					{
						CONTROLLER.ChallengeLoginData.InitialLogin = true;
						CONTROLLER.ChallengeLoginData.UserName = PlayerPrefs.GetString("UserName");				
					}				
				}
				// Points are read before the bonus check at the end of this block, which offers
				// the bonus only when a 'PowerUpPoints' key exists.
				GetPowerUpPoints();				
				NativeConnection _nativeConnection=new NativeConnection();
				_nativeConnection.initJavaConnection();
				_nativeConnection=null;
				// Sets CONTROLLER.updateAppXMLLink now, so GetAppUpdateInfo, started later in the
				// MainMenu scene, has an address to download from.
				getAppUpdateXMLLink();
				
				// The migration runs before ClearPreviousDatas and before the bonus or menu step.
				// ChangesInPlayerPrefs receives the previous "version" number, so it must run
				// before checkForChangesInPlayerPrefs writes the current one over it.
				checkForChangesInPlayerPrefs();
				ClearPreviousDatas();
				// Comes last because either outcome leaves the Preloader: it loads the menu scene
				// at once, or it shows the bonus alert whose OK handler loads it.
				CheckForDurationToAwardPointsOnADay();
				
			}
			else if(CONTROLLER.STORE == "facebook")
			{
				// The facebook store parses bundled team XML directly on each run and never reads
				// or saves a team list in PlayerPrefs. FCL shares the WPL asset, and any other
				// mode parses nothing.
				XMLReader.Loader = this.gameObject;
				if(CONTROLLER.gameMode == "WCC")
				{
					XMLReader.ParseXML(xmlAsset.text);
				}
				else if(CONTROLLER.gameMode == "WPL")
				{
					XMLReader.ParseXML(WPLTeams.text);
				}
				else if(CONTROLLER.gameMode == "FCL")
				{
					XMLReader.ParseXML(WPLTeams.text);
				}
			}
		}		

		// Loaded on every Start so the default picture is ready for LogoutUserFromChallenge, which
		// restores it as the profile image.
		CONTROLLER.DefaultFbpic = Resources.Load("Fbimg") as Texture2D;
		// MainMenu work for non-facebook stores. The update check proceeds only when more than a
		// day has passed, and profile, points and caps are read again each time this scene starts.
		if(Application.loadedLevelName == "MainMenu" && CONTROLLER.STORE != "facebook")
		{
			StartCoroutine(GetAppUpdateInfo());
			getAskForReviewStatus();
			GetProfileList();
			GetPowerUpPoints();
			GetUserCaps();
			if(CONTROLLER.isChallengeOn)
			{
				GetChallengeLogin();
				// Fetching user details needs both a saved uid and a network connection; MainMenu
				// is told to start getting user details only when it exists in this scene.
				if(CONTROLLER.ChallengeMyUid != null && Application.internetReachability != NetworkReachability.NotReachable)
				{
					StartCoroutine(PHPChallengeIntegrator.instance.UserDetails("auto"));
					if(MainMenu.instance != null)
					MainMenu.instance.startGettingUserDetails();
				}
			}
		}
		// The Ground scene restores the bar chart over marks for the current mode; ResetRateApp
		// then runs in every scene.
		if(Application.loadedLevelName == "Ground" && CONTROLLER.STORE != "facebook")
			getBarChartOvers();
		ResetRateApp();
	}
	
	/// <summary>
	/// Builds the version XML address from the store and the free or paid flag, for example the
	/// 'androidfree.xml' file for a free android build. Mac has only a paid file. Any other
	/// pairing, including a free mac build or the facebook store, leaves updateAppXMLLink
	/// unchanged.
	/// </summary>
	private void  getAppUpdateXMLLink()
	{
		string str="http://www.updates.example/mobile/appversionxml/";
		if ((CONTROLLER.STORE == "android") && CONTROLLER.isFreeVersion)
		{
			CONTROLLER.updateAppXMLLink = str + "androidfree.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "android") && (CONTROLLER.isFreeVersion == false))
		{
			CONTROLLER.updateAppXMLLink = str + "androidpaid.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "kindle") && CONTROLLER.isFreeVersion)
		{
			CONTROLLER.updateAppXMLLink = str + "kindlefree.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "kindle") && (CONTROLLER.isFreeVersion == false))
		{
			CONTROLLER.updateAppXMLLink = str + "kindlepaid.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "samsung") && CONTROLLER.isFreeVersion)
		{
			CONTROLLER.updateAppXMLLink = str + "samsungfree.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "samsung") && (CONTROLLER.isFreeVersion == false))
		{
			CONTROLLER.updateAppXMLLink = str + "samsungpaid.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "iphone") && CONTROLLER.isFreeVersion)
		{
			CONTROLLER.updateAppXMLLink = str + "iphonefree.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "iphone") && (CONTROLLER.isFreeVersion == false))
		{
			CONTROLLER.updateAppXMLLink = str + "iphonepaid.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "ipad") && CONTROLLER.isFreeVersion)
		{
			CONTROLLER.updateAppXMLLink = str + "ipadfree.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "ipad") && (CONTROLLER.isFreeVersion == false))
		{
			CONTROLLER.updateAppXMLLink = str + "ipadpaid.xml";
			return;
		}
		else if ((CONTROLLER.STORE == "mac") && CONTROLLER.isFreeVersion == false)
		{
			CONTROLLER.updateAppXMLLink = str + "macpaid.xml";
			return;		
		}
	}

	/// <summary>
	/// A saved choice always wins. Otherwise a level is guessed from memory and then saved by
	/// setGraphicsLevelManually, so the guess happens only until a level is stored.
	/// </summary>
	private void  getGraphicsLevel()
	{
		if (PlayerPrefs.HasKey("graphics"))
		{
			CONTROLLER.graphicsLevel = PlayerPrefs.GetString("graphics");
		}
		else
		{
			// The heap size divided by 1024 is added to systemMemorySize, and the sum is divided
			// by 1024 again. With 1024 from the system and 524288 bytes on the heap, (1024 + 512)
			// / 1024 = 1.5, which gives medium. Below 1 gives low, and 2 or more gives high.
			// GetTotalMemory(true) forces a collection first, so this step can pause.
			long amt = SystemInfo.systemMemorySize;
			long gcMemUsage = GC.GetTotalMemory(true);
			float gcUsage = gcMemUsage / 1024f;
			float memory = amt + gcUsage;
			float memGB = memory / 1024f;
			if (memGB < 1)
			{
				CONTROLLER.graphicsLevel = "low";
			}
			else if (memGB >= 1 && memGB < 2)
			{
				CONTROLLER.graphicsLevel = "medium";
			}
			else
			{
				CONTROLLER.graphicsLevel = "high";
			}
		}
		setGraphicsLevelManually(false);
	}

	/// <summary>
	/// Called with false at startup, and open to callers for a level picked at run time; the flag
	/// is passed straight to SetQualityLevel.
	/// </summary>
	public virtual void  setGraphicsLevelManually( bool  applyExpensiveChanges )
	{
		// These four settings are zeroed before the quality level is chosen, whatever the level
		// is.
		QualitySettings.vSyncCount = 0;
		QualitySettings.antiAliasing = 0;
		QualitySettings.shadowCascades = 0;
		QualitySettings.shadowDistance = 0;
		// Low maps to quality index 0, medium to 2 and high to 3, and only low marks the device as
		// low end. An unrecognised string changes neither the level nor the flag, but it is still
		// saved below.
		if(CONTROLLER.graphicsLevel == "low")
		{
			QualitySettings.SetQualityLevel( 0, applyExpensiveChanges );
			CONTROLLER.LowEndMobile = true;
		}
		else if(CONTROLLER.graphicsLevel == "medium")
		{
			QualitySettings.SetQualityLevel( 2, applyExpensiveChanges);
			CONTROLLER.LowEndMobile = false;
		}
		else if(CONTROLLER.graphicsLevel == "high")
		{
			QualitySettings.SetQualityLevel( 3, applyExpensiveChanges);
			CONTROLLER.LowEndMobile = false;
		}
		
		PlayerPrefs.SetString("graphics", CONTROLLER.graphicsLevel); 
	}

	/// <summary>
	/// Offers the daily bonus when more than 86400 seconds, one day, have passed since the last
	/// award and a points record already exists. A first install therefore goes straight to the
	/// menu.
	/// </summary>
	public virtual void  CheckForDurationToAwardPointsOnADay()
	{
		if (CONTROLLER.PointsAwardTimeDiff > 86400 && PlayerPrefs.HasKey("PowerUpPoints"))
		{
			string titleStr= "Daily Bonus!";
			string msgStr= "Today you have received 500 points.";
			// Editor, web and standalone builds also show the text in the in-game popup. The
			// native alert is called on every platform, and its OK button awards the points and
			// loads the menu through AlertSelected.
			if ((CONTROLLER.TargetPlatform == "web") || (CONTROLLER.TargetPlatform == "standalone") || Application.isEditor)
			{
				CONTROLLER.PopupText = titleStr + "\n" + msgStr;
				ShowErrorPopup();
			}
			EtceteraAndroid.showAlert(titleStr, msgStr, "OK");
		}
		else
		{
			LoadMenuScene();
		}
	}

	/// <summary>
	/// Proceeds only when UpdateWizardTimeDiff is over a day. The cache key is the store plus
	/// '-free' or '-paid', such as 'android-free'. A cached XML under that key is parsed first, and
	/// the editor uses the bundled asset. Otherwise the address from getAppUpdateXMLLink is
	/// downloaded, and a failed download is only logged.
	/// </summary>
	private IEnumerator  GetAppUpdateInfo()
	{
		if (CONTROLLER.UpdateWizardTimeDiff > 86400)
		{
			string isFree= string.Empty;
			if (CONTROLLER.isFreeVersion)
			{
				isFree = "-" + "free";
			}
			else
			{
				isFree = "-" + "paid";
			}
			string fileName= CONTROLLER.STORE + isFree;
			string dataStr= null;
			XMLReader.Loader = this.gameObject;
			if (PlayerPrefs.HasKey(fileName))
			{
				dataStr = PlayerPrefs.GetString(fileName);
				XMLReader.versionParseXML(dataStr);
			}
			else if(Application.isEditor)
			{
				XMLReader.versionParseXML(appVersionXML.text);
			}
			else
			{
				WWW tWWW= new WWW(CONTROLLER.updateAppXMLLink);
				yield return tWWW;
				if (string.IsNullOrEmpty(tWWW.error))
				{
					XMLReader.versionParseXML(tWWW.text);
				}
				else
				{
					Debug.Log("App XML download error.");
				}
			}
		}
	}

	/// <summary>
	/// Records the check time first. It then shows the update popup when the parsed version is
	/// newer; otherwise it deletes the cached version XML, so the next daily check fetches a fresh
	/// copy instead of reusing the old one.
	/// </summary>
	public virtual void  updateAppXMLLoaded()
	{
		SavePlayerPrefs.SetVersionUpdate();
		if (CONTROLLER.versionNumber < CONTROLLER.updatedVersion)
		{
			showAppUpdatePopup();
		}
		else
		{
			string isFree= string.Empty;
			if (CONTROLLER.isFreeVersion)
			{
				isFree = "-" + "free";
			}
			else
			{
				isFree = "-" + "paid";
			}
			string fileName= CONTROLLER.STORE + isFree;
			if (PlayerPrefs.HasKey(fileName))
			{
				PlayerPrefs.DeleteKey(fileName);
			}
		}
	}

	/// <summary>
	/// Shows the popup and recomputes UpdateWizardTimeDiff in whole seconds, since a DateTime tick
	/// is 100 ns and dividing by 10,000,000 gives seconds. With 'newupdate' holding 63800000000 and
	/// now at 63800090000, the gap is 90000, which is over a day. Without the key the gap is the
	/// seconds since year 1.
	/// </summary>
	private void  showAppUpdatePopup()
	{
		GameObject itemPrefab= null;
		GameObject tempLocation= null;
		itemPrefab = Resources.Load("Prefabs/UpdatePopup") as GameObject;
		tempLocation = Instantiate(itemPrefab) as GameObject;
		tempLocation.name = "UpdateApp";
		long newUpdateSavedTimeTicks = 0;
		if(PlayerPrefs.HasKey("newupdate"))
		{
			string timeRating = PlayerPrefs.GetString("newupdate") as string;
			newUpdateSavedTimeTicks = long.Parse(timeRating);
			CONTROLLER.UpdateWizardTimeDiff = (DateTime.Now.Ticks/10000000) - newUpdateSavedTimeTicks;
		}
		else
		{
			CONTROLLER.UpdateWizardTimeDiff = DateTime.Now.Ticks/10000000;
		}
		CONTROLLER.sndController.SetUpdatePopupWizardTime();
	}

	/// <summary>
	/// Acts once each time versionNumber rises. When 'resetRate' is missing or lower, it resets the
	/// native review prompt, stores the current version and drops any saved 'askForReview' answer.
	/// With 12 saved and version 13 it resets; on the next start 13 equals 13 and nothing happens.
	/// </summary>
	private void  ResetRateApp()
	{
		if (PlayerPrefs.HasKey("resetRate"))
		{
			int resetRate = PlayerPrefs.GetInt("resetRate");
			if (resetRate < CONTROLLER.versionNumber)
			{
				EtceteraAndroid.resetAskForReview();
				PlayerPrefs.SetInt("resetRate", CONTROLLER.versionNumber);
				if (PlayerPrefs.HasKey("askForReview"))
				{
					PlayerPrefs.DeleteKey("askForReview");
				}
			}
		}
		else
		{
			EtceteraAndroid.resetAskForReview();
			PlayerPrefs.SetInt("resetRate", CONTROLLER.versionNumber);
			if (PlayerPrefs.HasKey("askForReview"))
			{
				PlayerPrefs.DeleteKey("askForReview");
			}
		}
	}

	/// <summary>
	/// The first slot of the overs table depends on the build: 3 for the facebook store, 1 in the
	/// editor, 5 elsewhere. The other five slots are fixed at 10 to 30 in steps of 5.
	/// </summary>
	private void  InitializeGame()
	{
		if(CONTROLLER.STORE == "facebook")
			CONTROLLER.Overs[0] = 3;
		else if(Application.isEditor)
			CONTROLLER.Overs[0] = 1;			
		else
			CONTROLLER.Overs[0] = 5;
		
		CONTROLLER.Overs[1] = 10;
		CONTROLLER.Overs[2] = 15;
		CONTROLLER.Overs[3] = 20;
		CONTROLLER.Overs[4] = 25;
		CONTROLLER.Overs[5] = 30;
		// Copies the fixture table into a plain string array of the same length, 45 entries.
		CONTROLLER.WPLLeagueMatches = new string[WPLLeagueMatches.length];
		for (int i = 0; i < WPLLeagueMatches.length; i++)
		{
			CONTROLLER.WPLLeagueMatches[i] = (WPLLeagueMatches[i] as string);
		}
		CONTROLLER.MyProfileImage = Resources.Load("Fbimg") as Texture2D;
	}

	/// <summary>
	/// Reads 27 achievement values by position from 'Achievements' and two streak counters from
	/// 'AchievementsVar'. Split("|"[0]) splits on the pipe character. The second key is read
	/// without a check, so it must exist whenever the first does, or int.Parse and the indexing
	/// fail. With no record, SetAchievementList writes the current values.
	/// </summary>
	public virtual void  GetAchievementList()
	{
		if (PlayerPrefs.HasKey("Achievements"))
		{
			string achieveStr = PlayerPrefs.GetString("Achievements");
			string[] achieveArr = achieveStr.Split("|"[0]);
			AchievementList.RunMargin = int.Parse(achieveArr[0] as string);
			AchievementList.HatrickFours = int.Parse(achieveArr[1] as string);
			AchievementList.MaidenOverWicket = int.Parse(achieveArr[2] as string);
			AchievementList.GoodRunRate = int.Parse(achieveArr[3] as string);
			AchievementList.Century = int.Parse(achieveArr[4] as string);
			AchievementList.StrikeRate = int.Parse(achieveArr[5] as string);
			AchievementList.OverMargin = int.Parse(achieveArr[6] as string);
			AchievementList.HalfCentury = int.Parse(achieveArr[7] as string);
			AchievementList.HatrickSixes = int.Parse(achieveArr[8] as string);
			AchievementList.WonOneMatch = int.Parse(achieveArr[9] as string);
			AchievementList.SixWickets = int.Parse(achieveArr[10] as string);
			AchievementList.HatrickWickets = int.Parse(achieveArr[11] as string);
			AchievementList.MaxSixes = int.Parse(achieveArr[12] as string);
			AchievementList.SixFours = int.Parse(achieveArr[13] as string);
			AchievementList.SixSixes = int.Parse(achieveArr[14] as string);
			AchievementList.NoLossWin = int.Parse(achieveArr[15] as string);
			AchievementList.WonInARow = int.Parse(achieveArr[16] as string);
			AchievementList.LostOneMatch = int.Parse(achieveArr[17] as string);
			AchievementList.MaidenOver = int.Parse(achieveArr[18] as string);
			AchievementList.GoldenDuck = int.Parse(achieveArr[19] as string);
			AchievementList.MaxRunsInAOver = int.Parse(achieveArr[20] as string);
			AchievementList.GivenHatrickSixes = int.Parse(achieveArr[21] as string);
			AchievementList.WithoutBoundary = int.Parse(achieveArr[22] as string);
			AchievementList.MaxNoball = int.Parse(achieveArr[23] as string);
			AchievementList.MaxWides = int.Parse(achieveArr[24] as string);
			AchievementList.AllOut = int.Parse(achieveArr[25] as string);
			AchievementList.LoseInARow = int.Parse(achieveArr[26] as string);
			string achieveVarStr = PlayerPrefs.GetString("AchievementsVar");
			string[] achieveVarArr = achieveVarStr.Split("|"[0]);
			AchievementList.NoOfWinInRow = int.Parse(achieveVarArr[0] as string);
			AchievementList.NoOfLoseInRow = int.Parse(achieveVarArr[1] as string);
		}
		else
		{
			SavePlayerPrefs.SetAchievementList();
		}
	}

	/// <summary>
	/// Reads twelve profile statistics by position. With no record, SetProfileList writes the
	/// current values so the next read finds the key.
	/// </summary>
	public virtual void  GetProfileList()
	{
		if (PlayerPrefs.HasKey("Profiles"))
		{
			string profileStr = PlayerPrefs.GetString("Profiles");
			string[] profileArr = profileStr.Split("|"[0]);
			UserProfileList.MatchesPlayed = int.Parse(profileArr[0] as string);
			UserProfileList.TimeInGame = int.Parse(profileArr[1] as string);
			UserProfileList.MatchesWon = int.Parse(profileArr[2] as string);
			UserProfileList.MatchesLost = int.Parse(profileArr[3] as string);
			UserProfileList.RunsScored = int.Parse(profileArr[4] as string);
			UserProfileList.BallsFaced = int.Parse(profileArr[5] as string);
			UserProfileList.Sixes = int.Parse(profileArr[6] as string);
			UserProfileList.Fours = int.Parse(profileArr[7] as string);
			UserProfileList.RunsGiven = int.Parse(profileArr[8] as string);
			UserProfileList.BallsBowled = int.Parse(profileArr[9] as string);
			UserProfileList.WicketsTaken = int.Parse(profileArr[10] as string);
			UserProfileList.ExtrasBowled = int.Parse(profileArr[11] as string);
		}
		else
		{
			SavePlayerPrefs.SetProfileList();
		}
	}

	/// <summary>
	/// Rebuilds the login info from scratch, so fields not restored here keep their defaults. With
	/// a nonzero LoginDone it restores the mode, name and uid, and starts loading a saved picture.
	/// It restores the email only for Email logins and the friend list only for a valid Facebook
	/// session, and registers for push notifications when flagged.
	/// </summary>
	public virtual void  GetChallengeLogin()
	{
		CONTROLLER.ChallengeLoginData= new ChallengeLoginInfo();
		if (PlayerPrefs.HasKey("LoginDone"))
		{
			int LoginDone = PlayerPrefs.GetInt("LoginDone");
			if (LoginDone == 0)
			{
				CONTROLLER.ChallengeLoginData.InitialLogin = false;
			}
			else
			{
				CONTROLLER.ChallengeLoginData.InitialLogin = true;
				CONTROLLER.ChallengeLoginData.LoginMode = PlayerPrefs.GetString("LoginMode");
				CONTROLLER.ChallengeLoginData.UserName = PlayerPrefs.GetString("UserName");
				CONTROLLER.ChallengeMyUid = PlayerPrefs.GetString("ChallengeMyUid");
				if (PlayerPrefs.HasKey("PicPath"))
				{
					CONTROLLER.ChallengeMyPic = PlayerPrefs.GetString("PicPath");
					StartCoroutine(PHPChallengeIntegrator.instance.LoadProfileImageIntoTexture());
				}
				if (CONTROLLER.ChallengeLoginData.LoginMode == "Email")
				{
					CONTROLLER.ChallengeLoginData.Email = PlayerPrefs.GetString("Email");
				}
				if (CONTROLLER.ChallengeLoginData.LoginMode == "Facebook" && FacebookAndroid.isSessionValid())
				{
					FacebookUI.GetFriendlist();
				}		
				
				GetFbFriendsId();
				if(CONTROLLER.canSendPushNotification)
				{
					// The flag is cleared before registering, so a later call in the same run does
					// not register again unless the flag is set back.
					CONTROLLER.canSendPushNotification = false;
					PushNotification.instance.RegisterDeviceToPHP();					
				}				
			}
		}
		else
		{
			SavePlayerPrefs.SetChallengeLogin();
		}
	}
	
	/// <summary>
	/// Starts the device unregistration, then marks the user logged out in PlayerPrefs and clears
	/// the in-memory challenge lists, identity and picture. LoginMode is not cleared, which lets
	/// the check below still see a Facebook login and log out there too.
	/// </summary>
	public virtual void  LogoutUserFromChallenge()
	{
		StartCoroutine(PHPChallengeIntegrator.instance.UnRegisterUserDevice());
		PlayerPrefs.DeleteKey("LoginDone");
		PlayerPrefs.SetInt("LoginDone", 0);
		CONTROLLER.ChallengeYourTurnList = new ChallengeData[0];
		CONTROLLER.ChallengeTheirTurnList = new ChallengeData[0];
		CONTROLLER.ChallengeLoginData.UserName = string.Empty;
		CONTROLLER.ChallengeLoginData.Email = string.Empty;
		CONTROLLER.ChallengeMyUid = string.Empty;
		CONTROLLER.ChallengeMyPic = string.Empty;
		CONTROLLER.ChallengeLoginData.InitialLogin = false;
		CONTROLLER.ChallengeMyPic = string.Empty;
		CONTROLLER.MyProfileImage = CONTROLLER.DefaultFbpic;
		CONTROLLER.ChallengeRecursion = false;
		CONTROLLER.ChallengeRecursionStart = 0;
		// Only pages present in the scene are refreshed to the default picture.
		if(AccountSettings.instance != null)
			AccountSettings.instance.LoadProfileImage();
		if(ChallengeHome.instance != null)
			ChallengeHome.instance.LoadUserImg();
		FacebookAndroid.logout();
		if(CONTROLLER.ChallengeLoginData.LoginMode == "Facebook")
		{
			FacebookIntegrator.instance.LogOutFB();
		}
		if(MainMenu.instance != null)
		MainMenu.instance.stopGettingUserDetails();
		if( GoogleAnalyticsBinder.instance != null )	
				GoogleAnalyticsBinder.instance.PostEvent("Ch_logout");
	}
	
	/// <summary>
	/// Settings have four required fields and up to six optional ones, each read only when the
	/// split is long enough. A saved '1|1|0|0|hard' sets difficulty to hard, leaves canShowReplay
	/// as it was and sets the last four toggles to 1.
	/// </summary>
	public virtual void  GetSettingsList()
	{
		if (PlayerPrefs.HasKey("Settings"))
		{
			string settingsStr = PlayerPrefs.GetString("Settings");
			string[] setArr = settingsStr.Split("|"[0]);
			CONTROLLER.BGMusicVal = int.Parse(setArr[0] as string);
			CONTROLLER.CommentaryVal = int.Parse(setArr[1] as string);
			CONTROLLER.ConfidenceVal = int.Parse(setArr[2] as string);
			CONTROLLER.FacebookVal = int.Parse(setArr[3] as string);
			if(setArr.Length >= 5)				
			 	CONTROLLER.difficultyMode = setArr[4];
			// Confidence and Facebook posting are on only for the exact value 1; any other number
			// turns them off.
			if (CONTROLLER.ConfidenceVal == 1)
			{
				CONTROLLER.isConfidenceLevel = true;
			}
			else
			{
				CONTROLLER.isConfidenceLevel = false;
			}
			if (CONTROLLER.FacebookVal == 1)
			{
				CONTROLLER.postToFB = true;
			}
			else
			{
				CONTROLLER.postToFB = false;
			}
			if(setArr.Length > 5)
			{
				CONTROLLER.canShowReplay = bool.Parse (setArr[5] as string);
			}
			if(setArr.Length > 6)
			{
				CONTROLLER.BallSimulationToggle = int.Parse(setArr[6] as string);
			}
			else
			{
				CONTROLLER.BallSimulationToggle = 1;
			}
			if(setArr.Length > 7)
			{
				CONTROLLER.tutorialToggle = int.Parse(setArr[7] as string);
			}
			else
			{
				CONTROLLER.tutorialToggle = 1;
			}
			if(setArr.Length > 8)			
			{
				CONTROLLER.wagonWheelToggle = int.Parse(setArr[8] as string);
			}
			else
			{
				CONTROLLER.wagonWheelToggle = 1;
			}
			
			if(setArr.Length > 9)			
			{
				CONTROLLER.infographicToggle = int.Parse(setArr[9] as string);
			}
			else
			{
				CONTROLLER.infographicToggle = 1;
			}
		}
		else
		{
			// On a first run, music and commentary are on, confidence and posting are off,
			// difficulty is medium and all toggles are on. The values are then saved, so the next
			// start takes the branch above.
			CONTROLLER.BGMusicVal = 1;
			CONTROLLER.CommentaryVal = 1;
			CONTROLLER.ConfidenceVal = 0;
			CONTROLLER.FacebookVal = 0;
			CONTROLLER.difficultyMode = "medium";
			CONTROLLER.BallSimulationToggle = 1;
			CONTROLLER.tutorialToggle = 1;
			CONTROLLER.wagonWheelToggle = 1;
			CONTROLLER.infographicToggle = 1;
			SavePlayerPrefs.SetSettingsList();
		}
		// Applies the loaded music and commentary values to the sound controller when one exists.
		if (CONTROLLER.sndController != null)
		{
			CONTROLLER.sndController.BGMusicToggle();
			CONTROLLER.sndController.CommentaryToggle();
		}
	}

	/// <summary>
	/// Parses the team XML for the current mode, preferring a saved copy. On first use the bundled
	/// asset is parsed and SetTeamList is called. FCL also falls back to the WPL asset, and any
	/// other mode parses nothing.
	/// </summary>
	public virtual void  GetTeamList()
	{
		string teamStr;
		XMLReader.Loader = this.gameObject;
		if (CONTROLLER.gameMode == "WCC")
		{
			if (PlayerPrefs.HasKey("teamlist"))
			{
				teamStr = PlayerPrefs.GetString("teamlist");
				XMLReader.ParseXML(teamStr);
			}
			else
			{
				XMLReader.ParseXML(xmlAsset.text);
				SavePlayerPrefs.SetTeamList();
			}
		}
		else if (CONTROLLER.gameMode=="WPL")
		{
			if (PlayerPrefs.HasKey("WPLteamlist"))
			{
				teamStr = PlayerPrefs.GetString("WPLteamlist");
				XMLReader.ParseXML(teamStr);
			}
			else
			{
				XMLReader.ParseXML(WPLTeams.text);
				SavePlayerPrefs.SetTeamList();
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if(PlayerPrefs.HasKey("FCLteamlist"))
			{
				teamStr = PlayerPrefs.GetString("FCLteamlist");
				XMLReader.ParseXML(teamStr);
			}
			else
			{
				XMLReader.ParseXML(WPLTeams.text);
				SavePlayerPrefs.SetTeamList();
			}
		}		
	}

	/// <summary>
	/// Restores the quick play team, opponent and overs indices for the current mode. stillNotDone
	/// is 1 only when a saved record exists; otherwise 0, 1 and 0 are used and saved.
	/// </summary>
	public virtual void  GetQuickPlayList()
	{
		int stillNotDone = 0;
		string listStr=null;
		string[] listArr= null;
		if (CONTROLLER.gameMode == "WCC")
		{
			if (PlayerPrefs.HasKey("QuickPlayTeams"))
			{
				listStr = PlayerPrefs.GetString("QuickPlayTeams");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "WPL")
		{
			if (PlayerPrefs.HasKey("WPLQuickPlayTeams"))
			{
				listStr = PlayerPrefs.GetString("WPLQuickPlayTeams");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if(PlayerPrefs.HasKey("FCLQuickPlayTeams"))
			{
				listStr = PlayerPrefs.GetString("FCLQuickPlayTeams");
				stillNotDone = 1;				
			}
		}
		if (stillNotDone == 1)
		{
			listArr = listStr.Split("|"[0]);
			CONTROLLER.myTeamIndex = int.Parse(listArr[0] as string);
			CONTROLLER.opponentTeamIndex = int.Parse(listArr[1] as string);
			CONTROLLER.oversSelectedIndex = int.Parse(listArr[2] as string);
		}
		else
		{
			CONTROLLER.myTeamIndex = 0;
			CONTROLLER.opponentTeamIndex = 1;
			CONTROLLER.oversSelectedIndex = 0;
			SavePlayerPrefs.SetQuickPlayList();
		}
	}

	/// <summary>
	/// Always allocates ten slots before reading. The loop stops one short of the split length, so
	/// the empty piece after a trailing pipe is skipped: '3|7|1|' fills the first three slots with
	/// 3, 7 and 1 and leaves zeros after. A record must hold at most ten values. With no record,
	/// the first PlayingWPLTeams slots get 0, 1, 2 and so on, and are saved.
	/// </summary>
	public virtual void  GetWPLTeams()
	{
		int stillNotDone = 0;
		string teamStr=null;
		string[] teamArr= null;
		int i;
		i=default(int);
		CONTROLLER.WPLTeamList =new int[10];
		if (CONTROLLER.gameMode == "WPL")
		{
			if (PlayerPrefs.HasKey("WPLTeams"))
			{
				teamStr = PlayerPrefs.GetString("WPLTeams");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if (PlayerPrefs.HasKey("FCLTeams"))
			{
				teamStr = PlayerPrefs.GetString("FCLTeams");
				stillNotDone = 1;
			}
		}
		if (stillNotDone == 1)
		{
			teamArr = teamStr.Split("|"[0]);
			for (i = 0; i < teamArr.Length - 1; i++)
			{
				CONTROLLER.WPLTeamList[i] = int.Parse(teamArr[i] as string);
			}
		}
		else
		{
			for (i = 0; i < CONTROLLER.PlayingWPLTeams; i++)
			{
				CONTROLLER.WPLTeamList[i] = i;
			}
			SavePlayerPrefs.SetWPLTeams();
		}
	}

	/// <summary>
	/// Loads the league team order, points table and sixes count before the tournament record
	/// itself, in every mode. In WCC mode those helpers find no matching key and write their
	/// defaults. The first saved field sets both team indices.
	/// </summary>
	public virtual void  GetTournamentList()
	{
		int stillNotDone = 0;
		string listStr=null;
		string[] listArr = null;
		GetWPLTeams();
		GetWPLPoints();
		GetTournamentSixes();
		if (CONTROLLER.gameMode == "WCC")
		{
			if (PlayerPrefs.HasKey("TournamentPlay"))
			{
				listStr = PlayerPrefs.GetString("TournamentPlay");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "WPL")
		{
			if (PlayerPrefs.HasKey("WPLTournamentPlay"))
			{
				listStr = PlayerPrefs.GetString("WPLTournamentPlay");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if (PlayerPrefs.HasKey("FCLTournamentPlay"))
			{
				listStr = PlayerPrefs.GetString("FCLTournamentPlay");
				stillNotDone = 1;
			}
		}
		if (stillNotDone == 1)
		{
			listArr = listStr.Split("|"[0]);
			CONTROLLER.myTeamIndex = int.Parse(listArr[0] as string);
			CONTROLLER.WPLMyTeamIndex = int.Parse(listArr[0] as string);
			CONTROLLER.oversSelectedIndex = int.Parse(listArr[1] as string);
		}
		else
		{
			CONTROLLER.myTeamIndex = 0;
			CONTROLLER.WPLMyTeamIndex = 0;
			CONTROLLER.oversSelectedIndex = 0;
			SavePlayerPrefs.SetTournamentList();
		}
	}
	
	/// <summary>
	/// Reads 'TournamentStageList' without checking that it exists, so it must only be called after
	/// a stage has been saved; the default empty string would fail int.Parse. Stage 0 holds the win
	/// count, match id and league results. Stages 1 to 3 hold both team positions and that round's
	/// list, and any other stage reads nothing more.
	/// </summary>
	public virtual void  GetTournamentStage()
	{
		string listStr = PlayerPrefs.GetString("TournamentStageList");
		UnityScript.Lang.Array listArr = listStr.Split("|"[0]);
		CONTROLLER.TournamentStage = int.Parse(listArr[0] as string);
		if (CONTROLLER.TournamentStage == 0)
		{
			CONTROLLER.previousWinCount = int.Parse(listArr[1] as string);
			CONTROLLER.GroupMatchID = int.Parse(listArr[2] as string);
			CONTROLLER.storedLeagueResult = listArr[3] as string;
		}
		else if (CONTROLLER.TournamentStage == 1)
		{
			CONTROLLER.myTeamPosition = int.Parse(listArr[1] as string);
			CONTROLLER.oppTeamPosition = int.Parse(listArr[2] as string);
			CONTROLLER.QuaterFinalList = listArr[3] as string;
		}
		else if (CONTROLLER.TournamentStage == 2)
		{
			CONTROLLER.myTeamPosition = int.Parse(listArr[1] as string);
			CONTROLLER.oppTeamPosition = int.Parse(listArr[2] as string);
			CONTROLLER.SemiFinalList = listArr[3] as string;
		}
		else if (CONTROLLER.TournamentStage == 3)
		{
			CONTROLLER.myTeamPosition = int.Parse(listArr[1] as string);
			CONTROLLER.oppTeamPosition = int.Parse(listArr[2] as string);
			CONTROLLER.FinalList = listArr[3] as string;
		}
	}
	
	/// <summary>
	/// Refreshes teams, points and sixes first, then reads the stage record for WPL or FCL. In any
	/// other mode listStr stays null and Split throws, so it must only be called in those two
	/// modes. Stage 1 joins its three pieces a, b and c back into PlayOffMode as 'a|b|c', while
	/// stage 2 keeps one piece.
	/// </summary>
	public virtual void  GetWPLTournamentStage()
	{
		GetWPLTeams();
		GetWPLPoints();
		GetTournamentSixes();
		string listStr=null;
		UnityScript.Lang.Array listArr=null;
		if (CONTROLLER.gameMode == "WPL")
		{
			listStr = PlayerPrefs.GetString("WPLTournamentStageList");
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			listStr = PlayerPrefs.GetString("FCLTournamentStageList");
		}
		listArr = listStr.Split("|"[0]);
		CONTROLLER.TournamentStage = int.Parse(listArr[0] as string);
		if (CONTROLLER.TournamentStage == 0)
		{
			CONTROLLER.GroupMatchID = int.Parse(listArr[1] as string);
			CONTROLLER.storedLeagueResult = listArr[2] as string;
		}
		else if (CONTROLLER.TournamentStage == 1)
		{
			CONTROLLER.PlayOffMode = listArr[1] as string;
			CONTROLLER.PlayOffMode = CONTROLLER.PlayOffMode + "|" + (listArr[2] as string); 
			CONTROLLER.PlayOffMode = CONTROLLER.PlayOffMode + "|" + (listArr[3] as string);
		}
		else if (CONTROLLER.TournamentStage == 2)
		{
			CONTROLLER.PlayOffMode = listArr[1] as string;
		}
	}
	
	/// <summary>
	/// Allocates one entry per playing team and copies that many pieces, so a saved table needs at
	/// least PlayingWPLTeams pieces. The default entry is six zero fields joined by '&amp;'. With
	/// two teams the saved string is
	/// '0&amp;0&amp;0&amp;0&amp;0&amp;0|0&amp;0&amp;0&amp;0&amp;0&amp;0|', and its trailing pipe is
	/// skipped because reading goes by count.
	/// </summary>
	public virtual void  GetWPLPoints()
	{
		int stillNotDone = 0;
		int i;
		i=default(int);
		string pointStr=null;
		string[] pointArr= null;
		CONTROLLER.WPLPointsTable = new string[CONTROLLER.PlayingWPLTeams];
		if (CONTROLLER.gameMode == "WPL")
		{
			if (PlayerPrefs.HasKey("WPLPointsTable"))
			{
				pointStr = PlayerPrefs.GetString("WPLPointsTable");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if (PlayerPrefs.HasKey("FCLPointsTable"))
			{
				pointStr = PlayerPrefs.GetString("FCLPointsTable");
				stillNotDone = 1;				
			}
		}
		if (stillNotDone == 1)
		{
			pointArr = pointStr.Split("|"[0]);
			for (i = 0; i < CONTROLLER.PlayingWPLTeams; i++)
			{
				CONTROLLER.WPLPointsTable[i] = pointArr[i] as string;
			}
		}
		else
		{
			pointStr = string.Empty;
			for (i = 0; i < CONTROLLER.PlayingWPLTeams; i++)
			{
				CONTROLLER.WPLPointsTable[i] = "0&0&0&0&0&0";
				pointStr = pointStr + (CONTROLLER.WPLPointsTable[i] + "|");
			}
			SavePlayerPrefs.SetWPLPoints(pointStr);
		}
	}

	/// <summary>
	/// WPL keeps its count under 'TournamentSixes' and FCL under 'FCLTournamentSixes'. With no
	/// saved value, or in any other mode, the count is reset to 0 and saved.
	/// </summary>
	public virtual void  GetTournamentSixes()
	{
		int stillNotDone = 0;
		if (CONTROLLER.gameMode == "WPL")
		{
			if (PlayerPrefs.HasKey("TournamentSixes"))
			{
				CONTROLLER.TournamentSixes = PlayerPrefs.GetInt("TournamentSixes");
				stillNotDone = 1;
			}
		}
		else if (CONTROLLER.gameMode == "FCL")
		{
			if (PlayerPrefs.HasKey("FCLTournamentSixes"))
			{
				CONTROLLER.TournamentSixes = PlayerPrefs.GetInt("FCLTournamentSixes");
				stillNotDone = 1;				
			}
		}
		if (stillNotDone == 0)
		{
			CONTROLLER.TournamentSixes = 0;
			SavePlayerPrefs.SetTournamentSixes();
		}
	}
	
	/// <summary>
	/// Public entry that only forwards to DataLoaded, where the store check decides whether
	/// anything follows.
	/// </summary>
	public virtual void  XMLLoaded()
	{
		DataLoaded();
	}

	/// <summary>
	/// Only the facebook store fetches its server link once the data is loaded.
	/// </summary>
	private void  DataLoaded()
	{
		if(CONTROLLER.STORE == "facebook")
		PHPIntegrator.instance.GetPHPLink();
	}
	
	/// <summary>
	/// Restores the caps held before a match; a first run starts at 0 and saves it.
	/// </summary>
	public virtual void  GetUserCaps()
	{
		if (PlayerPrefs.HasKey("caps"))
		{
			UserStarCaps.beforeMatchCaps = PlayerPrefs.GetInt("caps");
		}
		else
		{
			UserStarCaps.beforeMatchCaps = 0;
			SavePlayerPrefs.SetUserCaps();
		}
	}

	/// <summary>
	/// A first run adds a starting balance: 5000 times the sum of the two power-up totals, times 3
	/// for free builds or 10 for paid ones. With a sum of 9 that is 135000 or 450000. The amount is
	/// added to the current value rather than replacing it, then saved.
	/// </summary>
	public virtual void  GetPowerUpPoints()
	{
		if (PlayerPrefs.HasKey("PowerUpPoints"))
		{
			CONTROLLER.PowerUpPoints = PlayerPrefs.GetInt("PowerUpPoints");
		}
		else
		{
			int tempValue;
			tempValue=default(int);
			if(CONTROLLER.isFreeVersion)
				tempValue += 5000 * (CONTROLLER.TotalBattingPowerUps + CONTROLLER.TotalBowlingPowerUps) * 3;
			else
				tempValue += 5000 * (CONTROLLER.TotalBattingPowerUps + CONTROLLER.TotalBowlingPowerUps) * 10;
			CONTROLLER.PowerUpPoints += tempValue;
			SavePlayerPrefs.SetPowerUpPoints();
		}
	}
	
	/// <summary>
	/// Reads four batting power-up counts by position and mirrors them into slots 0 to 3 of
	/// UserProfileList.BattingPowerUp, so both stores agree. With no record all four start at 0 and
	/// the array is saved.
	/// </summary>
	private void  GetBattingPowerUpList()
	{
		if (PlayerPrefs.HasKey("BattingPowerUps"))
		{
			string settingsStr = PlayerPrefs.GetString("BattingPowerUps");
			string[] setArr = settingsStr.Split("|"[0]);
			PowerUpPoints.TotalAstroBalls = int.Parse(setArr[0] as string);
			PowerUpPoints.TotalZombielders = int.Parse(setArr[1] as string);
			PowerUpPoints.TotalBadCalls = int.Parse(setArr[2] as string);
			PowerUpPoints.TotalVeteransCalls = int.Parse(setArr[3] as string);
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
		}
		else
		{
			PowerUpPoints.TotalAstroBalls = 0;
			PowerUpPoints.TotalZombielders = 0;
			PowerUpPoints.TotalBadCalls = 0;
			PowerUpPoints.TotalVeteransCalls = 0;
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
			SavePlayerPrefs.SetBattingPowerUpList(UserProfileList.BattingPowerUp);
		}
	}

	/// <summary>
	/// Works like the batting list, but with five counts in slots 0 to 4 of
	/// UserProfileList.BowlingPowerUp.
	/// </summary>
	private void  GetBowlingPowerUpList()
	{
		if (PlayerPrefs.HasKey("BowlingPowerUps"))
		{
			string settingsStr = PlayerPrefs.GetString("BowlingPowerUps");
			string[] setArr = settingsStr.Split("|"[0]);
			PowerUpPoints.TotalSuperEleven = int.Parse(setArr[0] as string);
			PowerUpPoints.TotalGooglyballs = int.Parse(setArr[1] as string);
			PowerUpPoints.TotalPsychOuts = int.Parse(setArr[2] as string);
			PowerUpPoints.TotalBallOPhobia = int.Parse(setArr[3] as string);
			PowerUpPoints.TotalFireballs = int.Parse(setArr[4] as string);
			UserProfileList.BowlingPowerUp[0] = PowerUpPoints.TotalSuperEleven;
			UserProfileList.BowlingPowerUp[1] = PowerUpPoints.TotalGooglyballs;
			UserProfileList.BowlingPowerUp[2] = PowerUpPoints.TotalPsychOuts;
			UserProfileList.BowlingPowerUp[3] = PowerUpPoints.TotalBallOPhobia;
			UserProfileList.BowlingPowerUp[4] = PowerUpPoints.TotalFireballs;
		}
		else
		{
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
			SavePlayerPrefs.SetBowlingPowerUpList(UserProfileList.BowlingPowerUp);
		}
	}

	/// <summary>
	/// With no 'version' key, every stored value goes through the full update. An older saved
	/// version is passed on so only later changes apply, and an equal or newer one changes nothing.
	/// The current version is then written in all three cases.
	/// </summary>
	private void  checkForChangesInPlayerPrefs()
	{
		ChangesInPlayerPrefs changeDatas= new ChangesInPlayerPrefs();
		if (PlayerPrefs.HasKey("version"))
		{
			int premVersion = PlayerPrefs.GetInt("version");
			if (premVersion < CONTROLLER.versionNumber)
			{
				changeDatas.updatePlayerPrefs(premVersion);
			}
		}
		else
		{
			changeDatas.updateAllPlayerPrefs();
		}
		PlayerPrefs.SetInt("version", CONTROLLER.versionNumber);
		changeDatas = null;
	}

	/// <summary>
	/// Restores three over marks for the bar chart from the key getKey builds; with no saved key
	/// the current marks stay as they are.
	/// </summary>
	private void  getBarChartOvers()
	{
		string key= getKey();
		if (PlayerPrefs.HasKey(key))
		{
			string settingsStr = PlayerPrefs.GetString(key);
			string[] setArr = settingsStr.Split("|"[0]);
			CONTROLLER.barChartDisplayOver[0] = int.Parse(setArr[0] as string);
			CONTROLLER.barChartDisplayOver[1] = int.Parse(setArr[1] as string);
			CONTROLLER.barChartDisplayOver[2] = int.Parse(setArr[2] as string);
		}
	}
	
	/// <summary>
	/// Restores the saved friend id string only when one exists; setFbFriendsId below writes it
	/// back.
	/// </summary>
	void  GetFbFriendsId()
	{
		if (PlayerPrefs.HasKey("fbFriendsId"))
		{
			CONTROLLER.FbFriendIDStr = PlayerPrefs.GetString("fbFriendsId");
		}
	}
	
	public virtual void  setFbFriendsId()
	{
		PlayerPrefs.SetString("fbFriendsId", CONTROLLER.FbFriendIDStr);
	}
	
	/// <summary>
	/// Leaves canShowReview unchanged when no answer is saved; ResetRateApp deletes this key each
	/// time the version rises.
	/// </summary>
	void  getAskForReviewStatus()
	{
		if (PlayerPrefs.HasKey("askForReview"))
		{
			CONTROLLER.canShowReview = PlayerPrefs.GetString("askForReview");
		}	
	}
	
	/// <summary>
	/// Builds the bar chart key from mode and play type. In WPL, quick play gives 'WPL-Quick-BC'
	/// and tournament gives 'WPL-Tournament-BC'. For challenges, PrefabCallingType 0 gives
	/// 'WPL-CH-' plus the user uid and then '-BC'; any other value gives 'CH-' plus the match id
	/// with no mode. An unknown PlayModeSelected gives 'WPL-BC'.
	/// </summary>
	string  getKey()
	{
		string tempStr= string.Empty;		
		tempStr = CONTROLLER.gameMode;		
		if (CONTROLLER.PlayModeSelected == 0)
		{
			tempStr = tempStr + "-Quick";
		}
		else if (CONTROLLER.PlayModeSelected == 1)
		{
			tempStr = tempStr + "-Tournament";
		}
		else if (CONTROLLER.PlayModeSelected == 2)
		{
			if (CONTROLLER.PrefabCallingType == 0)
				tempStr = tempStr + "-CH-" + CONTROLLER.ChallengeMyUid;
			else
				tempStr = "CH-" + CONTROLLER.ChallengeCurrentMatchid;
		}
		tempStr = tempStr + "-BC";		
		return tempStr;
	}

	/// <summary>
	/// Deletes nine fixed keys at each Preloader start. The stage and team records read elsewhere
	/// in this class use other key names and are kept.
	/// </summary>
	private void  ClearPreviousDatas()
	{
		if (PlayerPrefs.HasKey("TournamentStage"))
		{
			PlayerPrefs.DeleteKey("TournamentStage");
		}
		if (PlayerPrefs.HasKey("WinCount"))
		{
			PlayerPrefs.DeleteKey("WinCount");
		}
		if (PlayerPrefs.HasKey("GroupMatchID"))
		{
			PlayerPrefs.DeleteKey("GroupMatchID");
		}
		if (PlayerPrefs.HasKey("ResultStr"))
		{
			PlayerPrefs.DeleteKey("ResultStr");
		}
		if (PlayerPrefs.HasKey("MyTeamPosition"))
		{
			PlayerPrefs.DeleteKey("MyTeamPosition");
		}
		if (PlayerPrefs.HasKey("OppTeamPosition"))
		{
			PlayerPrefs.DeleteKey("OppTeamPosition");
		}
		if (PlayerPrefs.HasKey("List"))
		{
			PlayerPrefs.DeleteKey("List");
		}
		if (PlayerPrefs.HasKey("myTeamIndex"))
		{
			PlayerPrefs.DeleteKey("myTeamIndex");
		}
		if (PlayerPrefs.HasKey("oversSelectedIndex"))
		{
			PlayerPrefs.DeleteKey("oversSelectedIndex");
		}
	}

	/// <summary>
	/// Inserts commas into a string longer than four characters, in pairs from the left with three
	/// characters at the end. '123456' starts at index 1 and gives '1,23,456'; '12345' starts at 2
	/// and gives '12,345'; '1234567' gives '12,34,567'. Strings of four or fewer characters come
	/// back unchanged.
	/// </summary>
	public virtual string  ValidatePoints( string pointStr )
	{
		int counter;
		counter=default(int);
		if (pointStr.Length > 4 && pointStr.Length % 2 == 0)
		{
			counter = 1;
		}
		else if (pointStr.Length > 4 && pointStr.Length % 2 != 0)
		{
			counter = 2;
		}
		// Length / 2 is integer division, so RoundToInt receives an already truncated value. The
		// loop inserts one comma fewer than that count, each three characters after the previous
		// one.
		int tempLength = Mathf.RoundToInt(pointStr.Length / 2);
		if (pointStr.Length > 4)
		{
			for (int i = 0; i < tempLength - 1; i++)
			{
				pointStr = pointStr.Insert(counter, ",");
				counter += 3;
			}
		}
		return pointStr;
	}

	/// <summary>
	/// Instantiates the scene loading prefab and places it at local (0, 0, 1); both outcomes of the
	/// daily bonus step end here.
	/// </summary>
	private void  LoadMenuScene()
	{
		GameObject UIitemPrefab = Resources.Load("Prefabs/LoadScene") as GameObject;
		GameObject newfieldLocation = Instantiate(UIitemPrefab) as GameObject;
		newfieldLocation.name = "LoadScene";
		Vector3 tempVect = newfieldLocation.transform.localPosition;
		tempVect.x = 0;
		tempVect.y = 0;
		tempVect.z = 1;
		newfieldLocation.transform.localPosition = tempVect;
	}
	
	/// <summary>
	/// Handles every native alert button by its upper-cased label. OK applies the daily bonus, and
	/// the other labels come from the photo prompt and the update popup.
	/// </summary>
	public virtual void  AlertSelected( string str )
	{
		if (str.ToUpper()== "OK")
		{
			// Reads the stored balance before adding 500, so the saved value, not the in-memory
			// one, is the base.
			if (PlayerPrefs.HasKey("PowerUpPoints"))
			{
				CONTROLLER.PowerUpPoints = PlayerPrefs.GetInt("PowerUpPoints");
				CONTROLLER.PowerUpPoints += 500;
				SavePlayerPrefs.SetPowerUpPoints();
			}
			// Recomputes the seconds since the last award from 'pointsinaday', the same way
			// showAppUpdatePopup does for updates, before UpdatePointsProvidedTime is called and
			// the menu loads.
			long newPointSavedTimeTicks;
			newPointSavedTimeTicks=default(long);
			if(PlayerPrefs.HasKey("pointsinaday")) {
				string timePointGiven = PlayerPrefs.GetString("pointsinaday") as string;
				newPointSavedTimeTicks = long.Parse(timePointGiven);
				CONTROLLER.PointsAwardTimeDiff = (DateTime.Now.Ticks/10000000) - newPointSavedTimeTicks;
			}
			else
			{
				CONTROLLER.PointsAwardTimeDiff = DateTime.Now.Ticks/10000000;
			}
			CONTROLLER.sndController.UpdatePointsProvidedTime();
			LoadMenuScene();
		}
		else if (str.ToUpper(  ) == "TAKE PHOTO")
		{
			// Both photo prompts ask for a 150 by 150 image under the same file name; the result
			// arrives through the chooser events subscribed in OnEnable.
			EtceteraAndroid.promptToTakePhoto( 150, 150, "photo.jpg" );
		}
		else if (str.ToUpper(  ) == "PHOTO FROM GALLERY")
		{
			EtceteraAndroid.promptForPictureFromAlbum( 150, 150, "photo.jpg" );
		}
		else if (str.ToUpper(  ) == "UPGRADE")
        {
            Application.OpenURL(CONTROLLER.updateAppLink);
        }
		else if (str.ToUpper(  ) == "LATER")
		{
			UpdatePopup.instance.ScaleDown();
		}
	}

	/// <summary>
	/// Sets the new picture, refreshes any open account or challenge page, then starts the upload;
	/// the album handler does the same.
	/// </summary>
	public virtual void  photoChooserSucceededEvent( string imagePath, Texture2D tex )
	{
		CONTROLLER.MyProfileImage = tex;
		if(AccountSettings.instance != null)
			AccountSettings.instance.LoadProfileImage();
		if(ChallengeHome.instance != null)
			ChallengeHome.instance.LoadUserImg();
		StartCoroutine(PHPChallengeIntegrator.instance.UploadImage());
	}

	public virtual void  albumChooserSucceededEvent( string imagePath, Texture2D tex )
	{
		CONTROLLER.MyProfileImage = tex;
		if(AccountSettings.instance != null)
			AccountSettings.instance.LoadProfileImage();
		if(ChallengeHome.instance != null)
			ChallengeHome.instance.LoadUserImg();		
		StartCoroutine(PHPChallengeIntegrator.instance.UploadImage());
	}

	public virtual void  imagePickedEvent( string imagePath )
	{
	}

	/// <summary>
	/// Treats a loaded texture like an album pick with no path, so it is shown and uploaded too.
	/// </summary>
	public virtual void  textureLoaded( Texture _tex )
	{
		albumChooserSucceededEvent(string.Empty, _tex as Texture2D);
	}

	/// <summary>
	/// An empty error string shows nothing.
	/// </summary>
	public virtual void  textureLoadFailed( string _error )
	{
		if (_error != string.Empty)
		{
			// display an error when the texture loader fails
			CONTROLLER.PopupText = "Sorry! There seems to be some problem while loading picture. Please try again later";
			ShowErrorPopup();						
		}
	}
	
	/// <summary>
	/// Shows whatever CONTROLLER.PopupText holds, so callers must set it first. The popup is placed
	/// at SHOWPOS with z forced to 0.5.
	/// </summary>
	private void  ShowErrorPopup()
	{
		GameObject itemPrefab= null;
		GameObject tempLocation= null;		
		itemPrefab = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
		tempLocation = Instantiate(itemPrefab) as GameObject;
		tempLocation.name = "PopupHolder";
		tempLocation.transform.localPosition = CONTROLLER.SHOWPOS;
		Vector3 tempTransform= tempLocation.transform.localPosition;
		tempTransform.z = 0.5f;
		tempLocation.transform.localPosition = tempTransform;
	}
	
	/// <summary>
	/// Key input is ignored while a scene is loading. On web builds a full-screen change is found
	/// by comparing with the last frame. Leaving full-screen sets a 760 by 505 window, entering
	/// uses the first entry of Screen.resolutions, and the profile display is told either way.
	/// </summary>
	public virtual void  Update()
	{
		if (CONTROLLER.SceneIsLoading == false)
		{
			ContinueKeyInput();
			BackKeyInput();
		}

		if (CONTROLLER.TargetPlatform  ==  "web")
		{
			if (wasFullScreen == true && Screen.fullScreen == false)
			{
				Screen.SetResolution(760, 505, false);
				if (ProfileDisplayer.instance != null)
				{
					ProfileDisplayer.instance.ScreenSizeChanged(false);
				}
			}
			else if (wasFullScreen == false && Screen.fullScreen == true)
			{
				Resolution[] supportedResolutions=Screen.resolutions;
				Screen.SetResolution(supportedResolutions[0].width, supportedResolutions[0].height, true);
				if (ProfileDisplayer.instance != null)
				{
					ProfileDisplayer.instance.ScreenSizeChanged(true);
				}
			}
			wasFullScreen = Screen.fullScreen;
		}
	}

	/// <summary>
	/// The S key goes to the first open page in this fixed order whose continue key is enabled, so
	/// one press reaches one page. A confirmation popup takes the press whenever it exists and
	/// answers yes.
	/// </summary>
	private void  ContinueKeyInput()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			if (ErrorMsg.instance != null && ErrorMsg.instance.ContinueKeyEnable)
			{
				ErrorMsg.instance.KeySSelected();
			}
			else if (ConfirmationPopup.instance != null)
			{
				ConfirmationPopup.instance.CloseErrorMsg(ConfirmationPopup.instance.yesBtn);
			}
			else if (PopupPage.instance != null && PopupPage.instance.ContinueKeyEnable)
			{
				PopupPage.instance.KeySSelected();
			}
			else if (ControlPage.instance != null && ControlPage.instance.ContinueKeyEnable)
			{
				ControlPage.instance.KeySSelected();
			}
			else if (EarnPoints.instance != null && EarnPoints.instance.ContinueKeyEnable)
			{
				EarnPoints.instance.KeySSelected();
			}
			else if (SquadPage.instance != null && SquadPage.instance.ContinueKeyEnable)
			{
				// The flag is cleared before the handler runs, so further S presses are ignored
				// until the page turns it back on.
				SquadPage.instance.ContinueKeyEnable = false;
				SquadPage.instance.KeySSelected();
			}
			else if (LeaguePage.instance != null && LeaguePage.instance.ContinueKeyEnable)
			{
				LeaguePage.instance.KeySSelected();
			}
			else if (QuaterFinal.instance != null && QuaterFinal.instance.ContinueKeyEnable)
			{
				QuaterFinal.instance.KeySSelected();
			}
			else if (SemiFinal.instance != null && SemiFinal.instance.ContinueKeyEnable)
			{
				SemiFinal.instance.KeySSelected();
			}
			else if (Final.instance != null && Final.instance.ContinueKeyEnable)
			{
				Final.instance.KeySSelected();
			}
			else if (AutoGenerate.instance != null && AutoGenerate.instance.ContinueKeyEnable)
			{
				AutoGenerate.instance.KeySSelected();
			}
			else if (WPLLeaguePage.instance != null && WPLLeaguePage.instance.ContinueKeyEnable)
			{
				WPLLeaguePage.instance.KeySSelected();
			}
			else if (WPLPlayOff.instance != null && WPLPlayOff.instance.ContinueKeyEnable)
			{
				WPLPlayOff.instance.KeySSelected();
			}
			else if (WPLFinal.instance != null && WPLFinal.instance.ContinueKeyEnable)
			{
				WPLFinal.instance.KeySSelected();
			}
			else if (QuickPlay.instance != null  && QuickPlay.instance.ContinueKeyEnable)
			{
				QuickPlay.instance.KeySSelected();
			}
			else if (TournamentMenu.instance != null && TournamentMenu.instance.ContinueKeyEnable)
			{
				TournamentMenu.instance.KeySSelected();
			}
			else if (TournamentPlay.instance != null && TournamentPlay.instance.ContinueKeyEnable)
			{
				TournamentPlay.instance.KeySSelected();
			}
			else if (ChooseTeams.instance != null && ChooseTeams.instance.ContinueKeyEnable)
			{
				ChooseTeams.instance.KeySSelected();
			}
			else if (WPLTournamentMenu.instance != null && WPLTournamentMenu.instance.ContinueKeyEnable)
			{
				WPLTournamentMenu.instance.KeySSelected();
			}
		}
	}
	
	/// <summary>
	/// Escape goes to the first match in this fixed order, and nothing happens while the preloader
	/// screen exists. An internet popup blocks all later pages even with its back key off, and a
	/// confirmation popup answers no. When nothing matches, a 'Fireworks' object is told to destroy
	/// itself if one exists.
	/// </summary>
	private void  BackKeyInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (PreloaderScreen.instance != null)
			{
				return;
			}
			else if (ErrorMsg.instance != null && ErrorMsg.instance.BackKeyEnable)
			{
				ErrorMsg.instance.BackKeySelected();
			}
			else if (InternetPopup.instance != null)
			{
				if (InternetPopup.instance.BackKeyEnable)
				InternetPopup.instance.BackKeySelected();
			}
			else if (ConfirmationPopup.instance != null)
			{
				ConfirmationPopup.instance.CloseErrorMsg(ConfirmationPopup.instance.noBtn);
			}
			else if (PopupPage.instance != null &&  PopupPage.instance.BackKeyEnable)
			{
				PopupPage.instance.BackKeySelected();
			}
			else if (PromptForPhoto.instance != null && PromptForPhoto.instance.BackKeyEnable)
			{
				PromptForPhoto.instance.BackKeySelected();
			}
			else if (ControlPage.instance != null  &&  ControlPage.instance.BackKeyEnable)
			{
				ControlPage.instance.BackKeySelected();
			}
			else if (HelpPage.instance != null && HelpPage.instance.BackKeyEnable)
			{
				HelpPage.instance.BackKeySelected();
			}
			else if (IntructionsPage.instance != null && IntructionsPage.instance.BackKeyEnable)
			{
				IntructionsPage.instance.BackKeySelected();
			}
			else if (EarnPoints.instance != null && EarnPoints.instance.BackKeyEnable)
			{
				EarnPoints.instance.BackKeySelected();
			}
			else if (SettingsPage.instance != null && SettingsPage.instance.BackKeyEnable)
			{
				SettingsPage.instance.BackKeySelected();
			}
			else if (TossPage.instance != null && TossPage.instance.BackKeyEnable)
			{
				TossPage.instance.BackKeySelected();
			}
			else if (SquadPage.instance != null && SquadPage.instance.BackKeyEnable)
			{
				SquadPage.instance.BackKeySelected();
			}
			else if (LeaguePage.instance != null && LeaguePage.instance.BackKeyEnable)
			{
				LeaguePage.instance.BackKeySelected();
			}
			else if (QuaterFinal.instance != null && QuaterFinal.instance.BackKeyEnable)
			{
				QuaterFinal.instance.BackKeySelected();
			}
			else if (SemiFinal.instance != null && SemiFinal.instance.BackKeyEnable)
			{
				SemiFinal.instance.BackKeySelected();
			}
			else if (Final.instance != null && Final.instance.BackKeyEnable)
			{
				Final.instance.BackKeySelected();
			}
			else if (BattingScoreCard.instance != null && BattingScoreCard.instance.BackKeyEnable)
			{
				BattingScoreCard.instance.BackKeySelected();
			}
			else if (BowlingScoreCard.instance != null && BowlingScoreCard.instance.BackKeyEnable)
			{
				BowlingScoreCard.instance.BackKeySelected();
			}
			else if (PointsTable.instance != null && PointsTable.instance.BackKeyEnable)
			{
				PointsTable.instance.BackKeySelected();
			}
			else if (WPLLeaguePage.instance != null && WPLLeaguePage.instance.BackKeyEnable)
			{
				WPLLeaguePage.instance.BackKeySelected();
			}
			else if (WPLPlayOff.instance != null && WPLPlayOff.instance.BackKeyEnable)
			{
				WPLPlayOff.instance.BackKeySelected();
			}
			else if (WPLFinal.instance != null && WPLFinal.instance.BackKeyEnable)
			{
				WPLFinal.instance.BackKeySelected();
			}
			else if (WPLLeagueRound.instance != null && WPLLeagueRound.instance.BackKeyEnable)
			{
				WPLLeagueRound.instance.BackKeySelected();
			}
			else if (LandingPage.instance != null && LandingPage.instance.BackKeyEnable)
			{
				LandingPage.instance.BackKeySelected();
			}
			else if (MainMenu.instance != null && (MainMenu.instance.BackKeyEnable || MainMenu.instance.achievementsEnabled))
			{
				// The main menu also accepts Escape while its achievements view is enabled, even
				// with its back key off.
				MainMenu.instance.BackKeySelected();
			}
			else if (ProfilePage.instance != null && ProfilePage.instance.BackKeyEnable)
			{
				ProfilePage.instance.BackKeySelected();
			}
			else if (FamePage.instance != null && FamePage.instance.BackKeyEnable)
			{
				FamePage.instance.BackKeySelected();
			}
			else if (ShamePage.instance != null && ShamePage.instance.BackKeyEnable)
			{
				ShamePage.instance.BackKeySelected();
			}			
			else if (QuickPlay.instance != null && QuickPlay.instance.BackKeyEnable)
			{
				QuickPlay.instance.BackKeySelected();
			}
			else if (TournamentMenu.instance != null && TournamentMenu.instance.BackKeyEnable)
			{
				TournamentMenu.instance.BackKeySelected();
			}
			else if (TournamentPlay.instance != null && TournamentPlay.instance.BackKeyEnable)
			{
				TournamentPlay.instance.BackKeySelected();
			}
			else if (ChooseTeams.instance != null && ChooseTeams.instance.BackKeyEnable)
			{
				ChooseTeams.instance.BackKeySelected();
			}
			else if (WPLTournamentMenu.instance != null && WPLTournamentMenu.instance.BackKeyEnable)
			{
				WPLTournamentMenu.instance.BackKeySelected();
			}
			else if (EditPlayer.instance != null && EditPlayer.instance.BackKeyEnable)
			{
				EditPlayer.instance.BackKeySelected();
			}
			else if (EditTeam.instance != null && EditTeam.instance.BackKeyEnable)
			{
				EditTeam.instance.BackKeySelected();
			}
			else if (InventoryPage.instance != null && InventoryPage.instance.BackKeyEnable)
			{
				InventoryPage.instance.BackKeySelected();
			}
			else if(PowerupPopup.instance != null && PowerupPopup.instance.BackKeyEnable)
			{
				PowerupPopup.instance.BackKeySelected();
			}			
			else if (PowerUpPage.instance != null && PowerUpPage.instance.BackKeyEnable)
			{
				PowerUpPage.instance.BackKeySelected();
			}
			else if (PurchasePage.instance != null && PurchasePage.instance.BackKeyEnable)
			{
				PurchasePage.instance.BackKeySelected();
			}
			else if (MatchEarnings.instance != null && MatchEarnings.instance.BackKeyEnable)
			{
				MatchEarnings.instance.BackKeySelected();
			}			
			else if (AccountSettings.instance != null && AccountSettings.instance.BackKeyEnable)
			{
				AccountSettings.instance.BackKeySelected();
			}
			else if (ChallengeHome.instance != null && ChallengeHome.instance.BackKeyEnable)
			{
				ChallengeHome.instance.BackKeySelected();
			}
			else if (ChallengeStatistics.instance != null && ChallengeStatistics.instance.BackKeyEnable)
			{
				ChallengeStatistics.instance.BackKeySelected();
			}
			else if (ChallengeScreenScript.instance != null && (ChallengeScreenScript.instance.BackKeyEnable || ChallengeScreenScript.instance.gameObject.transform.localPosition.x == 0))
			{
				// The challenge screen also accepts Escape when it sits at local x 0, even with
				// its back key off.
				ChallengeScreenScript.instance.BackKeySelected();
			}
			else if (NewChallengeScreen.instance != null && NewChallengeScreen.instance.BackKeyEnable)
			{
				NewChallengeScreen.instance.BackKeySelected();
			}
			else if (SendChallengeScript.instance != null && SendChallengeScript.instance.BackKeyEnable)
			{
				SendChallengeScript.instance.BackKeySelected();
			}
			else if (ChallengeLogin.instance != null && ChallengeLogin.instance.BackKeyEnable)
			{
				ChallengeLogin.instance.BackKeySelected();
			}
			else if (SelectGame.instance != null && SelectGame.instance.BackKeyEnable)
			{
				SelectGame.instance.BackKeySelected();
			}
			else if (ManualField.instance != null)
			{
				// With instructions open, Escape closes them and marks them to be shown again,
				// then the manual field closes with 'cancel'.
				if (ManualFieldInstructionScript.instance != null)
				{
					ManualFieldInstructionScript.instance.closeInstructions();
					CONTROLLER.canShowManualInst = true;
				}
				ManualField.instance.saveAndCloseManualField("cancel");
			}
			else
			{
				GameObject fireworksObj = GameObject.Find("Fireworks");
				if (fireworksObj != null)
				{
					// destroyMe is sent by name, so only a component on that object with a method
					// of that name reacts.
					fireworksObj.SendMessage("destroyMe");
				}
			}
		}
	}
}
