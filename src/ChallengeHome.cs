/*
 * Runs the challenge home screen: it shows or hides itself by moving its transform between
 * CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS, and each button hides it before opening another
 * screen. Your Turn, Their Turn and New Game all open ChallengeScreenScript and differ only in the
 * mode passed to SetSizeandPosition (1, 2 or 3). New Game first reads the autosave and, if one
 * exists, shows a confirm popup instead. Awake only registers the singleton and hides the screen,
 * so addEventListener must be called before the buttons respond.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class ChallengeHome : MonoBehaviour {

	[System.NonSerialized]
	public static ChallengeHome instance = null;
	public UIButton BackBtn;
	public UIButton NewGameBtn;
	public UIButton YourTurnBtn;
	public UIButton TheirTurnBtn;
	public UIButton LeaderBoardBtn;
	public UIStateToggleBtn Popup;
	public SpriteText PopupCountText;
	public SpriteText WelcomeText;
	public GameObject YourPic;
	/// <summary>
	/// True only while the screen is shown: ShowMe sets it and HideMe clears it.
	/// </summary>
	public bool BackKeyEnable = false;
	
	// Use this for initialization
	virtual protected void Awake ()
	{
		instance = this;		
		HideMe();
	}
	
	virtual public void addEventListener() {
		BackBtn.SetValueChangedDelegate(BackPage);
		NewGameBtn.SetValueChangedDelegate(delegate(IUIObject obj) { NewGameBtnClicked(); });
		YourTurnBtn.SetValueChangedDelegate(delegate(IUIObject obj) { YourTurnBtnClicked(); });
		TheirTurnBtn.SetValueChangedDelegate(delegate(IUIObject obj) { TheirTurnBtnClicked(); });
		LeaderBoardBtn.SetValueChangedDelegate(delegate(IUIObject obj) { LeaderBoardBtnClicked(); });
	}
	
	//BACK BUTTON FOR CHALLENGEHOME PAGE	
	virtual public void BackPage(IUIObject Control) {
		HideMe();
		MainMenu.instance.ShowMe();
	}
	//CHALLENGE HOME PAGE's NEW GAME BTN
	virtual public void NewGameBtnClicked() {
		HideMe();
		string AutoSaveCheck = string.Empty;
		AutoSaveCheck = AutoSave.ReadFile();
		// Both null and empty count as no saved game and go straight to mode 3; any other text
		// opens the save-game popup.
		if(AutoSaveCheck == string.Empty || AutoSaveCheck == null)
		{
			ChallengeScreenScript.instance.ResetSizeandPosition();  		
			ChallengeScreenScript.instance.SetSizeandPosition(3);
			ChallengeScreenScript.instance.ShowMe();
		}
		else{
			ShowSaveGamePopup();
		}
	}	
	//CHALLENGE HOME PAGES's YOUR TURN BTN
	virtual public void YourTurnBtnClicked() {
		HideMe();
		ChallengeScreenScript.instance.ResetSizeandPosition();  		
		ChallengeScreenScript.instance.SetSizeandPosition(1);
		ChallengeScreenScript.instance.ShowMe();
	}	
	//CHALLENGE HOME PAGES's THEIR TURN BTN
	virtual public void TheirTurnBtnClicked() {
		HideMe();
		ChallengeScreenScript.instance.ResetSizeandPosition();  		
		ChallengeScreenScript.instance.SetSizeandPosition(2);
		ChallengeScreenScript.instance.ShowMe();
	}
	//CHALLENGE HOME PAGES's LEADERBOARD BTN 
	virtual public void LeaderBoardBtnClicked() {
		if(GoogleAnalyticsBinder.instance!=null)
			GoogleAnalyticsBinder.instance.PostEvent("Ch_Leaderboard_view");
		HideMe();
		ChallengeStatistics.instance.ShowMe();		
	}
	
	//SHOWS CHALLENGE HOME PAGE
	virtual public void ShowMe() {
		// ShowMe sets ChallengeRecursion to true and HideMe sets it to false, so the flag follows
		// the screen's visibility.
		CONTROLLER.PrefabCallingType = 0;
		CONTROLLER.isTimedOutDuringLogin = false;
		CONTROLLER.ChallengeRecursion = true;
		ChallengePopup();
		this.WelcomeText.Text = "Welcome, " + CONTROLLER.ChallengeLoginData.UserName;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}
	
	//PLAYER CAN SEE HOW MANY YOUR TURNS ARE WAITING FROM OPPONENTS IN YOUR TURN PAGE
	virtual public void ChallengePopup() {
		// Without a uid the badge stays hidden, however many entries the your-turn list holds.
		if(CONTROLLER.ChallengeMyUid == null) {
			PopupCountText.gameObject.renderer.enabled = false;          
			Popup.gameObject.renderer.enabled = false;                                  
		}
		else if(CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeMyUid != null) {  
			PopupCountText.gameObject.renderer.enabled = true;          
			// Concatenating with string.Empty turns the count into text, so a list of 3 entries
			// shows "3".
			PopupCountText.Text = string.Empty + CONTROLLER.ChallengeYourTurnList.Length ;
			Popup.gameObject.renderer.enabled = true;                                  
		}
		else {
			PopupCountText.gameObject.renderer.enabled = false;          
			Popup.gameObject.renderer.enabled = false;                                  
		}			
	}
	
	//displays profile img for myprofile	
	virtual public void LoadUserImg(){		
		this.YourPic.gameObject.renderer.material.mainTexture = CONTROLLER.MyProfileImage;
	}
	//CALLED WHEN A GAME IS ALREADY ON AUTOSAVE
	virtual public void ShowSaveGamePopup()
	{
		// The prefab is loaded and instantiated on every call, then named SaveGamePopup and placed
		// at z = 1.
		GameObject temp = (GameObject)Resources.Load("Prefabs/GameQuitConfirm");
		GameObject GameQuitConfirmPrefab = (GameObject)Instantiate(temp);
		GameQuitConfirmPrefab.name = "SaveGamePopup";
		GameQuitConfirmPrefab.transform.localPosition = new Vector3(0, 0, 1);
		// calledFrom is set only if a QuitConfirm instance already exists when this line runs.
		if (QuitConfirm.instance != null)
			QuitConfirm.instance.calledFrom = "ChallengeHome";
	}
	
	virtual public void HideMe() {
		BackKeyEnable = false;
		CONTROLLER.ChallengeRecursion = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}	
	virtual public void BackKeySelected() 
	{
		// The device back key takes the same path as the on-screen Back button.
		BackPage(BackBtn);
	}
}
