using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// J19-J23: the online challenges, two accounts on the game server stand-in.
public class ChallengeTests
{
	static string NewEmail() { return "c" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com"; }

	// A fresh device signs up through main menu button 11 and lands on the challenge home page.
	static string[] SignUp(string email, string name)
	{
		return new[] { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[0]", "wait 1", "tap MainMenu/MenuBtns[11]",
			"type 22_ChallengeLogin/EmailText " + email, "tap 22_ChallengeLogin/SubmitBtn", "type 22_ChallengeLogin/UserNameText " + name,
			"type 22_ChallengeLogin/PasswordText pw", "type 22_ChallengeLogin/ReEnterPasswordText pw", "tap 22_ChallengeLogin/SubmitBtn", "wait 1" };
	}

	static string Uid(string device) { return Regex.Match(File.ReadAllText(device), "ChallengeMyUid\tstring\t(\\d+)").Groups[1].Value; }

	const string NewTab = "ChallengeScreen/NewGameHolder/NewChallenge/";

	[Fact]
	public void TheNewChallengeTabListsPlayersAndFindsOneByEmail()
	{
		string ann = NewEmail();
		Play.Run(Play.NewDevice(), SignUp(ann, "Ann"));
		Play play = Play.Run(Play.NewDevice(), SignUp(NewEmail(), "Bob").Concat(new[] { "tap ChallengeHome/NewGameBtn", "wait 1", "show",
			"tap " + NewTab + "RecentBtn", "wait 1", "tap " + NewTab + "FacebookBtn", "show", "type " + NewTab + "EmailText " + ann,
			"tap " + NewTab + "EmailBtn", "wait 1", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains(NewTab + "ListHolder/List-0/NameText", play.Output.Split(NewTab + "RandomBtn")[0]);
		Assert.Contains("action=recentplayed", Play.ServerLog);
		Assert.Contains(NewTab + "EmptyTxt \"Login with Facebook to play with your friends\"", play.Output);
		Assert.Contains("NewChallengeScreen/ChosenOpponent \"Ann\"", play.Output);
		Assert.Contains("NewChallengeScreen/GameMode \"WCC CHALLENGE\"", play.Output);
	}

	[Fact]
	public void StatisticsAccountChangesAPictureThePollAndLogout()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, SignUp(NewEmail(), "Cy").Concat(new[] { "tap ChallengeHome/LeaderBoardBtn", "wait 1", "show",
			"tap ChallengeStatistics/BackBtn", "tap ChallengeHome/BackBtn", "tap MainMenu/MenuBtns[12]", "type AccountSettings/UserNameText Cyd",
			"type AccountSettings/NewPasswordText pw2", "tap AccountSettings/SaveBtn", "wait 1", "show", "tap ErrorPopup/OkBtn",
			"type AccountSettings/OldPasswordText pw", "tap AccountSettings/SaveBtn", "wait 1", "show", "tap ErrorPopup/OkBtn",
			"tap AccountSettings/PhotoBtn", "tap PromptForPhoto/Gallery", "wait 1", "wait 300" }).ToArray());
		Assert.False(play.Failed, play.Log);
		string uid = Uid(device);
		Assert.Contains("ChallengeStatistics/PlayedText \"PLAYED 0\"", play.Output);
		Assert.Contains("ErrorPopup/ErrorText \"The old password is wrong\"", play.Output);
		Assert.Contains("ErrorPopup/ErrorText \"Your changes are saved\"", play.Output);
		Assert.Contains("action=uploadimage uid=" + uid + " image=", Play.ServerLog);
		Assert.Contains("action=registeruserdevice registerid=gcm-YOUR_PAID_VERSION_GCM_SENDER_ID platform=android store=android apikey=YOUR_FULL_VERSION_API_KEY userid=" + uid, Play.ServerLog);
		// Once after the login, once more by the 300-second poll.
		Assert.Equal(2, Regex.Matches(Play.ServerLog, "action=userdetails userid=" + uid + " ").Count);
		string prefs = File.ReadAllText(device);
		Assert.Contains("UserName\tstring\tCyd\n", prefs);
		Assert.Contains("PicPath\tstring\thttp://www.game-server.example/app/challenge/image/" + uid + ".png", prefs);
		// The next start: logged in (the device registers again), then logged out from the landing page.
		Play again = Play.Run(device, "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/LoginBtn", "show");
		Assert.Contains("00_GameModeNew/LoginTxt \"LOGIN\"", again.Output);
		Assert.Contains("action=unregisteruserdevice registerid=gcm-YOUR_PAID_VERSION_GCM_SENDER_ID platform=android store=android apikey=YOUR_FULL_VERSION_API_KEY userid=" + uid, Play.ServerLog);
		Assert.Contains("LoginDone\tint\t0", File.ReadAllText(device));
	}
}
