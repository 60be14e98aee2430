/*
 * Shows the semi-final screen from the "&"-separated SemiFinalList of TeamList indices, filling
 * each flag and name and then picking my and the opponent's team (with their logo and uniform) by
 * position in that list. addEventListener tags the buttons so MenuSelected can route them. Button
 * 0 goes back to the settings prefab on facebook, or to the tournament menu elsewhere. Button 1
 * sets stage 2 and opens the toss page.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SemiFinal : MonoBehaviour {
	[System.NonSerialized]
	public static SemiFinal instance;
	public SpriteText[] TeamName;
	public UIStateToggleBtn[] TeamFlag;
	public UIButton[] MenuBtns;
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;
	
	/// <summary>
	/// The page starts parked at HIDEPOS with both keys disabled until ShowMe runs.
	/// </summary>
	protected void Awake(){
		instance = this;
		HideMe();
	}
	public virtual void addEventListener (){
		// Data holds the button's array index, so MenuBtns[0] is back and MenuBtns[1] is continue
		// in MenuSelected.
		for (var i = 0; i < MenuBtns.Length; i++){	
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}	
	
	public virtual void ShowMe(){
		SetSemiPage();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		ContinueKeyEnable = true;
		BackKeyEnable = true;
	}
	
	public virtual void HideMe(){
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetSemiPage(){
		if(!CONTROLLER.STORE.Equals("facebook"))
			LoadPlayerPrefs.instance.GetTournamentList();
		var fileStrArray = CONTROLLER.SemiFinalList.Split("&"[0]);
		var getIndex = 0;
		for (var i = 0; i < TeamFlag.Length ; i++) {
			TeamFlag[i].controlIsEnabled = false;
			getIndex = Int32.Parse(fileStrArray[i]);
			TeamFlag[i].SetToggleState("State " + getIndex);
			TeamName[i].Text = CONTROLLER.TeamList[getIndex].teamName.ToUpper();
		}
		// Positions index the list, e.g. SemiFinalList "5&2&7&0" with myTeamPosition 1 gives
		// myTeamIndex 2.
		CONTROLLER.myTeamIndex = Int32.Parse(fileStrArray[CONTROLLER.myTeamPosition]);
		CONTROLLER.opponentTeamIndex = Int32.Parse(fileStrArray[CONTROLLER.oppTeamPosition]);
		CONTROLLER.fbMyTeamLogo = CONTROLLER.myTeamIndex;
		CONTROLLER.fbMyTeamUniform = CONTROLLER.myTeamIndex;
		CONTROLLER.fbOppTeamLogo = CONTROLLER.opponentTeamIndex;
		CONTROLLER.fbOppTeamUniform = CONTROLLER.opponentTeamIndex;
	}
	public virtual void MenuSelected(IUIObject Control){
		var Btn = Control as UIButton;
		if (Btn.Data != null) {
			// Hiding first clears ContinueKeyEnable, so further KeySSelected calls do nothing
			// until ShowMe runs again.
			HideMe();
			if (Equals(Btn.Data, 0))
				if(CONTROLLER.STORE.Equals("facebook")){
					GameObject tourna = (GameObject)Resources.Load("Prefabs/11_Settings");
					GameObject obj = (GameObject)Instantiate(tourna);
					obj.name = "11_Settings";
					obj.transform.localPosition = new Vector3(0, 0, 1);
				}
				else{
					LoadPlayerPrefs.instance.GetTournamentStage();
					TournamentMenu.instance.ShowMe();
				}
			else if (Equals(Btn.Data, 1)){
				// Stage 2 is the semi-final in WCC mode but the final in the WPL branch of
				// TournamentMenu.
				CONTROLLER.TournamentStage = 2;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public virtual void KeySSelected(){
		if (ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}
	
	public virtual void BackKeySelected(){
		// The back key is not gated on BackKeyEnable here.
		MenuSelected(MenuBtns[0]);
	}
}
