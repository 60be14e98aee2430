//Bind tracking codes and push page views and events

using UnityEngine;

[System.Serializable]
public class GoogleAnalyticsBinder : MonoBehaviour {
	
	[System.NonSerialized]
	public static GoogleAnalyticsBinder instance;
	
	void Awake()
	{
		// Later instances overwrite this static reference.
		instance = this;
	}
	
	void Start () {
	    // In the editor the object is destroyed, so no tracking code is set and no Flurry session
	    // starts there.
	    if( Application.isEditor )
	        Destroy( this.gameObject );
	    else{
			// Only the facebook store sets a Google tracking code. Each android, kindle or samsung
			// store and version pair gets its own Flurry key, and any other store starts no Flurry
			// session.
			if(CONTROLLER.STORE=="facebook")
				Google.analytics.trackingCode = "YOUR_GA_TRACKING_CODE";
		    if(CONTROLLER.isFreeVersion && CONTROLLER.STORE=="android")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_ANDROID_FREE", false, true);
			else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE=="android")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_ANDROID_PAID", false, true);
			else if(CONTROLLER.isFreeVersion && CONTROLLER.STORE=="kindle")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_KINDLE_FREE", false, true);
			else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE=="kindle")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_KINDLE_PAID", false, true);
			else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE=="samsung")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_SAMSUNG_PAID", false, true);
			else if(CONTROLLER.isFreeVersion && CONTROLLER.STORE=="samsung")
				FlurryAndroid.onStartSession("YOUR_FLURRY_KEY_SAMSUNG_FREE", false, true);
		}
	}
	
	public void PostPage()
	{
		string platform = null;
		platform=CONTROLLER.STORE;
		// android is reported as googlePlay. For example, TargetPlatform android, STORE android, a
		// free build and the MainMenu scene give /android/googlePlay/Free/Menu/ and the Flurry
		// event Menu/.
		if(platform=="android")
			platform="googlePlay";
		var trackingpage = "/" + CONTROLLER.TargetPlatform + "/"+ platform +"/";
			if(CONTROLLER.isFreeVersion)
				trackingpage+="Free/";
			else
				trackingpage+="Paid/";
		
		// In any scene other than these three, the path ends at Free/ or Paid/ and the Flurry
		// event name is empty.
		string eventstring=string.Empty;
		if(Application.loadedLevelName=="Preloader")
		{
				trackingpage+="GameLaunch/";
                eventstring="GameLaunch/";
		}
		else if(Application.loadedLevelName=="MainMenu")
		{	
				trackingpage+="Menu/";
                eventstring="Menu/";
		}
		else if(Application.loadedLevelName=="Ground")
		{
				trackingpage+="Game/";
                eventstring="Game/";
		}
	
			Google.analytics.logPageView( trackingpage );
            FlurryAndroid.logEvent(eventstring);
		FlurryAndroid.onPageView();
	}
	
	public void PostEvent( string @event )
	{
		string platform = null;
		platform=CONTROLLER.STORE;
		if(platform=="android")
			platform="googlePlay";
		var trackingpage = "/" + CONTROLLER.TargetPlatform + "/"+  platform +"/";
		
			if(CONTROLLER.isFreeVersion)
				trackingpage+="Free/";
			else
				trackingpage+="Paid/";
		
		// Builds the same path as PostPage, but the Preloader prefix is Preloader/ instead of
		// GameLaunch/. In other scenes eventstring stays null, so the Flurry name is just the
		// event.
		string eventstring=null;
		if(Application.loadedLevelName=="Preloader")
		{
				trackingpage+="GameLaunch/";
				eventstring="Preloader/";
		}
		else if(Application.loadedLevelName=="MainMenu")
		{	
				trackingpage+="Menu/";
                eventstring="Menu/";
		}
		else if(Application.loadedLevelName=="Ground")
		{
				trackingpage+="Game/";
                eventstring="Game/";
		}
	
			// The second argument uses the raw STORE value, so android appears here as /android,
			// not googlePlay.
			Google.analytics.logEvent( trackingpage, "/"+CONTROLLER.STORE, @event );
			FlurryAndroid.logEvent(eventstring+@event);
	}
}
