// Stand-in for the Prime31 Facebook Android plug-in: a local test user signs in, and Graph API requests are answered from the request.
using System;
using System.Collections.Generic;
using UnityEngine;

// Events the game subscribes to but this stand-in never has cause to raise.
#pragma warning disable 67

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}

public class FacebookAndroid
{
	public static void init(bool printKeyHash)
	{
		Facebook.Calls.Add("init");
	}

	public static void login()
	{
		loginWithReadPermissions(new string[0]);
	}

	/// <summary>The test user always accepts: the session opens on the next frame.</summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		Facebook.Calls.Add("login " + string.Join(",", permissions));
		PluginCallbacks.Later(FacebookManager.OpenSession);
	}

	public static bool isSessionValid()
	{
		return !string.IsNullOrEmpty(Facebook.instance.accessToken);
	}

	public static void logout()
	{
		Facebook.Calls.Add("logout");
		Facebook.instance.accessToken = string.Empty;
	}
}

public class FacebookManager : MonoBehaviour
{
	public static event Action sessionOpenedEvent;
	public static event Action<Prime31.P31Error> loginFailedEvent;

	internal static void OpenSession()
	{
		Facebook.instance.accessToken = "token-" + Facebook.TestUserId;
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}
}

/// <summary>
/// The Graph API side. "me" is the test user (id TestUserId, name TestUserName), "me/friends" lists the
/// test friends under "data", and any other id is a user of that id. Answers come on the next frame as
/// Dictionary&lt;string, object&gt;, or an error text when no session is open or the path is unknown.
/// </summary>
public class Facebook
{
	public const string TestUserId = "100000000000001";
	public const string TestUserName = "Test User";
	static readonly string[,] friends = { { "100000000000002", "Friend One" }, { "100000000000003", "Friend Two" } };

	public static readonly Facebook instance = new Facebook();
	/// <summary>Sign-ins, graph requests and posts, one line each.</summary>
	public static readonly CallLog Calls = new CallLog("Facebook");

	public string accessToken = string.Empty;

	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		Calls.Add("graphRequest " + graphPath);
		string path = graphPath.Split('?')[0].Trim('/');
		object result = null;
		string error = null;
		if (!FacebookAndroid.isSessionValid())
			error = "No Facebook session is open";
		else if (path == "me")
			result = User(TestUserId, TestUserName, true);
		else if (path == "me/friends")
		{
			List<object> list = new List<object>();
			for (int i = 0; i < friends.GetLength(0); i++)
				list.Add(User(friends[i, 0], friends[i, 1], false));
			result = new Dictionary<string, object> { { "data", list } };
		}
		else if (path.Length > 0 && path.IndexOf('/') < 0)
		{
			string name = path == TestUserId ? TestUserName : "User " + path;
			for (int i = 0; i < friends.GetLength(0); i++)
				if (friends[i, 0] == path)
					name = friends[i, 1];
			result = User(path, name, false);
		}
		else
			error = "Unknown graph path " + graphPath;
		PluginCallbacks.Later(delegate { completionHandler(error, result); });
	}

	public void postMessage(string message, Action<string, object> completionHandler)
	{
		Calls.Add("postMessage " + message);
		string error = FacebookAndroid.isSessionValid() ? null : "No Facebook session is open";
		object result = error != null ? null : new Dictionary<string, object> { { "id", TestUserId + "_" + Calls.Count } };
		PluginCallbacks.Later(delegate { completionHandler(error, result); });
	}

	static Dictionary<string, object> User(string id, string name, bool full)
	{
		Dictionary<string, object> user = new Dictionary<string, object> { { "id", id }, { "name", name } };
		if (full)
		{
			string[] parts = name.Split(' ');
			user["first_name"] = parts[0];
			user["last_name"] = parts[parts.Length - 1];
			user["email"] = name.Replace(' ', '.').ToLowerInvariant() + "@example.com";
			user["gender"] = "male";
			user["location"] = new Dictionary<string, object> { { "id", "1" }, { "name", "Mumbai, India" } };
		}
		return user;
	}
}
