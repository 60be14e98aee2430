/*
 * Runs a tabbed settings screen that copies the shared CONTROLLER values into toggle and radio
 * buttons and writes each user change straight back into CONTROLLER. Start builds the screen in a
 * fixed order: it dims the blocker, opens the first tab, syncs the controls from CONTROLLER,
 * applies scene and platform restrictions, and only then attaches handlers. Each button carries
 * its array index in Data, and the handlers branch on that index to decide which setting to
 * change. Closing saves the settings list, detaches handlers, returns to the main menu or the
 * pause screen depending on the scene, and destroys the page.
 */
using UnityEngine;

[System.Serializable]
public class SettingsPage : MonoBehaviour
{
	/// <summary>
	/// Points at the most recently awakened page; nothing here clears it when the page is
	/// destroyed.
	/// </summary>
	public static SettingsPage instance;
	/// <summary>
	/// True from Start until removeEventListener runs on close.
	/// </summary>
	public bool BackKeyEnable;
	public UIStateToggleBtn blocker;
	public UIButton backBtn;
	public UIButton rateApp;
	/// <summary>
	/// Parallel to holderGO: tab i shows panel holderGO[i], and hideAll indexes tabs by holderGO's
	/// length, so tabs needs at least that many entries.
	/// </summary>
	public UIButton[] tabs;
	public GameObject[] holderGO;
	/// <summary>
	/// Index order: soundBtns 0 music, 1 commentary; gameBtns 0 confidence; gameModeBtns easy,
	/// medium, hard; graphicsLevelBtns low, medium, high; otherBtns replay, tutorial, ball
	/// simulation, wagon wheel, progress stats.
	/// </summary>
	public UIStateToggleBtn[] soundBtns;
	public UIStateToggleBtn[] gameBtns;
	public UIRadioBtn[] gameModeBtns;
	public UIRadioBtn[] graphicsLevelBtns;
	public UIStateToggleBtn[] otherBtns;
	public UIStateToggleBtn _toggleBtn;
	protected void Awake(){
		instance = this;
		// Settings are reloaded from prefs only in the main menu, and not on the facebook store,
		// which keeps them on the game server; elsewhere the current CONTROLLER values are shown.
		if (Application.loadedLevelName == "MainMenu" && CONTROLLER.STORE != "facebook")
			LoadPlayerPrefs.instance.GetSettingsList();
	}
	protected void Start()
	{
		BackKeyEnable = true;
		// Reading renderer.material gives this renderer its own material instance, so setting
		// alpha to 0.7 (on a 0 to 1 scale) dims only the blocker.
		Color tempColor  = blocker.gameObject.renderer.material.color;
		tempColor.a = 0.7f;
		blocker.gameObject.renderer.material.color = tempColor;
		// Data is assigned only later in addEventListener, so if it is still unset here
		// tabsClicked takes its null branch and shows holderGO[0].
		tabsClicked(tabs[0]);
		setSettingsPage();
		platformDepedent();
		addEventListener();
	}
	
	/// <summary>
	/// Moves every panel off-screen and re-enables every tab, so the caller can then show one panel
	/// and disable just its tab.
	/// </summary>
	private void hideAll(){
		for (int i=0; i< holderGO.Length; i++) {
			holderGO[i].transform.localPosition = CONTROLLER.HIDEPOS;
			tabs[i].controlIsEnabled = true;
		}
	}
	
