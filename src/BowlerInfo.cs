// The bowling record: a player's bowling figures (Player.BowlerList).

public class BowlerInfo
{
	// Career figures as the team XML gives them.
	public string BowlingHand = string.Empty;
	public string Style = string.Empty;
	public string Wickets = "0";
	public string Average = "0";
	public string Economy = "0";
	public string Best = "0";
	// The bowling type; empty for a player who does not bowl.
	public string bowlingRank = string.Empty;
	// Position in the team's bowling order (1 for the first bowler, 0 for none).
	public int bowlingOrder = 0;
	// The current match.
	public int Wicket = 0;
	public int RunsGiven = 0;
	// Legal balls bowled and maiden overs, for the overs and maidens of a bowling figure.
	public int BallsBowled = 0;
	public int Maiden = 0;
}
