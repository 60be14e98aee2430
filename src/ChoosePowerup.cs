/*
 * Lets the player pick one power-up, showing only the batting set or only the bowling set,
 * depending on whether the player's team is batting. Awake stores the singleton and gives each
 * icon its array index as Data plus a handler. Start lays out the page, shows stock counts and
 * enables toggles. An icon with stock left closes the page and passes a key string to
 * PreviewScreen.PowerChoosed. An icon with no stock records a combined index in
 * CONTROLLER.SelectedPowerup and opens the purchase popup.
 */
using UnityEngine;
using System;
[Serializable]
public class ChoosePowerup : MonoBehaviour {
	//#Dev assets
	public GameObject BattingPowerUp;
	public GameObject BowlingPowerUp;
	public UIButton[] BattingPowerUpIcons;
	public UIButton[] BowlingPowerUpIcons;
	public SpriteText[] PuchasedBattingPowerUp;
	public SpriteText[] PuchasedBowlingPowerUp;
	public UIStateToggleBtn[] BattingPowerUpToggle;
	public UIStateToggleBtn[] BowlingPowerUpToggle;
	//#End
	[NonSerializedAttribute]
	static public ChoosePowerup instance;
	/// <summary>
	/// Runs before Start, so the singleton and handlers exist before the page is laid out; the
	/// whole page is shifted sideways by CONTROLLER.xOffSet.
	/// </summary>
	protected void Awake(){
		instance = this;
		addEventListener ();
		transform.position = new Vector3 (transform.position.x + CONTROLLER.xOffSet, transform.position.y, transform.position.z);
	}
	protected void Start(){
		SetChoosePowerupPage ();
		// The fourth batting icon, index 3, goes to the hidden position when the confidence-level
		// option is off; SetChoosePowerupPage also disables it.
		if (!CONTROLLER.isConfidenceLevel)
			BattingPowerUpIcons [3].gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	private void addEventListener(){
		// The handlers compare against the index stored in Data, so icon order in the inspector
		// arrays decides which power-up each button maps to.
		for (int i=0; i<BattingPowerUpIcons.Length; i++) {
			BattingPowerUpIcons [i].Data = i;
			BattingPowerUpIcons[i].SetValueChangedDelegate(BattingPowerSelected);
		}
		for (int j=0; j<BowlingPowerUpIcons.Length; j++) {
			BowlingPowerUpIcons [j].Data = j;
			BowlingPowerUpIcons[j].SetValueChangedDelegate(BowlingPowerSelected);
		}
	}
	public void BattingPowerUpSelected (IUIObject Control){
		UIButton powerUpBtn = Control as UIButton;
		if(powerUpBtn != null){
			// Data is turned into text and parsed back, so it must hold something whose text is an
			// integer; batting indexes are stored unchanged.
			CONTROLLER.SelectedPowerup = int.Parse(string.Empty + powerUpBtn.Data);
			PurchasePopup();
		}
	}
	public void BowlingPowerUpSelected (IUIObject Control){
		UIButton powerUpBtn = Control as UIButton;
		if(powerUpBtn != null){
			// Bowling indexes are offset by the batting icon count so both sets share one number
			// range; with four batting icons, bowling icon 2 gives 6.
			CONTROLLER.SelectedPowerup = BattingPowerUpIcons.Length + int.Parse(string.Empty + powerUpBtn.Data);
			PurchasePopup();
		}
	}

	private void PurchasePopup(){
		// Setting timeScale to zero pauses scaled time while the popup is open, and the scoreboard
		// and its power-up strip are hidden behind it.
		Time.timeScale = 0;
		Scoreboard.instance.Hide(true);
		Scoreboard.instance.HidePowerUps(true);
		if( GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Power-Up_Store");
		GameObject objInt = null;

		GameObject objPowerupPopupPrefab = null;
		objPowerupPopupPrefab = Resources.Load("Prefabs/PowerupPopup2") as GameObject;
		objInt = Instantiate(objPowerupPopupPrefab) as GameObject;
		objInt.name = "PowerupPopup";
		objInt.transform.localPosition = CONTROLLER.SHOWPOS;
		// Only the depth is replaced, keeping the x and y taken from SHOWPOS.
		objInt.transform.localPosition = new Vector3(objInt.transform.localPosition.x, objInt.transform.localPosition.y, 0.7f);
	}
	/// <summary>
	/// Each batting index has its own stock counter and key string. A positive count closes the
	/// page with that key, and a count of zero or less goes to purchase. A Data value outside 0 to
	/// 3 does nothing.
	/// </summary>
	public void BattingPowerSelected (IUIObject Control){
		UIButton powerUpBtn = Control as UIButton;
		if(powerUpBtn != null){
			if(object.Equals(powerUpBtn.Data, 0)){
				if(PowerUpPoints.TotalAstroBalls > 0){
					ClosePage("astrobat");
				} else {
					BattingPowerUpSelected(powerUpBtn);
				}
			} else if(object.Equals(powerUpBtn.Data, 1)) {
				if(PowerUpPoints.TotalZombielders > 0){
					ClosePage("zombie");
				} else {
					BattingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 2)) {
				if(PowerUpPoints.TotalBadCalls > 0){
					ClosePage("jokercall");
				} else {
					BattingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 3)) {
				if(PowerUpPoints.TotalVeteransCalls > 0){
					ClosePage("veteran");
				} else {
					BattingPowerUpSelected(powerUpBtn);
				}
			}
		}
	}
	/// <summary>
	/// Same scheme for the five bowling icons, indexes 0 to 4, each with its own counter and key.
	/// </summary>
	public void BowlingPowerSelected (IUIObject Control){
		UIButton powerUpBtn = Control as UIButton;
		if(powerUpBtn != null){
			if(object.Equals(powerUpBtn.Data, 0)){
				if(PowerUpPoints.TotalFireballs > 0){
					ClosePage("fireball");
				} else {
					BowlingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 1)) {
				if(PowerUpPoints.TotalGooglyballs > 0){
					ClosePage("googlyball");
				} else {
					BowlingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 2)) {
				if(PowerUpPoints.TotalPsychOuts > 0){
					ClosePage("pschyout");
				} else {
					BowlingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 3)) {
				if(PowerUpPoints.TotalBallOPhobia > 0){
					ClosePage("ballophobia");
				} else {
					BowlingPowerUpSelected(powerUpBtn);
				}
			}else if(object.Equals(powerUpBtn.Data, 4)) {
				if(PowerUpPoints.TotalSuperEleven > 0){
					ClosePage("super11");
				} else {
					BowlingPowerUpSelected(powerUpBtn);
				}
			}
		}
	}
	public void PurchasePowerups(IUIObject Control){
		// Destroy takes effect after the current frame, so the store page below is still created.
		Destroy(gameObject) ;
		GameObject ipPage = null;
		GameObject objInt = null;

		ipPage = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		objInt = Instantiate(ipPage) as GameObject;
		objInt.name = "PowerUpPage";
		objInt.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	/// <summary>
	/// Unlike the overload above, this one also pauses time and hides the scoreboard before opening
	/// the store page.
	/// </summary>
	public void PurchasePowerups() {
		Destroy(gameObject) ;
		Time.timeScale= 0;
		Scoreboard.instance.Hide(true);
		GameObject ipPage = null;
		GameObject objInt = null;
		ipPage = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		objInt = Instantiate(ipPage) as GameObject;
		objInt.name = "PowerUpPage";
		objInt.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	public void CloseClicked(IUIObject Control) {
		// Closing passes an empty key string down the same path as a chosen power-up.
		ClosePage (string.Empty);
	}
	public void ClosePage (string powerStr){
		Destroy(gameObject) ;
		PreviewScreen.instance.PowerChoosed(powerStr);
	}
	public void SetChoosePowerupPage(){
		// The panel for the side the player is not on is pushed to x 1300. On the bowling side,
		// bowler type 0 pushes icon 1 aside and any other type pushes icon 0.
		if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex) {
			BowlingPowerUp.transform.localPosition = new Vector3(1300, BowlingPowerUp.transform.localPosition.y, BowlingPowerUp.transform.localPosition.z);
			if (!CONTROLLER.isConfidenceLevel)
				BattingPowerUpIcons[3].controlIsEnabled = false;
		} else {
			BattingPowerUp.transform.localPosition = new Vector3(1300, BattingPowerUp.transform.localPosition.y, BattingPowerUp.transform.localPosition.z);
			if (CONTROLLER.BowlerType == 0)
				BowlingPowerUpIcons[1].gameObject.transform.localPosition = new Vector3(1300, BowlingPowerUpIcons[1].gameObject.transform.localPosition.y, BowlingPowerUpIcons[1].gameObject.transform.localPosition.z);
			else
				BowlingPowerUpIcons[0].gameObject.transform.localPosition = new Vector3(1300, BowlingPowerUpIcons[0].gameObject.transform.localPosition.y, BowlingPowerUpIcons[0].gameObject.transform.localPosition.z);
		}
		// Count labels are filled by array position, so label order must match the icon order used
		// by the selection handlers.
		PuchasedBattingPowerUp [0].Text = string.Empty + PowerUpPoints.TotalAstroBalls;
		PuchasedBattingPowerUp [1].Text = string.Empty + PowerUpPoints.TotalZombielders;
		PuchasedBattingPowerUp [2].Text = string.Empty + PowerUpPoints.TotalBadCalls;
		PuchasedBattingPowerUp [3].Text = string.Empty + PowerUpPoints.TotalVeteransCalls;
		PuchasedBowlingPowerUp [0].Text = string.Empty + PowerUpPoints.TotalFireballs;
		PuchasedBowlingPowerUp [1].Text = string.Empty + PowerUpPoints.TotalGooglyballs;
		PuchasedBowlingPowerUp [2].Text = string.Empty + PowerUpPoints.TotalPsychOuts;
		PuchasedBowlingPowerUp [3].Text = string.Empty + PowerUpPoints.TotalBallOPhobia;
		PuchasedBowlingPowerUp [4].Text = string.Empty + PowerUpPoints.TotalSuperEleven;

		// Toggles are enabled only for a positive count; the veteran toggle also needs the
		// confidence-level option.
		if(PowerUpPoints.TotalAstroBalls <= 0){
			BattingPowerUpToggle[0].controlIsEnabled = false;
		} else {
			BattingPowerUpToggle[0].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalZombielders <= 0){
			BattingPowerUpToggle[1].controlIsEnabled = false;
		} else {
			BattingPowerUpToggle[1].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalBadCalls <= 0){
			BattingPowerUpToggle[2].controlIsEnabled = false;
		} else {
			BattingPowerUpToggle[2].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalVeteransCalls <= 0 || !CONTROLLER.isConfidenceLevel){
			BattingPowerUpToggle[3].controlIsEnabled = false;
		} else {
			BattingPowerUpToggle[3].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalFireballs <= 0){
			BowlingPowerUpToggle[0].controlIsEnabled = false;
		} else {
			BowlingPowerUpToggle[0].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalGooglyballs <= 0){
			BowlingPowerUpToggle[1].controlIsEnabled = false;
		} else {
			BowlingPowerUpToggle[1].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalPsychOuts <= 0){
			BowlingPowerUpToggle[2].controlIsEnabled = false;
		} else {
			BowlingPowerUpToggle[2].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalBallOPhobia <= 0){
			BowlingPowerUpToggle[3].controlIsEnabled = false;
		} else {
			BowlingPowerUpToggle[3].controlIsEnabled = true;
		}
		if(PowerUpPoints.TotalSuperEleven <= 0){
			BowlingPowerUpToggle[4].controlIsEnabled = false;
		} else {
			BowlingPowerUpToggle[4].controlIsEnabled = true;
		}
	}
	public void DestroyThisObject(){
		Destroy(gameObject) ;
	}
}
