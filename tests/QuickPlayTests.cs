using System.IO;
using Xunit;

public class QuickPlayTests
{
	// Boot on a fresh device, pick WCC on the landing page, then quick play on the main menu.
	static readonly string[] ToQuickPlay = { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[0]", "wait 0.2", "tap MainMenu/MenuBtns[0]" };

	/// <summary>
	/// Puts the boot-to-quick-play steps ahead of each test's own commands.
	/// </summary>
	static string[] Then(params string[] commands)
	{
		string[] all = new string[ToQuickPlay.Length + commands.Length];
		ToQuickPlay.CopyTo(all, 0);
		commands.CopyTo(all, ToQuickPlay.Length);
		return all;
	}

	[Fact]
	public void QuickPlayPicksTeamsAndOversTossAndSquadThenLoadsTheGround()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, Then(
			"tap QuickPlay/OppTeamBG", "show", "tap DropDown/ChoiceList/Choice5", "tap QuickPlay/OverRightArrow", "show",
			"tap QuickPlay/MenuBtns[1]", "key escape", "tap QuickPlay/MenuBtns[1]", "tap TossPage/MenuBtns[2]",
			"tap SquadPage/MyTeamBtns[0]", "type EditPlayer/PlayerName Joe Bloggs", "tap EditPlayer/MenuBtns[1]", "show",
			"key escape", "show", "scene", "tap TossPage/MenuBtns[1]", "tap SquadPage/MenuBtns[1]", "wait 0.5", "scene",
			"wait 1", "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "show"));
		Assert.Contains("DropDown/ChoiceList/Choice13 [UIListItemContainer] \"PELLMAR\"", play.Output);
		Assert.DoesNotContain("DropDown/ChoiceList/Choice0 ", play.Output);
		Assert.Contains("QuickPlay/OppTeamName \"FARROWLAND\"", play.Output);
		Assert.Contains("QuickPlay/OverTxt \"10\"", play.Output);
		Assert.Contains("SquadPage/MyTeam[0] \"JOE BLOGGS\"", play.Output);
		Assert.Contains("TossPage/ResultText", play.Output);
		// MainMenu is dumped before the toss is started and Ground after the squad is confirmed,
		// so the ground loads only from the squad page.
		Assert.Contains("scene MainMenu\nscene Ground", play.Output);
		// The renamed opener bats under his new name.
		Assert.Contains("Scoreboard/StrikerTxt \"Joe Bloggs* 0(0)\"", play.Output);
		string prefs = File.ReadAllText(device);
		// The opponent picked as Choice5 is saved as the middle field.
		Assert.Contains("QuickPlayTeams\tstring\t0|5|1", prefs);
		Assert.Contains("name=\"Joe Bloggs\"", prefs);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void SquadChecksStopTheMatchWithAPopupUntilTheSquadIsRight()
	{
		string device = Play.NewDevice();
		// Making player 0 captain as well gives two captains. Role changes on players 6 and 7 then
		// bring the bowler count within 5 to 8.
		Play play = Play.Run(device, Then(
			"tap QuickPlay/MenuBtns[1]", "tap TossPage/MenuBtns[1]",
			"tap SquadPage/MyTeamBtns[0]", "tap EditPlayer/CaptainBtn", "tap EditPlayer/MenuBtns[1]", "tap SquadPage/MenuBtns[1]", "show",
			"key escape", "show",
			"tap SquadPage/MyTeamBtns[3]", "tap EditPlayer/CaptainBtn", "tap EditPlayer/MenuBtns[1]",
			"tap SquadPage/MyTeamBtns[6]", "tap EditPlayer/RoleBtn", "tap EditPlayer/MenuBtns[1]",
			"tap SquadPage/MyTeamBtns[7]", "tap EditPlayer/RoleBtn", "tap EditPlayer/MenuBtns[1]",
			"tap SquadPage/MenuBtns[1]", "show", "key s", "show", "wait 0.5", "scene"));
		// Split where the popup's OK button is listed: three pieces mean two popups, and the last
		// piece must have none.
		string[] shows = play.Output.Split("ErrorPopup/OkBtn");
		Assert.Equal(3, shows.Length);
		Assert.Contains("ErrorPopup/ErrorText \"There should be only one captain in your team\"", shows[0]);
		Assert.DoesNotContain("only one captain", shows[1]);
		Assert.Contains("SquadPage/MyTeam[0] \"W. QUINWICK (C)\"", shows[1]);
		Assert.Contains("ErrorPopup/ErrorText \"There should be minimum 5 and maximum 8 bowlers in your team\"", shows[1]);
		Assert.Contains("scene MainMenu", shows[2]);
		Assert.DoesNotContain("ErrorPopup", shows[2]);
		Assert.Contains("SquadPage/MyTeam[6] \"M. BALGATE\"", shows[2]);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void ASavedOversChoiceOutsideTheOversListStillOpensQuickPlay()
	{
		string device = Play.NewDevice();
		// An overs choice of 9 lies past the end of the overs list. The page still opens, with the
		// right arrow disabled.
		File.WriteAllText(device, "QuickPlayTeams\tstring\t2|3|9\n");
		Play play = Play.Run(device, Then("show"));
		Assert.Contains("QuickPlay/MyTeamName \"CALDOR\"", play.Output);
		Assert.Contains("QuickPlay/OverRightArrow [UIButton disabled]", play.Output);
		Assert.False(play.Failed, play.Log);
	}
}
