/*
 * Runs a help page in two forms. The text help object, named 14_TextHelp, loads a
 * platform-specific help text asset in Awake and passes it to XMLReader, with this object set as
 * Loader; the page waits at HIDEPOS until HelpLoaded builds one scroll-list row per
 * CONTROLLER.HelpText entry and moves it to SHOWPOS. The control page form uses the keyboard and
 * touch buttons to write CONTROLLER.controlPageKeyOrTouch, and disables the button of the mode
 * already stored. Both forms share the back path, which destroys this page and instantiates the
 * 12_Help prefab in its place.
 */
using UnityEngine;

[System.Serializable]
public class IntructionsPage : MonoBehaviour
{
	/// <summary>
	/// Points to the most recently awakened page, because each Awake overwrites it.
	/// </summary>
	[System.NonSerialized]
	public static IntructionsPage instance;
	public UIButton BackBtn;
	public UIButton KeyboardBtn;
	public UIButton TouchBtn;
	public GameObject OptionGO;
	public bool BackKeyEnable;
	public UIScrollList scrollList;
	public UIStateToggleBtn Blocker;

		
	void  Awake ()
	{
		instance = this;
		BackKeyEnable = true;
		
		// Only the text help object, or a copy that Instantiate named with the (Clone) suffix,
		// loads help text; other pages using this script go straight to the blocker tint.
		if (gameObject.name == "14_TextHelp" || gameObject.name == "14_TextHelp(Clone)") {
			string	 finalURL = null;
			string	 temp = null;
			// The free edition picks the "free" help text and every other edition picks "paid".
			if (CONTROLLER.isFreeVersion)
				temp = "free";
			else
				temp = "paid";
			// The path is HelpTexts/ plus platform and edition, e.g. ios paid gives
			// HelpTexts/ios_paid; on web the store is inserted, and the facebook store uses
			// CONTROLLER.gameMode in place of the edition.
			if (CONTROLLER.TargetPlatform ==  "standalone")
				finalURL = "HelpTexts/" + CONTROLLER.TargetPlatform + "_" + temp ;
			else if (CONTROLLER.TargetPlatform == "ios" )
				finalURL = "HelpTexts/" + CONTROLLER.TargetPlatform + "_" + temp ;
			else if ( CONTROLLER.TargetPlatform == "android")
				finalURL = "HelpTexts/" + CONTROLLER.TargetPlatform + "_" + temp ;
			else if ( CONTROLLER.TargetPlatform == "web")
				if (CONTROLLER.STORE == "facebook")
				finalURL = "HelpTexts/" + CONTROLLER.TargetPlatform + "_" + CONTROLLER.STORE +"_"+CONTROLLER.gameMode ;
				else 
				finalURL = "HelpTexts/" + CONTROLLER.TargetPlatform + "_" + CONTROLLER.STORE + "_" + temp ;

			TextAsset asset =  Resources.Load(finalURL) as TextAsset  ;
			// The page is parked at HIDEPOS while the text is parsed, and only HelpLoaded moves it
			// to SHOWPOS.
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
			XMLReader.Loader = gameObject ;
			XMLReader.LoadHelpText(asset.text) ;
		}
			
		// Dims the blocker to alpha 0.7; the colour is a struct, so it must be copied, changed and
		// assigned back to take effect.
		var c = Blocker.gameObject.renderer.material.color;
		c.a = 0.7f;
		Blocker.gameObject.renderer.material.color = c;
		
	}
	
	public	 void  HelpLoaded ()
	{
		GameObject helpObject = null;
		GameObject obj = null;
		SpriteText sptext = null ;
		UIListItemContainer helpItem =null;
		// One row per HelpText entry, inserted at index ctr so the list keeps array order; an
		// empty array still shows the page with no rows.
		for (var ctr = 0; ctr < CONTROLLER.HelpText.Length; ctr ++) {
			helpObject = Resources.Load("Prefabs/HelpTextBody")  as GameObject ;
			obj = (GameObject) GameObject.Instantiate(helpObject);
			helpItem = obj.GetComponent("UIListItemContainer") as UIListItemContainer ;
			// Title and description are found by child name, so a prefab child renamed away from
			// 00_Title or 01_Desc leaves that text unset.
			foreach (Transform child in obj.transform) 
			{
				if (child.name == "00_Title")
				{
					sptext = child.GetComponent("SpriteText") as SpriteText;
					sptext.Text = CONTROLLER.HelpText[ctr].title;
				}else if (child.name == "01_Desc")
				{
					sptext = child.GetComponent("SpriteText") as SpriteText;
					sptext.Text = CONTROLLER.HelpText[ctr].desc;
				}
			}
			scrollList.InsertItem(helpItem,ctr) ;
		}
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS ;
	}
	
