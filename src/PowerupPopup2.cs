/*
 * Runs a popup for buying a chosen power-up with points. Start fills the page from
 * CONTROLLER.SelectedPowerup, sets GameModel's SkipUpdate and moves the popup on screen. Each
 * button reports to buttonClicked, which tells them apart by the integer stored in its Data. A
 * purchase charges 5000 points per unit and saves the unit count into a five-slot batting or
 * bowling list, then shows a result popup. Closing restores the time scale and the scoreboard, and
 * refreshes the ChoosePowerup page.
 */
using UnityEngine;

[System.Serializable]
public class PowerupPopup2 : MonoBehaviour{
	public UIStateToggleBtn FadeObj;
	public SpriteText PowerupName;
	public UIStateToggleBtn PowerupIcon;
	public SpriteText countText;
	public SpriteText descText;
	public UIButton plusBtn;
	public UIButton minusBtn ;
	public UIButton PurchaseBtn;
	public UIButton CancelBtn;
	public UIButton PurchasePointsBtn;
	public SpriteText PointsRemaining;
	
	[System.NonSerializedAttribute()]
	public static PowerupPopup2 instance;
	
	/// <summary>
	/// Indexed by CONTROLLER.SelectedPowerup in SetPage. Its order must match descTextArray and the
	/// icon's "State N" toggle states.
	/// </summary>
	private UnityScript.Lang.Array powerupName = new UnityScript.Lang.Array(new object[]{"ASTRO BAT","ZOMBIELDERS","JOKER'S CALL","VETERAN'S CALL","FIRE BALL","TWISTER BALL","PSYCH OUT","BALL-O-PHOBIA","SUPER 11"});
	private UnityScript.Lang.Array descTextArray = new UnityScript.Lang.Array(new object[]{"Fire the ball out of the grounds.","The Zombies are no match for your shots!","When everything goes good for you.","Boost up your Confidence.","Set the ball on fire.","Spin out a Tornado.","Thats a freezer.","He cant stand tall when you bowl.","A super hero Fielding."});
	/// <summary>
	/// Number of units to buy. The minus button keeps it at 1 or more, but nothing caps it above.
	/// </summary>
	private int count = 1;
	
