/*
 * Drives the quick-play setup screen, where the player steps through their team, the opponent and
 * the overs count, all held as indices in CONTROLLER's static state. Arrow presses shift an index
 * and call SetQuickPlay, which redraws the labels and then lets DisableBtns enable or disable each
 * arrow. The background toggles open DropDown instead. Awake parks the screen offscreen, and
 * ShowMe loads the saved list before moving it into view. Play saves the choices, maps both team
 * indices to playing-team ids and opens TossPage.
 */
using UnityEngine;

[System.Serializable]
public class QuickPlay : MonoBehaviour 
{

	[System.NonSerialized]
	public static QuickPlay instance;
	/// <summary>
	/// Gate the keyboard shortcuts; they are true only between ShowMe and HideMe.
	/// </summary>
	public 	bool 			BackKeyEnable, ContinueKeyEnable;
	public SpriteText 		MyTeamName;
	public SpriteText 		OppTeamName;
	public SpriteText 		OverTxt;
	
	public UIStateToggleBtn MyTeamBG;
	public UIStateToggleBtn OppTeamBG;
	public UIStateToggleBtn OverBG;
	public UIButton MyLeftArrow;
	public UIButton OppLeftArrow;
	public UIButton OverLeftArrow;
	public UIButton MyRightArrow;
	public UIButton OppRightArrow;
	public UIButton OverRightArrow;
	public UIButton[] MenuBtns;
	public QuickPlay()
	{
	}
	
	protected void Awake()
	{
		instance = this;
		// Starts the screen offscreen with both key flags off, so shortcuts do nothing until
		// ShowMe runs.
		HideMe();
	}
	
	public void addEventListener()
	{
		for(int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}	
		
		MyLeftArrow.Data = 0;
		MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OppLeftArrow.Data = 1;
		OppLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OverLeftArrow.Data = 2;
		OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		
		MyRightArrow.Data = 0;
		MyRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OppRightArrow.Data = 1;
		OppRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OverRightArrow.Data = 2;
		OverRightArrow.SetValueChangedDelegate(RightMenuSelected);
		
		MyTeamBG.Data = 0;
		MyTeamBG.SetValueChangedDelegate(ScrollDown);
		OppTeamBG.Data = 1;
		OppTeamBG.SetValueChangedDelegate(ScrollDown);
		
		// In the free version the overs toggle gets no handler, so its dropdown never opens;
		// DisableBtns also locks both overs arrows.
		if(!CONTROLLER.isFreeVersion)
		{
			OverBG.Data = 2;
			OverBG.SetValueChangedDelegate(ScrollDown);
		}
	}
	
	public void ShowMe()
	{
		LoadPlayerPrefs.instance.GetQuickPlayList();
		
		SetQuickPlay();	
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;	
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}
	
