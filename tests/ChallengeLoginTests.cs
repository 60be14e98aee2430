using System;
using System.IO;
using System.Linq;
using Xunit;

// Signing in for the challenges (main menu button 11, or the landing page's login button), against the game server stand-in.
public class ChallengeLoginTests
{
	/// <summary>
	/// Boot past the bonus alert, then the landing page's login button opens the challenge login
	/// page.
	/// </summary>
	static readonly string[] OpenLogin = { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/LoginBtn" };

	static string NewEmail() { return "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com"; }

	/// <summary>
	/// One Submit checks the email first; a known address then gets the LOGIN form and a new one
	/// the SIGNUP form.
	/// </summary>
	static string[] Submit(string email) { return new[] { "type 22_ChallengeLogin/EmailText " + email, "tap 22_ChallengeLogin/SubmitBtn" }; }

	// The name is typed with eight leading spaces, past the ten-character limit that the name alone is within.
	static string[] SignUp(string email)
	{
		return Submit(email).Concat(new[] { "type 22_ChallengeLogin/UserNameText " + new string(' ', 8) + "Sam", "type 22_ChallengeLogin/PasswordText pw",
			"type 22_ChallengeLogin/ReEnterPasswordText pw", "tap 22_ChallengeLogin/SubmitBtn" }).ToArray();
	}

	// Logging out and back to the login page.
	static readonly string[] LogOut = { "tap 00_GameModeNew/LoginBtn", "tap 00_GameModeNew/LoginBtn" };

	[Fact]
	public void ANewEmailSignsUpFromTheMainMenuAndLogsInOnAnotherDevice()
	{
		string[] challenge = { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[0]", "wait 1", "tap MainMenu/MenuBtns[11]" };
		string device = Play.NewDevice(), email = NewEmail();
		// The welcome reads "Sam" after one space, so the eight leading spaces are not kept in the
		// shown name.
		Play signUp = Play.Run(device, challenge.Concat(SignUp(email)).Append("show").ToArray());
		Assert.False(signUp.Failed, signUp.Log);
		Assert.Contains("ChallengeHome/WelcomeText \"Welcome, Sam\"", signUp.Output);
		string prefs = File.ReadAllText(device);
		Assert.Contains("LoginDone\tint\t1", prefs);
		Assert.Contains("LoginMode\tstring\tEmail", prefs);
		Assert.Contains("Email\tstring\t" + email, prefs);
		// A second, fresh device: the account lives on the server, so the same email now gets the
		// LOGIN form and the same name.
		Play logIn = Play.Run(Play.NewDevice(), challenge.Concat(Submit(email))
			.Concat(new[] { "show", "type 22_ChallengeLogin/PasswordText pw", "tap 22_ChallengeLogin/SubmitBtn", "show" }).ToArray());
		Assert.False(logIn.Failed, logIn.Log);
		Assert.Contains("22_ChallengeLogin/SubmitBtnLabel \"LOGIN\"", logIn.Output);
		Assert.Contains("ChallengeHome/WelcomeText \"Welcome, Sam\"", logIn.Output);
	}

	[Fact]
	public void AWrongPasswordKeepsTheLoginPageAndSavesNoLogin()
	{
		string device = Play.NewDevice(), email = NewEmail();
		// SignUp leaves the player logged in; LogOut returns to the login page so the wrong
		// password is tried on a known email.
		Play play = Play.Run(device, OpenLogin.Concat(SignUp(email)).Concat(LogOut).Concat(Submit(email))
			.Concat(new[] { "type 22_ChallengeLogin/PasswordText wrong", "tap 22_ChallengeLogin/SubmitBtn", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("ErrorPopup/ErrorText \"Incorrect password!\"", play.Output);
		Assert.Contains("22_ChallengeLogin/SubmitBtnLabel \"LOGIN\"", play.Output);
		// The newline straight after the type tag shows the password field emptied after the
		// refusal.
		Assert.Contains("22_ChallengeLogin/PasswordText [UITextField]\n", play.Output);
		Assert.DoesNotContain("Logging in...", play.Output);
		Assert.DoesNotContain("LOGOUT", play.Output);
		Assert.Contains("LoginDone\tint\t0", File.ReadAllText(device));
	}

	[Fact]
	public void EmptyOrWrongFieldsAreRefusedBeforeTheServerIsAsked()
	{
		string device = Play.NewDevice(), email = NewEmail();
		// In order: an empty submit, an address without an at sign, a new address, an empty
		// sign-up, then mismatched passwords. Only the new address may reach the server.
		Play play = Play.Run(device, OpenLogin.Concat(new[] { "tap 22_ChallengeLogin/SubmitBtn" }).Concat(Submit("no-at-sign.com"))
			.Concat(Submit(email)).Concat(new[] { "tap 22_ChallengeLogin/SubmitBtn", "type 22_ChallengeLogin/UserNameText Sam",
			"type 22_ChallengeLogin/PasswordText one", "type 22_ChallengeLogin/ReEnterPasswordText two", "tap 22_ChallengeLogin/SubmitBtn", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("22_ChallengeLogin/SubmitBtnLabel \"SIGNUP\"", play.Output);
		Assert.Contains("ErrorPopup/ErrorText \"Password mismatch\"", play.Output);
		Assert.Contains("action=emailvalidate email=" + email, Play.ServerLog);
		Assert.DoesNotContain("no-at-sign", Play.ServerLog);
		Assert.DoesNotContain("emailregister email=" + email, Play.ServerLog);
		Assert.DoesNotContain("LoginDone\tint\t1", File.ReadAllText(device));
	}

	[Fact]
	public void FacebookSignInRegistersThePlayerWithTheirPicture()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, OpenLogin.Concat(new[] { "tap 22_ChallengeLogin/FBloginBtn", "wait 0.4", "show" }).ToArray());
		Assert.False(play.Failed, play.Log);
		Assert.Contains("00_GameModeNew/UserNameText \"HI TEST\"", play.Output);
		string prefs = File.ReadAllText(device);
		Assert.Contains("LoginMode\tstring\tFacebook", prefs);
		// The picture address is built from the Facebook user id; the trailing newline pins it to
		// the end of the saved value.
		Assert.Contains("PicPath\tstring\thttp://graph.facebook.com/" + Facebook.TestUserId + "/picture\n", prefs);
		Assert.Contains("fbFriendsId\tstring\t100000000000002,100000000000003", prefs);
		// The network drops after the connectivity check: with no picture had, the registration is tried and its failure told.
		Play cutOff = Play.RunCutOff(Play.NewDevice(), OpenLogin.Concat(new[] { "tap 22_ChallengeLogin/FBloginBtn", "wait 0.4", "show" }).ToArray());
		Assert.False(cutOff.Failed, cutOff.Log);
		Assert.Contains("ErrorPopup/ErrorText \"Please check your internet connection\"", cutOff.Output);
	}
}
