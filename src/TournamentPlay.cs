/*
 * Lets the player pick a team and an over count before a tournament starts. Both choices are
 * indices held in CONTROLLER: myTeamIndex into TeamList and oversSelectedIndex into Overs. The
 * arrow buttons step these indices by one, and SetTournamentPlay redraws the labels and the arrow
 * states after every change. Button 0 or the back key goes to the main menu. Button 1 or the
 * continue key saves the tournament list and opens LeaguePage.
 */
using UnityEngine;


[System.Serializable]
public class TournamentPlay : MonoBehaviour {
	[System.NonSerialized]
	public static TournamentPlay instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public SpriteText MyTeamName;
	public SpriteText OverTxt;
	public UIButton MyLeftArrow;
	public UIButton OverLeftArrow;
	public UIButton MyRightArrow;
	public UIButton OverRightArrow;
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
		// Arrow Data is separate from MenuBtns Data: on both left and right arrows, 0 means the
		// team index and 1 means the overs index.
		MyLeftArrow.Data = 0;
		MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OverLeftArrow.Data = 1;
		OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		MyRightArrow.Data = 0;
		MyRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OverRightArrow.Data = 1;
		OverRightArrow.SetValueChangedDelegate(RightMenuSelected);
	}	
	
	public virtual void ShowMe(){
		// Loads the saved tournament values into CONTROLLER before SetTournamentPlay reads them.
		LoadPlayerPrefs.instance.GetTournamentList();
		SetTournamentPlay();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}
	
	public virtual void HideMe(){
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetTournamentPlay(){
		// These range checks leave a label unchanged rather than index past the end of its array.
		if(CONTROLLER.myTeamIndex >= 0 && CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length)
			MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		if(CONTROLLER.oversSelectedIndex >= 0 && CONTROLLER.oversSelectedIndex < CONTROLLER.Overs.Length){
			// Pads single digits to two characters, so 5 overs shows "05" and 20 shows "20".
			if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] > 9)
				OverTxt.Text = string.Empty + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			else
				OverTxt.Text = "0" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
		}
		DisableBtns();
	}
	/// <summary>
	/// Disables each arrow at its end of the range, which keeps stepping inside the arrays. With 8
	/// teams, index 0 disables the left arrow and index 7 disables the right arrow.
	/// </summary>
	private void DisableBtns(){
		if(CONTROLLER.myTeamIndex <= 0 ) MyLeftArrow.controlIsEnabled = false;
		else if(CONTROLLER.myTeamIndex > 0 ) MyLeftArrow.controlIsEnabled = true;
		
		if(CONTROLLER.oversSelectedIndex <= 0 ) OverLeftArrow.controlIsEnabled = false;
		else OverLeftArrow.controlIsEnabled = true;
		
		if(CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length - 1 ) MyRightArrow.controlIsEnabled = false;
		else if(CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length - 1 ) MyRightArrow.controlIsEnabled = true;
		
		if(CONTROLLER.oversSelectedIndex >= CONTROLLER.Overs.Length - 1 ) OverRightArrow.controlIsEnabled = false;
		else OverRightArrow.controlIsEnabled = true;
	}
	
	public virtual void MenuSelected(IUIObject Control){
		var Btn = Control as UIButton;
		if (Btn.Data != null) {
			HideMe();
			if (Equals(Btn.Data, 0))
				MainMenu.instance.ShowMe();
			else if (Equals(Btn.Data, 1))  {
				// Writes the tournament list through SavePlayerPrefs before the league page opens.
				SavePlayerPrefs.SetTournamentList();
				LeaguePage.instance.ShowMe();
			}
		}
	}
	public virtual void LeftMenuSelected(IUIObject Control) {
		var Btn = Control as UIButton;
		if (Btn!=null) {
			// There is no bounds check here; the index stays in range because DisableBtns turns
			// this arrow off at the lower end.
			if (Equals(Btn.Data, 0))
				CONTROLLER.myTeamIndex --;
			else if (Equals(Btn.Data, 1))
				CONTROLLER.oversSelectedIndex --;
			SetTournamentPlay();
		}
	}
	public virtual void RightMenuSelected(IUIObject Control) {
		var Btn = Control as UIButton;
		if (Btn!=null) {
			// As with the left arrows, the upper bound is kept by DisableBtns turning the right
			// arrow off at Length - 1.
			if (Equals(Btn.Data, 0))
				CONTROLLER.myTeamIndex ++;
			else if (Equals(Btn.Data, 1))
				CONTROLLER.oversSelectedIndex ++;
			SetTournamentPlay();
		}
	}
	
	public virtual void BackKeySelected() {
		if (BackKeyEnable == true)
			MenuSelected(MenuBtns[0]);
	}
	public virtual void KeySSelected() {
		if (ContinueKeyEnable == true)
			MenuSelected(MenuBtns[1]);
	}
}
