/*
 * Shows the player's team against each group-stage opponent, with stored results for played
 * matches and a play-now mark on the next one. SetLeaguePage reads opponents from the match list
 * of CONTROLLER.myTeamIndex and results from CONTROLLER.storedLeagueResult. It also sets the
 * opponent index and the logo and uniform fields for the next match. From here the player goes
 * back into the tournament flow or on to the toss.
 */
using UnityEngine;

[System.Serializable]
public class LeaguePage : MonoBehaviour
{
	[System.NonSerialized]
	public static LeaguePage instance;
	
	public SpriteText MyTeamName;
	public UIStateToggleBtn MyTeamFlag;
	public UIStateToggleBtn[] OppTeam;
	public SpriteText[] OppTeamName;
	public UIStateToggleBtn[] OppTeamFlag;
	public SpriteText[] ResultTxt;
	
	//-- Menu Btns
	public UIButton[] MenuBtns;
	
	public bool ContinueKeyEnable = false;
	public bool BackKeyEnable = false;
	
	protected virtual void Awake()
	{
		instance = this;
		HideMe();
	}
	
	public virtual void addEventListener()
	{
		int i=0;
		for(;i < MenuBtns.Length;i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		// Flags are display only, so they are disabled once the buttons are wired.
		MyTeamFlag.controlIsEnabled = false;
		i=0;
		for(;i < OppTeamFlag.Length;i++)
		{
			OppTeamFlag[i].controlIsEnabled = false;
		}
	}

	public virtual void ShowMe()
	{		
		ContinueKeyEnable = true;
		BackKeyEnable = true;		
		SetLeaguePage();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public virtual void HideMe()
	{
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetLeaguePage()
	{
		if(CONTROLLER.STORE != "facebook") LoadPlayerPrefs.instance.GetTournamentList();
		MyTeamFlag.SetToggleState("State " + CONTROLLER.myTeamIndex);
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		
		// storedLeagueResult is '&'-separated with one entry per played match, so it needs at
		// least GroupMatchID entries.
		string[] mytempList = CONTROLLER.storedLeagueResult.Split('&');
		for(int i=0;i < OppTeamFlag.Length;i++)
		{
			int teamToPlay = 0;
			teamToPlay = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[i].teamID;
			
			OppTeam[i].controlIsEnabled = false;
			OppTeamFlag[i].SetToggleState("State " + teamToPlay);
			OppTeamName[i].Text = CONTROLLER.TeamList[teamToPlay].teamName.ToUpper();
			ResultTxt[i].Text = string.Empty;
			
			//-- Check for results
			if(i < CONTROLLER.GroupMatchID)
			{
				OppTeam[i].SetToggleState("Result");
				ResultTxt[i].Text = mytempList[i];
			}
			else if(i == CONTROLLER.GroupMatchID)
			{
				OppTeam[i].SetToggleState("PlayNow");
				ResultTxt[i].Text = string.Empty;
				CONTROLLER.opponentTeamIndex = teamToPlay;
				CONTROLLER.fbMyTeamLogo = CONTROLLER.myTeamIndex;
				CONTROLLER.fbMyTeamUniform = CONTROLLER.myTeamIndex;
				CONTROLLER.fbOppTeamLogo = CONTROLLER.opponentTeamIndex;
				CONTROLLER.fbOppTeamUniform = CONTROLLER.opponentTeamIndex;
			}
			else if(i > CONTROLLER.GroupMatchID)
			{
				ResultTxt[i].Text = string.Empty;
			}
		}//i
	}

	public virtual void MenuSelected(IUIObject Control) 
	{
		UIButton ctrl = Control as UIButton;
		if(ctrl.Data != null) 
		{
			string text = string.Empty;
			HideMe();
			if(object.Equals(ctrl.Data, 0))
			{
				if(CONTROLLER.STORE == "facebook")
				{
					GameObject prefab = (GameObject)Resources.Load("Prefabs/11_Settings");	
					GameObject settings = (GameObject)Instantiate(prefab); settings.name = "11_Settings";
					settings.transform.localPosition = new Vector3(0, 0, 1);
				}
				else
				{
					text = AutoSave.ReadFile();
					// On the first group match with no autosave text, TournamentPlay opens instead
					// and the tournament menu is skipped.
					if(CONTROLLER.GroupMatchID == 0)
					{
						if(text == string.Empty || text == null)
						{
							TournamentPlay.instance.ShowMe();
							return;
						}
					}
					// The stage is reloaded only when the TournamentStageList key exists.
					if(PlayerPrefs.HasKey("TournamentStageList")) LoadPlayerPrefs.instance.GetTournamentStage();				
					TournamentMenu.instance.ShowMe();
				}
			}
			else if(object.Equals(ctrl.Data, 1))
			{
				// Continue sets stage 0 before opening the toss page.
				CONTROLLER.TournamentStage = 0;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public virtual void KeySSelected() 
	{ 
		if(ContinueKeyEnable) MenuSelected(MenuBtns[1]); 
	}
	public virtual void BackKeySelected() { MenuSelected(MenuBtns[0]); }
	
}