	protected void Awake () {
		instance = this;
		// Keeps the popup off screen until Start places it at SHOWPOS.
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
		
	protected void Start () {
		SetPage();
		if(GameModel.instance != null)
		GameModel.instance.SkipUpdate = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		Vector3 startPos = gameObject.transform.localPosition;
		// z 0.7 sets the popup's depth. ShowPopUp later moves it to z 0 and puts the result popup
		// at z 0.5.
		startPos.z = 0.7f;
		gameObject.transform.localPosition = startPos;
	}
	
	private void SetPage()
	{
		PowerupIcon.controlIsEnabled = false;
		FadeObj.gameObject.renderer.material.color = new Color(0,0,0,0.6f);
		
		PowerupName.Text = ""+(powerupName[CONTROLLER.SelectedPowerup] as string);
		PowerupIcon.SetToggleState("State "+CONTROLLER.SelectedPowerup);
		countText.Text = ""+count;
		descText.Text = ""+(descTextArray[CONTROLLER.SelectedPowerup] as string);
		
		Vector3 descPos = descText.gameObject.transform.localPosition;
		// Index 3 places the description 10 units higher than the other power-ups.
		if(CONTROLLER.SelectedPowerup == 3) {
			descPos.y = -110;
		} else
			descPos.y = -120;
		descText.gameObject.transform.localPosition = descPos;
		
		// Every button shares one handler. The Data values 0 to 4 are what buttonClicked compares
		// against, so they must stay in step with it.
		plusBtn.SetValueChangedDelegate(buttonClicked);
		plusBtn.Data = 0;
		minusBtn.SetValueChangedDelegate(buttonClicked);
		minusBtn.Data = 1;
		
		PurchaseBtn.SetValueChangedDelegate(buttonClicked);
		PurchaseBtn.Data = 2;
		CancelBtn.SetValueChangedDelegate(buttonClicked);
		CancelBtn.Data = 3;
		
		PurchasePointsBtn.SetValueChangedDelegate(buttonClicked);
		PurchasePointsBtn.Data = 4;
		
		if(ButtonSource.instance != null)
		{
			plusBtn.soundOnClick = ButtonSource.instance.audioSource;
			minusBtn.soundOnClick = ButtonSource.instance.audioSource;
			PurchaseBtn.soundOnClick = ButtonSource.instance.audioSource;
			CancelBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		PointsRemaining.Text = ""+new Color(1,1,0)+CONTROLLER.PowerUpPoints;
		
		// count starts at 1, so minus begins disabled.
		if(count <= 1)
			minusBtn.controlIsEnabled = false;
		if(CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "chrome" || CONTROLLER.STORE == "intel")
		{
			Vector3 pointsBtnPos = PurchasePointsBtn.transform.localPosition;
			pointsBtnPos.z = -10;
			PurchasePointsBtn.transform.localPosition = pointsBtnPos;
		}
	}
	
	public void buttonClicked(IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if(button != null)
		{
			// object.Equals compares the boxed Data value with the int literal, so Data must hold
			// an int for a match.
			if(object.Equals(button.Data, 0))
			{
				count++;
				countText.Text = ""+count;
				minusBtn.controlIsEnabled = true;
			}
			else if(object.Equals(button.Data, 1))
			{
				count--;
				countText.Text = ""+count;
				if(count <= 1)
 					minusBtn.controlIsEnabled = false;	
			} else if(object.Equals(button.Data, 2))
			PurchaseMe();
			else if(object.Equals(button.Data, 3))
			{
				// Cancel undoes the SkipUpdate set in Start. HideMe alone leaves SkipUpdate
				// unchanged, so the Data 4 path keeps it set.
				if(GameModel.instance != null)
				GameModel.instance.SkipUpdate = false;
				HideMe();
			} else if(object.Equals(button.Data, 4))
			{
				HideMe();
				InAppPurchase();
			}
		}
	}
	
	public void InAppPurchase()
	{
		GameObject popupToInstantiate = null;
		GameObject popupToAdd = null;
		
		// Hides the scoreboard and sets timeScale to 0 while the purchase page is open. HideMe
		// sets timeScale back to 1.
		Scoreboard.instance.Hide(true);
		Scoreboard.instance.HidePowerUps(true);
	  Time.timeScale=0;
		popupToInstantiate = Resources.Load("Prefabs/21_PurchasePage") as GameObject;
 		popupToAdd = (GameObject)Instantiate(popupToInstantiate);
		popupToAdd.name = "PurchasePage";
		popupToAdd.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	private void PurchaseMe()
	{
		int powerUpPrice = 5000;
		// The cost is linear in count. For example, 3 units cost 3 × 5000 = 15000 points, and the
		// purchase only goes ahead if PowerUpPoints is at least that.
		int num = count * powerUpPrice;
		if(num <= CONTROLLER.PowerUpPoints)
		{
			CONTROLLER.PowerUpPoints -= num;
			Scoreboard.instance.UpdatePointsCaps(0,0);
			CONTROLLER.PopupText = "Your power-up is successfully stored in your inventory.";
			SavePlayerPrefs.SetPowerUpPoints();
			
			// Only the selected slot is set to count, and every other slot stays 0. The same array
			// is used for bowling lists.
			int[] Battingpowerups = new int[5];
			
			//Battingpowers playerprefs
			if(CONTROLLER.SelectedPowerup < CONTROLLER.TotalBattingPowerUps)
			{
				Battingpowerups[CONTROLLER.SelectedPowerup] = count;
				if(CONTROLLER.STORE != "facebook")
					SavePlayerPrefs.SetBattingPowerUpList(Battingpowerups);
				else
					StartCoroutine(PHPIntegrator.instance.SendBattingPowerups(Battingpowerups));
				  
			}  
			else //Bowling powerups
			{
				// Maps bowling indices to slots: index 4 goes to slot 4, index 8 goes to slot 0,
				// and any other index goes to index minus TotalBattingPowerUps.
				if(CONTROLLER.SelectedPowerup == 4) //FIREBALL
					Battingpowerups[4] = count;
				else if(CONTROLLER.SelectedPowerup == 8)
					Battingpowerups[0] = count;
				else
					Battingpowerups[CONTROLLER.SelectedPowerup - CONTROLLER.TotalBattingPowerUps] = count;
				// The facebook store sends the list through a PHPIntegrator coroutine. Other
				// stores save it with SavePlayerPrefs.
				if(CONTROLLER.STORE != "facebook")
					SavePlayerPrefs.SetBowlingPowerUpList(Battingpowerups);
				else
					StartCoroutine(PHPIntegrator.instance.SendBowlingPowerups(Battingpowerups));
			}
			
		} else
			CONTROLLER.PopupText = "You do not have enough points to purchase the power-up.";
		
		// Runs whether or not the purchase succeeded. PopupText carries the success or failure
		// message to the popup.
		ChoosePowerup.instance.SetChoosePowerupPage();
		ShowPopUp();
	}
	
	private void HideMe()
	{
		// Destroy takes effect at the end of the frame, so the calls that follow still run.
		GameObject.Destroy(this.gameObject);
 		Resources.UnloadUnusedAssets();
		Time.timeScale = 1;
		Scoreboard.instance.Hide(false);
		Scoreboard.instance.HidePowerUps(false);
		ChoosePowerup.instance.SetChoosePowerupPage();
	}
	
	public void ShowPopUp()
	{
		Vector3 ownPos = gameObject.transform.localPosition;
		// Moves this popup to z 0, behind the result popup placed at z 0.5.
		ownPos.z = 0;
		gameObject.transform.localPosition = ownPos;
		GameObject popupToInstantiate = null;
		GameObject popupToAdd = null;
		popupToInstantiate = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
 		popupToAdd = (GameObject)Instantiate(popupToInstantiate);
		popupToAdd.name = "PopupHolder";
		
		popupToAdd.transform.localPosition = CONTROLLER.SHOWPOS;
		Vector3 popupPos = popupToAdd.transform.localPosition;
		popupPos.z = 0.5f;
		popupToAdd.transform.localPosition = popupPos;
		
		PointsRemaining.Text = ""+new Color(1,1,0)+CONTROLLER.PowerUpPoints;
	}
	
	/// <summary>
	/// Public close path that, unlike HideMe, also clears GameModel's SkipUpdate.
	/// </summary>
	public void _HideMe()
	{
		HideMe();
		if(GameModel.instance != null)
		GameModel.instance.SkipUpdate = false;
	}
}
