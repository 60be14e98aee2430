using UnityEngine;
using System.Collections;

[System.Serializable]
public class PHPChallengeIntegrator : MonoBehaviour {
    /// <summary>
    /// Static handle assigned in Awake. If more than one component awakes, the last one to do so
    /// overwrites the earlier ones.
    /// </summary>
    public static PHPChallengeIntegrator instance;

    protected virtual void Awake() {
        // Assigned before any coroutine can run, so callers can start coroutines through instance
        // as soon as the object exists.
        instance = this;
        // Keeps the integrator alive across scene loads, including the MainMenu load in
        // ResetChallengeDetails, so coroutines running on it are not cut off by a scene change.
        DontDestroyOnLoad(this.gameObject);
    }

    //-------------------- B. EMAIL SIGN UP screen ---------------------------
    //--- 1. Validate Email PHP ---
    public virtual IEnumerator ValidateEmail(string email) {
        // Posts the email under action "emailvalidate". A WaitTime preloader covers the request
        // and is removed as soon as the reply arrives, whether or not it failed.
        CONTROLLER.XMLLog("ValidateEmail = " + email);
        GameObject tempGO = ShowPreloader("Validating email...");

        WWWForm form = new WWWForm();
        form.AddField("action", "emailvalidate");
        form.AddField("email", email);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        // Suspends the coroutine until the request finishes. On a transport failure download.error
        // holds a non-empty message.
        yield return download;

        // The preloader is destroyed before the error check, so it never outlives the request on
        // either branch.
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        // Assigned on both the error and success paths, before any parse call. Every request
        // coroutine below does the same.
        XMLReader.PHPChallengeHandler = this.gameObject;
        CONTROLLER.XMLLog("ValidateEmail error = " + download.error + " :: " + download.text);
        // A transport error ends the coroutine here with a popup, and the XML parse step is
        // skipped.
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection.");
            yield break;
        }