	void  Start ()
	{
		addEventListener ();
		DisableButtons ();
	}
	
	void  addEventListener ()
	{
		BackBtn.SetValueChangedDelegate(BackToHelp);
		if (ButtonSource.instance != null)
			BackBtn.soundOnClick = ButtonSource.instance.audioSource ;
		
		if (KeyboardBtn != null)
		{
		// Data 0 tags keyboard and 1 tags touch; SwapControls maps these tags back to the mode
		// strings.
		KeyboardBtn.Data = 0 ;
		KeyboardBtn.SetValueChangedDelegate(SwapControls);
		}
		if (TouchBtn != null)
		{
		TouchBtn.Data = 1 ;
		TouchBtn.SetValueChangedDelegate(SwapControls);
		}
		// A page without the control buttons (the text help) gets no sound for them.
		if (ButtonSource.instance != null)
		{
			if (KeyboardBtn != null)
				KeyboardBtn.soundOnClick = ButtonSource.instance.audioSource ;
			if (TouchBtn != null)
				TouchBtn.soundOnClick = ButtonSource.instance.audioSource ;
		}
		
		if (OptionGO != null)
		{
			var newPos = OptionGO.transform.localPosition;
			// Only z changes; the options object keeps its prefab x and y.
			newPos.z = -10;
			OptionGO.transform.localPosition = newPos;
		}
	}

	
	void  DisableButtons ()
	{
		// Disables the button for the mode already stored; any other stored value leaves both
		// buttons enabled.
		if (CONTROLLER.controlPageKeyOrTouch == "keyboard" && KeyboardBtn != null)
			KeyboardBtn.controlIsEnabled = false ;
		else if (CONTROLLER.controlPageKeyOrTouch == "touch" && TouchBtn != null)
			TouchBtn.controlIsEnabled = false ;
	}
	
	public	 void SwapControls ( IUIObject Control )
	{
		var button = Control as UIButton ;
		if ( button != null)
		{
			if (object.Equals(button.Data, 0))  {
				CONTROLLER.controlPageKeyOrTouch = "keyboard" ;
			}
			else if (object.Equals(button.Data, 1)) {
				CONTROLLER.controlPageKeyOrTouch = "touch" ;
			}
		}
	}
	
	public	 void HideMe ()
	{
		// Destroy takes effect at the end of the frame, so BackKeyEnable is cleared for the time
		// the object still lives.
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		BackKeyEnable = false ;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets () ;
	}
	
	
	public	 void BackToHelp( IUIObject Control )
	{
		var button= Control as UIButton ;
		if ( button != null)
		{
			HideMe() ;
			// The replacement is renamed to drop the (Clone) suffix Instantiate adds, then placed
			// at local (0, 0, 1) one axis at a time.
			var iResource = (Resources.Load("Prefabs/12_Help") as GameObject);
			var iPrefab = (GameObject) GameObject.Instantiate(iResource);
			iPrefab.name = "12_Help" ;
			var pos = iPrefab.transform.localPosition;
			pos.x = 0;
			iPrefab.transform.localPosition = pos;
			pos = iPrefab.transform.localPosition;
			pos.y = 0 ;
			iPrefab.transform.localPosition = pos;
			pos = iPrefab.transform.localPosition;
			pos.z =1 ;
			iPrefab.transform.localPosition = pos;
		}
	}
	
	public	 void BackKeySelected()
	{
		// Passing BackBtn makes the UIButton cast in BackToHelp succeed, so the back key takes the
		// same path as a click.
		BackToHelp(BackBtn);
	}
	

}
