// The player editor: SquadPage opens it for the player that
// CONTROLLER.EditTeamIndex and EditPlayerIndex name; it edits the name and the role, then returns to the squad.
using UnityEngine;

public class EditPlayer : MonoBehaviour
{
	public static EditPlayer instance;
	public bool BackKeyEnable;
	public SpriteText TeamName;
	public UITextField PlayerName;
	// Toggles with the states No|Yes.
	public UIStateToggleBtn CaptainBtn;
	public UIStateToggleBtn KeeperBtn;
	// A toggle with one state for each entry of Roles.
	public UIStateToggleBtn RoleBtn;
	// 0 back (the edit is dropped), 1 done.
	public UIButton[] MenuBtns;

	// The bowling type each RoleBtn state stands for; empty for a player who does not bowl.
	private static string[] Roles = { string.Empty, "fast", "medium", "spin" };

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

	/// <summary>
	/// Shows the player's team, name, captain and keeper marks and bowling type.
	/// </summary>
	public virtual void EditPlayerInfo()
	{
		Player player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex];
		TeamName.Text = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName.ToUpper();
		PlayerName.Text = player.PlayerName;
		CaptainBtn.SetToggleState(player.isCaptain ? 1 : 0);
		KeeperBtn.SetToggleState(player.isKeeper ? 1 : 0);
		RoleBtn.SetToggleState(System.Array.IndexOf(Roles, player.BowlerList.bowlingRank));
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public virtual void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	/// <summary>
	/// Done keeps the edit (an empty name keeps the old one) and marks the teams edited, so that
	/// SquadPage saves them when the match starts. The squad checks run there, not here.
	/// </summary>
	public virtual void MenuSelected(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if(button != null)
		{
			if(object.Equals(button.Data, 1))
			{
				Player player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex];
				if(PlayerName.Text.Trim() != string.Empty)
					player.PlayerName = player.ScoreboardName = PlayerName.Text.Trim();
				player.isCaptain = CaptainBtn.StateNum == 1;
				player.isKeeper = KeeperBtn.StateNum == 1;
				player.BowlerList.bowlingRank = Roles[RoleBtn.StateNum];
				if(player.BowlerList.bowlingRank == string.Empty)
					player.BowlerList.bowlingOrder = 0;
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
