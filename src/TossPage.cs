/*
 * Runs the toss screen, which either hands off to a saved-game popup or shows both teams, their
 * flags and the toss result, then sends its buttons to the previous menu or on to the squad page.
 * Awake stores the static instance and hides the page, and addEventListener must run before the
 * buttons respond. All match settings are read from and written to static CONTROLLER fields.
 * Showing and hiding move the object between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS rather than
 * deactivating it.
 */
using UnityEngine;

[System.Serializable]
public class TossPage : MonoBehaviour {
	
	public static TossPage instance;
	
	public SpriteText MyTeamName;
	public SpriteText OppTeamName;
	public SpriteText ResultText;
	
	public UIStateToggleBtn MyTeamFlag, OppTeamFlag;
	public UIButton[] MenuBtns;
	
	/// <summary>
	/// Set true only when the page is shown without saved data, and reset by HideMe.
	/// </summary>
	public bool BackKeyEnable;
	
	//	Awake function from Unity Monobehaviour
	virtual protected void Awake(){

		instance = this;
		HideMe();	
	}
	
	//	Add Event Listeners
	public virtual void addEventListener() 
	{
		for(int i = 0; i < MenuBtns.Length; i++){
			
			// Data holds the array index, which MenuSelected reads: 0 goes back, 1 sets
			// meFirstBatting to 1, and 2 sets it to 0.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		
		// The flags only display state and cannot be pressed.
		MyTeamFlag.controlIsEnabled = false;
		OppTeamFlag.controlIsEnabled = false;
	}
	
	//	Func is called when called object is enabled
	public virtual void ShowMe(){
	
		var str = string.Empty;
		
		str = AutoSave.ReadFile();
		// When saved data exists, the page stays at HIDEPOS and only the resume popup appears.
		if(str == string.Empty || str == null){
			SetTossPage();
			this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			
			BackKeyEnable = true;
		}else{
			ShowSaveGamePopup();
		}
		
	}
	
	//	Show Resume Game Popup
	public virtual void ShowSaveGamePopup(){
	
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/GameQuitConfirm"));
		obj.name = "SaveGamePopup";
	
		obj.transform.localPosition = new Vector3(0, 0, 1);
		
		// Tags the popup with "toss" only if a QuitConfirm instance already exists.
		if(QuitConfirm.instance != null){
			QuitConfirm.instance.calledFrom = "toss";
		}
	}
	
	//	Func is called when called object is disabled
	public virtual void HideMe(){
	
		BackKeyEnable = false;
		
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	
	}
	
	//	Set all values in toss page
	void SetTossPage()
	{
		// ResultText is set only when tossWonBy is 0; otherwise it keeps its current text.
		if(CONTROLLER.tossWonBy == 0) ResultText.Text = "You have won" + "\n" + "the toss," + "\n" + "choose to...";
		
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		
		var logo = null as string;
		
		// Flag toggle states are named by team index, so index 3 selects "State 3".
		logo = "State " + CONTROLLER.myTeamIndex;
		MyTeamFlag.SetToggleState(logo);
		
		logo = "State " + CONTROLLER.opponentTeamIndex;
		OppTeamFlag.SetToggleState(logo);
		
		// In WPL and FCL the mode name replaces the index-based flag state, and the team names are
		// drawn at half width.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL"){
		
			MyTeamFlag.SetToggleState(CONTROLLER.gameMode);
			OppTeamFlag.SetToggleState(CONTROLLER.gameMode);
			
			MyTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
			OppTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
		}else{
			
			MyTeamName.gameObject.transform.localScale = Vector3.one;
			OppTeamName.gameObject.transform.localScale = Vector3.one;
		}
		
		// On this store both flags are overridden again, using a "State " prefix in WCC and
		// "Custom " otherwise.
		if(CONTROLLER.STORE == "facebook"){
			
			if(CONTROLLER.gameMode == "WCC") logo =  "State " + CONTROLLER.fbMyTeamLogo;
			else logo = "Custom " + CONTROLLER.fbMyTeamLogo;
			
			MyTeamFlag.SetToggleState(logo);
			
			if(CONTROLLER.gameMode == "WCC") logo ="State " + CONTROLLER.fbOppTeamLogo;
			else logo = "Custom " + CONTROLLER.fbOppTeamLogo;
			
			OppTeamFlag.SetToggleState(logo);
		}
	}
	
	//	Call when any event is dispatched from this page button
	public virtual void MenuSelected(IUIObject Control)
	{
		var control = Control as UIButton;
		
		// A button without Data does nothing, and the page stays visible.
		if(control.Data != null){
		
			HideMe();
				
			if(object.Equals(control.Data, 0)){
				
				// With PlayModeSelected 0 this goes to the Settings prefab when CurrentMenu is
				// "Controls", and to QuickPlay otherwise.
				if(CONTROLLER.PlayModeSelected == 0){
					if(CONTROLLER.CurrentMenu == "Controls") {
						
						GameObject obj = (GameObject)	Instantiate(Resources.Load("Prefabs/11_Settings"));
						obj.name = "11_Settings";
					
						obj.transform.localPosition = new Vector3(0, 0, 1);
					}else{
						
						QuickPlay.instance.ShowMe();
					}
					
				}else if(CONTROLLER.gameMode == "WCC"){
				
						// A stage outside 0 to 3 opens no page, leaving the screen hidden.
						if(CONTROLLER.TournamentStage == 0) LeaguePage.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 1) QuaterFinal.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 2) SemiFinal.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 3) Final.instance.ShowMe();
						
				}else if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL"){
				
						if(CONTROLLER.TournamentStage == 0) {
					
							// When myTeamIndex differs from WPLMyTeamIndex, the league round runs
							// as a coroutine instead of opening the league page.
							if(CONTROLLER.myTeamIndex != CONTROLLER.WPLMyTeamIndex) StartCoroutine(WPLLeagueRound.instance.ShowMe());
							else WPLLeaguePage.instance.ShowMe();
					
						}else if(CONTROLLER.TournamentStage == 1) WPLPlayOff.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 2) WPLFinal.instance.ShowMe();
				}
				
			}else if(object.Equals(control.Data, 1)){
				
				CONTROLLER.meFirstBatting = 1;
				SquadPage.instance.ShowMe();
				
			}else if(object.Equals(control.Data, 2)){
				
				CONTROLLER.meFirstBatting = 0;
				SquadPage.instance.ShowMe();
			}
		}
	}

	public virtual void BackKeySelected ()
	{
		// The back key behaves exactly like pressing the first button.
		MenuSelected(MenuBtns[0]);
	}
}
