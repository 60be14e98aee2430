// The batting scorecard after the match, opened from GameOverScreen.
using UnityEngine;

/// <summary>
/// Each batsman's status, runs and balls, an innings at a time. MenuBtns: 0 back to the game-over
/// screen, 1 the first innings, 2 the second.
/// </summary>
public class BattingScoreCard : MonoBehaviour
{
	public static BattingScoreCard instance;
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	public SpriteText TeamName;
	public SpriteText TeamScore;
	public SpriteText[] BatsmanName;
	public SpriteText[] Status;
	public SpriteText[] Runs;
	public SpriteText[] Balls;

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

	void ShowInnings(int innings)
	{
		int first = CONTROLLER.meFirstBatting == 1 ? CONTROLLER.myTeamIndex : CONTROLLER.opponentTeamIndex;
		int second = first == CONTROLLER.myTeamIndex ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex;
		Team team = CONTROLLER.TeamList[innings == 0 ? first : second];
		TeamName.Text = team.teamName.ToUpper();
		// The extras an innings received are those the other side bowled.
		TeamScore.Text = team.currentMatchScores + "/" + team.currentMatchWickets + " (" + team.currentMatchBalls / 6 + "." + team.currentMatchBalls % 6 + ")  EXTRAS " + CONTROLLER.TeamList[innings == 0 ? second : first].currentMatchExtras;
		for (int i = 0; i < BatsmanName.Length; i++)
		{
			// Those who did not bat are listed by name only.
			BatsmanInfo batsman = i < team.PlayerList.Length ? team.PlayerList[i].BatsmanList : null;
			bool batted = batsman != null && batsman.Status != string.Empty;
			BatsmanName[i].Text = batsman != null ? team.PlayerList[i].ScoreboardName : string.Empty;
			Status[i].Text = batted ? batsman.Status : string.Empty;
			Runs[i].Text = batted ? batsman.RunsScored.ToString() : string.Empty;
			Balls[i].Text = batted ? batsman.BallsPlayed.ToString() : string.Empty;
		}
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
