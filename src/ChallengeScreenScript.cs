/*
 * Runs a challenge screen with three tabs: lists of "your turn" challenges, lists of "their turn"
 * challenges, and a new-challenge tab for picking an opponent. SetSizeandPosition raises one tab
 * flag and shows the matching holder. ShowMe and RefreshPage either request fresh data through
 * PHPChallengeIntegrator or rebuild straight from the CONTROLLER arrays. Lists are built by a
 * chain of coroutines: instantiate boxes, wait, fill in values, wait, then download profile
 * pictures one at a time, each download starting the next. BackKeyEnable is cleared whenever a
 * request starts and is set again once results are shown while the screen is on-screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChallengeScreenScript : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so the most recently awoken screen is the one other scripts reach.
	/// </summary>
	public static ChallengeScreenScript instance=null;
	
	public GameObject	NewGameHolder;
	public GameObject	ChallengeHolder;
	
	public UIButton		BackBtn;
	public UIButton 	RefreshBtn;
	public UIButton 	NewRefreshBtn;
	
	public SpriteText	BGTitle;
	public SpriteText	EmptyText;
	public UIScrollList	Holder;
	
	public GameObject	ClearChallengeHolder;
	public UIButton		ClearChallengeBtn;
	
	public GameObject	SendChallengeScreen;
	
	public GameObject 	ChallengeBox;
	public GameObject 	FriendBox;	
	
	/// <summary>
	/// Holds the radio buttons, email field and result list of the new-challenge tab; its
	/// selectedTab string records which opponent source was last requested.
	/// </summary>
	public NewChallengeList	_newChallenge;
	
	
	/// <summary>
	/// Only ResetSizeandPosition clears these flags, and SetSizeandPosition only ever sets one.
	/// Call ResetSizeandPosition before switching tabs, or two flags can be true at once and both
	/// lists would be built.
	/// </summary>
	private bool 	YourTurnTab		= false;
	private bool 	TheirTurnTab	= false;
	private bool	NewChallengeTab	= false;
	
	/// <summary>
	/// Shared by the coroutines that create boxes, fill them and load their pictures, and replaced
	/// on every rebuild. Those coroutines index it by list position, so it must match the
	/// CONTROLLER array being shown.
	/// </summary>
	private GameObject[] ChallengeBoxes;
	/// <summary>
	/// Comma-terminated list of match ids, so ConcatMatchID("12") then ConcatMatchID("15") gives
	/// "12,15,". It is emptied each time the their-turn list is rebuilt.
	/// </summary>
	private string CompletedMatchIDs;
	
	public bool		BackKeyEnable   = false;
	
	/// <summary>
	/// One-shot flag that makes the next ShowMe fetch from the server instead of reusing the
	/// already loaded lists.
	/// </summary>
	private bool	refreshClicked	= false;
	
	protected virtual void Awake()
	{
		instance	= this;
		// Moves the screen off-screen and empties its lists, so it starts hidden until ShowMe.
		HideMe();
	}
	
	public virtual void addEventListener()
	{
		BackBtn.SetValueChangedDelegate(BackPage);
		RefreshBtn.SetValueChangedDelegate((IUIObject obj) => RefreshPage());
		NewRefreshBtn.SetValueChangedDelegate((IUIObject obj) => RefreshPage());
		
		// Data tags 0 to 3 are what RadioBtnStateChanged compares to tell the four radio buttons
		// apart.
		_newChallenge.RandomBtn.Data = 0;
		_newChallenge.RandomBtn.AddValueChangedDelegate(RadioBtnStateChanged);
		
		_newChallenge.BuddyBtn.Data = 1;
		_newChallenge.BuddyBtn.AddValueChangedDelegate(RadioBtnStateChanged);
		
		_newChallenge.RecentBtn.Data = 2;
		_newChallenge.RecentBtn.AddValueChangedDelegate(RadioBtnStateChanged);
		
		_newChallenge.FacebookBtn.Data = 3;
		_newChallenge.FacebookBtn.AddValueChangedDelegate(RadioBtnStateChanged);
		
		_newChallenge.EmailBtn.SetValueChangedDelegate(FindEmailFriendBtnClicked);
		ClearChallengeBtn.SetValueChangedDelegate((IUIObject obj) => ClearCompletedChallenges());
	}
	
	
	public virtual void ResetSizeandPosition()
	{
		NewGameHolder.transform.localPosition	= CONTROLLER.HIDEPOS;
		ChallengeHolder.transform.localPosition	= CONTROLLER.HIDEPOS;
		Holder.ClearList(true);
		YourTurnTab		= false;
		TheirTurnTab	= false;
		NewChallengeTab	= false;
	}
	
	/// <summary>
	/// Tab 1 is your turn, 2 is their turn and 3 is new challenge; any other value changes nothing.
	/// After placing a holder at SHOWPOS, its z is overwritten with -0.1.
	/// </summary>
	public virtual void SetSizeandPosition(int tab)
	{
		if(tab == 1)	//yourTurn
		{
			BGTitle.Text = "YOUR TURN";
			YourTurnTab = true;
			NewGameHolder.transform.localPosition	= CONTROLLER.HIDEPOS;
			ChallengeHolder.transform.localPosition	= CONTROLLER.SHOWPOS;
				
			Vector3 temp = ChallengeHolder.transform.localPosition;
			temp.z = -0.1f;
			ChallengeHolder.transform.localPosition = temp;
		}
		
		if(tab == 2)	// TheirTurn
		{
			BGTitle.Text = "THEIR TURN";
			TheirTurnTab = true;
			NewGameHolder.transform.localPosition	= CONTROLLER.HIDEPOS;
			ChallengeHolder.transform.localPosition	= CONTROLLER.SHOWPOS;
			
			Vector3 temp = ChallengeHolder.transform.localPosition;
			temp.z = -0.1f;
			ChallengeHolder.transform.localPosition = temp;
		}
		
		if(tab == 3)	// NewChallenge
		{
			NewChallengeTab = true;
			
			NewGameHolder.transform.localPosition	= CONTROLLER.SHOWPOS;
			Vector3 temp = NewGameHolder.transform.localPosition;
			temp.z = -0.1f;
			NewGameHolder.transform.localPosition = temp;
			
			ChallengeHolder.transform.localPosition	= CONTROLLER.HIDEPOS;
			
			// The new-challenge tab loads its opponent list at once by re-selecting the last
			// chosen radio button.
			CheckForNewChallenge();
		}
	}
	
	public virtual void RefreshPage()
	{
		// On the new-challenge tab this re-requests the current opponent source; otherwise ShowMe
		// is made to refetch challenges from the server.
		if(NewChallengeTab)
		{
			CheckForNewChallenge();
		}else{
			refreshClicked = true;	
			ShowMe();
		}
		BackKeyEnable = false;
	}
	
	public virtual void ShowMe()
	{
		if(!NewChallengeTab)
		{
			CONTROLLER.showChallengedPopup = true;
			// On refresh, the main menu's user-detail fetch is stopped before a "refresh" fetch
			// starts; otherwise the lists are rebuilt from data already in CONTROLLER.
			if(refreshClicked){
				MainMenu.instance.stopGettingUserDetails();
				StartCoroutine(PHPChallengeIntegrator.instance.UserDetails("refresh"));
			}else
			{
				XMLLoaded();
			}
			refreshClicked = false;
		} 
		
		// The clear-completed button stays hidden until ConcatMatchID shows it.
		ClearChallengeHolder.transform.localPosition		= CONTROLLER.HIDEPOS;
		this.gameObject.transform.localPosition				= CONTROLLER.SHOWPOS;
		BackKeyEnable = false;
	}
	
	public virtual void XMLLoaded()
	{
		
		
		Holder.ClearList(true);
		if(YourTurnTab)		
			StartCoroutine(InstanstiateChallengeBox(CONTROLLER.ChallengeYourTurnList.Length));
		
		if(TheirTurnTab)	
		{
			// Reset before the rebuild so ids from an earlier build are not sent again.
			CompletedMatchIDs = "";
			StartCoroutine(InstanstiateChallengeBox(CONTROLLER.ChallengeTheirTurnList.Length));
		}
		
		// Chooses the message from the array lengths straight away, without waiting for the box
		// coroutines to finish.
		ShowEmptyText();
		// The exact position comparison re-enables the back key only while the screen is still
		// shown.
		if(this.gameObject.transform.localPosition == CONTROLLER.SHOWPOS)
			BackKeyEnable = true;
	}
	
	public virtual void ShowEmptyText()
	{
		if(YourTurnTab)
		{
			if(CONTROLLER.ChallengeYourTurnList.Length > 0)
				EmptyText.Text = string.Empty;
			else
				EmptyText.Text = "Hey there! \n Seems like you don't have any challenges to play. \n Why don't you create a new challenge?"+
				"\n\n(In any case please check your internet connection to be sure)";
		}
		
		
		if(TheirTurnTab)
		{
			if(CONTROLLER.ChallengeTheirTurnList.Length > 0)
				EmptyText.Text = string.Empty;
			else
				EmptyText.Text = "Looks like you have not sent any challenges." +
					"\n\n(In any case please check your internet connection to be sure)";
		}
		
		if(NewChallengeTab)
			EmptyText.Text = string.Empty;
	}
	
	protected virtual void Update()
	{
		if(NewChallengeTab)
		{
			// The hint text behind the email field is visible only while the field is empty.
			if(_newChallenge.EmailText.Text == string.Empty)
				_newChallenge.EmailBgText.gameObject.renderer.enabled = true;
			else
				_newChallenge.EmailBgText.gameObject.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Shows a loading popup, waits half a second, then opens the send-challenge screen. The popup
	/// is not removed here.
	/// </summary>
	public virtual IEnumerator AcceptNewChallenge()
	{
		showLoadingScreen("Getting challenge details. . .");
		yield return new WaitForSeconds(0.5f);
		
		SendChallengeScript.instance.showMe();
		
	}
	
	private void showLoadingScreen(string displayStr)
	{
		GameObject _msgPrefab	= (GameObject)Resources.Load("Prefabs/26_WaitTime");
		GameObject _msgHolder	= (GameObject)Instantiate(_msgPrefab);
		_msgHolder.name			= "26_WaitTime";
		_msgHolder.transform.localPosition	= new Vector3(0, 0, 1);
		WaitTime 	_message	= (WaitTime)_msgHolder.GetComponent("WaitTime");
		if(_message != null)
			_message.updateText(displayStr);
	}
	
	private void resetGameMode()
	{
		// Works out the game mode from which ground object is in the scene, checking WCC first,
		// then WPL, then FCL. If none is found, gameMode is left unchanged.
		GameObject WCC = GameObject.Find("Ground_V7(Clone)");
		GameObject WPL = GameObject.Find("Ground_WPL(Clone)");
		GameObject FCL = GameObject.Find("Ground_FCL(Clone)");
		if(WCC != null)
			CONTROLLER.gameMode = "WCC";
		else if(WPL != null)
			CONTROLLER.gameMode = "WPL";
		else if(FCL != null)
			CONTROLLER.gameMode = "FCL";
	}
	
	/// <summary>
	/// HideMe does not clear the tab flags, so NewChallengeTab still tells where to go. From the
	/// landing page, the new-challenge tab returns to game selection and the other tabs return to
	/// the landing page; from anywhere else it returns to ChallengeHome.
	/// </summary>
	public virtual void BackPage(IUIObject Control)
	{
		this.resetGameMode();
		LoadPlayerPrefs.instance.GetTeamList();
		HideMe();
		if(LandingPage.instance.pageFrom == "landingpage")
		{
			if(NewChallengeTab)
				SelectGame.instance.ShowMe();
			else
				LandingPage.instance.ShowMe();
		}
		else
			ChallengeHome.instance.ShowMe();
	}
	
	public virtual void ConcatMatchID(string matchID)
	{
		CompletedMatchIDs += matchID + ",";
		// Shows the clear button as soon as at least one id has been collected.
		ClearChallengeHolder.transform.localPosition	= CONTROLLER.SHOWPOS;
		Vector3 temp = ClearChallengeHolder.transform.localPosition;
		temp.z = 0;
		ClearChallengeHolder.transform.localPosition = 	temp;
	}
	
	public virtual void ClearCompletedChallenges()
	{
		BackKeyEnable = false;
		// With no collected ids, no request is sent.
		if(CompletedMatchIDs != string.Empty)
			StartCoroutine(PHPChallengeIntegrator.instance.ClearCompletedChallenges(CompletedMatchIDs));
	}
	
	/// <summary>
	/// Reloads from the server so the cleared matches drop out of the list.
	/// </summary>
	public virtual void CompletedChallengesCleared()
	{
		RefreshPage();
	}
	
	/// <summary>
	/// Empties the email field and challenge list and moves the screen off-screen; tab flags and
	/// selectedTab are kept.
	/// </summary>
	public virtual void HideMe()
	{
		_newChallenge.EmailText.Text		= string.Empty;
		
		Holder.ClearList(true);
		transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
	}
	
	
	public virtual void CheckForNewChallenge()
	{
		_newChallenge.ListHolder.ClearList(true);
		
		_newChallenge.EmptyTxt.Text			= " ";
		_newChallenge.EmailText.Text		= string.Empty;
		
		// Empty, null and "email" all fall back to the random tab. Any unknown value selects
		// nothing and loads no list.
		if(_newChallenge.selectedTab == string.Empty || _newChallenge.selectedTab == null
			|| _newChallenge.selectedTab == "random" || _newChallenge.selectedTab == "email")
		{//Random
			// Setting the value false and then true makes the change delegate fire even if the
			// button was already selected, so the list is requested again.
			_newChallenge.RandomBtn.Value = false;
			_newChallenge.RandomBtn.Value = true;
		}else if(_newChallenge.selectedTab == "buddy")
		{//Buddy
			_newChallenge.BuddyBtn.Value = false;
			_newChallenge.BuddyBtn.Value = true;
		}else if(_newChallenge.selectedTab == "recent")
		{//Recent
			_newChallenge.RecentBtn.Value = false;
			_newChallenge.RecentBtn.Value = true;
		}else if(_newChallenge.selectedTab == "facebook")
		{//Facebook
			_newChallenge.FacebookBtn.Value = false;
			_newChallenge.FacebookBtn.Value = true;
		}
	}
	
	/// <summary>
	/// This handler runs for the button being deselected as well as the one being selected;
	/// requiring both Value and the matching Data tag means only the newly selected button starts a
	/// request.
	/// </summary>
	public virtual void RadioBtnStateChanged(IUIObject Control)
	{
		UIRadioBtn _radioBtn = Control as UIRadioBtn;
		if(_radioBtn != null)
		{
			_newChallenge.ListHolder.ClearList(true);
			_newChallenge.EmptyTxt.Text = string.Empty;
			if(_newChallenge.RandomBtn.Value && object.Equals(_radioBtn.Data, 0))
			{
				_newChallenge.selectedTab = "random";
				StartCoroutine(PHPChallengeIntegrator.instance.RandomOpponent());
				BackKeyEnable = false;
			}else if(_newChallenge.BuddyBtn.Value && object.Equals(_radioBtn.Data, 1))
			{
				_newChallenge.selectedTab = "buddy";
				StartCoroutine(PHPChallengeIntegrator.instance.BuddyList());
				BackKeyEnable = false;
			}else if(_newChallenge.RecentBtn.Value && object.Equals(_radioBtn.Data, 2))
			{
				_newChallenge.selectedTab = "recent";
				StartCoroutine(PHPChallengeIntegrator.instance.RecentlyPlayedList());
				BackKeyEnable = false;
			}else if(_newChallenge.FacebookBtn.Value && object.Equals(_radioBtn.Data, 3))
			{
				// Facebook friends are requested only when the login mode is Facebook; otherwise a
				// message is shown and nothing is fetched.
				if(CONTROLLER.ChallengeLoginData.LoginMode == "Facebook")
				{
					_newChallenge.selectedTab = "facebook";
					StartCoroutine(PHPChallengeIntegrator.instance.FacebookFriends(CONTROLLER.FbFriendIDStr));
					BackKeyEnable = false;
				}else
				{
					_newChallenge.EmptyTxt.Text = "Login with Facebook to play with your friends";
				}
			}
		}
	}
	
	public virtual void FindEmailFriendBtnClicked(IUIObject Control)
	{
		bool validEmail = false;
		validEmail = VerifyEmailAddress(_newChallenge.EmailText.Text);
		
		// The email request is sent only if VerifyEmailAddress passes; otherwise an error popup is
		// shown.
		if(validEmail)
		{
			_newChallenge.selectedTab = "email";
			StartCoroutine(PHPChallengeIntegrator.instance.EmailOpponent(_newChallenge.EmailText.Text));
			BackKeyEnable = false;	
		}else
			ShowErrorPopup("Please enter a valid Email ID");
	}
	
	public virtual void PlayerListLoaded()
	{
		// Random, buddy and Facebook results come from PlayFriendList and use friend boxes; recent
		// results come from RecentlyPlayedList and use challenge boxes. Any other selectedTab,
		// including "email", builds no list here.
		if(_newChallenge.selectedTab == "random" || _newChallenge.selectedTab == "buddy" || _newChallenge.selectedTab == "facebook")
		{
			if(CONTROLLER.PlayFriendList.Length == 0)
				_newChallenge.EmptyTxt.Text = "Sorry no user found. There may be some communication error. Please try again";
			else
				StartCoroutine(CreateFriendsList());
		}else if(_newChallenge.selectedTab == "recent")
		{
			if(CONTROLLER.RecentlyPlayedList.Length == 0)
				_newChallenge.EmptyTxt.Text = "Sorry there are no matches played yet";
			else
				CreateRecentPlayedList();
		}
		
		if(this.gameObject.transform.localPosition == CONTROLLER.SHOWPOS)
			BackKeyEnable = true;
	}
	
	/// <summary>
	/// All boxes are instantiated first, then after a 0.1 second wait AddFriendBoxValues fills them
	/// and adds them to the list.
	/// </summary>
	private IEnumerator CreateFriendsList()
	{
		ChallengeBoxes = new GameObject[CONTROLLER.PlayFriendList.Length];
		for(int i = 0; i < CONTROLLER.PlayFriendList.Length; i++)
		{
			ChallengeBoxes[i] = (GameObject)Instantiate(FriendBox);
			ChallengeBoxes[i].name = "List-"+i;
		}
		
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(AddFriendBoxValues());
	}

	
	public virtual IEnumerator AddFriendBoxValues()
	{
		for(int i = 0; i < CONTROLLER.PlayFriendList.Length; i++)
		{
			FBFriendListBoxScript _FBFriendListBoxScript = (FBFriendListBoxScript)ChallengeBoxes[i].GetComponent("FBFriendListBoxScript");
			_FBFriendListBoxScript.AssignValuestoPrefab(1, i);
			_newChallenge.ListHolder.AddItem(ChallengeBoxes[i]);
		}
		
		yield return new WaitForSeconds(0.01f);
		// Starts the one-at-a-time picture chain at the first friend.
		LoadImages(0);
	}
	
	/// <summary>
	/// SelectedIndex indexes PlayFriendList. The username is stored before the server is asked to
	/// remove the buddy.
	/// </summary>
	public virtual void DeletedBuddy(IUIListObject Control, int SelectedIndex)
	{
			CONTROLLER.RandomOppUsername = CONTROLLER.PlayFriendList[SelectedIndex].UserName;
			PHPChallengeIntegrator.instance.removeAsMyBuddy(CONTROLLER.PlayFriendList[SelectedIndex].Uid);
	}
	
	public virtual void BuddyIsRemoved()
	{
			// Toggling the buddy radio button reloads the buddy list after a removal.
			_newChallenge.BuddyBtn.Value = false;
			_newChallenge.BuddyBtn.Value = true;
	}
	
	private void CreateRecentPlayedList()
	{
		StartCoroutine(InstanstiateChallengeBox(CONTROLLER.RecentlyPlayedList.Length));
	}
	
	/// <summary>
	/// Used for the your-turn, their-turn and recent lists. Boxes go into the new-challenge list on
	/// that tab and into Holder otherwise, though Holder is cleared in every case.
	/// </summary>
	public virtual IEnumerator InstanstiateChallengeBox(int count)
	{
		ChallengeBoxes = new GameObject[count];
		Holder.ClearList(true);
		for(int i = 0; i < count; i++)
		{
			ChallengeBoxes[i] = (GameObject)Instantiate(ChallengeBox);
			if(NewChallengeTab)
				_newChallenge.ListHolder.AddItem(ChallengeBoxes[i]);
			else
				Holder.AddItem(ChallengeBoxes[i]);
			
			ChallengeBoxScript _ChallengeBoxScript = (ChallengeBoxScript)ChallengeBoxes[i].GetComponent("ChallengeBoxScript");
			string _result = null;
			// Your-turn and recent boxes are initialised as "new"; their-turn boxes take the
			// Result of the challenge at the same index.
			if(YourTurnTab || NewChallengeTab)
			{
				_result = "new";
			}else if(TheirTurnTab)
			{
				_result = CONTROLLER.ChallengeTheirTurnList[i].Result;
			}
			if(_ChallengeBoxScript != null)
				_ChallengeBoxScript.InitChallengeBox(_result);
		}
		
		yield return new WaitForSeconds(0.01f);
		StartCoroutine(AddChallengeBoxValues(count));
	}

	public virtual IEnumerator AddChallengeBoxValues(int count)
	{
		for(int i = 0; i < count; i++)
		{
			ChallengeBoxScript _ChallengeBoxScript = (ChallengeBoxScript)ChallengeBoxes[i].GetComponent("ChallengeBoxScript");
			// The mode passed (1, 2 or 3) matches the active tab.
			if(YourTurnTab)
				_ChallengeBoxScript.AssignValuestoPrefab(1, i);
			else if(TheirTurnTab)
				_ChallengeBoxScript.AssignValuestoPrefab(2, i);
			else if(NewChallengeTab)
				_ChallengeBoxScript.AssignValuestoPrefab(3, i);
		}
		
		yield return new WaitForSeconds(0.01f);
		LoadChallengeBoxImages(0);
	}
	
	/// <summary>
	/// Recursive step of the picture chain: with 3 boxes it runs for indexes 0, 1 and 2 and stops
	/// at 3. It also stops at a destroyed box, at an index beyond the current tab's array, or when
	/// no tab flag is set.
	/// </summary>
	private void LoadChallengeBoxImages(int _index)
	{
		if(_index < ChallengeBoxes.Length)
		{
			GameObject _friendboxGO = ChallengeBoxes[_index];
			ChallengeBoxScript _friendsBox = null;
			if(_friendboxGO != null)
				_friendsBox = (ChallengeBoxScript)ChallengeBoxes[_index].GetComponent("ChallengeBoxScript");
			else
				return;
			
			if(YourTurnTab)
			{
				if(_index < CONTROLLER.ChallengeYourTurnList.Length)
					StartCoroutine(LoadChallengeBoxFriendsImage(	_index,
					CONTROLLER.ChallengeYourTurnList[_index].ChallengerProfilePicture,
					_friendsBox.ProfilePic.gameObject));			
			}else if(TheirTurnTab)
			{
				if(_index < CONTROLLER.ChallengeTheirTurnList.Length)
					StartCoroutine(LoadChallengeBoxFriendsImage(	_index,
					CONTROLLER.ChallengeTheirTurnList[_index].ChallengerProfilePicture,
					_friendsBox.ProfilePic.gameObject));
			}else if(NewChallengeTab)
			{
				if(_index < CONTROLLER.RecentlyPlayedList.Length)
					StartCoroutine(LoadChallengeBoxFriendsImage(	_index,
					CONTROLLER.RecentlyPlayedList[_index].ChallengerProfilePicture,
					_friendsBox.ProfilePic.gameObject));
			}
		}
	}
	
	public virtual IEnumerator LoadChallengeBoxFriendsImage(int _index, string _imagePath, GameObject _go)
	{
		// A 4x4 texture is created first; LoadImageIntoTexture replaces its contents and size with
		// the downloaded image.
		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
		if(_imagePath != null && _imagePath != string.Empty)
		{
			WWW www = new WWW(_imagePath);
			yield return www;
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					www.LoadImageIntoTexture(ProfilePic2D);
					// The box may have been destroyed while the download was in progress.
					if(_go != null)
						_go.renderer.material.mainTexture = ProfilePic2D;
				}
			}
			// The next picture starts whether or not this download succeeded, so one failure does
			// not stop the chain.
			_index++;
		    LoadChallengeBoxImages(_index);
		}else
		{
			_index++;
		    LoadChallengeBoxImages(_index);
		}
	}
	
	public virtual void MovetoNewChallenge()
	{
		HideMe();
		NewChallengeScreen.instance.ShowMe();
	}
	
	private void LoadImages(int _index)
	{
		// Stops the friend picture chain once every entry has been tried.
		if(_index < CONTROLLER.PlayFriendList.Length)
			StartCoroutine(LoadFriendsImage(_index));
	}
	
	public virtual void BackKeySelected()
	{
		BackPage(BackBtn);
	}
	
	/// <summary>
	/// Same download pattern as LoadChallengeBoxFriendsImage, but for friend boxes and
	/// PlayFriendList pictures.
	/// </summary>
	public virtual IEnumerator LoadFriendsImage(int _index)
	{
		string _imagePath = CONTROLLER.PlayFriendList[_index].ProfilePicture;
		GameObject _friendboxGO = ChallengeBoxes[_index];
		FBFriendListBoxScript _friendsbox = null;
		if(_friendboxGO != null)
			_friendsbox = (FBFriendListBoxScript)_friendboxGO.GetComponent("FBFriendListBoxScript");
			

		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
		if(_imagePath != null && _imagePath != string.Empty)
		{
			WWW www = new WWW(_imagePath);
			yield return www;
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					www.LoadImageIntoTexture(ProfilePic2D);
					if(_friendsbox != null && _friendsbox.ProfilePic != null)
						_friendsbox.ProfilePic.gameObject.renderer.material.mainTexture = ProfilePic2D;
				}
			}
			_index++;
		    LoadImages(_index);
		}else
		{
			_index++;
		    LoadImages(_index);
		}
	}
	
	private void ShowErrorPopup(string errorStr)
	{
		GameObject _msgPrefab	= (GameObject)Resources.Load("Prefabs/ErrorPopup");
		GameObject _msgHolder	= (GameObject)Instantiate(_msgPrefab);
		_msgHolder.name			= "ErrorPopup";
		_msgHolder.transform.localPosition	= new Vector3(0, 0, 0.5f);
		ErrorMsg 	_message	= _msgHolder.GetComponent("ErrorMsg") as ErrorMsg;
		if(_message != null)
			_message.DisplayError(errorStr);
	}
	
	public virtual bool VerifyEmailAddress(string address)
	{
		string[] mailArray;
		string[] domainArray;
		
		int toReturn = 0;
		mailArray = address.Split (new char[1]{'@'});
		if( mailArray.Length == 2)
		{
			domainArray = mailArray[1].Split (new char[1] {'.'});
			if(domainArray.Length < 2)
				toReturn = 0;
			else if(domainArray[(domainArray.Length - 1)].Length == 0)
				toReturn = 0;
			else
				toReturn = 1;
		}else
			toReturn =  0;
		return (toReturn==1);
	}
	
	public virtual void PostNewChallengeModeOnGoogleAnalytics()
	{
		// Posts one event for the selected opponent source, then always posts Ch_started when the
		// analytics binder exists; an unknown tab posts only Ch_started.
		if(_newChallenge.selectedTab == "email")
		{
			if(GoogleAnalyticsBinder.instance != null)
				GoogleAnalyticsBinder.instance.PostEvent("Ch_with_emailfriend");
		}
		else if(_newChallenge.selectedTab == "random")
		{
			if(GoogleAnalyticsBinder.instance != null)
				GoogleAnalyticsBinder.instance.PostEvent("Ch_with_randomplayer");
		}
		else if(_newChallenge.selectedTab == "buddy")
		{			
			if(GoogleAnalyticsBinder.instance != null)
				GoogleAnalyticsBinder.instance.PostEvent("Ch_with_buddyplayer");
		}
		else if(_newChallenge.selectedTab == "recent")
		{
			if(GoogleAnalyticsBinder.instance != null)
				GoogleAnalyticsBinder.instance.PostEvent("Ch_with_recentmatch");
		}
		else if(_newChallenge.selectedTab == "facebook")
		{			
			if(GoogleAnalyticsBinder.instance != null)
				GoogleAnalyticsBinder.instance.PostEvent("Ch_with_facebookfriend");
		}
		
		if(GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Ch_started");
	}
}
