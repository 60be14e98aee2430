// Stand-in for the Samsung AdHub plug-in: records each request in Calls; no ad is fetched or drawn.
using System.Collections.Generic;

public class AdHubSamsung
{
	public static readonly CallLog Calls = new CallLog("AdHub");

	public static void initAdHub(string bannerId, string interstitialId, string appId, int bannerPosition, int bannerSize, bool testMode)
	{
		Calls.Add("initAdHub " + bannerId + " " + interstitialId + " " + appId + " " + bannerPosition + " " + bannerSize + " " + testMode);
	}

	public static void showBannerAd(bool show)
	{
		Calls.Add("showBannerAd " + show);
	}

	public static void showInterstitialAd(bool show)
	{
		Calls.Add("showInterstitialAd " + show);
	}
}
