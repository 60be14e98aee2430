// The team record: one entry of CONTROLLER.TeamList.

public class Team
{
	public string teamName = string.Empty;
	public string abbrevation = string.Empty;
	public string teamGroup = string.Empty;
	// The ranking as read from the team XML; the code parses it with int.Parse.
	public string rank = "0";
	// League opponents, in fixture order.
	public MatchInfo[] MatchList = new MatchInfo[0];
	public Player[] PlayerList = new Player[0];
	// Index into PlayerList; an index outside it marks no one.
	public int KeeperIndex = -1;
	public int CaptainIndex = -1;
	// The current match.
	public int currentMatchScores = 0;
	public int currentMatchWickets = 0;
	public int currentMatchBalls = 0;
	public int currentMatchExtras = 0;
}
