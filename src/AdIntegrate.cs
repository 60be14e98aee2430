/*
 * Sets up banner and interstitial ads for the free build on Android, choosing AdMob or Samsung
 * AdHub from the CONTROLLER.STORE value. Awake publishes the component as a static instance,
 * classifies the device by screen height, spawns a FocusChecker object and keeps itself across
 * scene loads. Start, and each resume outside the Preloader scene, runs InitAdIntegrate.
 * InitAdIntegrate creates ads only while the build is free, CONTROLLER.receivedAdEvent is false
 * and the network is reachable. Other code then shows or hides the banner and requests or displays
 * interstitials through the static instance.
 */
using UnityEngine;
using System;

[Serializable]
public class AdIntegrate : MonoBehaviour
{
	[NonSerialized]
	public static AdIntegrate instance;
	public bool bannerOnBottom;
	public bool allowLandscapeOrientations;
	public string adMob_PublisherID;
	public string iPad_PublisherID;
	public string iPhone_PublisherID;
	/// <summary>
	/// Either "tablet" or "phone", set in Awake and read only by CreateSamsungAdhub to choose the
	/// AdHub setup.
	/// </summary>
	private string _deviceType;

	public AdIntegrate()
	{
		adMob_PublisherID = "ADMOB_PUBLISHER_ID";
	}

	protected void Awake()
	{
		AdIntegrate.instance = this;
		CONTROLLER.adType = "admob";
		// A 768-pixel-tall screen counts as a tablet, and a 480-pixel one as a phone.
		if (Screen.height >= 700) _deviceType = "tablet";
		else _deviceType = "phone";
		GameObject prefab = Resources.Load("Prefabs/FocusChecker") as GameObject;
		GameObject focusChecker = (GameObject)Instantiate(prefab);
		focusChecker.name = "FocusChecker";
		DontDestroyOnLoad(this);
	}

	protected void Start()
	{
		InitAdIntegrate();
	}

	protected void OnApplicationPause(bool focusStatus)
	{
		// Unity passes false when the app resumes, so ads are set up again on return, except while
		// the Preloader scene is loaded.
		if (!focusStatus && Application.loadedLevelName != "Preloader") InitAdIntegrate();
	}

	public void InitAdIntegrate()
	{
		if (CONTROLLER.isFreeVersion && !CONTROLLER.receivedAdEvent && Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (CONTROLLER.STORE != "samsung") CreateAdMobAds();
			else
			{
				if (CONTROLLER.STORE == "samsung") CreateSamsungAdhub();
			}
		}
	}

	public void adViewDidChange(bool adDidShow)
	{
	}

	public void CreateAdMobAds()
	{
		CONTROLLER.adType = "admob";
		AdMobAndroid.init(adMob_PublisherID);
		// Each call from resume removes the handlers before adding them, so they are subscribed once.
		AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
		AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
	}

	public void CreateSamsungAdhub()
	{
		if (CONTROLLER.STORE == "samsung")
		{
			// The tablet and phone calls differ only in the fifth argument.
			if (_deviceType == "tablet") AdHubSamsung.initAdHub("ADHUB_BANNER_ID", "ADHUB_INTERSTITIAL_ID", string.Empty, 1, 3, false);
			else AdHubSamsung.initAdHub("ADHUB_BANNER_ID", "ADHUB_INTERSTITIAL_ID", string.Empty, 1, 0, false);

			AdHubSamsung.showBannerAd(true);
		}
	}

	public void HideAd()
	{
		// AdMobAndroid.hideBanner takes true to hide, so ShowAd passes false to show; the Samsung
		// call instead takes true to show.
		if (CONTROLLER.STORE == "samsung") AdHubSamsung.showBannerAd(false);
		else AdMobAndroid.hideBanner(true);
	}

	public void ShowAd()
	{
		if (CONTROLLER.STORE == "samsung") AdHubSamsung.showBannerAd(true);
		else AdMobAndroid.hideBanner(false);
	}

	public void RequestInterestialAd()
	{
		if (CONTROLLER.isFreeVersion && CONTROLLER.STORE != "samsung") AdMobAndroid.requestInterstital(adMob_PublisherID);
	}

	public void ShowInterestialAd()
	{
		if (CONTROLLER.isFreeVersion)
		{
			if (CONTROLLER.STORE != "samsung")
			{
				// Displays only when AdMob reports a loaded interstitial, so RequestInterestialAd
				// must have run earlier or this call does nothing.
				if (AdMobAndroid.isInterstitalReady()) AdMobAndroid.displayInterstital();
			}
			else if (CONTROLLER.STORE == "samsung") AdHubSamsung.showInterstitialAd(true);
		}
	}

	/// <summary>
	/// These handlers only log the AdMob callbacks; none of them changes any state.
	/// </summary>
	public void receivedAdEvent()
	{
		Debug.Log("receivedAdEvent");
	}

	public void interstitialDismissingScreenEvent()
	{
		Debug.Log("interstitialDismissingScreenEvent");
	}

	public void interstitialFailedToReceiveAdEvent(string _error)
	{
		Debug.Log("interstitialFailedToReceiveAdEvent = " + _error);
	}

	public void interstitialLeavingApplicationEvent()
	{
		Debug.Log("interstitialLeavingApplicationEvent");
	}

	public void interstitialPresentingScreenEvent()
	{
		Debug.Log("interstitialPresentingScreenEvent");
	}

	public void interstitialReceivedAdEvent()
	{
		Debug.Log("interstitialReceivedAdEvent");
	}
}
