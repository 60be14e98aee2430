using UnityEngine;

/// <summary>
/// The match's scoreboard: score, overs, batsmen, bowler, target, and the points and caps held,
/// with the pause button.
/// </summary>
public class Scoreboard : MonoBehaviour
{
	public static Scoreboard instance;
	public SpriteText ScoreTxt;
	public SpriteText OversTxt;
	public SpriteText StrikerTxt;
	public SpriteText NonStrikerTxt;
	public SpriteText BowlerTxt;
	public SpriteText TargetTxt;
	public SpriteText PointsTxt;
	public SpriteText CapsTxt;
	public SpriteText PowerUpTxt;
	public UIButton PauseBtn;
	// Caps earned in this match, shown on top of those held before it.
	private int caps;

	protected virtual void Awake()
	{
		instance = this;
		PauseBtn.SetValueChangedDelegate(delegate(IUIObject control) { GameModel.instance.PauseGame(); });
		UpdatePointsCaps(0, 0);
	}

	public virtual void Hide(bool hide)
	{
		transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
	}

	public virtual void HidePowerUps(bool hide)
	{
		PointsTxt.Hide(hide);
		CapsTxt.Hide(hide);
		PowerUpTxt.Hide(hide);
	}

	/// <summary>
	/// Points earned go to the points held (and are saved); caps earned are counted for the display.
	/// </summary>
	public virtual void UpdatePointsCaps(int points, int caps)
	{
		if (points != 0)
		{
			CONTROLLER.PowerUpPoints += points;
			SavePlayerPrefs.SetPowerUpPoints();
		}
		this.caps += caps;
		PointsTxt.Text = "POINTS " + CONTROLLER.PowerUpPoints;
		CapsTxt.Text = "CAPS " + (UserStarCaps.beforeMatchCaps + this.caps);
	}

	public virtual void UpdateScoreboard()
	{
		Team batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		Player striker = batting.PlayerList[CONTROLLER.StrikerIndex];
		Player nonStriker = batting.PlayerList[CONTROLLER.NonStrikerIndex];
		Player bowler = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex];
		ScoreTxt.Text = batting.abbrevation + " " + batting.currentMatchScores + "/" + batting.currentMatchWickets;
		OversTxt.Text = "OVERS " + batting.currentMatchBalls / 6 + "." + batting.currentMatchBalls % 6 + "/" + CONTROLLER.totalOvers;
		StrikerTxt.Text = striker.ScoreboardName + "* " + striker.BatsmanList.RunsScored + "(" + striker.BatsmanList.BallsPlayed + ")";
		NonStrikerTxt.Text = nonStriker.ScoreboardName + " " + nonStriker.BatsmanList.RunsScored + "(" + nonStriker.BatsmanList.BallsPlayed + ")";
		BowlerTxt.Text = bowler.ScoreboardName + " " + bowler.BowlerList.Wicket + "-" + bowler.BowlerList.RunsGiven + " (" + bowler.BowlerList.BallsBowled / 6 + "." + bowler.BowlerList.BallsBowled % 6 + ")";
		TargetTxt.Text = GameModel.instance.Chasing() ? "TARGET " + (CONTROLLER.TargetToChase + 1) : string.Empty;
		PowerUpTxt.Text = GameModel.instance.PowerUp.ToUpper();
	}
}
