/*
 * Runs a small login panel that either checks, registers or signs in an email account, or starts a
 * Facebook login and forwards the profile to PHPChallengeIntegrator. The private EmailCheck field
 * drives the email flow: SubmitLogin picks the server call from it, and ResponseFromPHP reads the
 * server's status and moves it from -1 (email not yet checked) to 0 (signup form) or 1 (password
 * login), reshaping the form each time. The Facebook path collects profile fields into phpHash,
 * fetches the profile picture URL, then registers the user. Both paths end in MovetoChallenges,
 * and showChallenges later routes to the next screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

[System.Serializable]
public partial class ChallengeLogin : MonoBehaviour
{
	/// <summary>
	/// Static handle to the most recently awakened panel, set in Awake.
	/// </summary>
	public static ChallengeLogin instance;
	
	public UIButton SubmitBtn;
	public UIButton FBloginBtn;
	public UIButton BackBtn;

	public GameObject FacebookLoginHolder;
	public GameObject EmailLoginHolder;
	
	public SpriteText EmailLabel;	
	public SpriteText UserNameLabel;
	public SpriteText PasswordLabel;
	public SpriteText ReEnterPasswordLabel;
	public SpriteText SubmitBtnLabel;
	public SpriteText RegisterText;
	
	public UITextField EmailText;
	public UITextField UserNameText;
	public UITextField PasswordText;
	public UITextField ReEnterPasswordText;
	
	/// <summary>
	/// True only while the panel is on screen; ShowMe sets it and HideMe clears it.
	/// </summary>
	public bool BackKeyEnable = false;
	
	/// <summary>
	/// EmailCheck holds the email-flow stage: -1 means unchecked, 0 means signup and 1 means login.
	/// LoginType mirrors it as 0, 1 or 2 but is only written in this class.
	/// </summary>
	private int EmailCheck,LoginType;
	private GameObject prefabGO, tempGO;
	/// <summary>
	/// Profile fields gathered for the Facebook registration call; keys are gender, location, name,
	/// fbid, emailID and picture.
	/// </summary>
	private Hashtable phpHash;
	private GameObject preloadGO;


	/// <summary>
	/// Starts hidden, in the unchecked email stage. Button delegates are not wired here;
	/// addEventListener has to be called separately.
	/// </summary>
	protected virtual void Awake() 
    {
		instance = this;
		EmailCheck = -1;
		LoginType = 0;
		HideMe();
	}
	
	public virtual void addEventListener()
    {
		BackBtn.SetValueChangedDelegate(BackPage);
		SubmitBtn.SetValueChangedDelegate(SubmitLogin);
		FBloginBtn.SetValueChangedDelegate(FacebookLogin);
	}
	
	/// <summary>
	/// Resets the form to its first step, the email field alone with a SUBMIT button, whenever the
	/// stage is still -1.
	/// </summary>
	public virtual void ShowMe()
    {
		ClearTextBoxes();
		RegisterText.gameObject.renderer.enabled = false;
		if(EmailCheck == -1)
        {
			EmailLabel.gameObject.transform.localPosition = new Vector3(25,-25,-0.01f);
			EmailText.gameObject.transform.localPosition = new Vector3(30,-35,-0.01f);
			SubmitBtn.gameObject.transform.localPosition = new Vector3(155, -115, -0.01f);
			SubmitBtnLabel.Text = "SUBMIT";
			HideorShowBoxes(false);
		}

		// On standalone and web builds the Facebook block is moved to the hidden position and the
		// email block is shifted to x = -150.
		if(CONTROLLER.TargetPlatform == "standalone" || CONTROLLER.TargetPlatform == "web")
        {
			FacebookLoginHolder.transform.localPosition = CONTROLLER.HIDEPOS;
			EmailLoginHolder.transform.localPosition = EmailLoginHolder.transform.localPosition = new Vector3(-150, EmailLoginHolder.transform.localPosition.y, EmailLoginHolder.transform.localPosition.z);
		}
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;	
	}
	
	public virtual void ClearTextBoxes()
    {
		EmailText.Text = string.Empty;
		UserNameText.Text = string.Empty;
		PasswordText.Text = string.Empty;
		ReEnterPasswordText.Text =  string.Empty;
	}
	
	/// <summary>
	/// Toggles the username and password rows. Hiding only turns off renderers and pushes the text
	/// fields out to x = 3000, keeping their y and z; showing brings them back to x = 75.
	/// </summary>
	public virtual void HideorShowBoxes(System.Boolean _bool)
    {
		UserNameLabel.gameObject.renderer.enabled = _bool;
		PasswordLabel.gameObject.renderer.enabled = _bool;
		ReEnterPasswordLabel.gameObject.renderer.enabled = _bool;
		UserNameText.gameObject.renderer.enabled = _bool;
		PasswordText.gameObject.renderer.enabled = _bool;
		ReEnterPasswordText.gameObject.renderer.enabled = _bool;
		
		if(_bool)
        {
			EmailLabel.gameObject.transform.localPosition = new Vector3(70,-5,-0.01f);
			EmailText.gameObject.transform.localPosition = new Vector3(75,-5,-0.01f);
			UserNameText.gameObject.transform.localPosition = new Vector3(75,UserNameText.gameObject.transform.localPosition.y,UserNameText.gameObject.transform.localPosition.z);
			PasswordText.gameObject.transform.localPosition = new Vector3(75,PasswordText.gameObject.transform.localPosition.y,PasswordText.gameObject.transform.localPosition.z);
			ReEnterPasswordText.gameObject.transform.localPosition = new Vector3(75,ReEnterPasswordText.gameObject.transform.localPosition.y,ReEnterPasswordText.gameObject.transform.localPosition.z);
		}
		else
        {
			UserNameText.gameObject.transform.localPosition = new Vector3(3000,UserNameText.gameObject.transform.localPosition.y,UserNameText.gameObject.transform.localPosition.z);
			PasswordText.gameObject.transform.localPosition = new Vector3(3000,PasswordText.gameObject.transform.localPosition.y,PasswordText.gameObject.transform.localPosition.z);
			ReEnterPasswordText.gameObject.transform.localPosition = new Vector3(3000,ReEnterPasswordText.gameObject.transform.localPosition.y,ReEnterPasswordText.gameObject.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// ResetLogindetails must run before HideMe: HideMe sets EmailCheck to -1, and
	/// ResetLogindetails only undoes the submit button offset while the stage is not -1.
	/// </summary>
	public virtual void BackPage(IUIObject Control)
    {
		ResetLogindetails();
		HideMe();
		if(LandingPage.instance.pageFrom == "landingpage")
			LandingPage.instance.ShowMe();
		else
			MainMenu.instance.ShowMe();
	}
	
	/// <summary>
	/// Each press does the step for the current stage: at -1 it asks the server whether the email
	/// is known, at 0 it registers and at 1 it logs in. The reply arrives later through
	/// ResponseFromPHP.
	/// </summary>
	public virtual void SubmitLogin(IUIObject Control)
    {
		if(EmailText.Text == string.Empty)
			ShowError("Please Enter your email ID");
		else
        {
			bool _email = default(bool);
			// The trimmed email is written back to the field, so the server and later
			// ChallengeLoginData see the same text.
			EmailText.Text = RemoveSpaces(EmailText.Text);
			if(EmailCheck == -1)
            {
				_email = VerifyEmailAddress(EmailText.Text);
				if(_email && EmailText.Text != string.Empty)
					StartCoroutine(PHPChallengeIntegrator.instance.ValidateEmail(EmailText.Text));
				else 
					ShowError("Please enter valid email ID");
			}
			else if(EmailCheck == 0)
            {
				_email = VerifyEmailAddress(EmailText.Text);
				// The username must be 1 to 10 characters after RemoveFirstSpaces. An 11-character
				// name fails here, before any password check.
				if((RemoveFirstSpaces(UserNameText.Text).Length > 10) ||  (RemoveFirstSpaces(UserNameText.Text).Length < 1))
					ShowError("Max character size for username is 10 and Min Character size is 1");
				else if(_email && RemoveFirstSpaces(UserNameText.Text).Length <= 10 && PasswordText.Text == ReEnterPasswordText.Text && PasswordText.Text.Length >= 1)
					StartCoroutine(PHPChallengeIntegrator.instance.EmailRegister(EmailText.Text, RemoveFirstSpaces(UserNameText.Text), ReEnterPasswordText.Text));
				else if(PasswordText.Text.Length < 1)
					ShowError("Please Enter a password");
				else
					ShowError("Password mismatch");
			}
			else if(EmailCheck == 1)
            {
				_email = VerifyEmailAddress(EmailText.Text);
				if(_email)
					StartCoroutine(PHPChallengeIntegrator.instance.EmailLogin(EmailText.Text, PasswordText.Text));
				else 
					ShowError("Please enter valid email ID");
			}
		}
		
	}

	/// <summary>
	/// Status 0 or 1 means something different at each stage. At -1, 0 opens the signup form and 1
	/// opens the password login. At 0, 1 means signup saved and 0 means it failed. At 1, 1 means a
	/// correct password and 0 a wrong one.
	/// </summary>
	public virtual void ResponseFromPHP(System.Int32 Status)
    {
		if(EmailCheck == -1)
        {
			// Signup layout: every row is shown, the email field is locked, and the password row
			// and submit button are moved down to make room for the extra fields.
			if(Status == 0)
            {
				EmailCheck = 0;
				LoginType = 1;
				HideorShowBoxes(true);
				SubmitBtnLabel.Text = "SIGNUP";
				EmailText.controlIsEnabled = false;
				PasswordLabel.gameObject.transform.localPosition = new Vector3(70,-95,-0.01f);
				PasswordText.gameObject.transform.localPosition = new Vector3(75,-105,-0.01f);
				SubmitBtn.gameObject.transform.localPosition = new Vector3(200, -235, -0.01f);
				RegisterText.gameObject.renderer.enabled = true;
			}
			else if(Status == 1)
            {
				// Login layout: only the password row is shown alongside the locked email, and the
				// submit button becomes LOGIN.
				EmailCheck = 1;
				LoginType = 2;
				EmailText.controlIsEnabled = false;
				PasswordLabel.gameObject.renderer.enabled = true;
				PasswordText.gameObject.renderer.enabled = true;
				EmailLabel.gameObject.transform.localPosition = new Vector3(55,-25,-0.01f);
				EmailText.gameObject.transform.localPosition = new Vector3(60,-35,-0.01f);
				PasswordLabel.gameObject.transform.localPosition = new Vector3(55,-75,-0.01f);
				PasswordText.gameObject.transform.localPosition = new Vector3(60,-85,-0.01f);
				SubmitBtnLabel.Text = "LOGIN";
				SubmitBtn.gameObject.transform.localPosition = new Vector3(180, -165, -0.01f);
				RegisterText.gameObject.renderer.enabled = false;
			}
		}
		else if(EmailCheck == 0)
        {
			if(Status == 0)
				ShowError("There seems a problem in saving your data, please resubmit your signup !");
			else if(Status == 1)
            {
				// The passwords are compared again, because the fields stay editable while the
				// request is in flight.
				if(PasswordText.Text == ReEnterPasswordText.Text)
                {
					CONTROLLER.ChallengeLoginData.LoginMode = "Email";
					CONTROLLER.ChallengeLoginData.UserName = RemoveFirstSpaces(UserNameText.Text);
					CONTROLLER.ChallengeLoginData.Email = EmailText.Text;
					MovetoChallenges();
					if(MainMenu.instance != null)
						MainMenu.instance.startGettingUserDetails();
				}
				else
                {
					// The fields are set to a single space, not emptied, before the mismatch error
					// is shown.
					PasswordText.Text = " ";
					ReEnterPasswordText.Text = " ";
					ShowError("The Passwords dont match !");
				}
			}
		}
		else if(EmailCheck == 1)
        {
			// A wrong password clears only the password field and closes any wait indicator,
			// leaving the user on the login stage.
			if(Status == 0)
            {
				PasswordText.Text = string.Empty;
				if(WaitTime.instance != null)
					WaitTime.instance.HideMe();
				ShowError("Incorrect password!");
			}
			if(Status == 1)
            {
				CONTROLLER.ChallengeLoginData.LoginMode = "Email";
				MovetoChallenges();
				if(MainMenu.instance != null)
					MainMenu.instance.startGettingUserDetails();
			}
		}
	}
	
	/// <summary>
	/// Facebook login always begins with a connectivity probe in a coroutine.
	/// </summary>
	public virtual void FacebookLogin(IUIObject Control)
    {
        StartCoroutine(_checkInternet());
	}

    /// <summary>
    /// Shows a connecting popup, then downloads a public page. If the body does not contain the
    /// schema.org markers, it shows a connection error (status 0) and stops; otherwise it starts
    /// the Facebook login.
    /// </summary>
    IEnumerator _checkInternet() {
		showInternetErrorPopup("Connecting...",1);
        WWW download = new WWW("http://www.google.com");
        yield return download;
		string downloadStr = download.text;
		if(downloadStr.IndexOf("schema.org/WebPage") == -1 || !downloadStr.Contains("schema.org")) {
			if(InternetPopup.instance != null) {
				InternetPopup.instance.DisplayError("Please check your internet connection.", 0);    
			}
			yield break;
		}else {
			// Calls FacebookAndroid.logout before a new login is started.
			if(Facebook.instance.accessToken != string.Empty || Facebook.instance.accessToken != null) {
				FacebookAndroid.logout();
			}
			// Sets the controller's timeout flag right before login begins.
			CONTROLLER.isTimedOutDuringLogin = true;
			FacebookIntegrator.instance.login ();
		}

    }
	
	/// <summary>
	/// Loads the InternetPopup prefab, names the instance, places it at (0, 0, 1) and passes it the
	/// text and status, skipping that step if the component is missing.
	/// </summary>
	void showInternetErrorPopup(string _error, int _status){		
		prefabGO = (GameObject)Resources.Load("Prefabs/InternetPopup");               
        tempGO = (GameObject) Instantiate (prefabGO);
        tempGO.name = "InternetPopup";
        tempGO.transform.localPosition = new Vector3 (0, 0, 1);
        InternetPopup msg = (InternetPopup) tempGO.GetComponent("InternetPopup");        
		if(msg != null )
        	msg.DisplayError (_error, _status);	
	}
	
	public virtual void NotSuccessfulFacebookLogin(string error)
    {	
		ShowError(error);
	}
	
	/// <summary>
	/// Puts a preload overlay on screen, then asks FacebookUI for the user's name.
	/// </summary>
	public virtual void SuccessfulFacebookLogin()
    {
		prefabGO = (GameObject) Resources.Load("Prefabs/19_Preload");
		preloadGO = (GameObject) Instantiate (prefabGO);
		preloadGO.name = "19_Preload";
		preloadGO.transform.localPosition = new Vector3 (0, 0, 1);
		FacebookUI.GetUserName();
	}
	
	/// <summary>
	/// Handles a graph result that is either a Dictionary&lt;string, object&gt; or, via
	/// GoForHashtable, a Hashtable. Missing or empty first_name and email become empty strings in
	/// ChallengeLoginData; gender and location default to empty in phpHash.
	/// </summary>
	public virtual void ReceivedSuccessfulGraphRequest(object obj)
    {
		phpHash = new Hashtable();
		string fbid = string.Empty;
		CONTROLLER.inAppLog("ReceivedSuccessfulGraphRequest = " + obj);
		Dictionary<string, object> dict = obj as Dictionary<string, object>;
		// Any other object type goes to GoForHashtable, which reports an SDK error if the object
		// is not a Hashtable either.
		if(dict == null) {
			GoForHashtable(obj);
		}
		else {
			CONTROLLER.inAppLog("Retrieved Dictionary");
			if (dict.ContainsKey("first_name"))
	        {
				CONTROLLER.inAppLog("name = " + dict["first_name"].ToString());
				if(dict["first_name"].ToString() != string.Empty)
					CONTROLLER.ChallengeLoginData.UserName = dict["first_name"].ToString();
				else
					CONTROLLER.ChallengeLoginData.UserName = string.Empty;
	        }
			if (dict.ContainsKey("id"))
	        {
				CONTROLLER.inAppLog("id = " + dict["id"].ToString());
				if(dict["id"].ToString() != string.Empty)
					fbid = dict["id"].ToString();
			}
			if (dict.ContainsKey("email"))
	        {
				CONTROLLER.inAppLog("email = " + dict["email"].ToString());
				if(dict["email"].ToString() != string.Empty)
					CONTROLLER.ChallengeLoginData.Email = dict["email"].ToString();
				else
					CONTROLLER.ChallengeLoginData.Email = string.Empty;
	        }
			if (dict.ContainsKey("gender"))
	        {
				CONTROLLER.inAppLog("gender = " + dict["gender"].ToString());
				if(dict["gender"].ToString() != string.Empty)
					phpHash.Add("gender", dict["gender"].ToString());
				else
					phpHash.Add("gender", string.Empty);
	        }
			else
				phpHash.Add("gender", string.Empty);
				
			// Location is read from a nested dictionary's name entry, for example location =
			// {name: "Paris"} stores "Paris".
			if (dict.ContainsKey("location") )
	        {
				Dictionary<string, object> newDict = dict["location"] as Dictionary<string, object>;
				CONTROLLER.inAppLog("location = " + newDict);
			 	if (newDict.ContainsKey("name"))
	        	{
					CONTROLLER.inAppLog("name = " + newDict["name"].ToString());
					phpHash.Add("location", newDict["name"].ToString());
	        	}
				else
					phpHash.Add("location", string.Empty);
			}
			else
				phpHash.Add("location", string.Empty);
			CONTROLLER.inAppLog("End of retrieving");
			CONTROLLER.inAppLog("After destroying");
			// phpHash is created anew at the start of each call, so every Add here inserts a key
			// only once per call.
			phpHash.Add("name", CONTROLLER.ChallengeLoginData.UserName);
			phpHash.Add("fbid", fbid);
			phpHash.Add("emailID", CONTROLLER.ChallengeLoginData.Email);
			// The Facebook id goes into a graph URL asking for the large picture; getURL fetches
			// it and passes the reply to ProfilePicDisplay.
			string url = "http://graph.facebook.com/"+phpHash["fbid"]+"?fields=id,name,picture.type(large)";
			StartCoroutine(getURL(url));
		}
	}

	
	/// <summary>
	/// Same extraction as the Dictionary branch, but for Hashtable results, and into a freshly
	/// created phpHash.
	/// </summary>
	private void GoForHashtable(object obj) {
		phpHash = new Hashtable();
		string fbid = string.Empty;
		CONTROLLER.inAppLog("GoForHashtable = " + obj);
		Hashtable newHashtable = obj as Hashtable;
		CONTROLLER.inAppLog("ht = " + newHashtable);
		if(newHashtable == null) {
			NotSuccessfulFacebookLogin("There seems to be some problem with facebook SDK! Please try again later");
			return;
		}
		
		if (newHashtable.ContainsKey("first_name"))
        {
			CONTROLLER.inAppLog("name = " + newHashtable["first_name"].ToString());
			if(newHashtable["first_name"].ToString() != string.Empty)
				CONTROLLER.ChallengeLoginData.UserName = newHashtable["first_name"].ToString();
			else
				CONTROLLER.ChallengeLoginData.UserName = string.Empty;
        }
		if (newHashtable.ContainsKey("id"))
        {
		CONTROLLER.inAppLog("id = " + newHashtable["id"].ToString());
		if(newHashtable["id"].ToString() != string.Empty)
			fbid = newHashtable["id"].ToString();
		}
		if (newHashtable.ContainsKey("email"))
        {
			CONTROLLER.inAppLog("email = " + newHashtable["email"].ToString());
			if(newHashtable["email"].ToString() != string.Empty)
				CONTROLLER.ChallengeLoginData.Email = newHashtable["email"].ToString();
			else
				CONTROLLER.ChallengeLoginData.Email = string.Empty;
        }
		if (newHashtable.ContainsKey("gender"))
        {
			CONTROLLER.inAppLog("gender = " + newHashtable["gender"].ToString());
			if(newHashtable["gender"].ToString() != string.Empty)
				phpHash.Add("gender", newHashtable["gender"].ToString());
			else
				phpHash.Add("gender", string.Empty);
        }
		else
			phpHash.Add("gender", string.Empty);
			
		if (newHashtable.ContainsKey("location") )
        {
			Hashtable newHash = newHashtable["location"] as Hashtable;
			CONTROLLER.inAppLog("location = " + newHash);
		 	if (newHash.ContainsKey("name"))
        	{
				CONTROLLER.inAppLog("name = " + newHash["name"].ToString());
				phpHash.Add("location", newHash["name"].ToString());
        	}
			else
				phpHash.Add("location", string.Empty);
		}
		else
			phpHash.Add("location", string.Empty);
		CONTROLLER.inAppLog("End of retrieving");
		CONTROLLER.inAppLog("After destroying");
			phpHash.Add("name", CONTROLLER.ChallengeLoginData.UserName);
			phpHash.Add("fbid", fbid);
			phpHash.Add("emailID", CONTROLLER.ChallengeLoginData.Email);
			string url = "http://graph.facebook.com/"+phpHash["fbid"]+"?fields=id,name,picture.type(large)";
			StartCoroutine(getURL(url));
	}
	
	/// <summary>
	/// Waits for the download, then passes the raw response text to ProfilePicDisplay.
	/// </summary>
	public virtual IEnumerator getURL(string _url)
    {
        WWW www = new WWW(_url);
        yield return www;		
		ProfilePicDisplay(www.text);
    }
	
	/// <summary>
	/// Completes phpHash with the picture URL and starts the Facebook registration, then requests
	/// the friend list.
	/// </summary>
	private void ProfilePicDisplay(string jsonData)
    {
		var N = JSON.Parse(jsonData);
    	// Reads picture.data.url from the JSON; if parsing returns null, the picture is stored as
    	// an empty string.
    	phpHash.Add("picture", N == null ? string.Empty : N["picture"]["data"]["url"].Value);
		CONTROLLER.ChallengeMyPic = phpHash["picture"] as string;
		CONTROLLER.inAppLog ("facebook credentials = "+phpHash["name"]+" :: "+phpHash["fbid"]+" :: "+phpHash["emailID"]+" :: "+phpHash["gender"]+" :: "+phpHash["picture"]+" :: "+phpHash["location"]);
		StartCoroutine(PHPChallengeIntegrator.instance.FacebookRegister(phpHash));
		FacebookUI.GetFriendlist();
	}


	/// <summary>
	/// Marks the session as a Facebook login before the shared post-login steps.
	/// </summary>
	public virtual void MoveFbUsertoChallenges()
    {
		CONTROLLER.ChallengeLoginData.LoginMode = "Facebook";
		MovetoChallenges();
	}
	
	/// <summary>
	/// Shared post-login steps: turns off push sending, registers the device, saves the login mode
	/// and requests the user details tagged "successlogin".
	/// </summary>
	public virtual void MovetoChallenges()
    {
		CONTROLLER.canSendPushNotification = false;
		StartCoroutine(PHPChallengeIntegrator.instance.RegisterUserDevice());
		SavePlayerPrefs.SetChallengeLoginMode();
		StartCoroutine(PHPChallengeIntegrator.instance.UserDetails("successlogin"));
	}
	
	/// <summary>
	/// Closes any wait or preload screens, resets and hides this panel, then opens the screen
	/// matching where the user came from.
	/// </summary>
	public virtual void showChallenges()
    {
		if(WaitTime.instance != null)
			WaitTime.instance.HideMe();
		
		if(PreloaderScreen.instance != null)
			PreloaderScreen.instance.hideMe();
		
		ResetLogindetails();
		HideMe();

		// The final else pairs with this outer if, so ChallengeHome opens for any other source
		// page. With the landing page as source, yourturn uses layout 1, theirturn uses layout 2,
		// createchallenge opens SelectGame, and any other event returns to the landing page.
		if(LandingPage.instance.pageFrom == "landingpage")
        	if(LandingPage.instance.eventName == "yourturn")
			{
				ChallengeScreenScript.instance.ResetSizeandPosition();
				ChallengeScreenScript.instance.SetSizeandPosition(1);
				ChallengeScreenScript.instance.ShowMe();
			}
			else if(LandingPage.instance.eventName == "theirturn")
			{
				ChallengeScreenScript.instance.ResetSizeandPosition();
				ChallengeScreenScript.instance.SetSizeandPosition(2);
				ChallengeScreenScript.instance.ShowMe();
			}
			else if(LandingPage.instance.eventName == "createchallenge")
				SelectGame.instance.ShowMe();
			else
				LandingPage.instance.ShowMe();
		else
			ChallengeHome.instance.ShowMe();
	}
	
	/// <summary>
	/// Loads, names and places an ErrorPopup at (0, 0, 1) and shows the message. The prefabGO and
	/// tempGO fields are shared with showInternetErrorPopup.
	/// </summary>
	void ShowError(string str) {
		prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup");               
        tempGO = (GameObject) Instantiate (prefabGO);
        tempGO.name = "ErrorPopup";
        tempGO.transform.localPosition = new Vector3 (0, 0, 1); 
        ErrorMsg msg = (ErrorMsg) tempGO.GetComponent("ErrorMsg");
        msg.DisplayError (str);
	}
	
	/// <summary>
	/// Needs exactly one '@' and at least one '.' after it, with a non-empty last segment; the part
	/// before '@' is not checked.
	/// </summary>
	public virtual bool VerifyEmailAddress(string address)
    {
		string[] mail = null;
		string[] temp = null;
		mail = address.Split ('@');
		return mail.Length == 2 && (temp = mail [1].Split ('.')).Length >= 2 && temp [temp.Length - 1].Length > 0;
	}
	
	public virtual void ResetLogindetails()
    {
		// Moves the submit button up by 150 only when a later stage was reached, before EmailCheck
		// is set back to -1.
		if(EmailCheck != -1)
			SubmitBtn.gameObject.transform.localPosition = new Vector3(SubmitBtn.gameObject.transform.localPosition.x, SubmitBtn.gameObject.transform.localPosition.y+150, SubmitBtn.gameObject.transform.localPosition.z);
		EmailCheck = -1;
		LoginType = 0;
		HideorShowBoxes(false);
		EmailText.controlIsEnabled = true;
	}
	
	/// <summary>
	/// Hiding always drops the email flow back to the unchecked stage, so the next ShowMe starts
	/// from the email step.
	/// </summary>
	public virtual void HideMe()
    {
		EmailCheck = -1;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
	}

	/// <summary>
	/// The device back key works like the on-screen back button.
	/// </summary>
	public virtual void BackKeySelected() => BackPage(BackBtn);
	
}
