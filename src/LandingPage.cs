/*
 * Drives a landing screen that is shown and hidden by moving its object between CONTROLLER.SHOWPOS
 * and CONTROLLER.HIDEPOS, not by activating it. Awake hides the page and builds the ground for the
 * current CONTROLLER.gameMode. Start fills the statistics texts and then inserts list containers
 * into the scroll list. ShowMe lays out corner elements against the camera's right edge and starts
 * two self-restarting coroutines: one hides the ad every second and one refreshes the down arrow
 * and the turn badge. HideMe ends the ad loop by clearing a flag and shows the ad. Once
 * addEventListener is called, buttons route into mode and challenge handlers that write shared
 * CONTROLLER state before opening other screens.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LandingPage : MonoBehaviour 
{
	[System.NonSerialized]
	public static LandingPage instance;

	/// <summary>
	/// True only between ShowMe and HideMe, so BackKeySelected exits the app only while this page
	/// is up.
	/// </summary>
	public bool BackKeyEnable;
	
	public UIButton ExitBtn;
	public UIButton FacebookLikeBtn;
	public UIButton LoginBtn;
	
	public UIStateToggleBtn notificationIcon;
	public UIStateToggleBtn downArrow;
	public UIStateToggleBtn blackStrip;
	public UIButton feedbackBtn;
	
	/// <summary>
	/// Each button's index becomes its Data; in ModeSelected 0, 1 and 2 pick WCC, WPL and FCL, and
	/// any other index keeps the mode but still resets overs and opens the main menu.
	/// </summary>
	public UIButton[] MenuBtns;
	/// <summary>
	/// Data 0, 1 and 2 mean your turn, their turn and create; any other index still hides the page
	/// and sets challenge overs but opens nothing.
	/// </summary>
	public UIButton[] challengeBtns;
	
	public Camera renderCamera;
	/// <summary>
	/// Set to "landingpage" and an event name before the login screen opens; ShowMe clears both.
	/// </summary>
	public string pageFrom = string.Empty;
	public string eventName = string.Empty;
	public int totalAchievedAchievements = 0;
	
	public SpriteText PointsTxt;
	
	public SpriteText LoginTxt;
	public SpriteText UserNameText;
	public SpriteText YourTurnCountText;
	
	public SpriteText MatchesTxt;
	public SpriteText WonTxt;
	public SpriteText LostTxt;
	public SpriteText RunsScoredTxt;
	public SpriteText BallsFacedTxt;
	public SpriteText SixesTxt;
	public SpriteText FoursTxt;
	public SpriteText RunsGivenTxt;
	public SpriteText BallsBowledTxt;
	public SpriteText WicketsTxt;
	public SpriteText ExtrasTxt;
	
	public UIScrollList scrollList;
	
	public GameObject statsHolder;
	public GameObject pointsHolder;
	
	private GameObject Ground;
	private GameObject listHolder;
	
	/// <summary>
	/// The fame and shame containers are looked up only in the full version; the stats container is
	/// looked up in both.
	/// </summary>
	private UIListItemContainer fameListItemContainer;
	private UIListItemContainer shameListItemContainer;
	private UIListItemContainer statsListItemContainer;
	
	private bool isNotificationShown = false;
	/// <summary>
	/// hideTheAd checks this before and after its one-second wait, so HideMe clearing it ends the
	/// loop at its next wake.
	/// </summary>
	private bool canHideAd = true;
	
	protected virtual void Awake () 
	{
		instance = this;		
		
		listHolder = GameObject.Find ("00_GameModeNew/UIList");
		
		// Hiding here also clears BackKeyEnable and shows the ad, so the page starts off-screen.
		HideMe();
		LoadGround ();
	}
	
	protected virtual IEnumerator Start () 
	{
		setStatistics ();
		// Yielding resumes on a later frame, after setStatistics has looked up the containers,
		// before they are inserted.
		yield return new WaitForSeconds(0.001f);
		insertAchievementsToScrollList();
	}

	private void setStatistics ()
	{
		// Main Menu Points
		PointsTxt.Text = string.Empty + CONTROLLER.PowerUpPoints;
		PointsTxt.SetColor(Color.black);
		
		// Challenge Login
		notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
		
		if(CONTROLLER.isFreeVersion == true)
		{
			// The free layout puts the stats at y -517 and the full one at -1060; the stats
			// container goes to list slot 2 in the free version and slot 4 in the full one.
			statsHolder.transform.localPosition = new Vector3(statsHolder.transform.localPosition.x, -517, statsHolder.transform.localPosition.z);
		}
		else
		{
			statsHolder.transform.localPosition = new Vector3(statsHolder.transform.localPosition.x, -1060, statsHolder.transform.localPosition.z);
		}
		
		MatchesTxt.Text = string.Empty + UserProfileList.MatchesPlayed;
		WonTxt.Text = string.Empty + UserProfileList.MatchesWon;
		LostTxt.Text = string.Empty + UserProfileList.MatchesLost;
		
		RunsScoredTxt.Text = string.Empty + UserProfileList.RunsScored;
		BallsFacedTxt.Text = string.Empty + UserProfileList.BallsFaced;
		SixesTxt.Text = string.Empty + UserProfileList.Sixes;
		FoursTxt.Text = string.Empty + UserProfileList.Fours;
		
		RunsGivenTxt.Text = string.Empty + UserProfileList.RunsGiven;
		BallsBowledTxt.Text = string.Empty + UserProfileList.BallsBowled;
		WicketsTxt.Text = string.Empty + UserProfileList.WicketsTaken;
		ExtrasTxt.Text = string.Empty + UserProfileList.ExtrasBowled;
		
		// Achievements For Addition
		if(!CONTROLLER.isFreeVersion)
		{
			// GameObject.Find returns null when no object has that name, and calling GetComponent
			// on null throws, so these scene object names must exist.
			fameListItemContainer = GameObject.Find("02_FameNew").GetComponent("UIListItemContainer") as UIListItemContainer;
			shameListItemContainer = GameObject.Find("03_ShameNew").GetComponent("UIListItemContainer") as UIListItemContainer;
		}
		statsListItemContainer = GameObject.Find ("04_StatisticsHolder").GetComponent("UIListItemContainer") as UIListItemContainer;
	}
	
	private void insertAchievementsToScrollList() 
	{
		if(!CONTROLLER.isFreeVersion)
		{
			// Full version order is fame at 2, shame at 3, stats at 4.
			scrollList.InsertItem(fameListItemContainer, 2);
			scrollList.InsertItem(shameListItemContainer, 3);
			scrollList.InsertItem(statsListItemContainer, 4);
		}
		else
		{
			scrollList.InsertItem(statsListItemContainer, 2);
		}
	}
	
	public virtual void addEventListener () 
	{
		// Add control event.
		for (int i=0; i<MenuBtns.Length; i++)
		{
			// The boxed index is read back by an int cast in GameModeSelected and by object.Equals
			// in challengeSelected, so it must stay an int.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(GameModeSelected);
		}
		
		for (int i=0; i<challengeBtns.Length; i++)
		{
			challengeBtns[i].Data = i;
			challengeBtns[i].SetValueChangedDelegate(challengeSelected);
		}
				
		ExitBtn.SetValueChangedDelegate (ExitGame);
		FacebookLikeBtn.SetValueChangedDelegate (LikeFacebookPage);
		LoginBtn.SetValueChangedDelegate (loginDetail);
		feedbackBtn.SetValueChangedDelegate (sendFeedback);
	}
	
	private void loginDetail (IUIObject Control) 
	{
		UIButton sprite = Control as UIButton;
		if (sprite != null) 
		{
			// When logged out this opens the login screen; when logged in it logs out and hides
			// the badge. toggleLogin then refreshes the label from the updated login state.
			if (CONTROLLER.ChallengeLoginData.InitialLogin == false)
			{
				pageFrom = "landingpage";
				HideMe();
				ChallengeLogin.instance.ShowMe();				
			} 
			else 
			{
				pageFrom = string.Empty;
				LoadPlayerPrefs.instance.LogoutUserFromChallenge();
				notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
			}
			
			toggleLogin();
		}		
	}

	private void toggleLogin()
	{
		if (CONTROLLER.ChallengeLoginData.InitialLogin == false)
		{
			LoginTxt.Text = "LOGIN";
			UserNameText.Text = string.Empty;

			blackStrip.Hide (true);
		}
		else
		{
			LoginTxt.Text = "LOGOUT";
			// For a user name "sam" the greeting reads "HI SAM".
			UserNameText.Text = "HI " + CONTROLLER.ChallengeLoginData.UserName.ToUpper();
			blackStrip.Hide (false);
		}
	}

	public virtual void challengeSelected (IUIObject Control) 
	{
		UIButton sprite = Control as UIButton;
		if (sprite != null) 
		{
			HideMe();
			pageFrom = "landingpage";
			SetChallengeOvers();
			
			// object.Equals compares the boxed values, so it matches only a boxed int 0; a boxed
			// long 0 would not match.
			if (object.Equals(sprite.Data, 0))
			{
				// Your turn sets PrefabCallingType 1, create sets 0, and their turn leaves the
				// previous value.
				CONTROLLER.PrefabCallingType = 1;
				CONTROLLER.PlayModeSelected = 2;
				
				if(CONTROLLER.ChallengeLoginData.InitialLogin == false)
				{
					eventName = "yourturn";	
					ChallengeLogin.instance.ShowMe();
				}
				else
				{
					// Confidence is reset and the challenge screen is sized for list 1 here and
					// list 2 in the their-turn branch.
					CONTROLLER.ConfidenceVal = 0;
					ChallengeScreenScript.instance.ResetSizeandPosition();
					ChallengeScreenScript.instance.SetSizeandPosition (1);
					ChallengeScreenScript.instance.ShowMe();
				}
			}
			else if (object.Equals(sprite.Data, 1))
			{
				CONTROLLER.PlayModeSelected = 2;
				
				if(CONTROLLER.ChallengeLoginData.InitialLogin == false)
				{
					eventName = "theirturn";
					ChallengeLogin.instance.ShowMe();
				}
				else
				{
					CONTROLLER.ConfidenceVal = 0;
					ChallengeScreenScript.instance.ResetSizeandPosition();
					ChallengeScreenScript.instance.SetSizeandPosition (2);
					ChallengeScreenScript.instance.ShowMe();
				}
			}
			else if (object.Equals(sprite.Data, 2))
			{
				CONTROLLER.PrefabCallingType = 0;
				if(CONTROLLER.ChallengeLoginData.InitialLogin == false)
				{
					eventName = "createchallenge";	
					ChallengeLogin.instance.ShowMe();
				}
				else
				{
					SelectGame.instance.ShowMe();
				}
			}
		}
	}
	
	private void showNotification()
	{
		// The badge moves to x 175 only when a uid exists, the user is logged in and the your-turn
		// list is not empty; with 3 entries it reads "3". Every other case parks it at the hide x.
		if (CONTROLLER.ChallengeMyUid == null)
		{
			notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
		}
		else if (CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeLoginData.InitialLogin == true && CONTROLLER.ChallengeMyUid != null)
		{
			YourTurnCountText.Text = string.Empty + CONTROLLER.ChallengeYourTurnList.Length;
			
			notificationIcon.gameObject.transform.localPosition = new Vector3(175, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
			YourTurnCountText.ignoreClipping = false;
		}
		else
		{
			notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
		}	
	}
	
	private IEnumerator updateNotificationAndArrow()
	{
		// The loop runs only while the page sits at x 0, and ends once the page has moved.
		if(gameObject.transform.localPosition.x == 0)
		{
			yield return new WaitForSeconds(0.1f);
			
			// x is checked again after the 0.1 s wait because the page may have been hidden during
			// it. The arrow hides once the list is scrolled and shows at the top.
			if(scrollList.ScrollPosition != 0)
			{
				if(gameObject.transform.localPosition.x == 0)
				{
					downArrow.Hide(true);
				}
			}
			
			if(scrollList.ScrollPosition == 0)
			{			
				downArrow.Hide(false);
			}
			
			if(gameObject.transform.localPosition.x == 0)
			{
				showNotification();
			}
			
			// Each pass starts a fresh coroutine; ShowMe stops a waiting one before it starts
			// another.
			StartCoroutine("updateNotificationAndArrow");
		}
	}
	
	private IEnumerator hideTheAd()
	{
		if(canHideAd == true)
		{
			yield return new WaitForSeconds(1);

			if(canHideAd == true)
			{
				// HideAd is repeated every second while the page is shown.
				if(AdIntegrate.instance != null)
					AdIntegrate.instance.HideAd();
				
				StartCoroutine("hideTheAd");
			}
		}
	}
	
	public virtual void ShowMe () 
	{		
		// Clears the navigation context left by a previous visit.
		pageFrom = string.Empty;
		eventName = string.Empty;
		BackKeyEnable = true;
		
		canHideAd = true;
		isNotificationShown = false;
		// A loop still waiting from before a quick hide and show is stopped, so one loop runs.
		StopCoroutine("hideTheAd");
		StartCoroutine("hideTheAd");
		
		
		// Set true while shown; HideMe sets it false.
		CONTROLLER.ChallengeRecursion = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		
		// The bottom-right screen pixel in world units gives the right edge as x and the bottom
		// edge as y.
		Vector2 screenSize = new Vector2(renderCamera.pixelWidth, renderCamera.pixelHeight);
		Vector3 rightSideInWorld = renderCamera.ScreenToWorldPoint(new Vector3(screenSize.x, 0, 0));

		StopCoroutine("updateNotificationAndArrow");
		StartCoroutine("updateNotificationAndArrow");
		
		// Common First Screen elements - START 		
		ExitBtn.gameObject.transform.localPosition = new Vector3(rightSideInWorld.x - 10, ExitBtn.gameObject.transform.localPosition.y, ExitBtn.gameObject.transform.localPosition.z);
		// Each element is placed from the edges: right ones at x minus an offset, left ones at
		// minus x plus an offset, rows at minus y minus 35. With a right edge of 480, Exit sits at
		// 470 and Login at 270.
		ExitBtn.gameObject.transform.localPosition = new Vector3(ExitBtn.gameObject.transform.localPosition.x, -rightSideInWorld.y - 35, ExitBtn.gameObject.transform.localPosition.z);
		
		LoginBtn.gameObject.transform.localPosition = new Vector3(rightSideInWorld.x - 210, LoginBtn.gameObject.transform.localPosition.y, LoginBtn.gameObject.transform.localPosition.z);
		if(CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
		{
			// With the Exit button hidden on these platforms, Login moves 105 from the edge, to
			// 375 in the example above.
			LoginBtn.gameObject.transform.localPosition = new Vector3(rightSideInWorld.x - 105, LoginBtn.gameObject.transform.localPosition.y, LoginBtn.gameObject.transform.localPosition.z);
		}			
		LoginBtn.gameObject.transform.localPosition = new Vector3(LoginBtn.gameObject.transform.localPosition.x, -rightSideInWorld.y - 35, LoginBtn.gameObject.transform.localPosition.z);
		
		// Left side: with a right edge of 480, points sit at -375 and the user name at -275.
		pointsHolder.gameObject.transform.localPosition = new Vector3(-rightSideInWorld.x + 105, pointsHolder.gameObject.transform.localPosition.y, pointsHolder.gameObject.transform.localPosition.z);
		pointsHolder.gameObject.transform.localPosition = new Vector3(pointsHolder.gameObject.transform.localPosition.x, -rightSideInWorld.y - 35, pointsHolder.gameObject.transform.localPosition.z);
		
		UserNameText.gameObject.transform.localPosition = new Vector3(-rightSideInWorld.x + 205, UserNameText.gameObject.transform.localPosition.y, UserNameText.gameObject.transform.localPosition.z);
		
		downArrow.gameObject.transform.localPosition = new Vector3(downArrow.gameObject.transform.localPosition.x, -135, downArrow.gameObject.transform.localPosition.z);		
		// The arrow bounces between y -135 and -155 over 0.5 s per leg until HideMe stops its
		// tween.
		iTween.MoveTo (downArrow.gameObject, iTween.Hash("y", -155, "time", 0.5f, "loopType", "pingPong", "delay", 0, "easeType", "linear"));
		
		toggleLogin();
		
		if(CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
			ExitBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public virtual void HideMe () 
	{
		// Stops the ping-pong tween that ShowMe started, so it does not keep running while the
		// page is hidden.
		iTween.Stop (downArrow.gameObject);
		
		BackKeyEnable = false;
		canHideAd = false;
	
		CONTROLLER.ChallengeRecursion = false;
		// If HIDEPOS.x is not zero, moving here also ends updateNotificationAndArrow at its next
		// check.
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		
		// The ad shows while this page is hidden and is hidden while it is shown.
		if(AdIntegrate.instance != null)
			AdIntegrate.instance.ShowAd();
	}
	
	public virtual void GameModeSelected(IUIObject Control) 
	{
		UIButton sprite = Control as UIButton;
		if (sprite != null) 
		{
			// The cast unboxes Data, so it needs the int index set in addEventListener.
			StartCoroutine(ModeSelected((int)sprite.Data));
		}
	}
	
	private void LoadGround()
	{
		// Any other mode loads no ground and leaves Ground as it was.
		if(CONTROLLER.gameMode == "WCC")
		{
			Ground = Instantiate(Resources.Load("Ground/Ground_V7")) as GameObject;
		}
		else if(CONTROLLER.gameMode == "WPL")
		{
			Ground = Instantiate(Resources.Load("Ground/Ground_WPL")) as GameObject;
		}				
		else if(CONTROLLER.gameMode == "FCL")
		{
			Ground = Instantiate(Resources.Load("Ground/Ground_FCL")) as GameObject;
			// Found by the name Instantiate gives the copy, then textured with the outfield image
			// tiled 15 times each way.
			GameObject outField = GameObject.Find("Ground_FCL(Clone)/OutField");
			
			outField.gameObject.renderer.material.mainTexture = Resources.Load("FCL/OutField") as Texture;
			outField.gameObject.renderer.material.mainTextureScale = new Vector2(15, 15);
		}		
	}
	
	public virtual void unLoadGround()
	{   
		// After the ground is destroyed, unused assets are released and a garbage collection is
		// forced to free memory.
		if(Ground != null)
		{
			Destroy(Ground);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
	
	private IEnumerator ModeSelected(int id)
	{
		// The mode is captured first so the ground is rebuilt only on a real change; choosing 0
		// while already in WCC keeps the ground.
		string previousMode = CONTROLLER.gameMode;
		GameObject prefabGO = ( GameObject ) Resources.Load( "Prefabs/23_LoadingPage" );
		GameObject tempGO = ( GameObject ) Instantiate( prefabGO );
		tempGO.name = "23_LoadingPage";
		tempGO.transform.localPosition = new Vector3(0, 0, 1);
		// The loading page text is set by message, and the 0.2 s wait lets it appear before the
		// ground work starts.
		tempGO.SendMessage("UpdateText", "Building ground...");
		
		yield return new WaitForSeconds(0.2f);
		
		if(id == 0)
		{
			if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
			{
				CONTROLLER.gameMode = "WCC";
				
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_WCC");
			}
		}
		else if(id == 1)
		{
			if(CONTROLLER.gameMode == "WCC" || CONTROLLER.gameMode == "FCL")
			{
				CONTROLLER.gameMode = "WPL";
				
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_WPL");							
			}
		}
		else if(id == 2)
		{
			if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "WCC")
			{
				CONTROLLER.gameMode = "FCL";
				
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_FCL");
			}
		}
		
		if(previousMode != CONTROLLER.gameMode)
		{
			Destroy(Ground);
			LoadGround();
		}
		
		// Restores the 5 to 30 over choices in case a challenge had set 1 to 30.
		SetOvers();
		LoadPlayerPrefs.instance.GetTeamList();
		
		if( prefabGO != null )
			Destroy(tempGO);
		
		// The loading page is gone before this page hides and the main menu shows.
		HideMe();
		MainMenu.instance.ShowMe();
	}
	
	private void SetOvers()
	{
		// Normal match lengths, replacing the whole array.
		CONTROLLER.Overs = new int[6];
		CONTROLLER.Overs[0] = 5;
		CONTROLLER.Overs[1] = 10;
		CONTROLLER.Overs[2] = 15;
		CONTROLLER.Overs[3] = 20;
		CONTROLLER.Overs[4] = 25;
		CONTROLLER.Overs[5] = 30;
	}
	
	private void SetChallengeOvers()
	{
		// Challenge lengths, which replace the array read by later screens until SetOvers runs.
		CONTROLLER.Overs = new int[6];
		CONTROLLER.Overs[0] = 1;
		CONTROLLER.Overs[1] = 2;
		CONTROLLER.Overs[2] = 5;
		CONTROLLER.Overs[3] = 10;
		CONTROLLER.Overs[4] = 20;
		CONTROLLER.Overs[5] = 30;
	}
	
	//ExitMenu
	public virtual void ExitGame (IUIObject Control) 
	{
		// Back is disabled before quitting.
		BackKeyEnable = false;

		CONTROLLER.QuitApp();
	}
	
	public virtual void LikeFacebookPage (IUIObject Control) 
	{
		// Opens the game's page in the system browser.
		Application.OpenURL("http://www.facebook.com/WorldCricketChampionship");
	}
	
	public virtual void sendFeedback(IUIObject _control)
	{
		if(FacebookIntegrator.instance != null)
			FacebookIntegrator.instance.sendFeedback();
	}
	
	public virtual void BackKeySelected () 
	{			
		// The back key acts like the Exit button, but only while the page is shown.
		if(BackKeyEnable == true)
		{
			ExitGame (ExitBtn);
		}
   	}
}
