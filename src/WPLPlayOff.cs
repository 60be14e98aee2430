/*
 * Shows the three-match playoff bracket stored in CONTROLLER.PlayOffMode and moves the player on
 * from it. ShowMe calls SetPlayOff, which parses each '|' row of 'teamA&teamB&winner&result',
 * fills one PlayOffDetails row per match, and records the first unplayed match in CONTROLLER
 * (PlayOffMatchID, WPLTeamIndexA/B, WPLPlayingTeamA/B). The continue button then either raises the
 * saved-game popup or calls CheckForTeam. CheckForTeam reads those CONTROLLER values to start the
 * user's match, hand another match to WPLLeagueRound, or, once PlayOffMatchID reaches 3, build the
 * final's pairing and open WPLFinal. SetPlayOff must therefore run before CheckForTeam.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WPLPlayOff : Menu
{
	
	[System.NonSerialized]
	public static WPLPlayOff instance;
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	public PlayOffDetails[] PlayOffMatches;
	/// <summary>
	/// Set by CheckForTeam when the user's team is the winner of playoff row 0 or row 2; it decides
	/// whether the final popup is shown and whether caps are moved.
	/// </summary>
	private bool userQualified;
	
	
	protected override void Awake()
	{
		HideMe();
		instance = this;
		
	}
	
	public override void addEventListener()
	{
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			// MenuSelected compares against this index: 0 acts as back and 1 as continue, so
			// BackKeySelected and KeySSelected depend on this tagging.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	
	public override void ShowMe()
	{
		// Parses the bracket before the menu is shown, so the current-match fields in CONTROLLER
		// are ready for a later CheckForTeam.
		SetPlayOff();
		BackKeyEnable = true;
		ContinueKeyEnable = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public override void HideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
		ContinueKeyEnable = false;
	}
	
	public override void MenuSelected(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		
		if (button.Data != null)
		{
			// The menu is hidden before either branch opens the next screen or popup.
			HideMe();
			
			if (Equals(button.Data, 0))
			{
				
				if (CONTROLLER.STORE == "facebook")
				{
					GameObject go = Resources.Load("Prefabs/11_Settings") as GameObject;
					GameObject clone = Instantiate(go) as GameObject ;
					clone.name = "11_Settings";
					clone.transform.localPosition = new Vector3(0f, 0f, 1f);
				}
				else
				{
					if (CONTROLLER.gameMode == "WPL")
					{
						// The stored stage is reloaded only when its key exists, so a missing key
						// leaves the in-memory tournament state unchanged.
						if (PlayerPrefs.HasKey("WPLTournamentStageList"))
						{
							(LoadPlayerPrefs.instance).GetWPLTournamentStage();
						}
					}
					
					else
					{
						if (CONTROLLER.gameMode == "FCL")
						{
							if (PlayerPrefs.HasKey("FCLTournamentStageList"))
							{
								(LoadPlayerPrefs.instance).GetWPLTournamentStage();
							}
						}
					}
					
					(TournamentMenu.instance).ShowMe();
				}
			}
			
			else if (Equals(button.Data, 1))
			{
				string savedGame = AutoSave.ReadFile();
				
				// A saved game takes priority: the popup is shown and CheckForTeam is not called
				// from here.
				if (savedGame != String.Empty &&  savedGame != null)
				{
					ShowSaveGamePopup();
				}
				else
				{
					CheckForTeam();
				}
				
				
			}
		}
	}
	
	public override void ShowSaveGamePopup()
	{
		GameObject go = Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
		GameObject clone = Instantiate(go) as GameObject ;
		clone.name = "SaveGamePopup";
		clone.transform.localPosition = new Vector3(0f, 0f, 1f);
		// calledFrom is set only if the popup has already registered its instance.
		if(QuitConfirm.instance!=null)
			QuitConfirm.instance.calledFrom = "WPLPlayOff";
	}
	
	private void SetPlayOff()
	{
		// On the facebook store the tournament data is not reloaded from PlayerPrefs here.
		if (CONTROLLER.STORE != "facebook")
		{
			LoadPlayerPrefs.instance.GetTournamentList();
			LoadPlayerPrefs.instance.GetWPLTournamentStage();
		}
		
		int CurMatch = -1;
		
		// Each row holds 'teamA&teamB&winner&result' as indices into CONTROLLER.TeamList, with -1
		// for an unknown team or no winner yet. For example, '2&5&-1&' splits into
		// ['2','5','-1',''], an unplayed match between teams 2 and 5. Rows map one-to-one onto
		// PlayOffMatches, so that array needs at least as many entries as there are rows, and each
		// row needs all four fields.
		string[] Matches = CONTROLLER.PlayOffMode.Split("|"[0]);
		
		for (int k = 0; k < Matches.Length; k++)
		{
			string curRow = Matches[k];
			
			string[] Teams = curRow.Split("&"[0]); 
			
			if (int.Parse(Teams[0]) != -1 )
			{
				PlayOffMatches[k].TeamA.Text = CONTROLLER.TeamList[int.Parse(Teams[0])].teamName;
			}
			else
			{
				PlayOffMatches[k].TeamA.Text = "TBD";
			}
			
			if (int.Parse(Teams[1]) != -1)
			{
				PlayOffMatches[k].TeamB.Text = CONTROLLER.TeamList[int.Parse(Teams[1])].teamName;
			}
			else
			{
				PlayOffMatches[k].TeamB.Text = "TBD";
			}
			
			// A row counts as played when it has result text or a winner. Its team names and
			// backgrounds are cleared so that only the result shows.
			if (Teams[3] != String.Empty || int.Parse(Teams[2]) != -1)
			{
				PlayOffMatches[k].TeamA.Text = String.Empty;
				PlayOffMatches[k].TeamB.Text = String.Empty;
				PlayOffMatches[k].TeamABG.Hide(true);
				PlayOffMatches[k].TeamBBG.Hide(true);
				
				PlayOffMatches[k].VsText.Text = String.Empty;
				PlayOffMatches[k].ResultText.Text = Teams[3];
				
				// if playoff is finished
				if (k == 2)
				{
					// Match ID 3 is past the last row index, and it tells CheckForTeam to build
					// the final instead of starting a playoff match.
					CONTROLLER.PlayOffMatchID = 3;
				}
			}
			else
			{
				// Inside this branch the row is unplayed, so only CurMatch decides the outcome.
				// The first unplayed row becomes the current match and skips the disabling below
				// via continue; later unplayed rows fall through to it.
				if (Teams[3] == String.Empty && int.Parse(Teams[2]) == -1)
				{
					if (CurMatch == -1)
					{
						CurMatch = k;
						CONTROLLER.PlayOffMatchID = k;
						CONTROLLER.WPLTeamIndexA = int.Parse(Teams[0]);
						
						CONTROLLER.WPLTeamIndexB = int.Parse(Teams[1]);
						PlayOffMatches[k].TeamABG.controlIsEnabled = true;
						PlayOffMatches[k].TeamBBG.controlIsEnabled = true;
						PlayOffMatches[k].VsText.Text = "Vs";
						PlayOffMatches[k].ResultText.Text = String.Empty;
						
						// Translates the chosen TeamList indices into positions within
						// WPLTeamList.
						CheckForPlayingTeam();
						continue;
					}
				}
				
				PlayOffMatches[k].TeamABG.controlIsEnabled = false;
				PlayOffMatches[k].TeamBBG.controlIsEnabled = false;
				PlayOffMatches[k].VsText.Text = "Vs";
				PlayOffMatches[k].ResultText.Text = String.Empty;
			}
		}
	}
	
	/// <summary>
	/// Scans WPLTeamList for the values WPLTeamIndexA and WPLTeamIndexB and stores their positions.
	/// If a value is absent, the earlier WPLPlayingTeam value stays; if it appears twice, the later
	/// position wins.
	/// </summary>
	private void CheckForPlayingTeam()
	{
		for(int i = 0; i < CONTROLLER.WPLTeamList.Length;i++)
		{
			if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLTeamList[i])
			{
				// found current match team
				CONTROLLER.WPLPlayingTeamA = i ;
			}
			
			if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLTeamList[i])
			{
				// found current match team
				CONTROLLER.WPLPlayingTeamB = i ;
			}
		}
	}
	
	public override void CheckForTeam()
	{
		if (CONTROLLER.PlayOffMatchID < 3)
		{
			// Playoff matches 0, 1 and 2 become qualifier match IDs 45, 46 and 47; the final below
			// uses 48.
			if (CONTROLLER.PlayOffMatchID == 0)
			{
				CONTROLLER.QualifierMatchID = 45;
				
			}
			else if (CONTROLLER.PlayOffMatchID == 1)
			{
				CONTROLLER.QualifierMatchID = 46;
				
			}
			else if (CONTROLLER.PlayOffMatchID == 2)
			{
				CONTROLLER.QualifierMatchID = 47;
				
			}
			
			
			// If the user's team plays this match, it becomes myTeam and goes to the toss;
			// otherwise the match is handed to WPLLeagueRound.
			if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLMyTeamIndex)
			{
				CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
				CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
				TossPage.instance.ShowMe();
			}
			else if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLMyTeamIndex)
			{
				CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
				CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
				TossPage.instance.ShowMe();
			}
			else
			{
				StartCoroutine(WPLLeagueRound.instance.ShowMe());
			}
		}
		else
		{
			CONTROLLER.QualifierMatchID = 48;
			CONTROLLER.TournamentStage = 2;
			
			string[] Matches = CONTROLLER.PlayOffMode.Split("|"[0]);
			
			string saveString = String.Empty;
			userQualified = false;
			// Only rows 0 and 2 feed the final. Their winners form saveString, so winners 3 and 6
			// give '3&6'.
			for (int k = 0; k < Matches.Length; k++)
			{
				string curRow = Matches[k];
				
				string[] Teams = curRow.Split("&"[0]); 
				if (k == 0)
				{
					saveString += Teams[2];
					if (int.Parse(Teams[2]) == CONTROLLER.WPLMyTeamIndex)
					{
						// Each playoff win by the player's team that reaches the final adds 500
						// power-up points.
						CONTROLLER.PowerUpPoints += 500;
						SavePlayerPrefs.SetPowerUpPoints();
						userQualified = true;
					}
				}	
				else if (k == 2)
				{
					saveString += "&"+Teams[2];
					if (int.Parse(Teams[2]) == CONTROLLER.WPLMyTeamIndex)
					{
						CONTROLLER.PowerUpPoints += 500;
						SavePlayerPrefs.SetPowerUpPoints();
						userQualified = true;
					}
				}
			}
			
			// Prefixing the stage gives, for winners 3 and 6, the value '2|3&6', so one saved
			// value carries both the stage and the final pairing.
			string FinalWinner = String.Empty + CONTROLLER.TournamentStage + "|" +  saveString;
			
			if (userQualified)
			{
				UserStarCaps.inMatchCaps = 5;
				CONTROLLER.PopupText = "Congratulations! For Entering into final, you earn " + 500 + " points and " + 5 + " caps.";
				GameObject popup = null;
				GameObject popupClone = null;
				popup = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
				
				popupClone = Instantiate(popup) as GameObject;
				popupClone.name = "PopupHolder";
				popupClone.transform.localPosition = CONTROLLER.SHOWPOS;
				
				Vector3 popupPos = popupClone.transform.localPosition;
				popupPos.z = 0.5f;
				popupClone.transform.localPosition = popupPos;
			}
			
			CONTROLLER.TournamentStage = 2;   
			// From here PlayOffMode holds the final's pairing 'a&b' instead of the three playoff
			// rows.
			CONTROLLER.PlayOffMode = saveString;
			
			if (CONTROLLER.STORE == "facebook")
			{
				// The facebook store sends the stage to the server instead of saving it locally,
				// and the caps transfer below is not done on this path.
				StartCoroutine(PHPIntegrator.instance.SendAutoGenerateDetails(String.Empty,FinalWinner,String.Empty));
			}
			else
			{
				SavePlayerPrefs.SetTournamentStage(FinalWinner);
				// The caps for entering the final are kept, as the match's caps are after it.
				if (userQualified)
				{
					UserStarCaps.beforeMatchCaps += UserStarCaps.inMatchCaps;
					UserStarCaps.inMatchCaps = 0;
					SavePlayerPrefs.SetUserCaps();
				}
			}
			
			WPLFinal.instance.ShowMe();
		}
	}
	
	public override void BackKeySelected()
	{
		if (BackKeyEnable)
		{
			// The back key acts like button 0, which MenuSelected treats as back.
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

/// <summary>
/// UI for one playoff row: the two team names with their background toggles, the 'Vs' label, and
/// the result text that replaces them once the match is played.
/// </summary>
[System.Serializable]
public class PlayOffDetails
{
	public SpriteText TeamA;
	public UIStateToggleBtn TeamABG;
	public SpriteText TeamB;
	public UIStateToggleBtn TeamBBG;
	public SpriteText VsText;
	
	public SpriteText ResultText;
}
