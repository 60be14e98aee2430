/*
 * Lets the player edit the team IDs in CONTROLLER.WPLTeamList that will take part in the
 * tournament. CreateTeams builds one row per team from the Team prefab. Participating teams are
 * stacked under WPLTeamHolder, the rest go into OtherTeamScroll, and every row is a radio button
 * in group 5. Adding or removing a team replaces WPLTeamList with a new array, destroys every row
 * and calls CreateTeams again. Moving a team up or down swaps list entries in place and only swaps
 * the names shown. Buttons are told apart by the index addEventListener stores in their Data, and
 * only buttons wired there reach MenuSelected.
 */
using UnityEngine;

[System.Serializable]
public class ChooseTeams : MonoBehaviour
{
	[System.NonSerialized]
	public static ChooseTeams instance;
	
	public bool BackKeyEnable = false;
	public bool ContinueKeyEnable = false;
	
	public GameObject WPLTeamHolder;
	public GameObject OtherTeamHolder;
	public UIScrollList OtherTeamScroll;
	public GameObject Team;
	public UIButton[] Btns;
	
	private GameObject[] ParticipatingTeamsGO;
	private GameObject[] OtherTeamsGO;
	/// <summary>
	/// Index k holds the radio button of the row showing CONTROLLER.WPLTeamList[k], which is the
	/// match TakeAction relies on.
	/// </summary>
	private UIRadioBtn[] ParticipatingTeams;
	private UIRadioBtn[] OtherTeams;
	/// <summary>
	/// Maps each slot of OtherTeams to the team ID it shows, so AddTeam appends the right ID.
	/// </summary>
	private int[] OtherTeamsIndex;

	private SpriteText[] ParticipatingTeamNames;
	private UIStateToggleBtn CurrentSelection;

	/// <summary>
	/// Set by MenuSelected just before TakeAction reads it: 2 removes, 3 moves up, 4 moves down,
	/// and 1 marks an add.
	/// </summary>
	private int action = 0;

	protected virtual void Awake()
	{
		instance = this;
		HideMe();
	}
	
	public virtual void addEventListener()
	{
		for(int i=0;i < Btns.Length;i++)
		{
			Btns[i].Data = i;
			Btns[i].SetValueChangedDelegate(MenuSelected);			
		}
	}

	public virtual void ShowMe()
	{
		// Unless STORE is "facebook", WPLTeamList is reloaded from player prefs before the rows
		// are built.
		if(CONTROLLER.STORE != "facebook") LoadPlayerPrefs.instance.GetWPLTeams();
		
		CreateTeams();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}

	public virtual void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	/// <summary>
	/// Data values map to actions: 0 add, 1 remove, 2 move up, 3 move down, 4 back to the main
	/// menu, 5 validate and continue.
	/// </summary>
	public virtual void MenuSelected(IUIObject Control)
	{
		UIButton ctrl = Control as UIButton;
		if(ctrl != null) 
		{ 
			ctrl.controlIsEnabled = false; ctrl.controlIsEnabled = true; 
			if(object.Equals(ctrl.Data, 0))
			{
				action = 1;
				AddTeam();
			}	
			else if(object.Equals(ctrl.Data, 1))
			{
				action = 2;
				TakeAction();
			}
			else if(object.Equals(ctrl.Data, 2))
			{
				action = 3;
				TakeAction();
			}
			else if(object.Equals(ctrl.Data, 3))
			{
				action = 4;
				TakeAction();
			}
			else if(object.Equals(ctrl.Data, 4))
			{
				HideMe();
				// Rows are destroyed and the scroll list is cleared on leaving, so the next ShowMe
				// builds them afresh rather than adding to old ones.
				for(int i=0;i < ParticipatingTeamsGO.Length;i++)
				{
					Destroy(ParticipatingTeamsGO[i]);	
				}
				OtherTeamScroll.ClearList(true);
				MainMenu.instance.ShowMe();
			}				
			else if(object.Equals(ctrl.Data, 5))
				ValidateParticipatingTeams();
		}
	}
	
