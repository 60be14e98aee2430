/*
 * Plays the update notice on two fresh devices, once tapping the update button and once tapping
 * Later, and checks the release notes, the opened download link and that the notice is gone
 * afterwards.
 */
using Xunit;

// The update server offers a newer version than the game's own.
public class UpdateNoticeTests
{
	[Fact]
	public void UpgradeOpensTheNewVersionsLinkAndLaterOnlyCloses()
	{
		string[] boot = { "wait 2", "alert OK", "wait 1", "show" };
		Play upgrade = Play.Run(Play.NewDevice(), boot[0], boot[1], boot[2], boot[3], "tap UpdateApp/UpdateBtn", "wait 0.3", "show");
		Assert.False(upgrade.Failed, upgrade.Log);
		Assert.Contains("UpdateApp/UpdatesTxt \"* Faster challenges", upgrade.Output);
		Assert.Contains("OpenURL http://www.updates.example/mobile/download/androidpaid", upgrade.Output);
		// Only the output after OpenURL is searched, because the notice is shown before that call.
		Assert.DoesNotContain("UpdateApp", upgrade.Output.Substring(upgrade.Output.IndexOf("OpenURL")));
		// This run reuses the first three boot steps and skips the final "show".
		Play later = Play.Run(Play.NewDevice(), boot[0], boot[1], boot[2], "tap UpdateApp/LaterBtn", "wait 0.3", "show");
		Assert.DoesNotContain("OpenURL", later.Output);
		Assert.DoesNotContain("UpdateApp", later.Output);
	}
}
