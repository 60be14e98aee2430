// Stand-in for the Prime31 Google Cloud Messaging plug-in: registration answers with an id made from the sender id; no pushes arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

// Events the game subscribes to but this stand-in never has cause to raise.
#pragma warning disable 67

public class GoogleCloudMessaging
{
	/// <summary>Every request, one line each.</summary>
	public static readonly CallLog Calls = new CallLog("GoogleCloudMessaging");

	/// <summary>Registration succeeds on the next frame with the id "gcm-" + senderId.</summary>
	public static void register(string senderId)
	{
		Calls.Add("register " + senderId);
		PluginCallbacks.Later(delegate { GoogleCloudMessagingManager.Registered("gcm-" + senderId); });
	}

	public static void cancelAll()
	{
		Calls.Add("cancelAll");
	}

	/// <summary>No notification is waiting, so nothing is delivered.</summary>
	public static void checkForNotifications()
	{
		Calls.Add("checkForNotifications");
	}
}

public class GoogleCloudMessagingManager : MonoBehaviour
{
	public static event Action<Dictionary<string, object>> notificationReceivedEvent;
	public static event Action<string> registrationSucceededEvent;
	public static event Action<string> registrationFailedEvent;

	internal static void Registered(string registrationId)
	{
		if (registrationSucceededEvent != null)
			registrationSucceededEvent(registrationId);
	}
}
