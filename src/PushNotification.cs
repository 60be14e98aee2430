/*
 * Registers the device for Google Cloud Messaging on the android store and handles its callbacks
 * and the review-prompt events. Awake sets a persistent singleton and picks a sender ID for the
 * free or paid version. Start registers with that ID and subscribes the handlers. A successful
 * registration stores the ID in CONTROLLER, and RegisterDeviceToPHP sends it only if that ID is
 * non-empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boo.Lang;

[Serializable]
public class PushNotification : MonoBehaviour {
	[NonSerialized]
	public static PushNotification instance;
	
	string senderID;
	
	protected void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
		
		if (CONTROLLER.isFreeVersion) {
			senderID = "YOUR_FREE_VERSION_GCM_SENDER_ID";
		}
		else {
			senderID = "YOUR_PAID_VERSION_GCM_SENDER_ID";
		}
	}

	protected void Start ()
	{
		if (CONTROLLER.STORE == "android")
			GoogleCloudMessaging.register (senderID);
		
		EnabledEvents ();
	}
	
	void EnabledEvents ()
	{
		if (CONTROLLER.STORE == "android") {
			GoogleCloudMessagingManager.notificationReceivedEvent
									+= this.notificationReceivedEvent;
			GoogleCloudMessagingManager.registrationSucceededEvent
									+= this.registrationSucceededEvent;
			GoogleCloudMessagingManager.registrationFailedEvent
									+= this.registrationFailedEvent;
			EtceteraAndroidManager.askForReviewDontAskAgainEvent 
									+= askForReviewDontAskAgainEvent;
			EtceteraAndroidManager.askForReviewWillOpenMarketEvent
									+= askForReviewWillOpenMarketEvent;
		}
	}
	
	public void notificationReceivedEvent (Dictionary<string, object> dict)
	{
		// Any incoming notification clears all displayed notifications.
		GoogleCloudMessaging.cancelAll ();
	}
	
	public void registrationSucceededEvent (string registrationId)
	{
		CONTROLLER.deviceRegistrationID = registrationId;
		GoogleCloudMessaging.checkForNotifications ();
	}
	
	public void RegisterDeviceToPHP ()
	{
		// With no stored registration ID, nothing is sent.
		if (CONTROLLER.deviceRegistrationID != null && CONTROLLER.deviceRegistrationID != string.Empty) {
			StartCoroutine(PHPChallengeIntegrator.instance.RegisterUserDevice());
		}
	}
	
	public void registrationFailedEvent (string error)
	{
	}
	
	public void askForReviewDontAskAgainEvent ()
	{
		// Both review outcomes hide the rate button when the settings page exists and otherwise
		// record the status in saved preferences.
		if (SettingsPage.instance != null)
			SettingsPage.instance.hideRateThisAppButton ();
		else
			SavePlayerPrefs.setAskForReviewStatus ();
	}
	
	public void askForReviewWillOpenMarketEvent ()
	{
		if (SettingsPage.instance != null)
			SettingsPage.instance.hideRateThisAppButton ();
		else
			SavePlayerPrefs.setAskForReviewStatus ();
	}
}
