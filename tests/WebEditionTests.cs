using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

public class WebEditionTests
{
	// The web edition's start for the page's Facebook user, past the controls page and the page on points to the main menu.
	static readonly string[] ToMenu = { "wait 3", "tap 13_Controls/ContinueBtn", "show", "tap EarnPoints/ContinueBtn", "show" };

	static string[] Then(params string[] commands) { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ToMenu, commands)); }

	[Fact]
	public void TheGameLoadsAndSavesThePlayersStateOnTheGameServer()
	{
		// What an earlier session's GameOver saved for this player: 5000 points, an Astro Bat, the hard difficulty, a tournament of
		// the second overs choice.
		using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Play.Proxy) }))
			client.PostAsync("http://www.game-server.example/app/unity/unity.php", new StringContent("action=GameOver&uid=201&currencyPoints=5000&BattingPowerUps=1|0|0|0&settings=1|1|1|True|True|hard&tournamentPlay=0|1&token=t",
				System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.EnsureSuccessStatusCode();
		Play play = Play.RunWeb("uid=201&matchid=1&gametype=3&gamemode=0&token=t", Play.NewDevice(), Then("tap MainMenu/MenuBtns[3]", "tap 11_Settings/backBtn",
			"page PHPIntegrator InappStatus 99999", "tap MainMenu/MenuBtns[5]", "show",
			"tap InventoryPage/PurchaseBtn", "tap PurchasePage/BattingPowerUpIcons[0]", "tap PowerupPopup/PurchaseBtn", "show",
			"page PHPIntegrator SaveChallengeSettings", "wait 2", "scene", "page PHPIntegrator GetNewMatchID", "wait 3", "scene"));
		Assert.Contains("ExternalCall sendunityUrl()", play.Output);
		Assert.Contains("EarnPoints/Text \"Earn points", play.Output);
		Assert.Contains("action=Cricket uid=201 matchid=1 gametype=3 gamemode=0 token=t", Play.ServerLog);
		Assert.Contains("MainMenu/Logo [UIStateToggleBtn FCL]", play.Output);
		// The page's purchase answer is the start's own: nothing is credited.
		Assert.Contains("no page call PHPIntegrator InappStatus 99999", play.Output);
		Assert.Contains("InventoryPage/PointsTxt \"5000\"", play.Output);
		Assert.Contains("InventoryPage/PuchasedBattingPowerUp[0] \"1\"", play.Output);
		Assert.Contains("PurchasePage/PointsTxt \"You have 0 points.\"", play.Output);
		Assert.Matches("action=BattingPowerups uid=201 .* currencyPoints=0 BattingPowerUps=2\\|0\\|0\\|0 token=t", Play.ServerLog);
		// The page saves the settings the game server holds (the settings page shown before changes none), then the match
		// starts; continuing the tournament gets a new match and the menus.
		Assert.Contains("action=confidenceLevel uid=201 matchid=1 gametype=3 gamemode=0 matchID=1 userID=201 confidence=1 difficulty=2 ", Play.ServerLog);
		Assert.Contains("scene Ground\nscene MainMenu", play.Output);
		Assert.Matches("action=ContinueTournament uid=201 .* difficulty=hard .* overs=1 .* -> 200 <reply status=\"1\" matchid=\"\\d+\" .*currencyPoints=\"0\"", Play.ServerLog);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void AMatchSendsItsChallengeAndItsResultToTheGameServerAndThePage()
	{
		// Quick play, bowling first: a single, a wide, a two and ten wickets; then a six wins. The earnings' purchase goes to the page.
		List<string> commands = new List<string>(Then("tap MainMenu/MenuBtns[0]", "tap QuickPlay/MenuBtns[1]", "tap TossPage/MenuBtns[2]",
			"tap SquadPage/MenuBtns[1]", "wait 1.5", "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "ball 1", "ball wide", "ball 2", "wait 2.1"));
		for (int i = 0; i < 10; i++)
			commands.AddRange(i == 3 ? new[] { "ball wicket", "wait 2.1", "tap PreviewScreen/PlayBtn" } : new[] { "ball wicket", "wait 2.1" });
		commands.AddRange(new[] { "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "ball 6", "wait 7.1",
			"tap GameOverScreen/MatchEarningsBtn", "tap MatchEarnings/GetMoreCoinsBtn", "show", "tap PopupHolder/OkButton", "tap MatchEarnings/ContinueBtn", "wait 1" });
		Play play = Play.RunWeb("uid=203&matchid=1&gametype=1&gamemode=1&token=t", Play.NewDevice(), commands.ToArray());
		Assert.Contains("ExternalCall purchase()\n", play.Output);
		Assert.Contains("PopupHolder/OkButton", play.Output);
		Assert.Contains("action=AchievementsPosting uid=203 matchid=1 gametype=1 gamemode=1 post=false AchieveID=15", Play.ServerLog);
		Assert.Matches("action=GameOver uid=203 .* matchResult=You won by 10 wickets .* extrasBowled=1 .* currencyPoints=858 .* token=t", Play.ServerLog);
		// The wide the player bowled is counted; the challenge sent lists the match's achievements.
		Assert.Matches("action=GameOver uid=203 .* matchResult=SendChallenge .* extrasBowled=1 .* achievements=11,10,2,3,5,15,6,9 .* -> 200 <reply status=\"1\" func=\"sendChallenge\" />", Play.ServerLog);
		Assert.Contains("ExternalCall sendChallenge(matchid=1&gametype=1&gamemode=1)", play.Output);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void BackFromTheSquadOfAnAcceptedChallengeOpensTheControlsPage()
	{
		Play play = Play.RunWeb("uid=204&matchid=1&gametype=1&gamemode=2&token=t", Play.NewDevice(), Then("tap MainMenu/MenuBtns[0]", "tap QuickPlay/MenuBtns[1]",
			"tap TossPage/MenuBtns[2]", "tap SquadPage/MenuBtns[0]", "show"));
		Assert.Contains("13_Controls/Title \"MOUSE CONTROLS:", play.Output);
		Assert.Contains("13_Controls/ContinueBtn", play.Output);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void AnExpiredFacebookSessionStopsTheGame()
	{
		Play play = Play.RunWeb("uid=202&matchid=1&gametype=1&gamemode=0&token=", Play.NewDevice(), "wait 3", "show", "scene");
		Assert.Contains("ErrorPopup/ErrorText \"Session expired. Please log in to continue\"", play.Output);
		Assert.Contains("scene Preloader", play.Output);
		Assert.False(play.Failed, play.Log);
	}
}
