using UnityEngine;
using System;
using Boo.Lang;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Menu page listing owned power-up counts; selecting an icon shows its description. Only one page
/// instance is meant to exist, reachable through instance.
/// </summary>
[Serializable]
public class InventoryPage : MonoBehaviour
{
	//Holds the class instanced
	[NonSerialized]
	public static InventoryPage instance;
	//Property determines if the back key is enabled or no.
	public bool BackKeyEnable;
	//Variable holds the purchase button object
	public UIButton PurchaseBtn;
	//Variable holds the back button object
	public UIButton BackBtn;
	//Variable holds the text object
	public SpriteText PowerUpText;
	//Variable holds the text object
	public SpriteText PointsTxt;
	//Variables holds the batting power up button objects.
	public UIStateToggleBtn[] BattingPowerUpIcons;
	//Variables holds the bowling power up button objects.
	public UIStateToggleBtn[] BowlingPowerUpIcons;
	//Variables holds the batting power up purchased text.
	public SpriteText[] PuchasedBattingPowerUp;
	//Variables holds the bowling power up purchased text.
	public SpriteText[] PuchasedBowlingPowerUp;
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
	//Variable holds the currently selected power up.
	private UIStateToggleBtn LastSelectedBtn;
	
	
	//=========================================================================
	//Method is called before Start.
	//=========================================================================
	protected virtual void Awake(){
		// Last Awake wins; the static is not cleared on destroy, so it may point at a destroyed
		// page.
		instance = this;
		
		//Setting flags
		BackKeyEnable	= true;
		
		//Setting text
		PowerUpText.Text = string.Empty;
		
		//Setting text
		PuchasedBattingPowerUp[0].Text	= string.Empty + PowerUpPoints.TotalAstroBalls;
		// Index order here must match the icon order in BattingPowerUpIcons and the description
		// array below.
		PuchasedBattingPowerUp[1].Text	= string.Empty + PowerUpPoints.TotalZombielders;
		PuchasedBattingPowerUp[2].Text	= string.Empty + PowerUpPoints.TotalBadCalls;
		PuchasedBattingPowerUp[3].Text	= string.Empty + PowerUpPoints.TotalVeteransCalls;
		PuchasedBowlingPowerUp[0].Text	= string.Empty + PowerUpPoints.TotalSuperEleven;
		PuchasedBowlingPowerUp[1].Text	= string.Empty + PowerUpPoints.TotalGooglyballs;
		PuchasedBowlingPowerUp[2].Text	= string.Empty + PowerUpPoints.TotalPsychOuts;
		PuchasedBowlingPowerUp[3].Text	= string.Empty + PowerUpPoints.TotalBallOPhobia;
		PuchasedBowlingPowerUp[4].Text	= string.Empty + PowerUpPoints.TotalFireballs;
		// Counts are read once at Awake, so purchases made while this page exists are not
		// reflected until it is rebuilt.
		PointsTxt.Text = string.Empty + CONTROLLER.PowerUpPoints;
	}
	
	//=========================================================================
	//Method is called before the first frame. The method adds the event listeners after a short delay.
	//=========================================================================
	protected virtual IEnumerator Start ()
	{
	        // One short wait before wiring the buttons, so listeners are attached a frame or so
	        // after the page appears.
	        yield return new WaitForSeconds(0.01f);
		
		//Add event listeners
		addEventListener();
	}
	
