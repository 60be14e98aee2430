// The Facebook calls: sign-in, the player's profile and friend list, on the Prime31 Facebook plug-in.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plug-in answers later: the sign-in through FacebookManager's events (FacebookIntegrator
/// listens), the profile and the friends through the graph request's completion handler.
/// </summary>
public class FacebookUI
{
	/// <summary>
	/// Asks the player to sign in, with the email and location that the challenge sign-up sends on.
	/// </summary>
	public static void ShowFBLogin()
	{
		FacebookAndroid.loginWithReadPermissions(new string[] { "email", "user_location" });
	}

	/// <summary>
	/// Reads the signed-in player's profile ("me") and hands it to the challenge login page
	/// (22_ChallengeLogin) as ReceivedSuccessfulGraphRequest; a failure goes to its
	/// NotSuccessfulFacebookLogin and closes the loading screen.
	/// </summary>
	public static void GetUserName()
	{
		Facebook.instance.graphRequest("me", delegate(string error, object result)
		{
			GameObject page = GameObject.Find("22_ChallengeLogin");
			if (page == null)
			{
				return;
			}
			if (error != null)
			{
				if (PreloaderScreen.instance != null)
				{
					PreloaderScreen.instance.hideMe();
				}
				page.SendMessage("NotSuccessfulFacebookLogin", error);
			}
			else
			{
				page.SendMessage("ReceivedSuccessfulGraphRequest", result);
			}
		});
	}

	/// <summary>
	/// Keeps the ids of the player's Facebook friends, comma separated, in CONTROLLER.FbFriendIDStr
	/// and saves them: the game server's friend list (fbfriendlist) is asked for with them.
	/// </summary>
	public static void GetFriendlist()
	{
		Facebook.instance.graphRequest("me/friends", delegate(string error, object result)
		{
			Dictionary<string, object> dict = result as Dictionary<string, object>;
			if (error != null || dict == null || !dict.ContainsKey("data"))
			{
				return;
			}
			List<string> ids = new List<string>();
			foreach (object friend in (List<object>)dict["data"])
			{
				ids.Add(((Dictionary<string, object>)friend)["id"].ToString());
			}
			CONTROLLER.FbFriendIDStr = string.Join(",", ids.ToArray());
			if (LoadPlayerPrefs.instance != null)
			{
				LoadPlayerPrefs.instance.setFbFriendsId();
			}
		});
	}
}
