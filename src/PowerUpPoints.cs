// The power-up inventory: how many of each power-up the player holds.

public static class PowerUpPoints
{
	// Batting power-ups.
	public static int TotalAstroBalls = 0;
	public static int TotalZombielders = 0;
	public static int TotalBadCalls = 0;
	public static int TotalVeteransCalls = 0;
	// Bowling power-ups.
	public static int TotalSuperEleven = 0;
	public static int TotalGooglyballs = 0;
	public static int TotalPsychOuts = 0;
	public static int TotalBallOPhobia = 0;
	public static int TotalFireballs = 0;
}
