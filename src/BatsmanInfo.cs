// The batting record: a player's batting figures (Player.BatsmanList).

public class BatsmanInfo
{
	// Career figures as the team XML gives them.
	public string BattingHand = string.Empty;
	public string Style = string.Empty;
	public string Runs = "0";
	public string Average = "0";
	public string Hundreds = "0";
	public string Fifties = "0";
	public string SRate = "0";
	public string Best = "0";
	// The current match; Status is "not out" for a batsman still in.
	public int RunsScored = 0;
	public int BallsPlayed = 0;
	public string Status = string.Empty;
}
