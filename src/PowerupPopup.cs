using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Buy popup for one power-up chosen by CONTROLLER.SelectedPowerup (0 to 8), with a quantity
/// starting at 1.
/// </summary>
[Serializable]
public class PowerupPopup : MonoBehaviour {
	//Holds the popup page instance
	[NonSerialized]
	public static PowerupPopup instance;

	//Property determines if the back key is enabled or no.
	public bool BackKeyEnable;

	//Variable holds the UI state toggle button.
	public UIStateToggleBtn FadeObj;
	//Variable holds the text objects.
	public SpriteText PowerupName;
	//Variable hold the UI state toggle button objects
	public UIStateToggleBtn PowerupIcon;
	//Variable holds the text objects.
	public SpriteText countText;
	//Variable holds the text objects.
	public SpriteText descText;
	//Variable holds the button objects.
	public UIButton plusBtn;
	//Variable holds the button objects.
	public UIButton minusBtn;
	//Variable holds the button objects.
	public UIButton PurchaseBtn;
	//Variable holds the button objects.
	public UIButton CancelBtn;
	//Variable holds the powerup name.
	private UnityScript.Lang.Array powerupName = new UnityScript.Lang.Array(new object[] {
		"ASTRO BAT", "ZOMBIELDERS", "JOKER'S CALL", "VETERAN'S CALL", 
		"SUPER 11", "TWISTER BALL", "PSYCH OUT", "BALL-O-PHOBIA", "FIRE BALL"});
	//Variable holds the text array.
	private UnityScript.Lang.Array descTextArray = new UnityScript.Lang.Array(new object[] {
		"Fire the ball out of the grounds.",
		"The Zombies are no match for your shots!",
		"When everything goes good for you.",
		"Boost up your Confidence. Note: Veteran's call will be activated only if you turn on Batsman-Confidence in settings.",
		"A super hero Fielding.", "Spin out a Tornado.",
		"Thats a freezer.", "He cant stand tall when you bowl.",
		"Set the ball on fire."});
	//Variables holds the powerup count.
	private int count = 1;
	
	
	//=========================================================================
	//Method called before Strart()
	//=========================================================================
	protected virtual void Awake() {
		// Starts at HIDEPOS and is moved to SHOWPOS after the first button click.
		instance = this;
		//we set the position of the popup
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	//=========================================================================
	//Method called on Start.
	//=========================================================================
	// Use this for initialization
	protected virtual void Start ()
	{
		//we call SetPage()
		// SetPage reads SelectedPowerup, which must be in 0..8 for both text arrays.
		SetPage ();
		
		//we enable the backkey
		BackKeyEnable = true;
	}
	//================================================================================
	// Displaying page.
	//================================================================================
	private void SetPage(){
		//Setting flags
		PowerupIcon.controlIsEnabled = false;
		//setting the alpha of the powerup page
		FadeObj.gameObject.renderer.material.color = new Color(0f,0f,0f,0.6f);
		//Setting text
		PowerupName.Text = string.Empty + (powerupName[CONTROLLER.SelectedPowerup] as string);
		// Icon states are named by id, so the icon prefab needs one state per power-up.
		PowerupIcon.SetToggleState("State "+CONTROLLER.SelectedPowerup);
		// count starts at 1, so the first buy is for one item.
		countText.Text = string.Empty + count;
		// Same index as the name; both arrays must keep one entry per power-up in the same order.
		descText.Text = string.Empty + (descTextArray[CONTROLLER.SelectedPowerup] as string);

		//Setting the textpos for veterans
		if(CONTROLLER.SelectedPowerup == 3){
			Vector3 tempVect = descText.gameObject.transform.localPosition;
  	 	  	tempVect.y = -110;	descText.gameObject.transform.localPosition = tempVect;
		}else{
			Vector3 tempVect = descText.gameObject.transform.localPosition;
  	 	  	tempVect.y = -120;	descText.gameObject.transform.localPosition = tempVect;
		}
		
		//We tell the ui controls to call after release
		plusBtn.Data		= 0;
		plusBtn.SetValueChangedDelegate (new EZValueChangedDelegate (buttonClicked));
		minusBtn.Data		= 1;
		minusBtn.SetValueChangedDelegate (new EZValueChangedDelegate (buttonClicked));
		PurchaseBtn.Data	= 2;
		PurchaseBtn.SetValueChangedDelegate (new EZValueChangedDelegate (buttonClicked));
		CancelBtn.Data		= 3;
		CancelBtn.SetValueChangedDelegate (new EZValueChangedDelegate (buttonClicked));
		
		// Sound is optional for all four buttons.
		if(ButtonSource.instance!=null){
			//We define the plus and minus button sounds
			plusBtn.soundOnClick = ButtonSource.instance.audioSource;
			minusBtn.soundOnClick = ButtonSource.instance.audioSource;
			PurchaseBtn.soundOnClick = ButtonSource.instance.audioSource;
			CancelBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		// The count never goes below 1 through the minus button.
		if(count<=1) minusBtn.controlIsEnabled = false;
	}
	
	//================================================================================
	// Method is called when a ui control button is clicked.
	//================================================================================
	public virtual void buttonClicked(IUIObject Control){
		UIButton tempBtn = Control as UIButton;
		
		//we disable it while it is executing to avoid being clicked repeatatly.
		if(tempBtn != null){
			// Disabling then enabling in the same call leaves the button enabled.
			tempBtn.controlIsEnabled = false;
			tempBtn.controlIsEnabled = true;
			// Data is boxed, so object.Equals compares the int values.
			if(object.Equals(tempBtn.Data, 0)){
				//we adjust the count based on the button
				count++;
				countText.Text = string.Empty + count;
				// Any count above 1 can be lowered again.
				minusBtn.controlIsEnabled = true;
			}else if(object.Equals(tempBtn.Data, 1)){
				//we adjust the count based on the button
				count--;
				countText.Text = string.Empty + count;
				
				// Minus is disabled again at 1, keeping count at least 1.
				if(count <= 1) minusBtn.controlIsEnabled = false;
			}else if(object.Equals(tempBtn.Data, 2)){ PurchaseMe(); HideMe();}
			else if(object.Equals(tempBtn.Data, 3)) HideMe();
		}
		
		// Runs even after HideMe, since Destroy only takes effect at frame end.
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		// z 0.5 keeps the popup at the same depth the store used.
		Vector3 tempVect = gameObject.transform.localPosition;
		tempVect.z = 0.5f;	gameObject.transform.localPosition = tempVect;
	}
	//=========================================================================
	//Method moves the user to purchase form.
	//=========================================================================
	public virtual void InAppPurchase(){
		GameObject prefab		= null;
		GameObject tempInstance = null;

		//Setting up objects
		HideMe();
		// Relies on Scoreboard.instance existing.
		Scoreboard.instance.Hide(true);
		Scoreboard.instance.HidePowerUps(true);
		//setting pausae
		Time.timeScale = 0;
		
		// Opens the purchase page at SHOWPOS.
		prefab	= Resources.Load("Prefabs/21_PurchasePage") as GameObject;
		tempInstance = (GameObject) GameObject.Instantiate(prefab);
		tempInstance.name = "PurchasePage";
		tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	//================================================================================
	// Method purchases the selected powerup with the user's points.
	//================================================================================
	private void PurchaseMe(){
		//total = count * price
		int price = 5000;
		// A very large count could overflow int and wrap.
		int total = count * price;
		
		//We check if the user has enough points for the powerup.
		if(total <= CONTROLLER.PowerUpPoints){
			// Points are taken before the power-ups are saved or sent.
			CONTROLLER.PowerUpPoints -= total;
			CONTROLLER.PopupText = "Your power-up is successfully stored in your inventory.";
			//We set the player prefs.
			SavePlayerPrefs.SetPowerUpPoints();
			// Five slots fit the larger group; only the bought index holds count, the rest stay 0.
			int[] tempArray = new int[5];
			// Ids below the batting count are batting power-ups.
			if(CONTROLLER.SelectedPowerup < CONTROLLER.TotalBattingPowerUps){
				tempArray[CONTROLLER.SelectedPowerup] = count;
				
				if(CONTROLLER.STORE == "facebook"){
					// Facebook stores send the power-ups to the server; the others save them
					// locally.
					StartCoroutine( PHPIntegrator.instance.SendBattingPowerups(tempArray) );
				}else{
					SavePlayerPrefs.SetBattingPowerUpList(tempArray);
				}
			}else{
				// Bowling ids are shifted back to 0-based, e.g. id 6 goes to slot 2.
				tempArray[CONTROLLER.SelectedPowerup - CONTROLLER.TotalBattingPowerUps] = count;
				
				if(CONTROLLER.STORE == "facebook"){
					StartCoroutine( PHPIntegrator.instance.SendBowlingPowerups(tempArray) );
				}else{
					SavePlayerPrefs.SetBowlingPowerUpList(tempArray);
				}
			}
		}else{
			// With too few points nothing is spent or saved.
			CONTROLLER.PopupText = "You do not have enough points to purchase the power-up.";
		}
		
		//we call the popup object in the parent screen
		if(PowerUpPage.instance!=null)
			PowerUpPage.instance.ShowPopUp();
	} 
	//#############################################################################
	//Method allows the ui page to hide itself.
	//#############################################################################
	private void HideMe(){
		//We disable the back key
		BackKeyEnable = false;
		
		//We destroy ourself
		GameObject.Destroy(gameObject);
		// Unloads assets this popup no longer uses.
		Resources.UnloadUnusedAssets();
	} 
	//=========================================================================
	//Method is responsible for handling a back key event.
	//=========================================================================
	public virtual void BackKeySelected(){
		// Back acts like pressing cancel.
		if(BackKeyEnable){
			buttonClicked(CancelBtn);
		}
		
	}
}
