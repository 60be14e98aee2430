// The team name editor: SquadPage opens it for the team that
// CONTROLLER.EditTeamIndex names (WPL and FCL only); it edits the name, then returns to the squad.
using UnityEngine;

public class EditTeam : MonoBehaviour
{
	public static EditTeam instance;
	public bool BackKeyEnable;
	public UITextField TeamName;
	// 0 back (the edit is dropped), 1 done.
	public UIButton[] MenuBtns;

	protected virtual void Awake()
	{
		instance = this;
		HideMe();
	}

	public virtual void addEventListener()
	{
		for(int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}

	public virtual void EditTeamInfo()
	{
		TeamName.Text = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public virtual void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	/// <summary>
	/// Done keeps the new name (an empty one keeps the old) and marks the teams edited, so that
	/// SquadPage saves them when the match starts.
	/// </summary>
	public virtual void MenuSelected(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if(button != null)
		{
			if(object.Equals(button.Data, 1) && TeamName.Text.Trim() != string.Empty)
			{
				CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName = TeamName.Text.Trim();
				CONTROLLER.TeamEdited = true;
			}
			HideMe();
			SquadPage.instance.ShowMe();
		}
	}

	public virtual void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]);
	}
}
