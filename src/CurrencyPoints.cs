// The match earnings: what the player scored in the current match, and the points it is worth.

public static class CurrencyPoints
{
	// Counts: runs run, fours, sixes, wickets, maidens, hall of fame entries.
	public static int RunPoints = 0;
	public static int FourPoints = 0;
	public static int SixPoints = 0;
	public static int WicketPoints = 0;
	public static int MaidenPoints = 0;
	public static int HOFPoints = 0;
	// Points for the win and for reaching the next tournament round.
	public static int WinningPoints = 0;
	public static int RoundEntryPoints = 0;
	// The total points of the match.
	public static int inMatchPoints = 0;
}
