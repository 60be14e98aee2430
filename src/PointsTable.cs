/*
 * Shows a league standings screen. SetPointsTable sorts the shared points data, then writes each
 * team's name and results into one row of PointDetails, in ranked order. The screen is shown and
 * hidden by moving its GameObject between CONTROLLER.SHOWPOS and HIDEPOS, and BackKeyEnable is
 * true only while it is shown. The first button, which the back key also triggers, hides this
 * screen and brings WPLLeaguePage back into view.
 */
using UnityEngine;

[System.Serializable]
public class PointsTable : MonoBehaviour {
	[System.NonSerialized]
	public static PointsTable instance;
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	/// <summary>
	/// Holds one row of text fields per ranked team. It needs at least as many entries as
	/// CONTROLLER.SortedPointsTable, because SetPointsTable indexes it by rank.
	/// </summary>
	public PointSystem[] PointDetails;
	
	protected void Awake(){
		HideMe();
		instance = this;
	}
	public virtual void addEventListener (){
		for (var i = 0; i < MenuBtns.Length; i++){	
			// Each button is tagged with its array index, and MenuSelected uses that tag to pick
			// the action. Buttons reach MenuSelected only after this loop has run.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	public virtual void ShowMe(){
		SetPointsTable();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}
	
	public virtual void HideMe(){
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public virtual void MenuSelected(IUIObject Control){
		var Btn = Control as UIButton;
		if (Btn.Data != null) {
			HideMe();
			if (Equals(Btn.Data, 0)) {       
				// Moves the league page into view and re-enables its keys directly, without
				// calling its ShowMe.
				WPLLeaguePage.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
				WPLLeaguePage.instance.BackKeyEnable = true;
				WPLLeaguePage.instance.ContinueKeyEnable = true;
			}
		}
	}
	
	private void SetPointsTable(){
		GUIModel.instance.SortPointsTable();
		var myTeamNum = 0;
		string pointTeamName;
		string teamStats;
		UnityScript.Lang.Array statsInString;
		int displayTeamNum;
		// For each rank i, SortedPointsTable gives a slot that indexes both WPLTeamList, which
		// yields the TeamList index, and WPLPointsTable, which yields that team's stats string.
		for ( var i = 0 ; i < CONTROLLER.SortedPointsTable.Length ; i++ ){
			displayTeamNum = CONTROLLER.SortedPointsTable[i];
			myTeamNum = CONTROLLER.WPLTeamList[displayTeamNum];
			// The player's team is marked by prefixing the string form of a Color with red and
			// green at 1 and blue at 0. The same prefix goes on every stat in that row.
			if(myTeamNum==CONTROLLER.WPLMyTeamIndex) pointTeamName = new Color(1, 1, 0) + CONTROLLER.TeamList[myTeamNum].teamName;
			else pointTeamName = CONTROLLER.TeamList[myTeamNum].teamName;
			PointDetails[i].TeamName.Text = pointTeamName;
			teamStats = CONTROLLER.WPLPointsTable[displayTeamNum];
			// Fields are '&'-separated in the order played, won, lost, tied, points, net run rate.
			// For example, "5&3&2&0&6&0.456" fills the row with 5, 3, 2, 0, 6 and 0.46.
			statsInString = teamStats.Split("&"[0]);
			if(myTeamNum==CONTROLLER.WPLMyTeamIndex){
				PointDetails[i].PlayedNum.Text = string.Empty + new Color(1, 1, 0) + (statsInString[0] as string);
				PointDetails[i].WonNum.Text = string.Empty + new Color(1, 1, 0) + (statsInString[1] as string);
				PointDetails[i].LostNum.Text = string.Empty + new Color(1, 1, 0) + (statsInString[2] as string);
				PointDetails[i].TieNum.Text = string.Empty + new Color(1, 1, 0) + (statsInString[3] as string);
				PointDetails[i].PtsNum.Text = string.Empty + new Color(1, 1, 0) + (statsInString[4] as string);
				PointDetails[i].NRR.Text = string.Empty + new Color(1, 1, 0) + GetNRR(statsInString);
			}
			else{
				PointDetails[i].PlayedNum.Text = string.Empty + (statsInString[0] as string);
				PointDetails[i].WonNum.Text = string.Empty + (statsInString[1] as string);
				PointDetails[i].LostNum.Text = string.Empty + (statsInString[2] as string);
				PointDetails[i].TieNum.Text = string.Empty + (statsInString[3] as string);
				PointDetails[i].PtsNum.Text = string.Empty + (statsInString[4] as string);
				PointDetails[i].NRR.Text = string.Empty + GetNRR(statsInString);
			}
		}
	}
	
	private string GetNRR(UnityScript.Lang.Array tempArray) {
		string returnedVal;
		// Parses field 5 and rounds it to two decimals: 0.456 becomes 45.6, rounds to 46, and
		// divides back to 0.46. float.Parse throws if the field is not a number.
		var val = float.Parse(tempArray[5] as string);
		val = Mathf.Round(val*100)/100;
		returnedVal = string.Empty + val;
		return returnedVal;
	}	
	public virtual void BackKeySelected(){
		if (BackKeyEnable == true)
			MenuSelected(MenuBtns[0]);
	}
}
[System.Serializable]
public class PointSystem{
	public SpriteText TeamName;
	public SpriteText PlayedNum;
	public SpriteText WonNum;
	public SpriteText LostNum;
	public SpriteText TieNum;
	public SpriteText PtsNum;
	public SpriteText NRR;
	
}
