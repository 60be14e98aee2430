using Xunit;

public class ServicesTests
{
	// Feedback from the landing page, rating from the settings, a match put in the background and back; what the
	// analytics, push, mail, review and ad plug-ins were asked is in the log.
	[Fact]
	public void AnalyticsPushFeedbackRatingAndFocusGoThroughThePlugIns()
	{
		Play play = Play.Run(Play.NewDevice(), "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/feedbackBtn", "tap 00_GameModeNew/MenuBtns[0]",
			"wait 0.5", "tap MainMenu/MenuBtns[3]", "tap 11_Settings/rateApp", "alert Rate it now", "show", "tap 11_Settings/backBtn",
			"tap MainMenu/MenuBtns[0]", "tap QuickPlay/MenuBtns[1]", "tap TossPage/MenuBtns[2]", "tap SquadPage/MenuBtns[1]", "wait 1.5",
			"tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "pause", "ball 3", "show", "resume", "tap FocusChecker/blocker", "ball 3", "show");
		Assert.Contains("GoogleAnalytics: logPageView /android/googlePlay/Paid/GameLaunch/", play.Log);
		Assert.Contains("GoogleAnalytics: logPageView /android/googlePlay/Paid/Game/", play.Log);
		Assert.Contains("Flurry: onStartSession YOUR_FLURRY_KEY_ANDROID_PAID", play.Log);
		Assert.Contains("GoogleCloudMessaging: register YOUR_PAID_VERSION_GCM_SENDER_ID", play.Log);
		Assert.Contains("Etcetera: showEmailComposer feedback@cricketgame.example | WCC-Feedback", play.Log);
		Assert.Contains("Etcetera: askForReviewNow Do you like this game?", play.Log);
		string[] shows = play.Output.Split("no delivery 3");
		Assert.Contains("11_Settings/backBtn", shows[0]);
		Assert.DoesNotContain("11_Settings/rateApp", shows[0]);
		// The full edition shows no ads; the match is blocked while in the background, until tapped.
		Assert.DoesNotContain("AdMob: createBanner", play.Log);
		Assert.Equal(2, shows.Length);
		Assert.Contains("FocusChecker/blocker", shows[1]);
		Assert.DoesNotContain("FocusChecker/blocker", shows[1].Substring(shows[1].IndexOf("Scoreboard/PauseBtn")));
		Assert.Contains("Scoreboard/ScoreTxt \"BRV 3/0\"", shows[1]);
		Assert.False(play.Failed, play.Log);
	}
}
