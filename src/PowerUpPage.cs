using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Power-up store page; each icon opens a buy popup, and back returns to the page matching the
/// current scene.
/// </summary>
[Serializable]
public class PowerUpPage : MonoBehaviour
{
	//Holds the current page instance
	[NonSerialized]
	public static PowerUpPage instance;
	//Property determines if the back key is enabled or no.
	public bool BackKeyEnable;
	//Variable holds the purcahse button object
	public UIButton PurchasePointsBtn;
	//Variable holds the back button object
	public UIButton BackBtn;
	//Variable holds the text objects.
	public SpriteText PointsTxt;
	//Variables holds the powerup button objects.
	public UIButton[] BattingPowerUpIcons;
	//Variables holds the powerup button objects.
	public UIButton[] BowlingPowerUpIcons;
	//Variable holds the power up descriptions.
	private UnityScript.Lang.Array battingPowerUpDescArray = new UnityScript.Lang.Array(new object[] {
		"Fire the ball out of the grounds.",
		"The Zombies are no match for your shots!",
		"When everything goes good for you.",
		"Boost up your Confidence. Note: Veteran's call will be activated only if you turn on Batsman-Confidence in settings."});
	//Variable holds the power up descriptions.
	private UnityScript.Lang.Array bowlingPowerUpDescArray = new UnityScript.Lang.Array(new object[] {
		"A super hero Fielding.", "Spin out a Tornado.",
		"Thats a freezer.", "He cant stand tall when you bowl.",
		"Set the ball on fire."});
	
	//=========================================================================
	//Method is called before Start.
	//=========================================================================
	protected virtual void Awake(){
		// Last Awake wins as the static instance.
		instance = this;
		
		// Points text is formatted through ValidatePoints before display.
		string str = LoadPlayerPrefs.instance.ValidatePoints(string.Empty + CONTROLLER.PowerUpPoints);
		// The Color values are concatenated to colour the point number yellow, then back to white.
		PointsTxt.Text = "You have "+new Color(1,1,0)+str+new Color(1,1,1)+" points.";
		
		// For these store values the purchase-points button is moved to z -10.
		if(CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "chrome" || CONTROLLER.STORE == "intel"){
   	     	Vector3 tempVect = PurchasePointsBtn.transform.localPosition;
   	     	tempVect.z = -10;
   	     	PurchasePointsBtn.transform.localPosition = tempVect;
		}
	}
	
	//=========================================================================
	//Method is called before the first frame. The method adds the event listeners.
	//=========================================================================
	protected virtual void Start ()
	{
		//Add event listeners
		AddEventListener ();
		
		//Setting flags
		BackKeyEnable	= true;
	}
	
