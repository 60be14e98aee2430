// Stand-in for the Prime31 AdMob Android plug-in: records each request in Calls; no ad is fetched or drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

// Events the game subscribes to but this stand-in never has cause to raise.
#pragma warning disable 67

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	TopCenter
}

public class AdMobAndroid
{
	public static readonly CallLog Calls = new CallLog("AdMob");
	static bool interstitialLoaded;

	public static void init(string publisherId)
	{
		Calls.Add("init " + publisherId);
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Calls.Add("createBanner " + type + " " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		Calls.Add("hideBanner " + shouldHide);
	}

	/// <summary>The requested interstitial counts as loaded until it is displayed.</summary>
	public static void requestInterstital(string publisherId)
	{
		Calls.Add("requestInterstital " + publisherId);
		interstitialLoaded = true;
	}

	public static bool isInterstitalReady()
	{
		return interstitialLoaded;
	}

	public static void displayInterstital()
	{
		Calls.Add("displayInterstital");
		interstitialLoaded = false;
	}
}

public class AdMobAndroidManager : MonoBehaviour
{
	public static event Action receivedAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
}