	/// <summary>
	/// Flags equal to 1 show ON and any other value shows OFF. A difficulty or graphics string
	/// matching none of the three names leaves those radio buttons as they are.
	/// </summary>
	private void setSettingsPage(){
		if(CONTROLLER.BGMusicVal == 1)
			soundBtns[0].SetToggleState("ON");
		else
			soundBtns[0].SetToggleState("OFF");
		
		if(CONTROLLER.CommentaryVal== 1)
			soundBtns[1].SetToggleState("ON");
		else
			soundBtns[1].SetToggleState("OFF");
		
		if(CONTROLLER.ConfidenceVal== 1)
			gameBtns[0].SetToggleState("ON");
		else
			gameBtns[0].SetToggleState("OFF");
		
		if(CONTROLLER.difficultyMode == "easy")
			gameModeBtns[0].Value = true;
		else if(CONTROLLER.difficultyMode == "medium")
			gameModeBtns[1].Value = true;
		else if(CONTROLLER.difficultyMode == "hard")
			gameModeBtns[2].Value = true;
		
		if(CONTROLLER.graphicsLevel  == "low")
			graphicsLevelBtns[0].Value = true;
		else if(CONTROLLER.graphicsLevel  == "medium")
			graphicsLevelBtns[1].Value = true;
		else if(CONTROLLER.graphicsLevel  == "high")
			graphicsLevelBtns[2].Value = true;
		
		if(CONTROLLER.canShowReplay)
			otherBtns[0].SetToggleState("ON");
		else
			otherBtns[0].SetToggleState("OFF");
		
		if(CONTROLLER.tutorialToggle == 1)
			otherBtns[1].SetToggleState("ON");
		else
			otherBtns[1].SetToggleState("OFF");

		if(CONTROLLER.BallSimulationToggle == 1)
			otherBtns[2].SetToggleState("ON");
		else
			otherBtns[2].SetToggleState("OFF");

		if(CONTROLLER.wagonWheelToggle == 1)
			otherBtns[3].SetToggleState("ON");
		else
			otherBtns[3].SetToggleState("OFF");

		if(CONTROLLER.infographicToggle == 1)
			otherBtns[4].SetToggleState("ON");
		else
			otherBtns[4].SetToggleState("OFF");
	} 
	
	/// <summary>
	/// Besides removing the button, this persists the review status through SavePlayerPrefs.
	/// </summary>
	public void hideRateThisAppButton()
	{
		rateApp.Hide(true);
		rateApp.gameObject.SetActive(false);
		SavePlayerPrefs.setAskForReviewStatus();
	}
	