        XMLReader.ValidateEmailXML(download.text);
    }




    //--- 2. Validate Email RESPONSE ---
    public virtual void EmailValidateResponse(int status) {
        // Status -1 is checked first and shows a server error, which leaves CONTROLLER.isTimedOut
        // untouched. Otherwise a pending timeout clears the flag and rebuilds the login screen by
        // hiding and re-showing it, and the status is ignored. Any other case, for example status
        // 1 with no timeout, goes to ChallengeLogin.ResponseFromPHP(1).
        CONTROLLER.XMLLog("EmailValidateResponse = " + status);

        if (status == -1)
            this.ShowErrorPopup("There is an connection error with the server. Please try again");
        else if (CONTROLLER.isTimedOut) {
            // The flag is cleared before the screen is rebuilt, so the next response is handled
            // normally rather than as another timeout.
            CONTROLLER.isTimedOut = false;
            ChallengeLogin.instance.HideMe();
            ChallengeLogin.instance.ShowMe();
        }
        else
            ChallengeLogin.instance.ResponseFromPHP(status);
    }




    //--- 3. Register User PHP ---
    public virtual IEnumerator EmailRegister(string email, string username, string password) {
        // Only the email and username are logged, not the password. The form adds username,
        // password and CONTROLLER.STORE to the email.
        CONTROLLER.XMLLog("EmailRegister = " + email + " :: " + username);
        GameObject tempGO = ShowPreloader("Registering email...");


        WWWForm form = new WWWForm();
        form.AddField("action", "emailregister");
        form.AddField("email", email);
        form.AddField("username", username);
        form.AddField("password", password);
        form.AddField("store", CONTROLLER.STORE);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (tempGO != null)
            GameObject.Destroy(tempGO);

        CONTROLLER.XMLLog("EmailRegister error = " + download.error + " :: " + download.text);
        // Here the handler is assigned after logging, but still before the error check, as in the
        // other requests.
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.EmailRegisterXML(download.text);
    }





    //--- 4. Register Output ---
    public virtual void EmailRegisterResponse(System.Collections.Hashtable htable) {
        // The table is read by string keys: "3" marks a server connection error when it converts
        // to -1, "2" is the user id, and "1" is the status passed on. Convert.ToInt32 turns a
        // missing key into 0, so an absent "3" is not treated as an error.
        CONTROLLER.XMLLog("EmailRegisterResponse = " + htable);

        if (System.Convert.ToInt32(htable["3"]) == -1)
            this.ShowErrorPopup("There is an connection error with the server. Please try again");
        else if (CONTROLLER.isTimedOut) {
            CONTROLLER.isTimedOut = false;
            ChallengeLogin.instance.HideMe();
            ChallengeLogin.instance.ShowMe();
        }
        else {
            // The uid is stored before ResponseFromPHP runs, so code reached from there sees it.
            // UserDetails and the other requests below read CONTROLLER.ChallengeMyUid to identify
            // the user.
            CONTROLLER.ChallengeMyUid = (string)htable["2"];
            ChallengeLogin.instance.ResponseFromPHP(System.Convert.ToInt32(htable["1"]));
        }
    }
    //-------------------- B. EMAIL SIGN UP screen ---------------------------



    //---------------------- A. Common --------------------------------------
    //--- 1. Login PHP ---
    public virtual IEnumerator EmailLogin(string email, string password) {
        // Posts email, password and store under action "emaillogin". The log line omits the
        // password.
        CONTROLLER.XMLLog("EmailLogin = " + email);
        GameObject tempGO = ShowPreloader("Logging in...");

        WWWForm form = new WWWForm();
        form.AddField("action", "emaillogin");
        form.AddField("email", email);
        form.AddField("password", password);
        form.AddField("store", CONTROLLER.STORE);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("EmailLogin error = " + download.error + " :: " + download.text);
        XMLReader.PHPChallengeHandler = this.gameObject;
        // The preloader is destroyed only on this error branch. After a reply it stays up, and
        // EmailLoginResponse hides it through WaitTime.instance on the -1 and timeout paths.
        if (!string.IsNullOrEmpty(download.error)) {
            if (tempGO != null)
                GameObject.Destroy(tempGO);

            this.ShowErrorPopup("Please check your internet connection.");
            yield break;
        }

        XMLReader.EmailLoginXML(download.text);
    }



    //--- 2. Login Output ---
    public virtual void EmailLoginResponse(int status) {
        // Same three-way decision as EmailValidateResponse. It also hides the WaitTime preloader
        // kept alive by EmailLogin, and on timeout it closes ChallengeHome as well before
        // rebuilding the login screen.
        CONTROLLER.XMLLog("EmailLoginResponse = " + status);

        if (status == -1) {
            // Null-checked because the WaitTime object may already have been removed.
            if (WaitTime.instance != null)
                WaitTime.instance.HideMe();

            this.ShowErrorPopup("There is an connection error with the server. Please try again");
        }
        else if (CONTROLLER.isTimedOut) {
            if (WaitTime.instance != null)
                WaitTime.instance.HideMe();

            CONTROLLER.isTimedOut = false;
            // ChallengeHome.instance and ChallengeLogin.instance are not null-checked, so both
            // screens must exist when a timeout is handled.
            ChallengeHome.instance.HideMe();
            ChallengeLogin.instance.HideMe();
            ChallengeLogin.instance.ShowMe();
        }
        else
            ChallengeLogin.instance.ResponseFromPHP(status);
    }



    //--- 3. Show Prompt For Photo ---
    public virtual void PromptForPhoto() {
        // Sends no request and only instantiates the photo prompt prefab at z 0.5. The prefab must
        // exist under Resources, since the loaded object is instantiated without a check.
        GameObject tempPrefab = Resources.Load("Prefabs/PromptForPhoto") as GameObject;
        GameObject tempGO = (GameObject)GameObject.Instantiate(tempPrefab);
        tempGO.name = "PromptForPhoto";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
    }



    //--- 4. Upload Photo PHP ---
    public virtual IEnumerator UploadImage() {
        CONTROLLER.XMLLog("UploadImage ");
        // The back key is disabled for the length of the upload. This method re-enables it only on
        // a transport error; the success path calls AccountSettings.imageUploaded instead.
        if (AccountSettings.instance != null)
            AccountSettings.instance.BackKeyEnable = false;

        GameObject tempGO = ShowPreloader("Image uploading...");


        WWWForm form = new WWWForm();
        form.AddField("action", "uploadimage");
        form.AddField("uid", CONTROLLER.ChallengeMyUid);
        // Encodes CONTROLLER.MyProfileImage, filled by LoadProfileImageIntoTexture, as PNG. The
        // file name is built from the uid, so uid "42" gives "image/42.png".
        form.AddBinaryData("image", CONTROLLER.MyProfileImage.EncodeToPNG(), "image/" + CONTROLLER.ChallengeMyUid + ".png");

        // Uses the separate CONTROLLER.UploadImagePHP endpoint rather than PHPChallengeURL.
        WWW download = new WWW(CONTROLLER.UploadImagePHP, form);
        yield return download;

        CONTROLLER.XMLLog("UploadImage error " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            if (AccountSettings.instance != null)
                AccountSettings.instance.BackKeyEnable = true;
            // An upload error shows a popup and skips the parse, so UploadImageXMLResponse is not
            // reached from this path.
            this.ShowErrorPopup("We could not save your profile picture. Please check your internet connection.");
            yield break;
        }

        XMLReader.UploadImageXML(download.text);
    }


    //--- 5. Upload Photo Output ---
    public virtual void UploadImageXMLResponse(int status) {
        // The status is only logged. imageUploaded is called for every value, including -1.
        CONTROLLER.XMLLog("UploadImageXMLResponse = " + status);
        if (AccountSettings.instance != null)
            AccountSettings.instance.imageUploaded();
    }
    //---------------------- A. Common --------------------------------------




    //-------------------- C. FACEBOOK LOGIN ---------------------------------
    //--- 1. Facebook Register PHP ---
    public virtual IEnumerator FacebookRegister(System.Collections.Hashtable phpHash) {
        // Creates no preloader of its own. Its error path only hides PreloaderScreen.instance if
        // one exists.
        CONTROLLER.XMLLog("FacebookRegister");

        WWWForm form = new WWWForm();
        form.AddField("action", "facebookregister");
        // Each of the six keys must be present and non-null, because ToString is called on each
        // value. A missing key throws NullReferenceException before any request is sent.
        form.AddField("username", phpHash["name"].ToString());
        form.AddField("fbuserid", phpHash["fbid"].ToString());
        form.AddField("emailid", phpHash["emailID"].ToString());
        form.AddField("gender", phpHash["gender"].ToString());
        form.AddField("picture", phpHash["picture"].ToString());
        form.AddField("location", phpHash["location"].ToString());
        form.AddField("store", CONTROLLER.STORE);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        // The handler is set before the error check, as in the other requests, so it is assigned
        // even when the request fails.
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.FacebookRegisterXML(download.text);
    }





    //--- 2. Facebook Register Output ---
    public virtual void FacebookRegisterResponse(int status) {
        // Status -1 and a pending timeout both hide PreloaderScreen.instance first. The timeout
        // path then clears the flag and rebuilds the login screen, closing ChallengeHome too.
        CONTROLLER.XMLLog("FacebookRegisterResponse = " + status);

        if (status == -1) {
            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            this.ShowErrorPopup("There is an connection error with the server. Please try again");
        }
        else if (CONTROLLER.isTimedOut) {
            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            CONTROLLER.isTimedOut = false;
            ChallengeHome.instance.HideMe();
            ChallengeLogin.instance.HideMe();
            ChallengeLogin.instance.ShowMe();
        }
        else {
            // On success the main menu starts fetching user details if it is loaded, and
            // ChallengeLogin moves the Facebook user on. Unlike EmailRegisterResponse, no uid is
            // stored here.
            if (MainMenu.instance != null)
                MainMenu.instance.startGettingUserDetails();

            ChallengeLogin.instance.MoveFbUsertoChallenges();
        }
    }
    //-------------------- C. FACEBOOK LOGIN ---------------------------------

    //-------------------- D. User Details ---------------------------------
    //--- 1. User Details PHP ---
    public virtual IEnumerator UserDetails(string callType) {
        // Without a uid the request is skipped entirely. An empty string still passes this check.
        if (CONTROLLER.ChallengeMyUid == null)
            yield break;

        // callType "refresh" shows a preloader and an error popup on failure, and "successlogin"
        // opens the challenge screen. Any other value, such as the "auto" used by
        // HideChallengeResponse and the buddy responses, runs silently.
        CONTROLLER.XMLLog("UserDetails");

        GameObject tempGO = null;
        if (callType == "refresh")
            tempGO = ShowPreloader("Fetching data...");

        WWWForm form = new WWWForm();
        form.AddField("action", "userdetails");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        // The ctype field is always "daysleft".
        form.AddField("ctype", "daysleft");

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("UserDetails error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            // Only a "refresh" call reports a network failure. The silent calls end here without
            // telling the user.
            if (callType == "refresh")
                this.ShowErrorPopup("No internet connection. Challenges could not be retrived.");

            yield break;
        }

        // The challenge screen is opened before XMLReader.ChallengeXML parses the reply, so it
        // appears before the data is loaded.
        if (callType == "successlogin" && ChallengeLogin.instance != null)
            ChallengeLogin.instance.showChallenges();

        XMLReader.ChallengeXML(download.text);
    }





    //--- 2. User Details response ---
    public virtual void ChallengeXMLResponse(int status) {
        // On -1 the popup appears only when CONTROLLER.showChallengedPopup is set. Otherwise
        // ChallengeHome shows its popup and the challenge screen is told the XML is loaded.
        CONTROLLER.XMLLog("ChallengeXMLResponse = " + status);

        if (status == -1) {
            if (CONTROLLER.showChallengedPopup)
                this.ShowErrorPopup("No internet connection. Challenges could not be retrived.");
        }
        else {
            // This early return skips the reset at the end, so showChallengedPopup keeps its value
            // while ChallengeHome is not loaded.
            if (ChallengeHome.instance == null) {
                return;
            }
            else {
                ChallengeHome.instance.ChallengePopup();
                // ChallengeScreenScript.instance is not checked, so it must exist whenever
                // ChallengeHome does.
                ChallengeScreenScript.instance.XMLLoaded();
            }
        }

        // Reached on the -1 path and on the loaded path. It clears the flag so the failure popup
        // shows at most once for each time the flag is set.
        CONTROLLER.showChallengedPopup = false;
    }
    //-------------------- D. User Details ---------------------------------

    //---------------------- E. Find Opponent --------------------------------------
    //--- 1. FB friends PHP ---
    public virtual IEnumerator FacebookFriends(string id) {
        // Sends both the stored uid and the given Facebook id under action "fbfriendlist".
        CONTROLLER.XMLLog("FacebookFriends = " + id);

        GameObject tempGO = ShowPreloader("Getting Facebook friends...");

        WWWForm form = new WWWForm();
        form.AddField("action", "fbfriendlist");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("id", id);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("FacebookFriends error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.FBFriendXML(download.text);
    }




    //--- 2. FB friends Response ---
    public virtual void FacebookFriendsResponse(int status) {
        CONTROLLER.XMLLog("FacebookFriendsResponse = " + status);

        if (status == -1) {
            // Here -1 is treated as an expired session. The user is logged out of challenges and
            // MainMenu reloads after a two-second delay.
            ShowErrorPopup("Session expired... please relogin");
            StartCoroutine(ResetChallengeDetails());
        }
        else
            ChallengeScreenScript.instance.PlayerListLoaded();
    }




    //--- 3. Email PHP ---
    public virtual IEnumerator EmailOpponent(string email) {
        // Looks up an opponent by email under action "emailOpponent".
        CONTROLLER.XMLLog("EmailOpponent = " + email);

        GameObject tempGO = ShowPreloader("Searching...");

        WWWForm form = new WWWForm();
        form.AddField("action", "emailOpponent");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("email", email);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("EmailOpponent error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            // The back key is re-enabled on a transport error. On success it is left for
            // EmailOpponentResponse.
            ChallengeScreenScript.instance.BackKeyEnable = true;
            yield break;
        }

        XMLReader.EmailOpponentXML(download.text);
    }




    //--- 4. Email Response ---
    public virtual void EmailOpponentResponse(int status) {
        // Statuses -1, 0 and 2 each show their own message and re-enable the back key. Every other
        // value, such as 1, moves to a new challenge and leaves the back key as it is.
        CONTROLLER.XMLLog("EmailOpponentResponse = " + status);

        if (status == -1) {
            this.ShowErrorPopup("Connection Error");
            ChallengeScreenScript.instance.BackKeyEnable = true;
        }
        else if (status == 0) {
            this.ShowErrorPopup("Sorry.. We couldn't find any opponent with the given email id");
            ChallengeScreenScript.instance.BackKeyEnable = true;
        }
        else if (status == 2) {
            this.ShowErrorPopup("You cannot search an opponent with your email id");
            ChallengeScreenScript.instance.BackKeyEnable = true;
        }
        else
            ChallengeScreenScript.instance.MovetoNewChallenge();
    }




    //--- 5. Random Opponent PHP ---
    public virtual IEnumerator RandomOpponent() {
        // Asks for a random opponent list under action "randommultiple".
        CONTROLLER.XMLLog("RandomOpponent");

        GameObject tempGO = ShowPreloader("Getting random list...");

        WWWForm form = new WWWForm();
        form.AddField("action", "randommultiple");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (tempGO != null)
            GameObject.Destroy(tempGO);

        CONTROLLER.XMLLog("RandomOpponent error = " + download.error + " :: " + download.text);
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            ChallengeScreenScript.instance.BackKeyEnable = true;
            yield break;
        }

        XMLReader.RandomOpponentXML(download.text);
    }




    //--- 6. Random Opponent Response ---
    public virtual void RandomOpponentResponse(int status) {
        CONTROLLER.XMLLog("RandomOpponentResponse = " + status);
        // Statuses 0 and -1 both count as a connection error, and any other value loads the player
        // list. The back key is re-enabled after either branch.
        if ((status == 0) || (status == -1))
            this.ShowErrorPopup("Connection Error");
        else
            ChallengeScreenScript.instance.PlayerListLoaded();

        ChallengeScreenScript.instance.BackKeyEnable = true;
    }




    //--- 7. Friends List PHP ---
    public virtual IEnumerator BuddyList() {
        // Fetches the user's buddy list under action "buddylist". The error path mirrors
        // RandomOpponent.
        CONTROLLER.XMLLog("BuddyList");

        GameObject tempGO = ShowPreloader("Getting friends list...");

        WWWForm form = new WWWForm();
        form.AddField("action", "buddylist");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("BuddyList error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            ChallengeScreenScript.instance.BackKeyEnable = true;
            yield break;
        }

        XMLReader.BuddyListXML(download.text);
    }




    //--- 8. Friends List Response ---
    public virtual void BuddyListXMLResponse(int status) {
        CONTROLLER.XMLLog("BuddyListXMLResponse = " + status);
        // Same mapping as RandomOpponentResponse: 0 or -1 is an error, anything else loads the
        // list, and the back key is always restored.
        if ((status == 0) || (status == -1))
            this.ShowErrorPopup("Connection Error");
        else
            ChallengeScreenScript.instance.PlayerListLoaded();

        ChallengeScreenScript.instance.BackKeyEnable = true;
    }





    //--- 9. Recently Played List PHP ---
    public virtual IEnumerator RecentlyPlayedList() {
        // Fetches recently played opponents under action "recentplayed".
        CONTROLLER.XMLLog("RecentlyPlayedList");

        GameObject tempGO = ShowPreloader("Getting recently played match info...");

        WWWForm form = new WWWForm();
        form.AddField("action", "recentplayed");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("RecentlyPlayedList error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            ChallengeScreenScript.instance.BackKeyEnable = true;
            yield break;
        }

        XMLReader.RecentlyPlayedListXML(download.text);
    }




    //--- 10. Recently Played List Response ---
    public virtual void RecentlyPlayedListResponse(int status) {
        CONTROLLER.XMLLog("RecentlyPlayedListResponse = " + status);
        // Same status handling as the other list responses, with the back key restored in all
        // cases.
        if ((status == 0) || (status == -1))
            this.ShowErrorPopup("Connection Error");
        else
            ChallengeScreenScript.instance.PlayerListLoaded();

        ChallengeScreenScript.instance.BackKeyEnable = true;
    }
    //---------------------- E. Find Opponent --------------------------------------




    //-------------------- F. Send Challenge ---------------------------------
    //--- 1. New Challenge PHP ---
    public virtual IEnumerator NewChallenge(string comment, string oppuid) {
        // Builds a new-challenge form from the current match state in CONTROLLER and the chosen
        // opponent uid.
        CONTROLLER.XMLLog("NewChallenge = " + comment + " :: " + oppuid);
        GameObject tempGO = ShowPreloader("Sending Challenge...");

        WWWForm form = new WWWForm();
        form.AddField("action", "newChallenge");
        form.AddField("mode", CONTROLLER.gameMode);
        form.AddField("result", "new");
        // Only the value 1 sends "batting". Any other value, for example 0, sends "bowling".
        if (CONTROLLER.meFirstBatting == 1)
            form.AddField("type", "batting");
        else
            form.AddField("type", "bowling");

        form.AddField("Challengeruid", CONTROLLER.ChallengeMyUid);
        form.AddField("opponentuid", oppuid);
        // Runs come from the batting team's currentMatchScores, so BattingTeamIndex must be a
        // valid index into TeamList.
        form.AddField("runs", CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores);
        form.AddField("overs", CONTROLLER.oversSelectedIndex);
        // Maps difficulty to a reward code: "easy" gives "01" and "medium" gives "02". Anything
        // else, including null or "hard", gives "03". ChallengeResult repeats the same mapping.
        if (CONTROLLER.difficultyMode == "easy")
            form.AddField("reward", "01");
        else if (CONTROLLER.difficultyMode == "medium")
            form.AddField("reward", "02");
        else
            form.AddField("reward", "03");

        form.AddField("comment", comment);
        form.AddField("Opponentteam", CONTROLLER.opponentTeamIndex);
        form.AddField("Challengerteam", CONTROLLER.myTeamIndex);

        CONTROLLER.XMLLog("NewChallenge sending");
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("NewChallenge error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            // On a transport error an existing PreloaderScreen is also hidden, as well as the
            // WaitTime preloader destroyed above.
            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            this.ShowErrorPopup("Please check your internet connection.");
            yield break;
        }

        XMLReader.NewChallengeXML(download.text);
    }




    //--- 2. New Challenge Response ---
    public virtual void NewChallengeResponse(int status) {
        CONTROLLER.XMLLog("NewChallengeResponse = " + status);

        // Statuses 0 and -1 hide the preloader and ask the user to retry. The auto-save file is
        // kept, so the played match is not lost on a failed send.
        if ((status == 0) || (status == -1)) {
            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            this.ShowErrorPopup("Connection Error. Please try again.");
        }
        else {
            CONTROLLER.XMLLog("Challenge sent successfully.");
            // On success the analytics event is posted, the preloader and send screen are removed,
            // the auto-save is deleted, and the sent popup is shown.
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("Ch_sent");

            if (PreloaderScreen.instance != null)
                PreloaderScreen.instance.hideMe();

            if (SendChallengeScript.instance != null)
                SendChallengeScript.instance.destroyMe();

            AutoSave.DeleteFile();

            this.showChallengeSentPopup("Challenge sent successfully !");
        }
    }




    //--- Show Challenge sent popup ---
    private void showChallengeSentPopup(string msgStr) {
        // Instantiates the ChallengeSent prefab at z 0.9 and passes the message through its
        // DisplayError method.
        GameObject tempPrefab = Resources.Load("Challenge/ChallengeSent") as GameObject;
        GameObject tempGO = (GameObject)GameObject.Instantiate(tempPrefab);
        tempGO.name = "ChallengeSent";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.9f);
        ChallengeSent challengeSentScript = tempGO.GetComponent("ChallengeSent") as ChallengeSent;
        if (challengeSentScript != null)
            challengeSentScript.DisplayError(msgStr);
    }
    //-------------------- F. Send Challenge ---------------------------------







    //-------------------- G. Play Challenge ---------------------------------
    //--- 1. Challenge Result PHP ---
    public virtual IEnumerator ChallengeResult(string result) {
        // Uses the 19_Preload prefab with a PreloaderScreen component instead of ShowPreloader. On
        // success it stays up until ChallengeResultResponse hides it through
        // PreloaderScreen.instance.
        GameObject prefabGO = (GameObject)Resources.Load("Prefabs/19_Preload");
        GameObject tempGO = (GameObject)GameObject.Instantiate(prefabGO);
        tempGO.name = "19_Preload";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
        PreloaderScreen _preloadMsg = tempGO.GetComponent("PreloaderScreen") as PreloaderScreen;
        if (_preloadMsg != null)
            _preloadMsg.UpdateText("Contacting Server...");

        // The request starts only after a fixed two-second wait, so the "Contacting Server..."
        // text is shown for at least that long.
        yield return new WaitForSeconds(2);
        CONTROLLER.XMLLog("ChallengeResult = " + result);

        WWWForm form = new WWWForm();
        form.AddField("action", "challengeresult");
        // Match and opponent come from CONTROLLER.ChallengeCurrentMatchid and challengeOppUserid,
        // set before this coroutine runs.
        form.AddField("matchid", CONTROLLER.ChallengeCurrentMatchid);
        form.AddField("Challengeruid", CONTROLLER.ChallengeMyUid);
        form.AddField("opponentuid", CONTROLLER.challengeOppUserid);
        if (CONTROLLER.difficultyMode == "easy")
            form.AddField("reward", "01");
        else if (CONTROLLER.difficultyMode == "medium")
            form.AddField("reward", "02");
        else
            form.AddField("reward", "03");

        form.AddField("result", result);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("ChallengeResult error = " + download.error + " :: " + download.text);
        XMLReader.PHPChallengeHandler = this.gameObject;
        // A transport error removes the preloader and shows ChallengePopup rather than an error
        // popup, the same popup used for status 0 or -1.
        if (!string.IsNullOrEmpty(download.error)) {
            if (tempGO != null)
                GameObject.Destroy(tempGO);

            this.ShowChallengePopup();
            yield break;
        }

        XMLReader.ChallengeResultXML(download.text);
    }




    //--- 2. Challenge Result Response ---
    public virtual void ChallengeResultResponse(int status) {
        CONTROLLER.XMLLog("ChallengeResultResponse = " + status);
        // The preloader is hidden first, for every status.
        if (PreloaderScreen.instance != null)
            PreloaderScreen.instance.hideMe();

        if ((status == 0) || (status == -1))
            this.ShowChallengePopup();
        else if (status == 1) {
            if (WonChallengeScript.instance != null)
                WonChallengeScript.instance.showMe();

            AutoSave.DeleteFile();

            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("Ch_completed");
        }
        else if (status == 2) {
            AutoSave.DeleteFile();
            this.ShowErrorPopup("This challenge has been played already...");
        }
    }





    //--- Show Challenge Popup ---
    private void ShowChallengePopup() {
        // Instantiates the ChallengePopup prefab at z 0.5. No message is passed, so the prefab
        // supplies its own content.
        GameObject tempPrefab = (GameObject)Resources.Load("Prefabs/ChallengePopup");
        GameObject tempGO = (GameObject)GameObject.Instantiate(tempPrefab);
        tempGO.name = "ChallengePopup";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
    }
    //-------------------- G. Play Challenge ---------------------------------







    //-------------------- H. Statistics  -------------------------
    //--- 1. Hide challenge PHP ---
    public virtual IEnumerator HideChallenge(string matchid) {
        // Asks the server to hide one challenge by match id for the current user.
        CONTROLLER.XMLLog("HideChallenge = " + matchid);
        GameObject tempGO = ShowPreloader("Deleting challenge...");

        WWWForm form = new WWWForm();
        form.AddField("action", "hidechallenge");
        form.AddField("matchid", matchid);
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection.");
            yield break;
        }

        XMLReader.HideChallengeXML(download.text);
    }





    //--- 2. hide challenge Response ---
    public virtual void HideChallengeResponse(int status) {
        // Only status 1 starts a silent "auto" UserDetails refresh and updates the challenge box.
        // Values other than 0, -1 and 1 are ignored.
        CONTROLLER.XMLLog("HideChallengeResponse = " + status);

        if ((status == 0) || (status == -1))
            this.ShowErrorPopup("Connection Error");
        else if (status == 1) {
            // StartCoroutine returns at the first yield, the download, so
            // updateAfterDeleteChallenge runs before the refreshed data arrives.
            StartCoroutine(this.UserDetails("auto"));
            if (ChallengeBoxScript.instance != null)
                ChallengeBoxScript.instance.updateAfterDeleteChallenge();
        }
    }




    //---------------------- STATISTICS ---------------------
    //--- 3. statistics PHP ---
    public virtual IEnumerator Statistics() {
        // Requests the user's statistics under action "statistics".
        CONTROLLER.XMLLog("Statistics");

        GameObject tempGO = ShowPreloader("Getting statistics...");

        WWWForm form = new WWWForm();
        form.AddField("action", "statistics");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("Statistics error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.StatisticsXML(download.text);
    }




    //--- 4. Statistics Response ---
    public virtual void StatisticsResponse(int status) {
        // ChallengeStatistics.instance is used without a null check in both branches, and its back
        // key is re-enabled whatever the status.
        CONTROLLER.XMLLog("StatisticsResponse = " + status);
        if ((status == 0) || (status == -1))
            this.ShowErrorPopup("Connection Error");
        else
            ChallengeStatistics.instance.FormatStatisticsScreen();

        ChallengeStatistics.instance.BackKeyEnable = true;
    }
    //-------------------- H. Statistics  -------------------------





    //-------------------- I. Account Settings ---------------------------------
    //--- 1. Save changes PHP ---
    public virtual IEnumerator SaveChanges(string username, string oldpassword, string newpassword) {
        // Sends username, old and new password for the stored uid. Only the username is logged.
        CONTROLLER.XMLLog("SaveChanges = " + username);

        GameObject tempGO = ShowPreloader("Saving changes...");
        WWWForm form = new WWWForm();
        form.AddField("action", "savechanges");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("username", username);
        form.AddField("oldpassword", oldpassword);
        form.AddField("newpassword", newpassword);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("SaveChanges error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.SaveChangesXML(download.text);
    }




    //--- 2. save changes response ---
    public virtual void SaveChangesXMLResponse(int status) {
        // Errors go to AccountSettings.ShowError rather than the shared error popup. Every other
        // status goes to AccountSettings.ResponseFromPHP, so AccountSettings.instance must exist.
        CONTROLLER.XMLLog("SaveChangesXMLResponse = " + status);

        if ((status == -1) || (status == 0))
            AccountSettings.instance.ShowError("Connection Error");
        else
            AccountSettings.instance.ResponseFromPHP(status);
    }




    //--- 1. Set as my buddy PHP ---
    public virtual IEnumerator setAsMyBuddy(string buddyID) {
        // Adds buddyID to the current user's buddies under action "setbuddy".
        CONTROLLER.XMLLog("setAsMyBuddy = " + buddyID);

        GameObject tempGO = ShowPreloader("Setting as your buddy...");
        WWWForm form = new WWWForm();
        form.AddField("action", "setbuddy");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("buddyid", buddyID);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (tempGO != null)
            GameObject.Destroy(tempGO);

        CONTROLLER.XMLLog("setAsMyBuddy error = " + download.error + " :: " + download.text);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.setAsMyBuddyXML(download.text);
    }




    //--- 2. setAsMyBuddyXMLResponse ---
    public virtual void setAsMyBuddyXMLResponse(int status) {
        // On success the opponent is marked as a buddy, a message names
        // CONTROLLER.RandomOppUsername, and a silent "auto" refresh reloads the user details.
        CONTROLLER.XMLLog("setAsMyBuddyXMLResponse = " + status);

        if ((status == -1) || (status == 0))
            this.ShowErrorPopup("Connection Error");
        else {
            CONTROLLER.ChOpponentIsMyBuddy = 1;
            this.ShowErrorPopup(CONTROLLER.RandomOppUsername + " is successfully added to your buddy list");
            StartCoroutine(this.UserDetails("auto"));
        }
    }





    //--- 1. RemovemyBuddy ShowPopup ---
    public virtual void removeAsMyBuddy(string buddyID) {
        // Sends nothing itself. It opens a confirmation popup initialised with "removebuddy" and
        // the id; YesClickedForRemoveBuddy is the entry that sends the request.
        GameObject tempPrefab = Resources.Load("Prefabs/ConfirmationPopup") as GameObject;
        GameObject tempGO = (GameObject)GameObject.Instantiate(tempPrefab);
        tempGO.name = "ConfirmationPopup";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
        ConfirmationPopup tempScript = tempGO.GetComponent("ConfirmationPopup") as ConfirmationPopup;
        if (tempScript != null)
            tempScript.InitConfirmation("removebuddy", buddyID);
    }




    //--- 2. Yes CLicked for removeBuddy ---
    public virtual void YesClickedForRemoveBuddy(string buddyID) {
        // The request is started and the buddy buttons are hidden at once, without waiting for the
        // server. If removal then fails, the buttons stay hidden.
        StartCoroutine(this.ConfirmRemoveBuddy(buddyID));

        if (SendChallengeScript.instance != null)
            SendChallengeScript.instance.HideBuddyBtn();

        if (WonChallengeScript.instance != null)
            WonChallengeScript.instance.HideBuddyBtn();
    }






    //--- 3. Removing Buddy PHP ---
    public virtual IEnumerator ConfirmRemoveBuddy(string buddyID) {
        // Posts action "removebuddy" for the stored uid. The log prefix reads removeAsMyBuddy
        // although the request comes from this method.
        CONTROLLER.XMLLog("removeAsMyBuddy = " + buddyID);

        GameObject tempGO = ShowPreloader("Removing your buddy...");
        WWWForm form = new WWWForm();
        form.AddField("action", "removebuddy");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("buddyid", buddyID);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("removeAsMyBuddy error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection");
            yield break;
        }

        XMLReader.removeAsMyBuddyXML(download.text);
    }





    //--- 4. removeAsMyBuddyXMLResponse ---
    public virtual void removeAsMyBuddyXMLResponse(int status) {
        // The reverse of setAsMyBuddyXMLResponse. It clears ChOpponentIsMyBuddy to 0, shows the
        // message, refreshes the details silently and tells the challenge screen the buddy is
        // gone.
        CONTROLLER.XMLLog("removeAsMyBuddyXMLResponse = " + status);

        if ((status == -1) || (status == 0))
            this.ShowErrorPopup("Connection Error");
        else {
            CONTROLLER.ChOpponentIsMyBuddy = 0;
            this.ShowErrorPopup(CONTROLLER.RandomOppUsername + " is successfully removed from your buddy list");
            StartCoroutine(this.UserDetails("auto"));

            if (ChallengeScreenScript.instance != null)
                ChallengeScreenScript.instance.BuddyIsRemoved();
        }
    }
    //-------------------- I. Account Settings ---------------------------------




    //-------------------- J. Clear Completed Challenges ---------------------------------
    //--- 1. Clear Completed Challenges PHP ---
    public virtual IEnumerator ClearCompletedChallenges(string CompletedMatchIDs) {
        // The match id string is sent unchanged as a single "matchid" field.
        CONTROLLER.XMLLog("ClearCompletedChallenges = " + CompletedMatchIDs);

        GameObject tempGO = ShowPreloader("Removing challenges...");
        WWWForm form = new WWWForm();
        form.AddField("action", "clearcompletedchallenges");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        form.AddField("matchid", CompletedMatchIDs);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        CONTROLLER.XMLLog("ClearCompletedChallenges error = " + download.error + " :: " + download.text);
        if (tempGO != null)
            GameObject.Destroy(tempGO);

        XMLReader.PHPChallengeHandler = this.gameObject;
        if (!string.IsNullOrEmpty(download.error)) {
            this.ShowErrorPopup("Please check your internet connection.");
            yield break;
        }

        XMLReader.clearChallengesXML(download.text);
    }





    //--- 2. clear completed challenges Response ---
    public virtual void clearChallengesResponse(int status) {
        // Statuses -1 and 0 show a connection error. Anything else tells the challenge screen, if
        // loaded, that completed challenges were cleared.
        CONTROLLER.XMLLog("clearChallengesResponse = " + status);

        if ((status == -1) || (status == 0))
            this.ShowErrorPopup("Connection Error");
        else {
            if (ChallengeScreenScript.instance != null)
                ChallengeScreenScript.instance.CompletedChallengesCleared();
        }
    }
    //-------------------- J. Clear Completed Challenges ---------------------------------






    //-------------------- K. Register User Device ---------------------------------
    //--- 1. Register User Device PHP ---
    public virtual IEnumerator RegisterUserDevice() {
        // With no uid the device is registered alone under "registerdevice" with an empty userid.
        // Once a uid exists it is linked under "registeruserdevice". An empty-string uid takes the
        // second branch.
        string _action = null;
        string _apiKey = null;
        string _userID = null;

        if (CONTROLLER.ChallengeMyUid == null) {
            _action = "registerdevice";
            _userID = string.Empty;
        }
        else {
            _action = "registeruserdevice";
            _userID = CONTROLLER.ChallengeMyUid;
        }

        // The apikey field is chosen by CONTROLLER.isFreeVersion.
        if (CONTROLLER.isFreeVersion)
            _apiKey = "YOUR_FREE_VERSION_API_KEY";
        else
            _apiKey = "YOUR_FULL_VERSION_API_KEY";

        WWWForm form = new WWWForm();
        form.AddField("action", _action);
        form.AddField("registerid", CONTROLLER.deviceRegistrationID);
        form.AddField("platform", CONTROLLER.TargetPlatform);
        form.AddField("store", CONTROLLER.STORE);
        form.AddField("apikey", _apiKey);
        form.AddField("userid", _userID);


        // Runs without a preloader and never sets the handler or parses the reply, so the caller
        // gets no success or failure signal.
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (!string.IsNullOrEmpty(download.error))
            yield break;
    }
    //-------------------- K. Register User Device ---------------------------------







    //-------------------- L. UnRegister User Device ---------------------------------
    //--- 1. UnRegister User Device PHP ---
    public virtual IEnumerator UnRegisterUserDevice() {
        // Always sends "unregisteruserdevice". A null uid becomes an empty userid, as in
        // RegisterUserDevice.
        string _apiKey = null;
        string _userID = null;

        if (CONTROLLER.ChallengeMyUid == null)
            _userID = string.Empty;
        else
            _userID = CONTROLLER.ChallengeMyUid;


        if (CONTROLLER.isFreeVersion)
            _apiKey = "YOUR_FREE_VERSION_API_KEY";
        else
            _apiKey = "YOUR_FULL_VERSION_API_KEY";

        WWWForm form = new WWWForm();
        form.AddField("action", "unregisteruserdevice");
        form.AddField("registerid", CONTROLLER.deviceRegistrationID);
        form.AddField("platform", CONTROLLER.TargetPlatform);
        form.AddField("store", CONTROLLER.STORE);
        form.AddField("apikey", _apiKey);
        form.AddField("userid", _userID);

        // As with registration, the reply is never read and the outcome is not reported.
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;

        if (!string.IsNullOrEmpty(download.error))
            yield break;
    }
    //-------------------- L. UnRegister User Device ---------------------------------





    public virtual IEnumerator LoadProfileImageIntoTexture() {
        // Starts from a fresh 4x4 texture. On a good download, LoadImageIntoTexture replaces its
        // contents and size with the fetched image. A null or empty picture URL, or a failed
        // download, makes MyProfileImage point to CONTROLLER.DefaultFbpic instead.
        CONTROLLER.MyProfileImage = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        if (CONTROLLER.ChallengeMyPic != null && CONTROLLER.ChallengeMyPic != string.Empty) {
            WWW www = new WWW(CONTROLLER.ChallengeMyPic);
            yield return www;

            // Both a null and an empty error string count as success.
            if (www.isDone && (www.error == null || www.error == string.Empty))
                www.LoadImageIntoTexture(CONTROLLER.MyProfileImage);
            else
                CONTROLLER.MyProfileImage = CONTROLLER.DefaultFbpic;
        }
        else
            CONTROLLER.MyProfileImage = CONTROLLER.DefaultFbpic;

        // Both screens reload the picture after either outcome, so they show the default image
        // when the fetch fails.
        if (ChallengeHome.instance != null)
            ChallengeHome.instance.LoadUserImg();

        if (AccountSettings.instance != null)
            AccountSettings.instance.LoadProfileImage();
    }


    private IEnumerator ResetChallengeDetails() {
        // Logs the user out of challenges, then waits two seconds, leaving the session-expired
        // popup visible before MainMenu loads.
        LoadPlayerPrefs.instance.LogoutUserFromChallenge();
        yield return new WaitForSeconds(2);
        Application.LoadLevel("MainMenu");
    }




    //--- Show Prelaoder ---
    private GameObject ShowPreloader(string displayStr) {
        // Instantiates the 26_WaitTime prefab at z 1 and sets its text. The caller owns the
        // returned object and must destroy it; the request coroutines above do so after the
        // download.
        GameObject templateGO = (GameObject)Resources.Load("Prefabs/26_WaitTime");
        GameObject tempGO = (GameObject)GameObject.Instantiate(templateGO);
        tempGO.name = "26_WaitTime";
        tempGO.transform.localPosition = new Vector3(0, 0, 1);
        WaitTime _waitTime = (WaitTime)tempGO.GetComponent("WaitTime");
        if (_waitTime != null)
            _waitTime.updateText(displayStr);

        return tempGO;
    }




    //--- Show Error Popup ---
    public virtual void ShowErrorPopup(string errorStr) {
        // Each call adds a new ErrorPopup at z 0.9, so several failures in a row stack several
        // popups. The text is set only when the ErrorMsg component is found.
        GameObject tempPrefab = Resources.Load("Prefabs/ErrorPopup") as GameObject;
        GameObject tempGO = (GameObject)GameObject.Instantiate(tempPrefab);
        tempGO.name = "ErrorPopup";
        tempGO.transform.localPosition = new Vector3(0, 0, 0.9f);
        ErrorMsg tempLabelGO = tempGO.GetComponent("ErrorMsg") as ErrorMsg;
        if (tempLabelGO != null)
            tempLabelGO.DisplayError(errorStr);
    }
}
