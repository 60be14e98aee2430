// The challenge record: one entry of the challenge lists on CONTROLLER.

/// <summary>
/// A challenge as the signed-in player sees it (XMLReader fills it from the game server's reply). The
/// challenger fields name the other player of the challenge: who challenged the player, or whom the
/// player challenged.
/// </summary>
public class ChallengeData
{
	public string MatchID = string.Empty;
	public string ChallengerUid = string.Empty;
	public string ChallengerName = string.Empty;
	public string ChallengerProfilePicture = string.Empty;
	// 1 when the other player is the player's buddy.
	public int IsBuddy = 0;
	// The game mode ("WCC", "WPL" or "FCL") and what the challenger did first ("batting" or "bowling").
	public string Mode = string.Empty;
	public string Type = string.Empty;
	// The challenger's runs, the overs index and the reward code ("01" easy, "02" medium, "03" hard).
	public int Runs = 0;
	public int Overs = 0;
	public string Reward = string.Empty;
	public string Comment = string.Empty;
	// Team indices: the challenger's team and the opponent's team.
	public int ChallengerTeam = 0;
	public int OpponentTeam = 0;
	// "new" until the opponent plays it, then "won", "lost" or "tied" from the player's side.
	public string Result = string.Empty;
	public int DaysLeft = 0;
}
