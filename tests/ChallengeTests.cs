using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The online challenges, two accounts on the game server stand-in.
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

	/// <summary>
	/// Reads the uid saved at login; with no saved uid the group is unmatched and this returns an
	/// empty string.
	/// </summary>
	static string Uid(string device) { return Regex.Match(File.ReadAllText(device), "ChallengeMyUid\tstring\t(\\d+)").Groups[1].Value; }

	/// <summary>
	/// The new-challenge tab, and the first challenge box cloned into the challenge screen's list.
	/// </summary>
	const string NewTab = "ChallengeScreen/NewGameHolder/NewChallenge/", Box = "ChallengeScreen/ChallengeHolder/Holder/ChallengeBox(Clone)/";

	// A signed-in device's next start, to the challenge home page.
	static readonly string[] Home = { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[0]", "wait 1", "tap MainMenu/MenuBtns[11]", "wait 1" };

	// From the challenge home page: a new WCC challenge (landing page, SelectGame) to the player with that email, 1 over
	// batting, 7 runs scored; the send screen follows.
	static string[] PlayChallenge(string opponent)
	{
		// Five singles and a two: 5 + 2 = 7 runs from six balls, the one over the send screen
		// reports.
		return new[] { "tap ChallengeHome/BackBtn", "tap MainMenu/MenuBtns[2]", "wait 1", "tap 00_GameModeNew/challengeBtns[2]", "tap SelectGame/WCC", "wait 1",
			"type " + NewTab + "EmailText " + opponent, "tap " + NewTab + "EmailBtn", "wait 1", "tap NewChallengeScreen/ContinueBtn", "wait 2",
			"tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn", "ball 1", "ball 1", "ball 1", "ball 1", "ball 1", "ball 2", "wait 3" };
	}

	// Ann's device, with a challenge from Bob (on the device bob) waiting: 7 runs to beat in 1 over.
	static string Challenged(out string bob)
	{
		string ann = NewEmail(), annDevice = Play.NewDevice();
		bob = Play.NewDevice();
		Play.Run(annDevice, SignUp(ann, "Ann"));
		// Bob sends with no comment and waits for the reply, so the challenge is on the server
		// before Ann's device starts.
		Play.Run(bob, SignUp(NewEmail(), "Bob").Concat(PlayChallenge(ann)).Append("tap SendChallengeScreen(Clone)/SendBtn").Append("wait 1").ToArray());
		return annDevice;
	}

	[Fact]
	public void TheNewChallengeTabListsPlayersAndFindsOneByEmail()
	{
		string ann = NewEmail(), bob = Play.NewDevice();
		Play.Run(Play.NewDevice(), SignUp(ann, "Ann"));
		// Bob's last challenge was a WPL one against a team past the 14 of WCC.
		File.WriteAllText(bob, "challengeDetails\tstring\t1|15|0|0|0\n");
		Play play = Play.Run(bob, SignUp(NewEmail(), "Bob").Concat(new[] { "tap ChallengeHome/NewGameBtn", "wait 1", "show",
			"tap " + NewTab + "RecentBtn", "wait 1", "tap " + NewTab + "FacebookBtn", "show", "type " + NewTab + "EmailText " + ann,
			"tap " + NewTab + "EmailBtn", "wait 1", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		// Only the text before RandomBtn is checked, so a listed player must appear ahead of the
		// random button on the first show.
		Assert.Contains(NewTab + "ListHolder/List-0/NameText", play.Output.Split(NewTab + "RandomBtn")[0]);
		Assert.Contains("action=recentplayed", Play.ServerLog);
		Assert.Contains(NewTab + "EmptyTxt \"Login with Facebook to play with your friends\"", play.Output);
		Assert.Contains("NewChallengeScreen/ChosenOpponent \"Ann\"", play.Output);
		Assert.Contains("NewChallengeScreen/GameMode \"WCC CHALLENGE\"", play.Output);
		Assert.Contains("NewChallengeScreen/YourTeamText \"ALDORIA\"\nNewChallengeScreen/OpponentTeamText \"BREVANIA\"", play.Output);
	}

	[Fact]
	public void StatisticsAccountChangesAPictureThePollAndLogout()
	{
		string device = Play.NewDevice();
		// The first Save has no old password and is refused; the second, with pw, saves the name
		// Cyd and the new password.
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
		// With the network down the picture is not sent; the back key then leads to the main menu.
		Play cutOff = Play.RunCutOff(device, "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[0]", "wait 1", "tap MainMenu/MenuBtns[12]",
			"tap AccountSettings/PhotoBtn", "tap PromptForPhoto/Gallery", "wait 1", "show", "tap ErrorPopup/OkBtn", "key escape", "show");
		Assert.Contains("ErrorPopup/ErrorText \"We could not save your profile picture. Please check your internet connection.\"", cutOff.Output);
		// Only the output after the last OK tap is checked, so the main menu must come from the
		// Escape and not from earlier.
		Assert.Contains("MainMenu/MenuBtns[0]", cutOff.Output.Substring(cutOff.Output.LastIndexOf("ErrorPopup/OkBtn")));
		// The next start: logged in (the device registers again), then logged out from the landing page.
		Play again = Play.Run(device, "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/LoginBtn", "show");
		Assert.Contains("00_GameModeNew/LoginTxt \"LOGIN\"", again.Output);
		Assert.Contains("action=unregisteruserdevice registerid=gcm-YOUR_PAID_VERSION_GCM_SENDER_ID platform=android store=android apikey=YOUR_FULL_VERSION_API_KEY userid=" + uid, Play.ServerLog);
		Assert.Contains("LoginDone\tint\t0", File.ReadAllText(device));
	}

	[Fact]
	public void AChallengeIsPlayedAndSentWithACommentOrCancelled()
	{
		string ann = NewEmail(), bob = Play.NewDevice();
		Play.Run(Play.NewDevice(), SignUp(ann, "Ann"));
		// After the sent challenge is seen, BackBtn returns to the challenge home page, where
		// PlayChallenge starts again for the challenge that is cancelled.
		Play play = Play.Run(bob, SignUp(NewEmail(), "Bob").Concat(PlayChallenge(ann)).Concat(new[] { "show", "type SendChallengeScreen(Clone)/AddCommentBox catch me",
			"tap SendChallengeScreen(Clone)/SendBtn", "wait 1", "show", "tap ChallengeSent/OkBtn", "wait 2", "tap ChallengeHome/TheirTurnBtn", "wait 1", "show",
			"tap ChallengeScreen/BackBtn" }).Concat(PlayChallenge(ann)).Concat(new[] { "tap SendChallengeScreen(Clone)/CancelBtn", "tap ConfirmationPopup/yesBtn", "wait 2", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("SendChallengeScreen(Clone)/SendChallengeText \"You have scored 7 runs in 1 over(s) against your opponent.\"", play.Output);
		Assert.Contains("ChallengeSent/DisplayText \"Challenge sent successfully !\"", play.Output);
		Assert.DoesNotContain("Sending Challenge...", play.Output);
		Assert.Contains(Box + "DetailsText \"WCC BATTING CHALLENGE: 7 runs in 1 over(s), 7 day(s) left\\n\"catch me\"\"", play.Output);
		// Sent once; the cancelled one goes back to the challenge home page.
		Assert.Single(Regex.Matches(Play.ServerLog, "action=newChallenge mode=WCC result=new type=batting Challengeruid=" + Uid(bob) + " opponentuid=\\d+ runs=7 overs=0 reward=02 comment=catch me Opponentteam=1 Challengerteam=0 -> 200 <reply status=\"1\""));
		// Counting every request naming Bob as challenger, not just newChallenge ones, shows the
		// cancelled challenge sent nothing.
		Assert.Single(Regex.Matches(Play.ServerLog, "Challengeruid=" + Uid(bob) + " "));
		Assert.Contains("ChallengeHome/WelcomeText \"Welcome, Bob\"", play.Output);
	}

	[Fact]
	public void TheChallengedPlayerTakesItUpAndTheResultIsSent()
	{
		string bob, ann = Challenged(out bob);
		// Four singles and two twos: 4 + 4 = 8 runs, one past Bob's 7, which is the target the
		// accept screen names.
		Play play = Play.Run(ann, Home.Concat(new[] { "tap ChallengeHome/YourTurnBtn", "wait 1", "tap " + Box + "PlayBtn", "wait 1", "show",
			"tap SendChallengeScreen/ContinueBtn", "wait 2", "tap ShowPowerUpPage/ContinueBtn", "wait 0.5", "tap PreviewScreen/PlayBtn",
			"ball 1", "ball 1", "ball 1", "ball 1", "ball 2", "ball 2", "wait 3", "show", "tap WonChallengeScreen(Clone)/menuBtn", "wait 2", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("SendChallengeScreen/SendChallengeText \"You need to score 8 runs in 1 over(s) to win this challenge\"", play.Output);
		// The accept screen names Ann's the side she then bats with.
		Assert.Contains("SendChallengeScreen/YourTeamText \"ALD\"", play.Output);
		Assert.Contains("SendChallengeScreen/OpponentTeamText \"BRV\"", play.Output);
		Assert.Contains("WonChallengeScreen(Clone)/ChosenOpponent \"Bob\"", play.Output);
		Assert.Matches("action=challengeresult matchid=\\d+ Challengeruid=" + Uid(ann) + " opponentuid=" + Uid(bob) + " reward=02 result=won -> 200 <reply status=\"1\"", Play.ServerLog);
		Assert.Contains("ChallengeHome/WelcomeText \"Welcome, Ann\"", play.Output);
		// Bob sees his challenge lost, and clears it.
		Play seen = Play.Run(bob, Home.Concat(new[] { "tap ChallengeHome/TheirTurnBtn", "wait 1", "show", "tap ChallengeScreen/ChallengeHolder/ClearChallengeHolder/ClearChallengeBtn", "wait 1", "show" }).ToArray());
		Assert.Contains(Box + "ResultText \"LOST\"", seen.Output);
		// Once the one sent challenge is cleared, the sent list is empty.
		Assert.Contains("ChallengeScreen/EmptyText \"Looks like you have not sent any challenges.", seen.Output);
	}

	[Fact]
	public void ABuddyIsSetFromAChallengeAndRemovedFromTheBuddyList()
	{
		string bob, ann = Challenged(out bob);
		// Bob, added from the accept screen, is then the only entry, List-0, on the buddy tab.
		Play play = Play.Run(ann, Home.Concat(new[] { "tap ChallengeHome/YourTurnBtn", "wait 1", "tap " + Box + "PlayBtn", "wait 1", "tap SendChallengeScreen/BuddyBtn",
			"wait 1", "show", "tap ErrorPopup/OkBtn", "tap SendChallengeScreen/BackBtn", "wait 1", "tap ChallengeScreen/BackBtn", "tap ChallengeHome/NewGameBtn", "wait 1",
			"tap " + NewTab + "BuddyBtn", "wait 1", "show", "tap " + NewTab + "ListHolder/List-0/RemoveBtn", "show", "tap ConfirmationPopup/yesBtn", "wait 1", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("ErrorPopup/ErrorText \"Bob is successfully added to your buddy list\"", play.Output);
		Assert.Contains(NewTab + "ListHolder/List-0/NameText \"Bob\"", play.Output);
		Assert.Contains("ConfirmationPopup/displayTxt \"Would you like to remove Bob from your buddy list\"", play.Output);
		Assert.Contains("ErrorPopup/ErrorText \"Bob is successfully removed from your buddy list\"", play.Output);
		Assert.Contains("action=removebuddy userid=" + Uid(ann) + " buddyid=" + Uid(bob) + " -> 200 <reply status=\"1\" />", Play.ServerLog);
	}
}
