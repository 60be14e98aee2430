/*
 * Runs the game on a fresh scripted device and checks the daily bonus: the first start shows the
 * bonus alert and ends at 450500 points, and a second start on that device shows no alert and
 * keeps the total.
 */
using System.IO;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstStartCreditsTheDailyBonusAndEndsOnTheLandingPage()
	{
		// The bonus is paid once: only the web edition's page calls into the game, and not for this.
		Play play = Play.Run(Play.NewDevice(), "wait 2", "show", "alert OK", "page LoadPlayerPrefs AlertSelected OK", "wait 1", "show");
		Assert.Contains("no page call LoadPlayerPrefs AlertSelected OK", play.Output);
		Assert.Contains("alert: Daily Bonus! | Today you have received 500 points. | [OK]", play.Output);
		Assert.Contains("00_GameModeNew/PointsTxt \"450500\"", play.Output);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void ASecondStartTheSameDayGivesNoBonus()
	{
		string device = Play.NewDevice();
		Play.Run(device, "wait 2", "alert OK", "wait 1");
		Play again = Play.Run(device, "wait 2", "show");
		Assert.DoesNotContain("alert:", again.Output);
		Assert.Contains("00_GameModeNew/PointsTxt \"450500\"", again.Output);
		// The device is a file in the PlayerPrefs line format, and it holds the same 450500 as the
		// first start, so no second 500 was added.
		Assert.Contains("PowerUpPoints\tint\t450500", File.ReadAllText(device));
	}
}
