using UnityEngine;
using System;

/// <summary>
/// Message popup showing CONTROLLER.PopupText; it pauses the game-model action while open and
/// restores it on close.
/// </summary>
[Serializable]
public class PopupPage : MonoBehaviour
{
	//Holds the Popup page instance
	[NonSerialized]
	public static PopupPage instance;
	//Property determines if the back key is enabled or no.
	public bool BackKeyEnable;
	//Property determines if the continue key is enabled or no.
	public bool ContinueKeyEnable;
	//Variable holds the UI state toggle button.
	public UIStateToggleBtn fade;
	//Defines the ok button btn
	public UIButton OkButton;
	//Defines the display text
	public SpriteText DisplayText;
	//Defines the popup holder
	public GameObject PopupHolder;
	//Defines the timing in which the popup will scale
	private float scaleTime = 1f;
	//Holds the game  mode action.
	private int GameModelAction;
	                   
	//=========================================================================
	//Method is called before Start.
	//=========================================================================
	protected virtual void Awake(){
		// Last created popup becomes the static instance.
		instance = this;
		//Setting flags
		BackKeyEnable	= true;
		// Continue works as soon as the popup wakes, before the scale-up animation finishes.
		ContinueKeyEnable = true;
		
		//Setting text
		DisplayText.Text = string.Empty;
		
		//bringing the popupholder to scalezero
		PopupHolder.transform.localScale = new Vector3(0,0,0);
	}
	//=========================================================================
	//Method is called before the first frame. The method shows the popup.
	//=========================================================================
	protected virtual void Start ()  {
		//setting the alpha of the powerup page
		fade.gameObject.renderer.material.color = new Color(0f,0f,0f,0.7f);
		//Setting text
		DisplayText.Text = CONTROLLER.PopupText;
		//we call scale ups to show the popup
		ScaleUp();
		
		//Setting flags
		if(GameModel.instance!=null) {
			// The current action is saved so HideMe can put it back; -1 is set while the popup is
			// up.
			GameModelAction = GameModel.instance.GetAction();
			// If no game model exists here, HideMe restores nothing.
			GameModel.instance.UpdateAction(-1);
		}
	}
	//================================================================================
	// This method scales up the popup
	//================================================================================
	private void ScaleUp(){
		// ignoretimescale lets the popup animate while Time.timeScale is 0; ActivatePopup runs
		// when the scale-up completes.
		iTween.ScaleTo(PopupHolder, 
						iTween.Hash("scale", new Vector3(1,1,1),
							    "time", 0.5f,
							    "ignoretimescale", true,
							    "oncomplete", "ActivatePopup",
							    "oncompletetarget", gameObject,
							    "easeType", iTween.EaseType.spring)
	            );	
	}
	//================================================================================
	// This method scales down the popup 
	//================================================================================
	private void ScaleDown(){
		//We disable the back key
		BackKeyEnable 		= false;
		// Both keys are turned off first so no key press can hide the popup again during the
		// scale-down.
		ContinueKeyEnable	= false;
		// HideMe is called by iTween when the shrink ends, not immediately.
		iTween.ScaleTo(PopupHolder, 
						iTween.Hash("scale", new Vector3(0,0,0),
							    "time", 0.3f,
							    "ignoretimescale", true,
							    "oncomplete", "HideMe",
							    "oncompletetarget", gameObject)
	            );	
	}
	//================================================================================
	// This method activates the popups interaction
	//================================================================================
	public virtual void ActivatePopup(){
		// The OK button only becomes active after the popup has fully opened.
		OkButton.SetValueChangedDelegate (delegate {
			ScaleDown();
		} );
		
		// Sound is optional; without ButtonSource OK stays silent.
		if(ButtonSource.instance!=null) OkButton.soundOnClick = ButtonSource.instance.audioSource;
		//we turn back the key on
		BackKeyEnable 		= true;
	}
	
	//================================================================================
	// Method allows the ui page to hide itself.
	//================================================================================
	public virtual void HideMe(){
		//We disable the back key
		BackKeyEnable 		= false;
		// Cleared again because back and continue call HideMe directly without ScaleDown.
		ContinueKeyEnable	= false;
		
		// In the preloader scene closing the popup counts as accepting the alert.
		if(Application.loadedLevelName == "Preloader" ){
			// Relies on LoadPlayerPrefs.instance existing in that scene.
			LoadPlayerPrefs.instance.AlertSelected("ok");
		}
		
		//reseting the is popup here
		if(Application.loadedLevelName == "Ground" ){
			// In the ground scene any open power-up popup is closed along with this one.
			if(PowerupPopup2.instance!=null) PowerupPopup2.instance._HideMe();
		}
		
		//We restore the game model action
		if(GameModel.instance!=null) {
			// Restores the action saved in Start, undoing the -1.
			GameModel.instance.UpdateAction(GameModelAction);
		}
		
		//we clean up
		CONTROLLER.PopupText = string.Empty;
		// PopupText is cleared before destroy so the next popup starts blank.
		GameObject.Destroy(gameObject);
		// Unloads assets this popup no longer holds.
		Resources.UnloadUnusedAssets();
	}
	//================================================================================
	// Method is responsible for handling a back key event.
	//================================================================================
	public virtual void BackKeySelected(){
		// Back works only while the flag is on.
		if(BackKeyEnable==true){
			HideMe();
		}
		
	}
	//=========================================================================
	//Method is responsible for handling a continue keyevent.
	//=========================================================================
	public virtual void KeySSelected(){
		// Continue closes the popup without the scale-down animation.
		if(ContinueKeyEnable==true){
			HideMe();
		}
	}
}
