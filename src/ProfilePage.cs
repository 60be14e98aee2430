/*
 * Shows the player's profile statistics and returns to the main menu. Start wires each menu button
 * with its index as Data, then calls LoadPlayerPrefs.instance.GetProfileList before SetProfilePage
 * copies the static UserProfileList values into the labels as text. Any wired menu button hides
 * and destroys the page, and index 0 also shows the main menu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ProfilePage : MonoBehaviour 
{
	[System.NonSerialized]
	public static ProfilePage instance;
	public UIButton[] MenuBtns;
	public bool BackKeyEnable ;
	
	// Profile Text components
	public SpriteText MatchesTxt ;
	public SpriteText TimeTxt ;
	public SpriteText WonTxt ;
	public SpriteText LostTxt ;
	public SpriteText RunsScoredTxt ;
	public SpriteText BallsFacedTxt ;
	public SpriteText SixesTxt ;
	public SpriteText FoursTxt ;
	public SpriteText RunsGivenTxt ;
	public SpriteText BallsBowledTxt ;
	public SpriteText WicketsTxt ;
	public SpriteText ExtrasTxt ;
	
	
	/// <summary>
	/// instance and BackKeyEnable are set in Start, not Awake, so they stay unset until the page's
	/// first frame.
	/// </summary>
	void  Start ()
	{
		instance = this ;
		BackKeyEnable = true ;
		addEventListener();
	}
	
	public	 void  addEventListener ()
	{
		for (var i = 0; i < MenuBtns.Length; i ++) {
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			if (ButtonSource.instance != null)
				MenuBtns[i].soundOnClick = ButtonSource.instance.audioSource ;
		}
		LoadPlayerPrefs.instance.GetProfileList();
		SetProfilePage ();
	}
		
	public	 void HideMe ()
	{
		BackKeyEnable = false ;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets () ;
	}
	
	void SetProfilePage()
	{
		MatchesTxt.Text = "" + UserProfileList.MatchesPlayed;
		TimeTxt.Text = ""+ UserProfileList.TimeInGame;
		WonTxt.Text = ""+ UserProfileList.MatchesWon;
		LostTxt.Text = ""+ UserProfileList.MatchesLost;
		RunsScoredTxt.Text = ""+ UserProfileList.RunsScored;
		BallsFacedTxt.Text = ""+ UserProfileList.BallsFaced;
		SixesTxt.Text = ""+ UserProfileList.Sixes;
		FoursTxt.Text = ""+ UserProfileList.Fours;
		RunsGivenTxt.Text = ""+ UserProfileList.RunsGiven;
		BallsBowledTxt.Text = ""+ UserProfileList.BallsBowled;
		WicketsTxt.Text = ""+ UserProfileList.WicketsTaken;
		ExtrasTxt.Text = ""+ UserProfileList.ExtrasBowled;
	}
	
	public	 void MenuSelected ( IUIObject Control )
	{
		var button = Control as UIButton ;
		// Data is set for every button in addEventListener, so any wired button passes this check
		// and closes the page.
		if ( button.Data != null)
		{
			HideMe() ;
			if (object.Equals(button.Data, 0))  //HomeBtn
				MainMenu.instance.ShowMe();
		}
	}
	
	public void BackKeySelected()
	{
		// HideMe clears BackKeyEnable, so the back key acts at most once before the page is
		// destroyed; index 0 takes the home path.
		if(BackKeyEnable)
			MenuSelected(MenuBtns[0]);	
	}
	
}