	private void platformDepedent(){
		// The rate button is removed on standalone and web targets, on the two listed stores, or
		// when canShowReview is dontshow.
		if(CONTROLLER.TargetPlatform == "standalone" || CONTROLLER.TargetPlatform == "web" || CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "gionee" || CONTROLLER.canShowReview == "dontshow"){
			rateApp.Hide(true);
			rateApp.gameObject.SetActive(false);
		}
		
		// During a match the game toggles are made unpressable by disabling their colliders; each
		// must carry a BoxCollider, since the cast result is used without a null check.
		if(Application.loadedLevelName == "Ground"){
			for(int i=0; i<gameBtns.Length; i++){
				BoxCollider _coll = null;
				_coll = (BoxCollider) gameBtns[i].GetComponent("BoxCollider");
				_coll.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Each control gets its array index as Data, which the handlers compare against; only the
	/// back, rate and tab buttons get the shared click sound.
	/// </summary>
	private void addEventListener(){
		backBtn.soundOnClick = ButtonSource.instance.audioSource;
		backBtn.AddValueChangedDelegate(closePage);
		rateApp.soundOnClick = ButtonSource.instance.audioSource;
		rateApp.AddValueChangedDelegate(delegate(IUIObject _control){ rateThisAppFn();});
		
		for (int i=0; i<tabs.Length; i++) {
			tabs[i].soundOnClick = ButtonSource.instance.audioSource;
			// Data set here is what tabsClicked uses to pick the panel.
			tabs[i].Data = i;
			tabs[i].AddValueChangedDelegate(tabsClicked);	
		}
		
		for (int i=0; i<soundBtns.Length; i++) {
			soundBtns[i].Data = i;
			soundBtns[i].AddValueChangedDelegate(soundClicked);
		}
		
		for (int i=0; i<gameBtns.Length; i++) {
			gameBtns[i].Data = i;
			gameBtns[i].AddValueChangedDelegate(gameClicked);
		}
		
		for (int i=0; i<gameModeBtns.Length; i++) {
			gameModeBtns[i].Data = i;
			gameModeBtns[i].AddValueChangedDelegate(gameModeClicked);
		}
		
		for (int i=0; i<graphicsLevelBtns.Length; i++) {
			graphicsLevelBtns[i].Data = i;
			graphicsLevelBtns[i].AddValueChangedDelegate(setGraphicsLevel);
		}
		
		for (int i=0; i<otherBtns.Length; i++) {
			otherBtns[i].Data = i;
			otherBtns[i].AddValueChangedDelegate(othersClicked);
		}
	}
	
	/// <summary>
	/// Clears BackKeyEnable and detaches the handlers and sounds that addEventListener attached.
	/// </summary>
	private void removeEventListener(){
		BackKeyEnable = false;
		backBtn.soundOnClick = null;
		backBtn.RemoveValueChangedDelegate(closePage);
		rateApp.soundOnClick = null;
		rateApp.RemoveValueChangedDelegate(delegate(IUIObject _control){ rateThisAppFn();});

		for (int i=0; i<tabs.Length; i++) {
			tabs[i].soundOnClick = null;
			tabs[i].RemoveValueChangedDelegate(tabsClicked);	
		}
		
		for (int i=0; i<soundBtns.Length; i++) 
			soundBtns[i].RemoveValueChangedDelegate(soundClicked);
		
		for (int i=0; i<gameBtns.Length; i++) 
			gameBtns[i].RemoveValueChangedDelegate(gameClicked);
		
		for (int i=0; i<gameModeBtns.Length; i++) 
			gameModeBtns[i].RemoveValueChangedDelegate(gameModeClicked);
		
		for (int i=0; i<graphicsLevelBtns.Length; i++) 
			graphicsLevelBtns[i].RemoveValueChangedDelegate(setGraphicsLevel);
		
		for (int i=0; i<otherBtns.Length; i++) 
			otherBtns[i].RemoveValueChangedDelegate(othersClicked);
	}
	
	/// <summary>
	/// Settings are saved before teardown so every change made on this page is persisted; in the
	/// Ground scene control returns to the pause screen instead of the main menu.
	/// </summary>
	private void hideMe(){
		SavePlayerPrefs.SetSettingsList();
		removeEventListener();
		if(Application.loadedLevelName == "MainMenu")
			MainMenu.instance.ShowMe();
		else if(Application.loadedLevelName == "Ground"){
			GameModel.instance.AgainToGamePauseScreen();
			PauseGameScreen.instance.Hide(false);
			
		}
		// Destroy takes effect at the end of the frame, so the page is moved off-screen first to
		// disappear at once.
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Disables the difficulty radio buttons' colliders in place of hiding them; a button without a
	/// collider is skipped.
	/// </summary>
	private void blockGameButtons(){
		for(int i=0; i<gameModeBtns.Length; i++){
			BoxCollider _coll = null;
			_coll = (BoxCollider) gameModeBtns[i].GetComponent("BoxCollider");
			if(_coll != null)
				_coll.enabled = false;
		}
	}
	
	public void closePage(IUIObject _control){
		hideMe();
	}
	public void rateThisAppFn(){
		FacebookIntegrator.instance.RateThisApp();
	}
	
	/// <summary>
	/// Shows the panel indexed by the tab's Data and disables that tab; for example a tab with Data
	/// 2 moves holderGO[2] to the origin. Controls that aren't UIButtons are ignored.
	/// </summary>
	public void tabsClicked(IUIObject _control){
		UIButton _button = _control as UIButton;
		if(_button != null){
			hideAll();
			_button.controlIsEnabled = false;
			if(_button.Data != null)
				holderGO[(int)_button.Data].transform.localPosition = Vector3.zero;
			else
				holderGO[0].transform.localPosition = Vector3.zero;
			
			// object.Equals compares boxed values, so this is false when Data is null or not the
			// int 1; tab 1 holds the difficulty buttons that get locked during a match.
			if(object.Equals(_button.Data, 1) && Application.loadedLevelName == "Ground")
				blockGameButtons();
		}
	}
	
	/// <summary>
	/// Any state name other than OFF counts as on.
	/// </summary>
	public void soundClicked(IUIObject _control){
		UIStateToggleBtn _toggleBtn = _control as UIStateToggleBtn;
		if(_toggleBtn != null){
			if(object.Equals(_toggleBtn.Data, 0)){ //BGMusic
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.BGMusicVal = 0;
				else
					CONTROLLER.BGMusicVal = 1;
			}
			
			else if(object.Equals(_toggleBtn.Data, 1)){ //Commentary
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.CommentaryVal= 0;
				else
					CONTROLLER.CommentaryVal = 1;
			}
			
			// Both toggles are re-applied after either change, so the sound controller always
			// reflects both flags.
			if(CONTROLLER.sndController != null){
				CONTROLLER.sndController.BGMusicToggle();
				CONTROLLER.sndController.CommentaryToggle();
			}
		}
	}
	
	/// <summary>
	/// Only index 0 is handled; other game toggles change nothing here.
	/// </summary>
	public void gameClicked(IUIObject _control){
		UIStateToggleBtn _toggleBtn = _control as UIStateToggleBtn;
		if(_toggleBtn != null){
			if(object.Equals(_toggleBtn.Data, 0)){ //Confidence
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.ConfidenceVal = 0;
				else
					CONTROLLER.ConfidenceVal = 1;
			}
		}
	}
	
	/// <summary>
	/// The direct cast and (int) unboxing require a UIRadioBtn whose Data is a boxed int. Only a
	/// button whose Value is true changes the level, and the change is also marked as manual
	/// through LoadPlayerPrefs.
	/// </summary>
	private void setGraphicsLevel(IUIObject _control){
		UIRadioBtn radioBtn = (UIRadioBtn)_control;
		if(radioBtn != null){
			if(radioBtn.Value && (int)radioBtn.Data == 0){
				CONTROLLER.graphicsLevel = "low";
				LoadPlayerPrefs.instance.setGraphicsLevelManually(true);
			}
			else if(radioBtn.Value && (int)radioBtn.Data == 1){
				CONTROLLER.graphicsLevel = "medium";
				LoadPlayerPrefs.instance.setGraphicsLevelManually(true);
			} else if(radioBtn.Value && (int)radioBtn.Data == 2){
				CONTROLLER.graphicsLevel = "high";
				LoadPlayerPrefs.instance.setGraphicsLevelManually(true);
			}
		}
	}
	
	/// <summary>
	/// Writes the same easy, medium and hard strings that setSettingsPage reads back; a button
	/// whose Value is false changes nothing.
	/// </summary>
	public void gameModeClicked(IUIObject _control){
		UIRadioBtn radioBtn = (UIRadioBtn)_control; 
		if(radioBtn != null)
		{
			if(radioBtn.Value && (int)radioBtn.Data == 0)
				CONTROLLER.difficultyMode = "easy";
			else if(radioBtn.Value && (int)radioBtn.Data == 1)
				CONTROLLER.difficultyMode = "medium";
			else if(radioBtn.Value && (int)radioBtn.Data == 2)
				CONTROLLER.difficultyMode = "hard";
		}
	}
	
	/// <summary>
	/// Replay is stored as a bool, the other four as 1 or 0 ints.
	/// </summary>
	public void othersClicked(IUIObject _control){
		UIStateToggleBtn _toggleBtn = _control as UIStateToggleBtn;
		if(_toggleBtn != null){
			if(object.Equals(_toggleBtn.Data, 0)){ //Replay
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.canShowReplay = false;
				else
					CONTROLLER.canShowReplay= true;
			}
			
			else if(object.Equals(_toggleBtn.Data, 1)){ //Tutorial
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.tutorialToggle= 0;
				else
					CONTROLLER.tutorialToggle = 1;
			}

			else if(object.Equals(_toggleBtn.Data, 2)){ //Ball Simulation
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.BallSimulationToggle = 0;
				else
					CONTROLLER.BallSimulationToggle = 1;
			}

			else if(object.Equals(_toggleBtn.Data, 3)){ //Wagon Wheel
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.wagonWheelToggle = 0;
				else
					CONTROLLER.wagonWheelToggle = 1;
			}

			else if(object.Equals(_toggleBtn.Data, 4)){ //Progress Stats
				if(_toggleBtn.StateName == "OFF")
					CONTROLLER.infographicToggle = 0;
				else
					CONTROLLER.infographicToggle = 1;
			}
		}
	}
	
	/// <summary>
	/// Sends the back key through the same close path as the back button.
	/// </summary>
	public void BackKeySelected(){
		closePage (backBtn);
	}
}
