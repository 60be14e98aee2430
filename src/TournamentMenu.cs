/*
 * Acts as the hub for a tournament in progress, with three buttons tagged 0 to 2 by
 * addEventListener. Button 0, also the continue key, resumes play by showing the page for
 * CONTROLLER.TournamentStage, using a different set of pages for "WCC" than for the other modes.
 * Button 1 starts over: it deletes the autosave and the current mode's saved keys, zeroes the
 * progress counters and opens team setup. Button 2, also the back key, returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class TournamentMenu : MonoBehaviour {
	[System.NonSerialized]
	public static TournamentMenu instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public UIStateToggleBtn Logo;
	public UIButton[] MenuBtns;
	
	protected void Awake(){
		instance = this;
		HideMe();
	}
	public virtual void addEventListener (){
		for (var i = 0; i < MenuBtns.Length; i++){	
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	
	public virtual void ShowMe(){
		Logo.controlIsEnabled = false;
		// The logo's toggle states are selected by the game mode string, so gameMode decides which
		// logo shows.
		Logo.SetToggleState(CONTROLLER.gameMode);
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}
	
	public virtual void HideMe(){
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public virtual void MenuSelected(IUIObject Control){
		var Btn = Control as UIButton;
		if (Btn.Data != null) {
			HideMe();
			if (Equals(Btn.Data, 0)){
				if (CONTROLLER.gameMode == "WCC"){
					// If the stage is outside 0 to 3 here, or outside 0 to 2 in the branch below,
					// no page is shown after this menu has been hidden.
					if(CONTROLLER.TournamentStage == 0)	//League Stage
						LeaguePage.instance.ShowMe();
					else if(CONTROLLER.TournamentStage == 1)	//Quaterfinal Stage
						QuaterFinal.instance.ShowMe();
					else if(CONTROLLER.TournamentStage == 2)	//Semifinal Stage
						SemiFinal.instance.ShowMe();
					else if(CONTROLLER.TournamentStage == 3)	//Final
						Final.instance.ShowMe();
				}
				else{
					if(CONTROLLER.TournamentStage == 0)	//League Stage
						WPLLeaguePage.instance.ShowMe();
					else if(CONTROLLER.TournamentStage == 1)	//Playoff Stage
						WPLPlayOff.instance.ShowMe();
					else if(CONTROLLER.TournamentStage == 2)	//Final
						WPLFinal.instance.ShowMe();
				}
			}
			else if (Equals(Btn.Data, 1)){
				AutoSave.DeleteFile();
				if (CONTROLLER.gameMode == "WCC"){
					PlayerPrefs.DeleteKey("TournamentStageList");
					CONTROLLER.TournamentStage = 0;
					CONTROLLER.previousWinCount = 0;
					CONTROLLER.GroupMatchID = 0;
					CONTROLLER.storedLeagueResult = string.Empty;
					// A new "WCC" tournament goes to team and overs selection rather than team
					// choice.
					TournamentPlay.instance.ShowMe();
				}
				else{
					// Any mode other than "WCC" and "WPL" clears the FCL-prefixed keys instead.
					if(CONTROLLER.gameMode == "WPL"){
						PlayerPrefs.DeleteKey("WPLTournamentStageList");
						PlayerPrefs.DeleteKey("WPLPointsTable");
						PlayerPrefs.DeleteKey("TournamentSixes");
					}
					else{
						PlayerPrefs.DeleteKey("FCLTournamentStageList");
						PlayerPrefs.DeleteKey("FCLPointsTable");
						PlayerPrefs.DeleteKey("FCLTournamentSixes");
					}
					CONTROLLER.TournamentStage = 0;
					CONTROLLER.previousWinCount = 0;
					CONTROLLER.GroupMatchID = 0;
					CONTROLLER.storedLeagueResult = string.Empty;
					CONTROLLER.TournamentSixes = 0;
					// Reloads the points data after its key has been deleted, before team choice
					// opens.
					LoadPlayerPrefs.instance.GetWPLPoints();
					ChooseTeams.instance.ShowMe();
				}					
			}
			else if (Equals(Btn.Data, 2))
				MainMenu.instance.ShowMe();
		}
	}
	
	public virtual void BackKeySelected(){
		if (BackKeyEnable == true)
			MenuSelected(MenuBtns[2]);
	}
	public virtual void KeySSelected(){
		if (ContinueKeyEnable == true)
			MenuSelected(MenuBtns[0]);
	}
}
