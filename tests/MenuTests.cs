using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The menus, played from the landing page a first start lands on.
public class MenuTests
{
	/// <summary>
	/// Boot past the daily-bonus alert to the landing page.
	/// </summary>
	static readonly string[] Boot = { "wait 2", "alert OK", "wait 1" };

	static Play Run(string device, params string[] commands)
	{
		return Play.Run(device, Boot.Concat(commands).ToArray());
	}

	// A device that has played before: career figures and achievements in its PlayerPrefs.
	static string PlayedDevice()
	{
		string device = Play.NewDevice();
		// Profiles is pipe-separated; the Profile test reads matches 7, time 3600, won 5, lost 2,
		// runs 412, wickets 14 and extras 12 from it.
		File.WriteAllText(device, "Profiles\tstring\t7|3600|5|2|412|380|9|31|350|300|14|12|\n"
			+ "Achievements\tstring\t2|0|0|0|1|0|0|0|0|5|0|0|0|0|0|0|0|3|0|0|0|0|0|0|0|0|1\nAchievementsVar\tstring\t0|0\n");
		return device;
	}

	[Fact]
	public void LandingPagePicksTheGameModeThenTheMainMenuAndExitEndsTheGame()
	{
		Play play = Run(Play.NewDevice(), "tap 00_GameModeNew/MenuBtns[1]", "wait 0.5", "show",
			"tap MainMenu/MenuBtns[2]", "tap 00_GameModeNew/MenuBtns[2]", "wait 0.5", "show",
			"key escape", "tap 00_GameModeNew/ExitBtn", "show");
		// Split before each main menu logo. Piece 1 is the WPL menu, piece 2 the FCL menu plus the
		// last show. With no landing page there, Exit ended the game before that show.
		string[] shows = Regex.Split(play.Output, "(?=MainMenu/Logo)");
		Assert.Equal(3, shows.Length);
		Assert.Contains("MainMenu/Logo [UIStateToggleBtn WPL]", shows[1]);
		// Main menu button 5 is listed for FCL but not for WPL.
		Assert.DoesNotContain("MainMenu/MenuBtns[5]", shows[1]);
		Assert.Contains("MainMenu/Logo [UIStateToggleBtn FCL]", shows[2]);
		Assert.Contains("MainMenu/MenuBtns[5] [UIButton]", shows[2]);
		Assert.DoesNotContain("00_GameModeNew", shows[2]);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirPagesWhichLeadBackAndQuitEndsTheGame()
	{
		Play play = Run(Play.NewDevice(), "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5",
			"tap MainMenu/MenuBtns[3]", "show", "tap 11_Settings/backBtn",
			"tap MainMenu/MenuBtns[4]", "show", "tap 12_Help/MenuBtns[0]",
			"tap MainMenu/MenuBtns[6]", "show", "tap 16_Profile/MenuBtns[0]",
			"tap MainMenu/MenuBtns[9]", "show", "tap 17_Fame/Home",
			"tap MainMenu/MenuBtns[10]", "show", "tap 18_Shame/MenuBtns[0]",
			"tap MainMenu/MenuBtns[7]", "key escape", "show",
			"tap MainMenu/MenuBtns[2]", "show", "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5",
			"tap MainMenu/MenuBtns[8]", "show");
		foreach (string page in new[] { "11_Settings/backBtn", "12_Help/MenuBtns[2]", "16_Profile/MatchesTxt", "17_Fame/Profile", "18_Shame/MenuBtns[0]", "00_GameModeNew/ExitBtn" })
			Assert.Contains(page, play.Output);
		// The achievements panel keeps the menu in view, and Escape closes the panel, not the menu; the last show is never reached.
		Assert.Single(Regex.Matches(play.Output, "MainMenu/Logo"));
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart()
	{
		string device = Play.NewDevice();
		Play first = Run(device, "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[3]",
			"tap 11_Settings/Sound/Music", "tap 11_Settings/tabs[1]", "tap 11_Settings/Game/Hard", "tap 11_Settings/Game/Confidence",
			"tap 11_Settings/tabs[2]", "tap 11_Settings/Graphics/Low", "tap 11_Settings/tabs[3]", "tap 11_Settings/Others/Replay",
			"tap 11_Settings/rateApp", "show", "alert Later", "tap 11_Settings/backBtn");
		Assert.Contains("alert: Do you like this game?", first.Output);
		string prefs = File.ReadAllText(device);
		Assert.Contains("Settings\tstring\t0|1|1|0|hard|False|1|1|1|1", prefs);
		Assert.Contains("graphics\tstring\tlow", prefs);

		Play again = Run(device, "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[3]", "show",
			"tap 11_Settings/tabs[1]", "show", "tap 11_Settings/tabs[2]", "show", "tap 11_Settings/tabs[3]", "show");
		foreach (string seen in new[] { "Sound/Music [UIStateToggleBtn OFF]", "Sound/Commentary [UIStateToggleBtn ON]", "Game/Confidence [UIStateToggleBtn ON]",
			"Game/Hard [UIRadioBtn on]", "Game/Medium [UIRadioBtn off]", "Graphics/Low [UIRadioBtn on]", "Graphics/High [UIRadioBtn off]", "Others/Replay [UIStateToggleBtn OFF]" })
			Assert.Contains("11_Settings/" + seen, again.Output);
		Assert.False(first.Failed || again.Failed, first.Log + again.Log);
	}

	[Fact]
	public void SettingsSavedByAnEarlierVersionWithFewerFieldsStillLoad()
	{
		string device = Play.NewDevice();
		// A four-field value: the missing fields take defaults, and leaving Settings writes back
		// the full ten fields.
		File.WriteAllText(device, "Settings\tstring\t1|0|1|0\n");
		Play play = Run(device, "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[3]", "show",
			"tap 11_Settings/tabs[1]", "show", "tap 11_Settings/backBtn");
		Assert.Contains("11_Settings/Sound/Commentary [UIStateToggleBtn OFF]", play.Output);
		Assert.Contains("11_Settings/Game/Confidence [UIStateToggleBtn ON]", play.Output);
		Assert.Contains("11_Settings/Game/Medium [UIRadioBtn on]", play.Output);
		Assert.Contains("Settings\tstring\t1|0|1|0|medium|True|1|1|1|1", File.ReadAllText(device));
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void HelpOpensTheControlPagesAndTheInstructions()
	{
		Play play = Run(Play.NewDevice(), "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[4]",
			"tap 12_Help/MenuBtns[1]", "show", "tap 13_Controls/KeyboardBtn", "show", "tap 13_Controls/ContinueBtn", "key escape",
			"tap 12_Help/MenuBtns[2]", "show", "key escape", "key escape", "show");
		Assert.Contains("13_Controls/Title \"TOUCH CONTROLS", play.Output);
		Assert.Contains("13_Controls/TouchBtn [UIButton disabled]", play.Output);
		Assert.Contains("13_Controls/Title \"KEYBOARD CONTROLS", play.Output);
		Assert.Contains("13_Controls/KeyboardBtn [UIButton disabled]", play.Output);
		// Continue, the web edition's, is behind the camera here.
		Assert.Contains("not in view 13_Controls/ContinueBtn", play.Output);
		Assert.DoesNotContain("EarnPoints/", play.Output);
		// The android full edition's text asset, one list item a help entry.
		Assert.Contains("14_TextHelp/scrollList/HelpTextBody(Clone)/00_Title \"BATTING\"", play.Output);
		// Ten help entries, each with one 00_Title.
		Assert.Equal(10, Regex.Matches(play.Output, "/00_Title ").Count);
		Assert.Contains("MainMenu/Logo", play.Output);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void ProfileShowsTheCareerFiguresAndTheStatsButtonsLeadToProfileAndShame()
	{
		Play play = Run(PlayedDevice(), "tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[6]", "show", "key escape",
			"tap MainMenu/MenuBtns[9]", "tap 17_Fame/Profile", "show", "tap 16_Profile/MenuBtns[0]",
			"tap MainMenu/MenuBtns[9]", "tap 17_Fame/Shame", "show");
		foreach (string figure in new[] { "MatchesTxt \"7\"", "TimeTxt \"3600\"", "WonTxt \"5\"", "LostTxt \"2\"", "RunsScoredTxt \"412\"", "WicketsTxt \"14\"", "ExtrasTxt \"12\"" })
			Assert.Equal(2, Regex.Matches(play.Output, Regex.Escape("16_Profile/" + figure)).Count);
		Assert.Contains("18_Shame/MenuBtns[0]", play.Output);
		// No show falls on the Fame page itself: Profile and Shame are opened from it before each
		// show.
		Assert.DoesNotContain("17_Fame/", play.Output);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void FameAndShameShowEachBadgeLockedOrUnlockedAndAPressShowsItsDescription()
	{
		// A press shows a badge's description while held. The landing page has its own fame panel
		// with counts, and the tap on F4 closes it.
		Play play = Run(PlayedDevice(), "press 00_GameModeNew/UIList/02_FameNew/F4", "show", "tap 00_GameModeNew/UIList/02_FameNew/F4",
			"tap 00_GameModeNew/MenuBtns[0]", "wait 0.5", "tap MainMenu/MenuBtns[9]", "press 17_Fame/F9", "show", "tap 17_Fame/F9", "show",
			"tap 17_Fame/Home", "tap MainMenu/MenuBtns[10]", "press 18_Shame/S1", "show");
		string o = play.Output;
		Assert.Contains("02_FameNew/countTxt[4] \"1\"", o);
		Assert.Contains("02_FameNew/receivedAchievementsText \"You have unlocked 3 out of 17 fames.\"", o);
		Assert.Contains("03_ShameNew/receivedAchievementsText \"You have unlocked 2 out of 9 shames.\"", o);
		// Five badges have non-zero counts, 3 fames and 2 shames; 17 + 9 = 26 badges, so 26 - 5 =
		// 21 remain.
		Assert.Contains("02_FameNew/remainingAchievementText \"21 ACHIEVEMENTS REMAINING\"", o);
		Assert.Contains("02_FameNew/DescTxt \"CENTURION", o);
		Assert.Contains("17_Fame/F0 [UIStateToggleBtn unlocked]", o);
		Assert.Contains("17_Fame/countTxt[0] \"2\"", o);
		Assert.Contains("17_Fame/F1 [UIStateToggleBtn locked]", o);
		Assert.Contains("17_Fame/countTxt[1] \"NIL\"", o);
		// The WINNER description appears once: shown while F9 is pressed, gone after the tap.
		Assert.Single(Regex.Matches(o, "17_Fame/DescTxt \"WINNER"));
		Assert.Contains("18_Shame/S0 [UIStateToggleBtn unlocked]", o);
		Assert.Contains("18_Shame/countTxt[0] \"3\"", o);
		// A locked badge shows its art while pressed.
		Assert.Contains("18_Shame/S1 [UIStateToggleBtn unlocked]", o);
		Assert.Contains("18_Shame/DescTxt \"GIVEN MAIDEN OVER", o);
		Assert.False(play.Failed, play.Log);
	}
}
