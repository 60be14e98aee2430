/*
 * Shows the quarter-final draw and sets up the player's next match. SetQuaterPage reads
 * CONTROLLER.QuaterFinalList, an '&'-separated list of TeamList indices, into the flags and names.
 * It then picks the player's and the opponent's teams from that list by their stored positions.
 * The continue key or the second button sets TournamentStage to 1 and opens the toss. The back key
 * or the first button opens a settings prefab on the "facebook" store, or the tournament menu
 * elsewhere.
 */
using UnityEngine;
using System;

[System.Serializable]
public class QuaterFinal : MonoBehaviour {
	[System.NonSerialized]
	public static QuaterFinal instance;
	public SpriteText[] TeamName;
	public UIStateToggleBtn[] TeamFlag;
	public UIButton[] MenuBtns;
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;
	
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
		SetQuaterPage();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		ContinueKeyEnable = true;
		BackKeyEnable = true;
	}
	
	public virtual void HideMe(){
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetQuaterPage(){
		// Outside the "facebook" store, the tournament list is reloaded through LoadPlayerPrefs
		// before QuaterFinalList is read.
		if(!CONTROLLER.STORE.Equals("facebook"))
			LoadPlayerPrefs.instance.GetTournamentList();
		var fileStrArray = CONTROLLER.QuaterFinalList.Split("&"[0]);
		var getIndex = 0;
		for (var i = 0; i < TeamFlag.Length ; i++) {
			TeamFlag[i].controlIsEnabled = false;
			// Each flag shows its team through the toggle state "State n". For example, a list
			// starting "3&7" gives flag 0 "State 3" and flag 1 "State 7". The list needs at least
			// TeamFlag.Length entries.
			getIndex = Int32.Parse(fileStrArray[i]);
			TeamFlag[i].SetToggleState("State " + getIndex);
			TeamName[i].Text = CONTROLLER.TeamList[getIndex].teamName.ToUpper();
		}
		// With that same list, a myTeamPosition of 1 makes myTeamIndex 7. The logo and uniform
		// indices then follow the two chosen teams.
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
			HideMe();
			if (Equals(Btn.Data, 0))
				if(CONTROLLER.STORE.Equals("facebook")){
					// Instantiates a new copy of the settings prefab at z = 1 and renames it to
					// drop Unity's "(Clone)" suffix.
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
				CONTROLLER.TournamentStage = 1;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public virtual void KeySSelected(){
		if (ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}
	
	public virtual void BackKeySelected(){
		// Unlike KeySSelected, the back key is not gated here: LoadPlayerPrefs calls it only
		// while BackKeyEnable is set.
		MenuSelected(MenuBtns[0]);
	}
}
