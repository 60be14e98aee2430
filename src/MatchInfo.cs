// The league fixture record: one entry of a team's MatchList.

public class MatchInfo
{
	// The opponent's index in CONTROLLER.TeamList.
	public int teamID = 0;
	// The result text once the match is played.
	public string resultStr = string.Empty;
}
