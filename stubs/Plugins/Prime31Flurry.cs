// Stand-in for the Prime31 Flurry Android analytics plug-in: records each call in Calls.
using System.Collections.Generic;

public class FlurryAndroid
{
	public static readonly CallLog Calls = new CallLog("Flurry");

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Calls.Add("onStartSession " + apiKey + " " + initializeAds + " " + enableTestAds);
	}

	public static void logEvent(string eventName)
	{
		Calls.Add("logEvent " + eventName);
	}

	public static void onPageView()
	{
		Calls.Add("onPageView");
	}
}
