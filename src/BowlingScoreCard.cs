// The bowling scorecard after the match, opened from GameOverScreen.
using UnityEngine;

/// <summary>
/// Each bowler's overs, maidens, runs, wickets and economy rate, an innings at a time, in
/// BowlerDetails rows. MenuBtns: 0 back to the game-over screen, 1 the first innings, 2 the second.
/// </summary>
public class BowlingScoreCard : MonoBehaviour
{
	public static BowlingScoreCard instance;
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	public SpriteText TeamName;
	public BowlerDetails[] BowlerRows;

	protected virtual void Awake()
	{
		instance = this;
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		Hide(true);
	}

	public virtual void MenuSelected(IUIObject Control)
	{
		UIButton button = (UIButton)Control;
		if (object.Equals(button.Data, 0))
			BackKeySelected();
		else
			ShowInnings((int)button.Data - 1);
	}

	// The first innings is bowled by the side that batted second.
	void ShowInnings(int innings)
	{
		int first = CONTROLLER.meFirstBatting == 1 ? CONTROLLER.myTeamIndex : CONTROLLER.opponentTeamIndex;
		Team team = CONTROLLER.TeamList[innings == 1 ? first : first == CONTROLLER.myTeamIndex ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex];
		TeamName.Text = team.teamName.ToUpper();
		int row = 0;
		foreach (Player player in team.PlayerList)
		{
			BowlerInfo bowler = player.BowlerList;
			if (row >= BowlerRows.Length || bowler.BallsBowled == 0 && bowler.RunsGiven == 0)
				continue;
			BowlerDetails details = BowlerRows[row++];
			details.Name.Text = player.ScoreboardName;
			details.Type.Text = bowler.Style;
			details.Overs.Text = bowler.BallsBowled / 6 + "." + bowler.BallsBowled % 6;
			details.Maiden.Text = bowler.Maiden.ToString();
			details.Runs.Text = bowler.RunsGiven.ToString();
			details.Wickets.Text = bowler.Wicket.ToString();
			details.ERate.Text = bowler.BallsBowled == 0 ? "-" : (bowler.RunsGiven * 6f / bowler.BallsBowled).ToString("0.00");
		}
		for (; row < BowlerRows.Length; row++)
			BowlerRows[row].Name.Text = BowlerRows[row].Type.Text = BowlerRows[row].Overs.Text = BowlerRows[row].Maiden.Text = BowlerRows[row].Runs.Text = BowlerRows[row].Wickets.Text = BowlerRows[row].ERate.Text = string.Empty;
	}

	public virtual void Hide(bool hide)
	{
		BackKeyEnable = !hide;
		if (!hide)
			ShowInnings(0);
		transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
	}

	/// <summary>
	/// Back to the game-over screen as it was: the match is not counted again.
	/// </summary>
	public virtual void BackKeySelected()
	{
		Hide(true);
		GameOverScreen.instance.transform.localPosition = CONTROLLER.SHOWPOS;
		GameModel.instance.UpdateAction(8);
	}
}
