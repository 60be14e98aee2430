// The achievement counters: how many times each hall of fame/shame entry was won.

/// <summary>
/// One counter per achievement, saved by SavePlayerPrefs.SetAchievementList. During a match
/// AchivementHolder collects the ids won in CONTROLLER.achievements, which a new match empties;
/// SplitAchievements adds them here at game over.
/// </summary>
public static class AchievementList
{
	// Hall of fame, ids 0 to 16.
	public static int RunMargin = 0;
	public static int HatrickFours = 0;
	public static int MaidenOverWicket = 0;
	public static int GoodRunRate = 0;
	public static int Century = 0;
	public static int StrikeRate = 0;
	public static int OverMargin = 0;
	public static int HalfCentury = 0;
	public static int HatrickSixes = 0;
	public static int WonOneMatch = 0;
	public static int SixWickets = 0;
	public static int HatrickWickets = 0;
	public static int MaxSixes = 0;
	public static int SixFours = 0;
	public static int SixSixes = 0;
	public static int NoLossWin = 0;
	public static int WonInARow = 0;
	// Hall of shame, ids 17 to 25.
	public static int LostOneMatch = 0;
	public static int MaidenOver = 0;
	public static int GoldenDuck = 0;
	public static int MaxRunsInAOver = 0;
	public static int GivenHatrickSixes = 0;
	public static int WithoutBoundary = 0;
	public static int MaxWides = 0;
	public static int AllOut = 0;
	public static int LoseInARow = 0;
	// Saved with the others but has no achievement id.
	public static int MaxNoball = 0;
	// Current winning and losing streaks.
	public static int NoOfWinInRow = 0;
	public static int NoOfLoseInRow = 0;

	/// <summary>
	/// Counts each id listed in CONTROLLER.achievements ("3,7,3"); the list stays for what is sent
	/// after the match.
	/// </summary>
	public static void SplitAchievements()
	{
		if (!string.IsNullOrEmpty(CONTROLLER.achievements))
		{
			string[] ids = CONTROLLER.achievements.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int id;
				if (int.TryParse(ids[i].Trim(), out id))
				{
					Count(id);
				}
			}
		}
	}

	// The ids are those AchivementHolder names and the fame/shame pages show, in that order.
	private static void Count(int id)
	{
		switch (id)
		{
			case 0: RunMargin++; break;
			case 1: HatrickFours++; break;
			case 2: MaidenOverWicket++; break;
			case 3: GoodRunRate++; break;
			case 4: Century++; break;
			case 5: StrikeRate++; break;
			case 6: OverMargin++; break;
			case 7: HalfCentury++; break;
			case 8: HatrickSixes++; break;
			case 9: WonOneMatch++; break;
			case 10: SixWickets++; break;
			case 11: HatrickWickets++; break;
			case 12: MaxSixes++; break;
			case 13: SixFours++; break;
			case 14: SixSixes++; break;
			case 15: NoLossWin++; break;
			case 16: WonInARow++; break;
			case 17: LostOneMatch++; break;
			case 18: MaidenOver++; break;
			case 19: GoldenDuck++; break;
			case 20: MaxRunsInAOver++; break;
			case 21: GivenHatrickSixes++; break;
			case 22: WithoutBoundary++; break;
			case 23: MaxWides++; break;
			case 24: AllOut++; break;
			case 25: LoseInARow++; break;
		}
	}
}