	//-- Create 2 arrays : participating teams and other teams
	//-- Create team entries in scroll lists
	//-- Populate team entries
	//----
	public virtual void CreateTeams()
	{
		GameObject _teamObj = null;
		int spacing = 34;
		int ypos = 0;
		int j=0;
		SpriteText _txtField = null;
		UIRadioBtn _radioBtn = null;
		
		ParticipatingTeams = new UIRadioBtn[CONTROLLER.WPLTeamList.Length];
		ParticipatingTeamsGO = new GameObject[CONTROLLER.WPLTeamList.Length];
		ParticipatingTeamNames = new SpriteText[CONTROLLER.WPLTeamList.Length];
		
		OtherTeams =  new UIRadioBtn[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];			
		OtherTeamsGO = new GameObject[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];
		OtherTeamsIndex =  new int[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];
		int teamIndexInWPLTeams = 0;
		int otherTeamIndex = 0;
		
		// Team IDs are walked in ascending order, and each is matched against WPLTeamList only to
		// decide which holder it goes to.
		for(int i=0;i < CONTROLLER.TotalWPLTeams;i++)
		{
			_teamObj = (GameObject)Instantiate(Team); _teamObj.name = "Team_" + i;
			
			bool isPlaying = false;
			for(j=0;j < CONTROLLER.WPLTeamList.Length;j++) 
			{
				if(i == CONTROLLER.WPLTeamList[j])
				{
					isPlaying = true;
					break;
				}
			}
			if(isPlaying)
			{
				_teamObj.transform.parent = WPLTeamHolder.transform;
				_teamObj.transform.localPosition = new Vector3(0,ypos,0);
				// Participating rows stack downward 34 units apart, at y 0, -34, -68 and so on.
				ypos -= spacing;
				
				foreach (Transform tt in _teamObj.transform)
				{
					if(tt.name == "00_TeamName") 
					{
						_txtField = (SpriteText)tt.GetComponent("SpriteText");	
						// The name comes from WPLTeamList[teamIndexInWPLTeams], not from i, so
						// rows read in list order. With WPLTeamList {5,2}, team 2 is met first,
						// but its row at y 0 shows team 5.
						if(_txtField != null) _txtField.Text = CONTROLLER.TeamList[(CONTROLLER.WPLTeamList[teamIndexInWPLTeams])].teamName;	
					}		
					if(tt.name == "01_TeamBG") 
					{
						_radioBtn = (UIRadioBtn)tt.GetComponent("UIRadioBtn");	
						if(_radioBtn != null) 
						{
							// _txtField is whatever the last 00_TeamName child set, so the prefab
							// must list that child before 01_TeamBG for the name and the button to
							// belong to the same row.
							ParticipatingTeams[teamIndexInWPLTeams] = _radioBtn;
							ParticipatingTeamsGO[teamIndexInWPLTeams] = _teamObj;
							ParticipatingTeamNames[teamIndexInWPLTeams] = _txtField;
							teamIndexInWPLTeams++;
							// All rows in both holders share group 5, so selecting one team clears
							// the others.
							_radioBtn.SetGroup(5);
						}
					}
				}
			}
			else
			{
				OtherTeamScroll.AddItem(_teamObj);
				_teamObj.transform.localPosition = new Vector3(_teamObj.transform.localPosition.x,_teamObj.transform.localPosition.y,0);
				foreach (Transform t in _teamObj.transform)
				{
					if(t.name == "00_TeamName") 
					{
						_txtField = (SpriteText)t.GetComponent("SpriteText");	
						if(_txtField != null) _txtField.Text = CONTROLLER.TeamList[i].teamName;
					}
					if(t.name == "01_TeamBG") 
					{
						_radioBtn = (UIRadioBtn)t.GetComponent("UIRadioBtn");	
						if(_radioBtn != null) 
						{
							OtherTeams[otherTeamIndex] = _radioBtn;
							OtherTeamsGO[otherTeamIndex] = _teamObj;
							// Records team ID i for this scroll slot, since slot positions don't
							// follow IDs.
							OtherTeamsIndex[otherTeamIndex] = i;
							otherTeamIndex++;
							_radioBtn.SetGroup(5);
						}
					}
				}
			}			
		}
	}	
	
