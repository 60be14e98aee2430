// The unfinished match: a file beside the game's preferences, written after each
// delivery, so that a match left or cut short can be resumed.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AutoSave
{
	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "AutoSave.txt"); }
	}

	/// <summary>
	/// The saved unfinished match; empty when there is none.
	/// </summary>
	public static string ReadFile()
	{
		return File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty;
	}

	/// <summary>
	/// Keeps the match in progress: the mode and sides, the innings, the strike, the target, the
	/// points, achievements and caps earned in play, the player's career figures with the match's
	/// deliveries, the over, innings and partnership so far and the time played, then each side's
	/// score and each player's figures, '|'-separated in that order.
	/// </summary>
	public static void SaveGame()
	{
		List<object> values = new List<object> { CONTROLLER.gameMode, CONTROLLER.PlayModeSelected, CONTROLLER.PrefabCallingType, CONTROLLER.myTeamIndex,
			CONTROLLER.opponentTeamIndex, CONTROLLER.meFirstBatting, CONTROLLER.oversSelectedIndex, CONTROLLER.totalOvers, CONTROLLER.BattingTeamIndex,
			CONTROLLER.BowlingTeamIndex, CONTROLLER.StrikerIndex, CONTROLLER.NonStrikerIndex, CONTROLLER.TargetToChase, CurrencyPoints.RunPoints,
			CurrencyPoints.FourPoints, CurrencyPoints.SixPoints, CurrencyPoints.WicketPoints, CurrencyPoints.MaidenPoints, CurrencyPoints.HOFPoints,
			UserStarCaps.AchievementCaps, UserStarCaps.FourAndSixInOver, UserStarCaps.MaxRunsInOver, UserStarCaps.PartnerShipCaps, CONTROLLER.achievements,
			UserProfileList.BallsFaced, UserProfileList.RunsScored, UserProfileList.Fours, UserProfileList.Sixes, UserProfileList.BallsBowled,
			UserProfileList.ExtrasBowled, UserProfileList.RunsGiven, UserProfileList.WicketsTaken, GameModel.overRuns, GameModel.overWickets,
			GameModel.overFours, GameModel.overSixes, GameModel.partnership, GameModel.streakResult, GameModel.streak, GameModel.inningsSixes,
			GameModel.inningsBoundaries, GameModel.inningsWides, (int)GameModel.secondsPlayed };
		foreach (int teamIndex in new int[] { CONTROLLER.myTeamIndex, CONTROLLER.opponentTeamIndex })
		{
			Team team = CONTROLLER.TeamList[teamIndex];
			values.AddRange(new object[] { team.currentMatchScores, team.currentMatchWickets, team.currentMatchBalls, team.currentMatchExtras });
			foreach (Player player in team.PlayerList)
				values.AddRange(new object[] { player.BatsmanList.RunsScored, player.BatsmanList.BallsPlayed, player.BatsmanList.Status,
					player.BowlerList.Wicket, player.BowlerList.RunsGiven, player.BowlerList.BallsBowled, player.BowlerList.Maiden });
		}
		File.WriteAllText(FilePath, string.Join("|", values));
	}

	/// <summary>
	/// Restores the saved match (the mode's team list first) for GameModel to carry on with.
	/// </summary>
	public static void LoadGame()
	{
		string[] v = ReadFile().Split('|');
		int i = 0;
		CONTROLLER.gameMode = v[i++];
		LoadPlayerPrefs.instance.GetTeamList();
		CONTROLLER.PlayModeSelected = int.Parse(v[i++]);
		CONTROLLER.PrefabCallingType = int.Parse(v[i++]);
		CONTROLLER.myTeamIndex = int.Parse(v[i++]);
		CONTROLLER.opponentTeamIndex = int.Parse(v[i++]);
		CONTROLLER.meFirstBatting = int.Parse(v[i++]);
		CONTROLLER.oversSelectedIndex = int.Parse(v[i++]);
		CONTROLLER.totalOvers = int.Parse(v[i++]);
		CONTROLLER.BattingTeamIndex = int.Parse(v[i++]);
		CONTROLLER.BowlingTeamIndex = int.Parse(v[i++]);
		CONTROLLER.StrikerIndex = int.Parse(v[i++]);
		CONTROLLER.NonStrikerIndex = int.Parse(v[i++]);
		CONTROLLER.TargetToChase = int.Parse(v[i++]);
		CurrencyPoints.RunPoints = int.Parse(v[i++]);
		CurrencyPoints.FourPoints = int.Parse(v[i++]);
		CurrencyPoints.SixPoints = int.Parse(v[i++]);
		CurrencyPoints.WicketPoints = int.Parse(v[i++]);
		CurrencyPoints.MaidenPoints = int.Parse(v[i++]);
		CurrencyPoints.HOFPoints = int.Parse(v[i++]);
		UserStarCaps.AchievementCaps = int.Parse(v[i++]);
		UserStarCaps.FourAndSixInOver = int.Parse(v[i++]);
		UserStarCaps.MaxRunsInOver = int.Parse(v[i++]);
		UserStarCaps.PartnerShipCaps = int.Parse(v[i++]);
		CONTROLLER.achievements = v[i++];
		UserProfileList.BallsFaced = int.Parse(v[i++]);
		UserProfileList.RunsScored = int.Parse(v[i++]);
		UserProfileList.Fours = int.Parse(v[i++]);
		UserProfileList.Sixes = int.Parse(v[i++]);
		UserProfileList.BallsBowled = int.Parse(v[i++]);
		UserProfileList.ExtrasBowled = int.Parse(v[i++]);
		UserProfileList.RunsGiven = int.Parse(v[i++]);
		UserProfileList.WicketsTaken = int.Parse(v[i++]);
		GameModel.overRuns = int.Parse(v[i++]);
		GameModel.overWickets = int.Parse(v[i++]);
		GameModel.overFours = int.Parse(v[i++]);
		GameModel.overSixes = int.Parse(v[i++]);
		GameModel.partnership = int.Parse(v[i++]);
		GameModel.streakResult = v[i++];
		GameModel.streak = int.Parse(v[i++]);
		GameModel.inningsSixes = int.Parse(v[i++]);
		GameModel.inningsBoundaries = int.Parse(v[i++]);
		GameModel.inningsWides = int.Parse(v[i++]);
		GameModel.secondsPlayed = int.Parse(v[i++]);
		foreach (int teamIndex in new int[] { CONTROLLER.myTeamIndex, CONTROLLER.opponentTeamIndex })
		{
			Team team = CONTROLLER.TeamList[teamIndex];
			team.currentMatchScores = int.Parse(v[i++]);
			team.currentMatchWickets = int.Parse(v[i++]);
			team.currentMatchBalls = int.Parse(v[i++]);
			team.currentMatchExtras = int.Parse(v[i++]);
			foreach (Player player in team.PlayerList)
			{
				player.BatsmanList.RunsScored = int.Parse(v[i++]);
				player.BatsmanList.BallsPlayed = int.Parse(v[i++]);
				player.BatsmanList.Status = v[i++];
				player.BowlerList.Wicket = int.Parse(v[i++]);
				player.BowlerList.RunsGiven = int.Parse(v[i++]);
				player.BowlerList.BallsBowled = int.Parse(v[i++]);
				player.BowlerList.Maiden = int.Parse(v[i++]);
			}
		}
	}

	public static void DeleteFile()
	{
		File.Delete(FilePath);
	}
}