	//#############################################################################
	//Method allows the ui page to hide itself.
	//#############################################################################
	public virtual void HideMe(){
		//We disable the back button
		BackKeyEnable = false;
		
		//We destroy ourself
		GameObject.Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	//=========================================================================
	//Method adds the event listener.
	//=========================================================================
	public virtual void AddEventListener(){
		//Add event listeners to the buttons
		for(int i = 0; i < BattingPowerUpIcons.Length; i++){
			// Data holds the batting icon index, equal to its SelectedPowerup number.
			BattingPowerUpIcons[i].Data = i;
			BattingPowerUpIcons[i].SetValueChangedDelegate (new EZValueChangedDelegate (BattingPowerUpSelected));
			// Sound is optional.
			if(ButtonSource.instance!=null) BattingPowerUpIcons[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		for(int i = 0; i < BowlingPowerUpIcons.Length; i++){
			// Bowling indices restart at 0 here; the handler adds the batting count.
			BowlingPowerUpIcons[i].Data = i;
			BowlingPowerUpIcons[i].SetValueChangedDelegate (new EZValueChangedDelegate (BowlingPowerUpSelected));
			if(ButtonSource.instance!=null) BowlingPowerUpIcons[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		
		//Add event listener to the button
		PurchasePointsBtn.SetValueChangedDelegate (delegate {
			// Opens the in-app purchase page.
			InAppPurchase();
		} );
		// Back goes through the scene-dependent navigation.
		BackBtn.SetValueChangedDelegate (delegate {
			GoToPreviousPage();
		} );
		
		// Same optional sound rule.
		if(ButtonSource.instance!=null){
			PurchasePointsBtn.soundOnClick = ButtonSource.instance.audioSource;
			BackBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
	}
	//=========================================================================
	//
	//Power up methods
	//
	//=========================================================================
	//=========================================================================
	//Method moves the user to the batting powerup buy popup.
	//=========================================================================
	public virtual void BattingPowerUpSelected(IUIObject Control){
		// Only UIButton controls are handled.
		UIButton tempBtn = Control as UIButton;
		if (tempBtn != null) {
			// Batting power-ups use ids 0 to 3 in the shared 9-entry list.
			CONTROLLER.SelectedPowerup = int.Parse(string.Empty + tempBtn.Data);
			PurchasePopup();
		}
	}
	//=========================================================================
	//Method moves the user to the bowling powerup buy popup.
	//=========================================================================
	public virtual void BowlingPowerUpSelected(IUIObject Control){	
		UIButton tempBtn = Control as UIButton;
		if (tempBtn != null) {
			// With 4 batting icons, bowling icon 2 becomes id 6.
			CONTROLLER.SelectedPowerup = BattingPowerUpIcons.Length + int.Parse(string.Empty + tempBtn.Data);
			PurchasePopup();
		}
	}
	
	//=========================================================================
	//Method is responsible for handling the purchase of the powerup.
	//=========================================================================
	private void PurchasePopup(){
		//Post analytics from if connected
		if(GoogleAnalyticsBinder.instance!=null) GoogleAnalyticsBinder.instance.PostEvent("Power-Up_Store");
		
		GameObject prefab		= null;
		GameObject tempInstance = null;		
		// The popup reads CONTROLLER.SelectedPowerup, so it must be set before this call.
		prefab	= Resources.Load("Prefabs/PowerupPopup") as GameObject;
		tempInstance = (GameObject) GameObject.Instantiate(prefab);
		tempInstance.name = "PowerupPopup";
		tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
		// z 0.5 puts the popup at a fixed depth relative to this page.
		Vector3 tempVect = tempInstance.transform.localPosition;
	    tempVect.z = 0.5f; tempInstance.transform.localPosition = tempVect;
	}
	//#############################################################################
	//Go back to previous.
	//#############################################################################
	public virtual void GoToPreviousPage(){
		//We hide ourselves
		HideMe();
		GameObject prefab		= null;
		GameObject tempInstance = null;
		
		//We display the page based on the game level
		if(Application.loadedLevelName == "MainMenu"){
			//We call the home page.
			prefab	= Resources.Load("Prefabs/InventoryPage") as GameObject;
			// In the main menu, back returns to the inventory page.
			tempInstance = (GameObject) GameObject.Instantiate(prefab);
			tempInstance.name = "InventoryPage";
			tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
		}else if(Application.loadedLevelName == "Ground"){
			//if the game is running we show the power-up page
			if(Time.timeScale > 0){
				//We tell the current page to show itself.
				prefab	= Resources.Load("Prefabs/19_ShowPowerUpPage") as GameObject;
				// While the game is running, back returns to the in-game power-up page.
				tempInstance = (GameObject) GameObject.Instantiate(prefab);
				tempInstance.name = "ShowPowerUpPage";
				tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
			}else{
				//we call the ground
				Scoreboard.instance.Hide(false);
				// Relies on Scoreboard.instance existing in the ground scene.
				Scoreboard.instance.HidePowerUps(false);
			}
			
			//we reset the preview state
			PreviewScreen.instance.PowerChoosed(string.Empty);
			// Relies on PreviewScreen.instance existing in the ground scene.
			PreviewScreen.instance.HidePowerBtn(false);
		}
	}
	//=========================================================================
	//Method moves the user to the purcahse page.
	//=========================================================================
	public virtual void InAppPurchase(){
		GameObject prefab		= null;
		GameObject tempInstance = null;		
		// This page is destroyed before the purchase page opens.
		HideMe();
		// The purchase page takes over; this store page is not restored by this method.
		prefab	= Resources.Load("Prefabs/21_PurchasePage") as GameObject;
		tempInstance = (GameObject) GameObject.Instantiate(prefab);
		tempInstance.name = "PurchasePage";
		tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
	}	
	//=========================================================================
	//Method Moves the user to the popup page.
	//=========================================================================
	public virtual void ShowPopUp(){
		GameObject prefab		= null;
		GameObject tempInstance = null;
		// The popup holder shows CONTROLLER.PopupText, which PurchaseMe sets just before calling
		// this.
		prefab	= Resources.Load("Prefabs/22_PopupHolder") as GameObject;
		tempInstance = (GameObject) GameObject.Instantiate(prefab);
		tempInstance.name = "PopupHolder";
		tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
		// Same z depth as the power-up popup.
		Vector3 tempVect = tempInstance.transform.localPosition;
	    tempVect.z = 0.5f; tempInstance.transform.localPosition = tempVect;
		
		//Setting text
		string str = LoadPlayerPrefs.instance.ValidatePoints(string.Empty + CONTROLLER.PowerUpPoints);
		// Same yellow-then-white colouring as in Awake.
		PointsTxt.Text = "You have "+new Color(1,1,0)+str+new Color(1,1,1)+" points.";
	}
	//=========================================================================
	//Method is responsible for handling a back key event.
	//=========================================================================
	public virtual void BackKeySelected(){
		// Back is ignored after HideMe.
		if(BackKeyEnable){
			GoToPreviousPage();
		}
	}
}