	//-- Get selected team from otherTeams button
	//-- Add to wplTeams array
	//-- Add team to my team list ui
	//-- Remove from otherTeams list ui
	//----
	private void AddTeam()
	{
		// Adding stops once the list holds PlayingWPLTeams entries. The popup is built from the
		// ErrorPopup prefab, and the three assignments place it at (0,0,1).
		if(CONTROLLER.WPLTeamList.Length >= CONTROLLER.PlayingWPLTeams)
		{
			GameObject errorObj = (GameObject)Resources.Load("Prefabs/ErrorPopup");	
			GameObject errorMsg = (GameObject)Instantiate(errorObj); errorMsg.name = "ErrorPopup";
			errorMsg.transform.localPosition = new Vector3(0,errorMsg.transform.localPosition.y,errorMsg.transform.localPosition.z);
			errorMsg.transform.localPosition = new Vector3(errorMsg.transform.localPosition.x,0,errorMsg.transform.localPosition.z);
			errorMsg.transform.localPosition = new Vector3(errorMsg.transform.localPosition.x,errorMsg.transform.localPosition.y,1);
			ErrorMsg msg = (ErrorMsg)errorMsg.GetComponent("ErrorMsg");
			msg.DisplayError("You already have 10 teams to play. Please remove any team to choose");
		}
		else
		{
			int j=0;
			// Copy of the old list, since WPLTeamList is replaced by a larger array below.
			int[] teams = new int[CONTROLLER.WPLTeamList.Length];
			for(;j < CONTROLLER.WPLTeamList.Length;j++) teams[j] = CONTROLLER.WPLTeamList[j];
			
			for(j=0;j < OtherTeams.Length;j++)
			{
				// Only the first selected team in the scroll list is added. With none selected,
				// nothing changes.
				if(OtherTeams[j].Value)
				{
					CONTROLLER.WPLTeamList = new int[(CONTROLLER.WPLTeamList.Length+1)];
					int k=0;
					for(;k < teams.Length;k++) CONTROLLER.WPLTeamList[k] = teams[k];
					// The new team goes to the end of the list, so it shows as the last
					// participating row.
					CONTROLLER.WPLTeamList[(CONTROLLER.WPLTeamList.Length-1)] = OtherTeamsIndex[j];
					
					k=0;
					// Old rows are destroyed and the scroll list is cleared before CreateTeams
					// rebuilds both from the new list.
					for(;k < ParticipatingTeamsGO.Length;k++) Destroy(ParticipatingTeamsGO[k]);
					
					OtherTeamScroll.ClearList(true);
					CreateTeams();
					break;
				}
			}
		}
	}
	
	//-- fetch the select team and take action
	private void TakeAction()
	{
		// Only the first selected participating row is acted on. If the selection sits in the
		// other-teams list, nothing happens.
		for(int i=0;i < CONTROLLER.WPLTeamList.Length;i++)
		{
			if(ParticipatingTeams[i].Value)
			{
				if(action == 2)
				{
					RemoveTeam(i);
				}
				if(action == 3)
				{
					MoveTeamUp(i);				
				}
				if(action == 4)
				{
					MoveTeamDown(i);
				}
				break;
			}
		}		
	}
	
	private void RemoveTeam(int index)
	{
		int i=0;
		for(;i < ParticipatingTeamsGO.Length;i++) Destroy(ParticipatingTeamsGO[i]);
		OtherTeamScroll.ClearList(true);
		int[] teams = new int[CONTROLLER.WPLTeamList.Length - 1];
		int j=0; i=0;
		// Copies every entry except index and keeps the order, so removing index 1 from {4,7,9}
		// leaves {4,9}.
		for(;i < CONTROLLER.WPLTeamList.Length;i++)
		{
			if(i != index)
			{
				teams[j] = CONTROLLER.WPLTeamList[i];
				j++;
			}
		}
		CONTROLLER.WPLTeamList = new int[teams.Length];
		i=0;
		for(;i < teams.Length;i++) CONTROLLER.WPLTeamList[i] = teams[i];
		
		CreateTeams();
	}
	