	//=========================================================================
	//Method adds the event listener.
	//=========================================================================
	private void addEventListener(){
		//Add event listeners to the buttons
		for(int i = 0; i < BattingPowerUpIcons.Length; i++){
			// Data carries the icon index, which the selection handlers parse back to look up the
			// description.
			BattingPowerUpIcons[i].Data = i;
			BattingPowerUpIcons[i].SetValueChangedDelegate (new EZValueChangedDelegate (BattingPowerUpSelected));
			// Sound is optional; with no ButtonSource the icons stay silent.
			if(ButtonSource.instance!=null) BattingPowerUpIcons[i].soundToPlay = ButtonSource.instance.audioSource;
		}
		for(int i = 0; i < BowlingPowerUpIcons.Length; i++){
			BowlingPowerUpIcons[i].Data = i;
			BowlingPowerUpIcons[i].SetValueChangedDelegate (new EZValueChangedDelegate (BowlingPowerUpSelected));
			if(ButtonSource.instance!=null) BowlingPowerUpIcons[i].soundToPlay = ButtonSource.instance.audioSource;
		}

		//Add event listener to the button
		PurchaseBtn.SetValueChangedDelegate (new EZValueChangedDelegate (PurchasePowerUps));
		// The back button ignores the control argument and always goes to the previous page.
		BackBtn.SetValueChangedDelegate (delegate {
			GoToPreviousPage();
		} );
		
		// Same optional sound rule as for the icons.
		if(ButtonSource.instance!=null){
			PurchaseBtn.soundOnClick = ButtonSource.instance.audioSource;
			BackBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
	}
	//=========================================================================
	//
	//Power up methods
	//
	//=========================================================================
	//=========================================================================
	//Method shows the description of the selected batting power up.
	//=========================================================================
	public virtual void BattingPowerUpSelected(IUIObject Control){
		// Only toggle buttons are handled; any other control is ignored.
		UIStateToggleBtn tempBtn = Control as UIStateToggleBtn;
		if (tempBtn != null) {
			//We dont allow a previously selected icon to toggle state if a different icon is selected.
			if(LastSelectedBtn!=null && LastSelectedBtn != tempBtn) LastSelectedBtn.SetToggleState("UnSelect");
			
			//We parse the index of the button selected and set the text.
			int index = int.Parse(string.Empty + tempBtn.Data);
			// The index must be below the description count (4 batting); a higher Data would
			// throw.
			if(tempBtn.StateName == "Select") PowerUpText.Text = battingPowerUpDescArray[index] as string;
			else if(tempBtn.StateName == "UnSelect") PowerUpText.Text = string.Empty;
			
			//We save the index of the button last selected 
			LastSelectedBtn = tempBtn;
		}
	}
	//=========================================================================
	//Method shows the description of the selected bowling power up.
	//=========================================================================
	public virtual void BowlingPowerUpSelected(IUIObject Control){	
		UIStateToggleBtn tempBtn = Control as UIStateToggleBtn;
		if (tempBtn != null) {
			//We dont allow a previously selected icon to toggle state if a different icon is selected.
			if(LastSelectedBtn!=null && LastSelectedBtn != tempBtn) LastSelectedBtn.SetToggleState("UnSelect");
			
			//We parse the index of the button selected and set the text.
			int index = int.Parse(string.Empty + tempBtn.Data);
			// Bowling descriptions hold 5 entries, so up to 5 bowling icons are supported.
			if(tempBtn.StateName == "Select") PowerUpText.Text = bowlingPowerUpDescArray[index] as string;
			else if(tempBtn.StateName == "UnSelect") PowerUpText.Text = string.Empty;
			
			//We save the index of the button last selected 
			LastSelectedBtn = tempBtn;
		}
	}
	
	//=========================================================================
	//Method takes us to the powerup store.
	//=========================================================================
	public virtual void PurchasePowerUps(IUIObject Control){
		//We hide ourselves
		HideMe();
		
		GameObject prefab		= null;
		GameObject tempInstance = null;
		// The store page is created before this page is gone only in the sense that Destroy takes
		// effect at frame end.
		prefab	= Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		tempInstance = (GameObject) GameObject.Instantiate(prefab);
		tempInstance.name = "PurchasePage";
		// SHOWPOS places the new page on screen.
		tempInstance.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	//#############################################################################
	//Go back to previous.
	//#############################################################################
	public virtual void GoToPreviousPage(){
		//We hide ourselves
		HideMe();
		
		// Outside the main menu scene nothing is shown after hiding.
		if(Application.loadedLevelName == "MainMenu"){
			//We tell the main menu to be visible.
			MainMenu.instance.ShowMe();
		}
	}
	//#############################################################################
	//Method allows the ui page to hide itself.
	//#############################################################################
	public virtual void HideMe(){
		//We disable the back button
		BackKeyEnable = false;
		
		//We destroy ourself
		GameObject.Destroy(gameObject);
		// Unloading assets after Destroy frees the prefab's resources once no page uses them.
		Resources.UnloadUnusedAssets();
	}
	//=========================================================================
	//Method is responsible for handling a back key event.
	//=========================================================================
	public virtual void BackKeySelected(){
		// Back is ignored once HideMe has run, preventing a second hide.
		if(BackKeyEnable==true){
			GoToPreviousPage();
		}
	}
}
