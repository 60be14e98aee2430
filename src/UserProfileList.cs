// The player profile: career totals shown on the profile page.

public static class UserProfileList
{
	public static int MatchesPlayed = 0;
	public static int TimeInGame = 0;
	public static int MatchesWon = 0;
	public static int MatchesLost = 0;
	public static int RunsScored = 0;
	public static int BallsFaced = 0;
	public static int Sixes = 0;
	public static int Fours = 0;
	public static int RunsGiven = 0;
	public static int BallsBowled = 0;
	public static int WicketsTaken = 0;
	public static int ExtrasBowled = 0;
	// Power-ups held: 0 AstroBalls, 1 Zombielders, 2 BadCalls, 3 VeteransCalls.
	public static int[] BattingPowerUp = new int[4];
	// 0 SuperEleven, 1 Googlyballs, 2 PsychOuts, 3 BallOPhobia, 4 Fireballs.
	public static int[] BowlingPowerUp = new int[5];
}
