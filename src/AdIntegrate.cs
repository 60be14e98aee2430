using UnityEngine;
using System;
using Boo.Lang.Runtime;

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
	private string _deviceType;

	public AdIntegrate()
	{
		adMob_PublisherID = "ADMOB_PUBLISHER_ID";
	}

	protected void Awake()
	{
		AdIntegrate.instance = this;
		CONTROLLER.adType = "admob";
		// Screens 700 pixels or taller count as tablets; this picks the Samsung banner layout in
		// CreateSamsungAdhub.
		bool flag1 = Screen.height >= 700;
		if (flag1) _deviceType = "tablet";
		else _deviceType = "phone";
		// Loads the FocusChecker prefab from Resources and names the clone, so a missing prefab
		// breaks startup here.
		GameObject obj1 = Resources.Load(string.@Concat("Prefabs", "/", "FocusChecker")) as GameObject;
		GameObject obj2 = (GameObject)Instantiate(obj1);
		obj2.name = "FocusChecker";
		// Keeps the static instance alive across scene loads so ad calls from other scenes still
		// reach it.
		DontDestroyOnLoad(this);
	}

	protected void Start()
	{
		InitAdIntegrate();
	}

	/// <summary>
	/// Unity passes true when pausing, so ads are re-initialised only on resume, and never while on
	/// the Preloader scene.
	/// </summary>
	protected void OnApplicationPause(bool focusStatus)
	{
		bool flag1 = !focusStatus;
		if (flag1 && Application.loadedLevelName != "Preloader") InitAdIntegrate();
	}

	public void InitAdIntegrate()
	{
		bool flag = true;
		// Ads are set up only in the free edition, when no ad has been received yet and the
		// network is reachable.
		bool flag1 = CONTROLLER.isFreeVersion == flag && !CONTROLLER.receivedAdEvent && Application.internetReachability != NetworkReachability.NotReachable;
		if (flag1)
		{
			// Samsung builds use AdHub and every other store uses AdMob; exactly one of the two
			// networks is set up.
			bool flag2 = CONTROLLER.STORE != "samsung";
			if (flag2) CreateAdMobAds();
			else
			{
				bool flag3 = CONTROLLER.STORE == "samsung";
				if (flag3) CreateSamsungAdhub();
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
		bool flag1 = CONTROLLER.STORE == "samsung";
		if (flag1)
		{
			bool flag2 = _deviceType == "tablet";
			// The only difference between tablet and phone is the fifth argument, 3 versus 0.
			if (flag2) AdHubSamsung.initAdHub("ADHUB_BANNER_ID", "ADHUB_INTERSTITIAL_ID", string.Empty, 1, 3, false);
			else AdHubSamsung.initAdHub("ADHUB_BANNER_ID", "ADHUB_INTERSTITIAL_ID", string.Empty, 1, 0, false);

			AdHubSamsung.showBannerAd(true);
		}
	}

	public void HideAd()
	{
		bool flag1 = CONTROLLER.STORE == "samsung";
		if (flag1) AdHubSamsung.showBannerAd(false);
		else AdMobAndroid.hideBanner(true);
	}

	public void ShowAd()
	{
		bool flag1 = CONTROLLER.STORE == "samsung";
		if (flag1) AdHubSamsung.showBannerAd(true);
		else AdMobAndroid.hideBanner(false);
	}

	public void RequestInterestialAd()
	{
		bool flag = true;
		bool flag1 = CONTROLLER.isFreeVersion == flag && CONTROLLER.STORE != "samsung";
		// Samsung interstitials are not requested ahead; ShowInterestialAd shows them directly.
		if (flag1) AdMobAndroid.requestInterstital(adMob_PublisherID);
	}

	public void ShowInterestialAd()
	{
		bool flag = true;
		bool flag1 = CONTROLLER.isFreeVersion == flag;
		if (flag1)
		{
			bool flag2 = CONTROLLER.STORE != "samsung";
			if (flag2)
			{
				// AdMob shows an interstitial only if one has already loaded; otherwise nothing
				// happens.
				bool flag3 = AdMobAndroid.isInterstitalReady() == flag;
				if (flag3) AdMobAndroid.displayInterstital();
			}
			else if (CONTROLLER.STORE == "samsung") AdHubSamsung.showInterstitialAd(true);
		}
	}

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
		Debug.Log(RuntimeServices.op_Addition("interstitialFailedToReceiveAdEvent = ", _error));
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
