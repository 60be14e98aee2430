/*
 * Lets the user pick a tournament team from CONTROLLER.WPLTeamList and an overs count from
 * CONTROLLER.Overs with arrow buttons, then starts the league. CurrentTeam is local and reset to 0
 * on each ShowMe, while CONTROLLER.oversSelectedIndex is shared and kept between visits. Every
 * arrow press changes one index and calls SetTournamentPlay, which redraws both labels and then
 * calls DisableBtns. The arrows' enabled state is what keeps both indices in range.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WPLTournamentMenu : Menu
{
	
	[System.NonSerialized]
	public static WPLTournamentMenu instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public SpriteText MyTeamName;
	public SpriteText OverTxt;
	public UIButton MyLeftArrow;
	public UIButton OverLeftArrow;
	public UIButton MyRightArrow;
	public UIButton OverRightArrow;
	public UIButton[] MenuBtns;
	/// <summary>
	/// A position in WPLTeamList, not a TeamList index; continue maps it through WPLTeamList.
	/// </summary>
	private int CurrentTeam = 0;
	
	
	
	protected override void Awake()
	{
		instance = this;
		HideMe();
	}
	
	public override void addEventListener()
	{
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		
		// Data 0 on an arrow moves the team and Data 1 moves the overs, in both the left and right
		// handlers.
		MyLeftArrow.Data = 0;
		MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OverLeftArrow.Data = 1;
		OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		MyRightArrow.Data = 0;
		MyRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OverRightArrow.Data = 1;
		OverRightArrow.SetValueChangedDelegate(RightMenuSelected);
	}
	
	public override void ShowMe()
	{
		LoadPlayerPrefs.instance.GetTournamentList();
		CurrentTeam = 0;
		SetTournamentPlay();
		
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}
	
	public override void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetTournamentPlay()
	{
		int TeamID;
		if (CurrentTeam >= 0 && CurrentTeam < CONTROLLER.WPLTeamList.Length)
		{
			TeamID = CONTROLLER.WPLTeamList[CurrentTeam];
			MyTeamName.Text = CONTROLLER.TeamList[TeamID].teamName.ToUpper();
			MyTeamName.transform.localScale = new Vector3(0.5f,1f,1f);
		}
		
		if (CONTROLLER.oversSelectedIndex >= 0 && CONTROLLER.oversSelectedIndex < CONTROLLER.Overs.Length)
		{
			// Overs below 10 get a leading zero: 5 shows as '05' and 20 as '20'.
			if (CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] > 9)
			{
				OverTxt.Text = String.Empty + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			}
			else
			{
				OverTxt.Text = "0" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			}
		}
		DisableBtns();
	}
	
	/// <summary>
	/// Enables an arrow only when stepping that way stays inside its list. With a one-entry
	/// WPLTeamList, both team arrows are disabled.
	/// </summary>
	private void DisableBtns()
	{
		if (CurrentTeam <= 0)
		{
			MyLeftArrow.controlIsEnabled = false;
		}
		else if (CurrentTeam > 0)
		{
			MyLeftArrow.controlIsEnabled = true;
		}
		if (CONTROLLER.oversSelectedIndex <= 0)
		{
			OverLeftArrow.controlIsEnabled = false;
		}
		else
		{
			OverLeftArrow.controlIsEnabled = true;
		}
		
		if (CurrentTeam >= (CONTROLLER.WPLTeamList.Length-1))
		{
			MyRightArrow.controlIsEnabled = false;
		}
		else if (CurrentTeam < (CONTROLLER.WPLTeamList.Length-1))
		{
			MyRightArrow.controlIsEnabled = true;
		}
		
		if (CONTROLLER.oversSelectedIndex >= (CONTROLLER.Overs.Length-1))
		{
			OverRightArrow.controlIsEnabled = false;
		}
		else
		{
			OverRightArrow.controlIsEnabled = true;
		}
	}
	
	public override void MenuSelected(IUIObject Control)
	{
		
		UIButton button = Control as UIButton;
		if (button.Data != null)
		{
			HideMe();
			if (Equals(button.Data, 0))
			{
				ChooseTeams.instance.ShowMe();
			}
			else if (Equals(button.Data, 1))
			{
				// Converts the chosen position to its TeamList index before saving the tournament
				// list and loading the league points.
				CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamList[CurrentTeam];
				SavePlayerPrefs.SetTournamentList();
				(LoadPlayerPrefs.instance).GetWPLPoints();
				WPLLeaguePage.instance.ShowMe();
			}
		}
	}
	
	public override void LeftMenuSelected(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if (button != null)
		{
			if (Equals(button.Data, 0))
			{
				// There is no bounds check here; the range depends on DisableBtns having disabled
				// the arrow at the edge.
				CurrentTeam--;
			}
			else if (Equals(button.Data, 1))
			{
				CONTROLLER.oversSelectedIndex--;
			}
			SetTournamentPlay();
		}
	}
	
	public override void RightMenuSelected(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if (button != null)
		{
			if (Equals(button.Data, 0))
			{
				// As with the left arrows, the upper bound depends on DisableBtns disabling this
				// arrow at the last entry.
				CurrentTeam++;
			}
			else if (Equals(button.Data, 1))
			{
				CONTROLLER.oversSelectedIndex++;
			}
			SetTournamentPlay();
		}
	}
	
	public override void BackKeySelected()
	{
		if (BackKeyEnable)
		{
			MenuSelected(MenuBtns[0]);
		}
	}
	
	public override void KeySSelected()
	{
		if (ContinueKeyEnable)
		{
			MenuSelected(MenuBtns[1]);
		}
	}
}
