/*
 * Keeps one object alive across scenes that connects the Facebook plugin to the game's screens and
 * also opens rating, feedback and page links. Awake publishes the static instance, and each time
 * scene 0 loads the Android Facebook SDK is started if a network is reachable. OnEnable and
 * OnDisable attach and detach handlers for the plugin's session-opened and login-failed events.
 * Those handlers hide InternetPopup and use SendMessage to tell the object named
 * "22_ChallengeLogin" the result. LoginFailed also logs out, clears the Facebook settings in
 * CONTROLLER, saves them and shows the shared error popup, which also reports the outcome of a
 * wall post.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FacebookIntegrator : MonoBehaviour {
	
	[System.NonSerialized]
	public static FacebookIntegrator instance;
	
	private string facebookStr;
	private int AchivedID;
	
	void Awake()
	{
		// Each Awake replaces the static instance with the newest object, and DontDestroyOnLoad
		// keeps this one through scene changes, so its event handlers stay attached.
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnLevelWasLoaded (int level){
		// Runs whenever build index 0 is loaded. Without a connection the SDK init is skipped, but
		// the 30 fps cap is still applied.
		if(level==0){
			if(Application.internetReachability!=NetworkReachability.NotReachable)
				FacebookAndroid.init(true);
			Application.targetFrameRate=30;
		}
	}
	
	/// <summary>
	/// Keep these subscriptions paired with the removals in OnDisable; otherwise a disable and
	/// re-enable would attach each handler twice to the static events.
	/// </summary>
	protected virtual void OnEnable(){
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
	}
	
	public void OnDisable(){
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
	}
	
	public void sessionOpenedEvent(){
		SuccessfulLogin();
	}
	
	/// <summary>
	/// The plugin's error object is ignored and the listener always gets the same fixed text. With
	/// SendMessage's default options, Unity logs an error if no component on that object has a
	/// matching method.
	/// </summary>
	public void loginFailedEvent( Prime31.P31Error primeerror ){
		if (InternetPopup.instance != null)
			InternetPopup.instance.hideMe();
		var eventUpdate = GameObject.Find("22_ChallengeLogin");
		if (eventUpdate != null)
			eventUpdate.SendMessage ("NotSuccessfulFacebookLogin", "Login failed. Please try again.");
	}
	
	
	public void login(){
		FacebookUI.ShowFBLogin();
	}
	
	/// <summary>
	/// Follows the same path as loginFailedEvent, but sends SuccessfulFacebookLogin with no
	/// argument.
	/// </summary>
	public void SuccessfulLogin(){
		if (InternetPopup.instance != null)
			InternetPopup.instance.hideMe();
		var eventUpdate = GameObject.Find("22_ChallengeLogin");
		if (eventUpdate != null)
			eventUpdate.SendMessage ("SuccessfulFacebookLogin");
	}
	
	/// <summary>
	/// Unlike loginFailedEvent, this resets the stored Facebook state. It logs out and turns off
	/// FacebookVal and postToFB, then persists the change through SavePlayerPrefs so the reset
	/// lasts.
	/// </summary>
	public void LoginFailed(string error){
		if (InternetPopup.instance != null)
			InternetPopup.instance.hideMe();
		FacebookAndroid.logout();
		CONTROLLER.FacebookVal = 0;
		CONTROLLER.postToFB=false;
        SavePlayerPrefs.SetSettingsList();
		// An empty message or a single space resets quietly with no popup. For example,
		// LoginFailed(" ") only logs out and saves.
		if(error!=string.Empty && error!=" "){
			
			GameObject  ErorrPopup  = (GameObject)Resources.Load("Prefabs/ErrorPopup");
			GameObject  ErrorMessage  = (GameObject)Instantiate(ErorrPopup);
			ErrorMessage.name="ErrorPopup";
			var Msg  = (ErrorMsg)ErrorMessage.GetComponent("ErrorMsg");
			// Moves the popup to local x 0, y 0, z 0.5, the same placement ShowErrorPopup uses.
			Vector3 position = ErrorMessage.transform.localPosition;
			position.x=0;
			position.y=0;
			position.z=0.5f;
			ErrorMessage.transform.localPosition = position;
			if(Msg!=null)
				Msg.DisplayError(error);
		}
	}
	
	public void LogOutFB(){
		FacebookAndroid.logout();
	}
	
	public void GetUserName(){
		FacebookUI.GetUserName();
	}
	
	public void ReceivedUserName(string username){
		CONTROLLER.username = username; 
	}
	
	/// <summary>
	/// When both keys hold non-empty text, name is applied second and wins over first_name. When
	/// neither does, username keeps its previous value.
	/// </summary>
	public void ReceivedGraphRequest(object obj ){
		var result = obj as Hashtable;
		if(result.ContainsKey("first_name") && result["first_name"].ToString()!=string.Empty)
			CONTROLLER.username = result["first_name"].ToString(); 
		if(result.ContainsKey("name") && result["name"].ToString()!=string.Empty)
			CONTROLLER.username = result["name"].ToString();
	}
	
	public void PostToFriendsWall(){
			// link starts as null, and += on a null string behaves as if it were empty. If STORE
			// matches none of the five branches, null is what gets posted.
			string link =null;
		
		if(CONTROLLER.STORE=="android")
		{
			link += "Hey, Im playing my favourite cricket game on my android device where i can challenge my friends. I would like you to get this game on your device and play cricket challenge with me." + "\n\n";
			link += "Check it out in the Google Play Store" +"\n" +
							"https://market.android.com/details?id=com.solvira.wcc_pr" + "\n" +
							"https://market.android.com/details?id=com.solvira.wcc_lt";
		}
			else if(CONTROLLER.STORE=="kindle")
			{
				link += "Hey, Im playing my favourite cricket game on my kindle device where i can challenge my friends. I would like you to get this game on your device and play cricket challenge with me."+ "\n\n"; 
				link += "Check it out in Amazon Store"+"\n"+"http://www.amazon.com/gp/mas/dl/android?p=com.solvira.wcc_pr" + "\n" +
							"http://www.amazon.com/gp/mas/dl/android?p=com.solvira.wcc_lt";
			}
			else if(CONTROLLER.STORE=="samsung")
			{
					link += "Hey, Im playing my favourite cricket game on my samsung device where i can challenge my friends. I would like you to get this game on your device and play cricket challenge with me." + "\n\n";

					link += "Check it out in Samsung App Store" +"\n" +"http://apps.samsung.com/mercury/topApps/topAppsDetail.as?productId=000000477816" + "\n" +
						"http://apps.samsung.com/mercury/topApps/topAppsDetail.as?productId=000000492917";
			}
			else if(CONTROLLER.STORE=="iphone"){
					link += "Hey, Im playing my favourite cricket game on my iphone where i can challenge my friends. I would like you to get this game on your device and play cricket challenge with me." + "\n\n";

					link += "Check it out in itunes for iphone" + "\n"+	"http://itunes.apple.com/app/world-cricket-championship/id440214051?mt=8" + "\n" + 
						"https://itunes.apple.com/app/world-cricket-championship/id486287740?mt=8";
			}
			else if(CONTROLLER.STORE=="ipad"){
				link += "Hey, Im playing my favourite cricket game on my ipad where i can challenge my friends. I would like you to get this game on your device and play cricket challenge with me." + "\n\n";
				link += "Check it out in itunes for ipad" + "\n" + "http://itunes.apple.com/app/world-cricket-championship/id434810900?mt=8" + "\n" +
						"https://itunes.apple.com/app/world-cricket-championship/id486287740?mt=8";
			}
		
		// The plugin reports the outcome through completionHandleronFriendsWall.
		Facebook.instance.postMessage( 
					link,
					completionHandleronFriendsWall);
	}
	
	/// <summary>
	/// Shows the error of a failed post, else the success popup; the result is not inspected.
	/// </summary>
	public void completionHandleronFriendsWall( string error, object result )
	{
	  if (!string.IsNullOrEmpty(error))
	    ShowErrorPopup(error);
	  else
	    ShowErrorPopup("Successfully posted on your wall");
	}

	public void LikeFacebookPage(){
		
		EtceteraAndroid.showWebView("http://www.facebook.com/WorldCricketChampionship");
		// The web view is requested on every platform, and the external browser opens only when
		// TargetPlatform is neither ios nor android.
		if (CONTROLLER.TargetPlatform != "ios" && CONTROLLER.TargetPlatform != "android") Application.OpenURL("http://www.facebook.com/WorldCricketChampionship");
	}
	
	public void RateThisApp(){
		string titleRateThisApp = "Do you like this game?";
		string messageRateThisApp = "Please rate and review the game!";
		
		
		// Only the android and kindle stores show a prompt. The last argument is false for android
		// and true for kindle, whatever isFreeVersion is.
		if(CONTROLLER.STORE=="android")
				if(CONTROLLER.isFreeVersion)
					EtceteraAndroid.askForReviewNow(titleRateThisApp,messageRateThisApp,false);
				else
					EtceteraAndroid.askForReviewNow(titleRateThisApp,messageRateThisApp,false);
		if(CONTROLLER.STORE=="kindle")
			if(CONTROLLER.isFreeVersion)
					EtceteraAndroid.askForReviewNow(titleRateThisApp,messageRateThisApp,true);
				else
					EtceteraAndroid.askForReviewNow(titleRateThisApp,messageRateThisApp,true);
			
	}
	
	public void sendFeedback(){
		string to="feedback@cricketgame.example";
		string subject="WCC-Feedback";
		string body=string.Empty;
		
		// In the editor a mailto URL with body "Hi" goes to the desktop mail client, while on a
		// device the native composer opens with an empty body.
		if(Application.isEditor)
			Application.OpenURL("mailto:feedback@cricketgame.example?subject=WCC-Feedback&body=Hi");
		else
			EtceteraAndroid.showEmailComposer(to, subject, body, false);
	}

	/// <summary>
	/// The prefab is loaded and instantiated again on every call, so repeated calls stack several
	/// popups. The text is shown only if an ErrorMsg component is found.
	/// </summary>
	void ShowErrorPopup(string errorStr){
		GameObject  ErorrPopup  = Resources.Load("Prefabs/ErrorPopup") as GameObject;
		GameObject  ErrorMessage  = (GameObject)Instantiate(ErorrPopup);
		ErrorMessage.name="ErrorPopup";
		var Msg  = ErrorMessage.GetComponent("ErrorMsg") as ErrorMsg;
		Vector3 position = ErrorMessage.transform.localPosition;
		position.x=0;
		position.y=0;
		position.z=0.5f;
		ErrorMessage.transform.localPosition = position;
		if(Msg!=null)
			Msg.DisplayError(errorStr);
	}
}
