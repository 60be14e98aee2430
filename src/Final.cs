/*
 * Shows the two finalists read from CONTROLLER.FinalList and sends the player either back to the
 * tournament menu or on to the toss for the final. SetFinalPage fills in the flags and names. It
 * then sets my team, the opponent, and their logo and uniform fields from positions in that list.
 * Buttons are told apart by the index addEventListener stores in their Data.
 */
using UnityEngine;

[System.Serializable]
public class Final : MonoBehaviour
{
	[System.NonSerialized]
	public static Final instance;
	
	public SpriteText[] TeamName;
	public UIStateToggleBtn[] TeamFlag;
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
		for(int i=0;i < MenuBtns.Length;i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}

	public virtual void ShowMe()	
	{
		SetFinalPage();
		if(GoogleAnalyticsBinder.instance!=null) GoogleAnalyticsBinder.instance.PostEvent("Tournament_final");	
		
		ContinueKeyEnable = true;
		BackKeyEnable = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}

	public virtual void HideMe()
	{
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetFinalPage()
	{
		if(CONTROLLER.STORE != "facebook") LoadPlayerPrefs.instance.GetTournamentList();

		// FinalList holds '&'-separated team IDs, one per flag slot. With "3&7", myTeamPosition 0
		// and oppTeamPosition 1, my team is 3 and the opponent is 7.
		string[] finalTeams = CONTROLLER.FinalList.Split('&');
		
		for(int i=0;i < TeamFlag.Length;i++)
		{
			TeamFlag[i].controlIsEnabled = false;
			int teamId = int.Parse(finalTeams[i]);
			// Flag toggle states are named "State " plus the team ID, and disabling the flag keeps
			// it display only.
			TeamFlag[i].SetToggleState("State " + teamId);			
			TeamName[i].Text = CONTROLLER.TeamList[teamId].teamName.ToUpper();
		}
		CONTROLLER.myTeamIndex = int.Parse(finalTeams[CONTROLLER.myTeamPosition]);
		CONTROLLER.opponentTeamIndex = int.Parse(finalTeams[CONTROLLER.oppTeamPosition]);
		CONTROLLER.fbMyTeamLogo = CONTROLLER.myTeamIndex;
		CONTROLLER.fbMyTeamUniform = CONTROLLER.myTeamIndex;
		CONTROLLER.fbOppTeamLogo = CONTROLLER.opponentTeamIndex;
		CONTROLLER.fbOppTeamUniform = CONTROLLER.opponentTeamIndex;
	}

	public virtual void MenuSelected(IUIObject Control) 
	{
		UIButton ctrl = Control as UIButton;
		if(ctrl.Data != null) 
		{
			// The page hides itself before either branch runs.
			HideMe();
			if(object.Equals(ctrl.Data, 0)) 
			{
				if(CONTROLLER.STORE == "facebook")
				{
					GameObject prefab = (GameObject)Resources.Load("Prefabs/11_Settings");	
					GameObject settings = (GameObject)Instantiate(prefab); settings.name = "11_Settings";
					settings.transform.localPosition = new Vector3(0,settings.transform.localPosition.y,settings.transform.localPosition.z);
					settings.transform.localPosition = new Vector3(settings.transform.localPosition.x,0,settings.transform.localPosition.z);
					settings.transform.localPosition = new Vector3(settings.transform.localPosition.x,settings.transform.localPosition.y,1);
				}
				else
				{
					// Outside facebook, the tournament stage is reloaded from prefs before the
					// menu opens. On facebook, the 11_Settings prefab is placed at (0,0,1)
					// instead.
					LoadPlayerPrefs.instance.GetTournamentStage();
					TournamentMenu.instance.ShowMe();
				}
			}
			else if(object.Equals(ctrl.Data, 1))
			{
				// Stage 3 is recorded before the toss page opens.
				CONTROLLER.TournamentStage = 3;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public virtual void KeySSelected() 
	{ 
		// Continue maps to MenuBtns[1], the toss branch.
		if(ContinueKeyEnable) MenuSelected(MenuBtns[1]); 
	}
	/// <summary>
	/// Unlike continue, back is not gated here: LoadPlayerPrefs calls it only while BackKeyEnable
	/// is set.
	/// </summary>
	public virtual void BackKeySelected() { MenuSelected(MenuBtns[0]); }
	
}
