// The caps (stars) count: caps held before the match and earned in it.

public static class UserStarCaps
{
	public static int beforeMatchCaps = 0;
	// The sum of the caps below for the current match.
	public static int inMatchCaps = 0;
	public static int FourAndSixInOver = 0;
	public static int AchievementCaps = 0;
	public static int RestrictingOpponent = 0;
	public static int AllOutOpponent = 0;
	public static int MaxRunsInOver = 0;
	public static int ScoringMoreinBoundaries = 0;
	public static int PartnerShipCaps = 0;
	public static int NextRoundEntryCaps = 0;
}
