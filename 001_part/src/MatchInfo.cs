// The game's league fixture record (missing from the first commit): one entry of a team's MatchList.

public class MatchInfo
{
	// The opponent's index in CONTROLLER.TeamList.
	public int teamID = 0;
	// The result text once the match is played.
	public string resultStr = string.Empty;
}
