using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class AfterMatchTests
{
	// Bowling first: a single, a four and ten wickets in two overs; then a six wins the chase, the fireworks are skipped
	// with the back key and the rating alert that comes with the result is put off.
	internal static string[] ToResult(params string[] commands)
	{
		List<string> all = new List<string> { "tap PreviewScreen/PlayBtn", "ball 1", "ball 4", "wait 2.1" };
		for (int i = 0; i < 10; i++)
		{
			all.AddRange(new[] { "ball wicket", "wait 2.1" });
			if (i == 3)
				all.Add("tap PreviewScreen/PlayBtn");
		}
		all.AddRange(new[] { "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "ball 6", "wait 2.5", "key escape", "wait 0.5", "alert Later" });
		all.AddRange(commands);
		return MatchTests.ToMatch(2, all.ToArray());
	}

	[Fact]
	public void TheResultScorecardsAndEarningsAreShownOnceAndContinueOpensTheMainMenu()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, ToResult("show", "tap GameOverScreen/BowlingScoreCardBtn", "show", "key escape", "tap GameOverScreen/BattingScoreCardBtn",
			"tap BattingScoreCard/MenuBtns[2]", "show", "tap BattingScoreCard/MenuBtns[0]", "tap GameOverScreen/MatchEarningsBtn", "show",
			"tap MatchEarnings/GetMoreCoinsBtn", "show", "key escape", "tap MatchEarnings/ContinueBtn", "tap GameOverScreen/ContinueBtn", "wait 2", "show"));
		string[] shows = play.Output.Split("Scoreboard/ScoreTxt");
		// The margin in wickets, the man of the match from the winners, the best bowler of the first innings.
		Assert.Contains("GameOverScreen/ManoftheMatch \"Man of the Match: M. Balgate (Aldoria)\"\nGameOverScreen/MatchResultTxt \"You won the match by 10 wickets\"", shows[1]);
		Assert.Contains("GameOverScreen/MyTeamBowlerName[0] \"M. Balgate\"", shows[1]);
		Assert.Contains("GameOverScreen/MyTeamBowlerScore[0] \"6-0\"", shows[1]);
		// The bowlers of the first innings, a row each; the batsmen of the second.
		Assert.Contains("BowlingScoreCard/BowlerRows[1]/Name \"M. Balgate\"\nBowlingScoreCard/BowlerRows[1]/Type \"Off spin\"\nBowlingScoreCard/BowlerRows[1]/Overs \"1.0\"\nBowlingScoreCard/BowlerRows[1]/Maiden \"1\"\nBowlingScoreCard/BowlerRows[1]/Runs \"0\"\nBowlingScoreCard/BowlerRows[1]/Wickets \"6\"", shows[2]);
		Assert.Contains("BattingScoreCard/TeamName \"ALDORIA\"\nBattingScoreCard/TeamScore \"6/0 (0.1)  EXTRAS 0\"", shows[3]);
		Assert.Contains("BattingScoreCard/Status[0] \"not out\"", shows[3]);
		// 8 for the six, 100 for the wickets, 50 for the maiden, 300 for the win, 400 for eight hall of fame entries (five in play).
		Assert.Contains("MatchEarnings/TotalPoints \"858\"\nMatchEarnings/TotalCaps \"10\"", shows[4]);
		Assert.DoesNotContain("GameOverScreen/", shows[4]);
		Assert.Contains("PurchasePage/BuyButton[0]", shows[5]);
		Assert.Contains("MainMenu/MenuBtns[0]", shows[5]);
		Assert.DoesNotContain("00_GameModeNew/MenuBtns[0]", shows[5]);
		// The match is counted once, though the game-over screen was shown again after each page.
		string prefs = File.ReadAllText(device);
		Assert.Contains("Profiles\tstring\t1|0|1|0|6|1|1|0|5|12|10|0|\n", prefs);
		Assert.Contains("Achievements\tstring\t0|0|1|1|0|1|1|0|0|1|1|1|0|0|0|1|0|", prefs);
		Assert.Contains("caps\tint\t10\n", prefs);
		Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(device), "AutoSave.txt")));
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void AResumedMatchEndsWithTheFiguresOfTheWholeMatch()
	{
		// Bowling first: 2, a wait, 1 and a wide; the game is stopped and the match resumed: four dots end the over, ten
		// wickets and a six win the match.
		string device = Play.NewDevice();
		Play.Run(device, MatchTests.ToMatch(2, "tap PreviewScreen/PlayBtn", "ball 2", "wait 40", "ball 1", "ball wide"));
		List<string> commands = MatchTests.ToResumedMatch("ball 0", "ball 0", "ball 0", "ball 0", "tap PreviewScreen/PlayBtn");
		MatchTests.WicketsInARow(commands, 10);
		commands.AddRange(new[] { "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "ball 6", "wait 2.5", "key escape", "wait 0.5",
			"alert Later", "tap GameOverScreen/BowlingScoreCardBtn", "show", "key escape", "tap GameOverScreen/BattingScoreCardBtn", "show" });
		Play play = Play.Run(device, commands.ToArray());
		// The over of the stop gave four runs: no maiden. The wide is an extra of Brevania's innings.
		Assert.Contains("BowlingScoreCard/BowlerRows[0]/Overs \"1.0\"\nBowlingScoreCard/BowlerRows[0]/Maiden \"0\"\nBowlingScoreCard/BowlerRows[0]/Runs \"4\"", play.Output);
		Assert.Contains("BattingScoreCard/TeamScore \"4/10 (2.4)  EXTRAS 1\"", play.Output);
		// The career figures and the minute played count the deliveries before the stop; 50 points for one maiden.
		string prefs = File.ReadAllText(device);
		Assert.Contains("Profiles\tstring\t1|1|1|0|6|1|1|0|4|16|10|1|\n", prefs);
		Assert.Contains("PowerUpPoints\tint\t451358\n", prefs);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void AMatchCutShortIsResumedWithItsScoreOrDroppedForANewOne()
	{
		string device = Play.NewDevice();
		Play.Run(device, MatchTests.ToMatch(2, "tap PreviewScreen/PlayBtn", "ball 1", "ball 4", "wait 2.1", "ball 2"));
		string[] toQuickPlay = { "wait 2", "tap 00_GameModeNew/MenuBtns[0]", "wait 0.2", "tap MainMenu/MenuBtns[0]" };
		Play yes = Play.Run(device, toQuickPlay.Concat(new[] { "show", "tap SaveGamePopup/YesBtn", "wait 1.5", "tap ShowPowerUpPage/ContinueBtn", "wait 0.5",
			"tap PreviewScreen/PlayBtn", "ball 1", "show" }).ToArray());
		Play no = Play.Run(device, toQuickPlay.Concat(new[] { "tap SaveGamePopup/NoBtn", "tap QuickPlay/MenuBtns[1]", "show" }).ToArray());
		Assert.Contains("SaveGamePopup/QuitText \"It seems there is an unfinished game. Do you want to continue?\"", yes.Output);
		// The score, the strike and the bowler's figures carry on from the third ball.
		Assert.Contains("Scoreboard/ScoreTxt \"BRV 8/0\"\nScoreboard/OversTxt \"OVERS 0.4/5\"\nScoreboard/StrikerTxt \"E. Fenard* 1(1)\"\nScoreboard/NonStrikerTxt \"V. Lundane 7(3)\"\nScoreboard/BowlerTxt \"M. Zelholt 0-8 (0.4)\"", yes.Output);
		// No drops the saved match: quick play goes on to the toss.
		Assert.Contains("TossPage/MenuBtns[1]", no.Output);
		Assert.DoesNotContain("SaveGamePopup", no.Output);
		Assert.False(yes.Failed || no.Failed, yes.Log + no.Log);
	}
}
