// Stand-in for the Prime31 Etcetera Android plug-in: native alerts, the review prompt, web view, mail composer and photo picker.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroid
{
	/// <summary>Every request, one line each.</summary>
	public static readonly CallLog Calls = new CallLog("Etcetera");

	// The plug-in works on Android only: on another platform its calls do nothing.
	static bool Called(string call)
	{
		if (Application.platform != RuntimePlatform.Android)
			return false;
		Calls.Add(call);
		return true;
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		if (Called("showAlert " + title + " | " + message + " | " + positiveButton))
			EtceteraAndroidManager.Open(title, message, false, positiveButton);
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		if (Called("askForReviewNow " + title + " | " + message + " | " + isAmazonAppStore))
			EtceteraAndroidManager.Open(title, message, true, EtceteraAndroidManager.RateButton, "Later", EtceteraAndroidManager.NeverButton);
	}

	public static void resetAskForReview()
	{
		Called("resetAskForReview");
	}

	public static void showWebView(string url)
	{
		Called("showWebView " + url);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Called("showEmailComposer " + toAddress + " | " + subject + " | " + text + " | " + isHTML);
	}

	/// <summary>The camera "takes" a blank picture of the asked size.</summary>
	public static void promptToTakePhoto(int desiredWidth, int desiredHeight, string name)
	{
		if (Called("promptToTakePhoto " + desiredWidth + "x" + desiredHeight + " " + name))
			EtceteraAndroidManager.Picked(false, name, desiredWidth, desiredHeight);
	}

	/// <summary>The album "gives" a blank picture of the asked size.</summary>
	public static void promptForPictureFromAlbum(int desiredWidth, int desiredHeight, string name)
	{
		if (Called("promptForPictureFromAlbum " + desiredWidth + "x" + desiredHeight + " " + name))
			EtceteraAndroidManager.Picked(true, name, desiredWidth, desiredHeight);
	}
}

public class EtceteraAndroidManager : MonoBehaviour
{
	public const string RateButton = "Rate it now";
	public const string NeverButton = "Don't ask again";

	public static event Action<string> alertButtonClickedEvent;
	public static event Action<string, Texture2D> photoChooserSucceededEvent;
	public static event Action<string, Texture2D> albumChooserSucceededEvent;
	public static event Action askForReviewDontAskAgainEvent;
	public static event Action askForReviewWillOpenMarketEvent;

	/// <summary>The last alert shown: title, message and its buttons in brackets.</summary>
	public static string LastAlert;

	/// <summary>Whether that alert is still on screen (no button pressed yet).</summary>
	public static bool AlertOpen { get; private set; }

	static bool reviewOpen;

	internal static void Open(string title, string message, bool review, params string[] buttons)
	{
		LastAlert = title + "\n" + message + "\n[" + string.Join("] [", buttons) + "]";
		AlertOpen = true;
		reviewOpen = review;
	}

	/// <summary>
	/// The user presses a button of the open alert, which closes it. A plain alert reports the button's
	/// text through alertButtonClickedEvent; the review prompt reports RateButton and NeverButton through
	/// its own events. With no alert open nothing happens.
	/// </summary>
	public static void PressAlertButton(string text)
	{
		if (!AlertOpen)
			return;
		AlertOpen = false;
		if (!reviewOpen)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(text);
		}
		else if (string.Equals(text, RateButton, StringComparison.OrdinalIgnoreCase))
		{
			if (askForReviewWillOpenMarketEvent != null)
				askForReviewWillOpenMarketEvent();
		}
		else if (string.Equals(text, NeverButton, StringComparison.OrdinalIgnoreCase))
		{
			if (askForReviewDontAskAgainEvent != null)
				askForReviewDontAskAgainEvent();
		}
	}

	internal static void Picked(bool fromAlbum, string name, int width, int height)
	{
		PluginCallbacks.Later(delegate
		{
			Action<string, Texture2D> handler = fromAlbum ? albumChooserSucceededEvent : photoChooserSucceededEvent;
			if (handler != null)
				handler(name, new Texture2D(width, height, TextureFormat.ARGB32, false));
		});
	}
}