	/// <summary>
	/// Swaps the team with the one above it in WPLTeamList and swaps the names shown, leaving the
	/// rows themselves in place. Selecting the row above keeps the highlight on the moved team.
	/// Index 0 is left as it is.
	/// </summary>
	private void MoveTeamUp(int index)
	{
		if(index > 0)
		{
			int teamToMove = index - 1;	
			int tempTeam = CONTROLLER.WPLTeamList[teamToMove];
			CONTROLLER.WPLTeamList[teamToMove] = CONTROLLER.WPLTeamList[index];
			CONTROLLER.WPLTeamList[index] = tempTeam;
			
			ParticipatingTeams[teamToMove].Value = true;
			string tempName = ParticipatingTeamNames[teamToMove].Text;
			ParticipatingTeamNames[teamToMove].Text = ParticipatingTeamNames[index].Text;
			ParticipatingTeamNames[index].Text = tempName;
		}		
	}
	
	/// <summary>
	/// Mirror of MoveTeamUp. The last entry can't move further down.
	/// </summary>
	private void MoveTeamDown(int index)
	{
		if(index < (CONTROLLER.WPLTeamList.Length - 1))
		{
			int teamToMove = index + 1;	
			int tempTeam = CONTROLLER.WPLTeamList[teamToMove];
			CONTROLLER.WPLTeamList[teamToMove] = CONTROLLER.WPLTeamList[index];
			CONTROLLER.WPLTeamList[index] = tempTeam;
			
			ParticipatingTeams[teamToMove].Value = true;
			string tempName = ParticipatingTeamNames[teamToMove].Text;
			ParticipatingTeamNames[teamToMove].Text = ParticipatingTeamNames[index].Text;
			ParticipatingTeamNames[index].Text = tempName;
		}		
	}
	
	//-- Validate the participating teams, save them and open the tournament menu
	//----
	private void ValidateParticipatingTeams()
	{
		// Continuing needs at least PlayingWPLTeams entries, and shows the same popup otherwise.
		if(CONTROLLER.WPLTeamList.Length < CONTROLLER.PlayingWPLTeams)
		{
			GameObject errorObj = (GameObject)Resources.Load("Prefabs/ErrorPopup");	
			GameObject errorMsg = (GameObject)Instantiate(errorObj); errorMsg.name = "ErrorPopup";
			errorMsg.transform.localPosition = new Vector3(0,errorMsg.transform.localPosition.y,errorMsg.transform.localPosition.z);
			errorMsg.transform.localPosition = new Vector3(errorMsg.transform.localPosition.x,0,errorMsg.transform.localPosition.z);
			errorMsg.transform.localPosition = new Vector3(errorMsg.transform.localPosition.x,errorMsg.transform.localPosition.y,1);
			ErrorMsg msg = (ErrorMsg)errorMsg.GetComponent("ErrorMsg");
			msg.DisplayError("You have to choose 10 teams to play tournament");
		}
		else
		{
			// My team and overs choices are reset to their first entries before both lists are
			// saved.
			CONTROLLER.myTeamIndex = 0;
			CONTROLLER.oversSelectedIndex = 0;
			
			SavePlayerPrefs.SetTournamentList();
			SavePlayerPrefs.SetWPLTeams();
			
			HideMe();
			for(int j=0;j < ParticipatingTeamsGO.Length;j++) Destroy(ParticipatingTeamsGO[j]);			
			OtherTeamScroll.ClearList(true);
			WPLTournamentMenu.instance.ShowMe();
		}
	}
	
	public virtual void BackKeySelected() 
	{ 
		// Goes through Btns[4], so the inspector order of Btns must put back at index 4 and
		// continue at index 5.
		if(BackKeyEnable) MenuSelected(Btns[4]); 
	}
	public virtual void KeySSelected() 
	{ 
		if(ContinueKeyEnable) MenuSelected(Btns[5]); 
	}
}