	public void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;	
	}
	
	public void SetQuickPlay()
	{
		if(CONTROLLER.myTeamIndex >= 0 && CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length)
			MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		if(CONTROLLER.opponentTeamIndex >= 0 && CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length)
			OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		
		if(CONTROLLER.oversSelectedIndex >= 0 && CONTROLLER.oversSelectedIndex < CONTROLLER.Overs.Length)
		{
			// Pads overs to two digits, e.g. 5 shows as "05" and 20 as "20".
			if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] > 9)
				OverTxt.Text = string.Empty+CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			else 
				OverTxt.Text = "0"+CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
		}
		
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
		{
			// Team names are squashed to half width in WPL and FCL modes and restored to full size
			// otherwise.
			MyTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
			OppTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
		}
		else
		{
			MyTeamName.gameObject.transform.localScale = Vector3.one;
			OppTeamName.gameObject.transform.localScale = Vector3.one;
		}
		
		DisableBtns();
	}
	
	void DisableBtns()
	{
		// found stays true, so the block at the end runs exactly when isFreeVersion is true.
		bool found = true;
		//My Team
		if(CONTROLLER.myTeamIndex < 1 || 
		   (CONTROLLER.myTeamIndex == 1 && CONTROLLER.opponentTeamIndex == 0))
		{
			// Stepping left skips the opponent's index, so from index 1 with the opponent on 0 it
			// would land on -1; the arrow is disabled in that case and at 0.
			MyLeftArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.myTeamIndex > 0)
		{
			MyLeftArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.opponentTeamIndex < 1 || 
		   (CONTROLLER.opponentTeamIndex == 1 && CONTROLLER.myTeamIndex == 0))
		{
			OppLeftArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.opponentTeamIndex > 0)
		{
			OppLeftArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.oversSelectedIndex <= 0)
			OverLeftArrow.controlIsEnabled = false;
		else
			OverLeftArrow.controlIsEnabled = true;
		
		// Mirror of the left rule: with 10 teams, index 8 and an opponent on 9 would step to 10,
		// so the arrow is disabled then and at 9.
		if(CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length-1 || 
		   (CONTROLLER.myTeamIndex == (CONTROLLER.TeamList.Length-2) && CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length-1))
		{
			MyRightArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length-1)
		{
			MyRightArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length-1 || 
		   (CONTROLLER.opponentTeamIndex == (CONTROLLER.TeamList.Length-2) && CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length-1))
		{
			OppRightArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length-1)
		{
			OppRightArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.oversSelectedIndex >= CONTROLLER.Overs.Length-1)
			OverRightArrow.controlIsEnabled = false;
		else
			OverRightArrow.controlIsEnabled = true;
		
		#region only for free version
		if(CONTROLLER.isFreeVersion == found)
		{
			OverLeftArrow.controlIsEnabled = false;
			OverRightArrow.controlIsEnabled = false;
		}
		#endregion
	}

	public void MenuSelected(IUIObject Control) 
	{
		var pressed = Control as UIButton;
		
		if(pressed.Data != null)
		{
			HideMe();
			if(object.Equals(pressed.Data, 0))//go back to main menu
			{
				MainMenu.instance.ShowMe();
			}
			else if(object.Equals(pressed.Data, 1))
			{
				//play
				SavePlayerPrefs.SetQuickPlayList();
				
				// Examples of the mapping below: index 23 gives 3, 14 gives 4, and 7 stays 7.
				CONTROLLER.WPLTeamIndexA = CONTROLLER.myTeamIndex;
				CONTROLLER.WPLTeamIndexB = CONTROLLER.opponentTeamIndex;
					
				//for fixtures of all teams, one of the team is national team hence substract 10 from national team actual team idx
				//to get team_id in db. for 2 nat teams substract 20 and upper team idx 10 represent:- 10 to 29
				//if not upper, then it can be between 0 to 9. and teamIdx and team_id in db are same.
				
				if(CONTROLLER.WPLTeamIndexA >= 20)
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA-20;
				else if(CONTROLLER.WPLTeamIndexA >= 10)
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA-10;
				else
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA;
				
				if(CONTROLLER.WPLTeamIndexB >= 20)
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB-20;
				else if(CONTROLLER.WPLTeamIndexB >= 10)
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB-10;
				else
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB;
				
				// Two indices can map to the same id, e.g. A = 3 and B = 13 both give 3, so B
				// moves to 4; an id of 9 or more moves down instead.
				if(CONTROLLER.WPLPlayingTeamA == CONTROLLER.WPLPlayingTeamB)
				{
					if(CONTROLLER.WPLPlayingTeamB >= 9)
						CONTROLLER.WPLPlayingTeamB--;
					else
						CONTROLLER.WPLPlayingTeamB++;
				}
				
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public void LeftMenuSelected(IUIObject Control) 
	{
		var pressed = Control as UIButton;
		if(pressed != null)
		{
			if(object.Equals(pressed.Data, 0))
			{
				CONTROLLER.myTeamIndex--;
				// Skips over the opponent's slot, e.g. mine 5 and opponent 4 gives 3; DisableBtns
				// keeps this from reaching -1.
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
					CONTROLLER.myTeamIndex--;
			}
			else if(object.Equals(pressed.Data, 1))
			{
				CONTROLLER.opponentTeamIndex--;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
					CONTROLLER.opponentTeamIndex--;
			}
			else if(object.Equals(pressed.Data, 2))
			{
				CONTROLLER.oversSelectedIndex--;
			}
			
			SetQuickPlay();
		}
	}
	
	public void RightMenuSelected(IUIObject Control) 
	{
		var pressed = Control as UIButton;
		if(pressed != null)
		{
			if(object.Equals(pressed.Data, 0))
			{
				CONTROLLER.myTeamIndex++;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
					CONTROLLER.myTeamIndex++;
			}
			else if(object.Equals(pressed.Data, 1))
			{
				// Same skip going right: opponent 6 and mine 7 gives 8.
				CONTROLLER.opponentTeamIndex++;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
					CONTROLLER.opponentTeamIndex++;
			}
			else if(object.Equals(pressed.Data, 2))
			{
				CONTROLLER.oversSelectedIndex++;
			}
			
			SetQuickPlay();
		}
	}
	
	public void ScrollDown(IUIObject Control) 
	{
		var pressed = Control as UIStateToggleBtn;
		if(pressed != null)
			DropDown.instance.ShowMe((int)pressed.Data);
	}
	
	public void BackKeySelected()
	{
		// Back acts like the first menu button (Data 0, main menu), and KeySSelected acts like the
		// second (Data 1, play); both rely on addEventListener having set Data to the array index.
		if(BackKeyEnable)
			MenuSelected(MenuBtns[0]);
	}
	
	public void KeySSelected()
	{
		if(ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}
}
