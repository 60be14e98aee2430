// The game's challenge record (missing from the first commit): one entry of the challenge lists on CONTROLLER.

public class ChallengeData
{
	// The challenge's outcome as the game server reports it.
	public string Result = string.Empty;
	public string ChallengerProfilePicture = string.Empty;
}
