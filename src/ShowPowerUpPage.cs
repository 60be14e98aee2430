/*
 * Pops up a panel listing how many of each batting or bowling power-up the player holds, with only
 * the group for the side the player's team is on left in view. Awake positions the groups and sets
 * the scale to zero; Start wires the buttons, fills in the counts and tweens the scale up.
 * Continue tweens the panel back to zero, and iTween then calls Hide, which destroys it and asks
 * GameModel to show the batting scorecard; Purchase destroys it and loads the power-up page
 * prefab.
 */
using UnityEngine;

[System.Serializable]
public class ShowPowerUpPage : MonoBehaviour {
	
	[System.NonSerialized]
	public static ShowPowerUpPage instance;
	
	public GameObject BattingPowerUp;
	public GameObject BowlingPowerUp;
	
	public UIStateToggleBtn[] BattingPowerUpIcons;
	public UIStateToggleBtn[] BowlingPowerUpIcons;

	public UIButton PurchaseBtn;
	public UIButton ContinueBtn;
	
	public SpriteText[] PuchasedBattingPowerUp;
	public SpriteText[] PuchasedBowlingPowerUp;	

	
	
	// Use this for initialization
	protected void Awake () {
		instance = this;
		ShowMe();
		// Starting at zero scale lets ScaleUp grow the panel into view over 0.5 seconds after a
		// 0.2 second delay.
		gameObject.transform.localScale = new Vector3(0, 0, 0);
	}
	
	protected void Start () {
		
		PurchaseBtn.Data = 0;
		PurchaseBtn.SetValueChangedDelegate(ButtonSelected);
		ContinueBtn.Data = 1;
		// Continue goes straight to ScaleDown, so its Data value of 1 is not read by
		// ButtonSelected.
		ContinueBtn.SetValueChangedDelegate(delegate(IUIObject obj) { ScaleDown(); });

		
		DisplayPurchasedCount();
		
		ScaleUp();
		
		if(ButtonSource.instance != null)
		{
			PurchaseBtn.soundOnClick = ButtonSource.instance.audioSource;
			ContinueBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
	}
	
	private void DisplayPurchasedCount() {
		
		int i;
		
		// Counts are written in a fixed slot order; the icon loops compare this text with "0" to
		// grey out empty power-ups, and leave every icon disabled as a control, so the count
		// arrays need at least as many entries as the icon arrays.
		PuchasedBattingPowerUp[0].Text = string.Empty + PowerUpPoints.TotalAstroBalls;
		PuchasedBattingPowerUp[1].Text = string.Empty + PowerUpPoints.TotalZombielders;
		PuchasedBattingPowerUp[2].Text = string.Empty + PowerUpPoints.TotalBadCalls;
		PuchasedBattingPowerUp[3].Text = string.Empty + PowerUpPoints.TotalVeteransCalls;
		
		for(i = 0; i < BattingPowerUpIcons.Length; i++)
		{
			BattingPowerUpIcons[i].controlIsEnabled = false;
			
			if(PuchasedBattingPowerUp[i].Text == "0")
				BattingPowerUpIcons[i].SetToggleState("Disable");
		}
		
		
		PuchasedBowlingPowerUp[0].Text = string.Empty + PowerUpPoints.TotalSuperEleven;
		PuchasedBowlingPowerUp[1].Text = string.Empty + PowerUpPoints.TotalGooglyballs;
		PuchasedBowlingPowerUp[2].Text = string.Empty + PowerUpPoints.TotalPsychOuts;
		PuchasedBowlingPowerUp[3].Text = string.Empty + PowerUpPoints.TotalBallOPhobia;
		PuchasedBowlingPowerUp[4].Text = string.Empty + PowerUpPoints.TotalFireballs;
		
		for(i = 0; i < BowlingPowerUpIcons.Length; i++)
		{
			BowlingPowerUpIcons[i].controlIsEnabled = false;
			
			if(PuchasedBowlingPowerUp[i].Text == "0")
				BowlingPowerUpIcons[i].SetToggleState("Disable");
		}
		
	}
	
	private void ButtonSelected(IUIObject Control) {
		var SelectedControl = Control as UIButton;
		if(SelectedControl != null)
		{
			// object.Equals compares the boxed Data with a boxed 0, so it matches only when Data
			// holds an int of that value.
			if(object.Equals(SelectedControl.Data, 0))
			{
				HideMe();
				GoToPowerUpPage();
			}else if(object.Equals(SelectedControl.Data, 1))
			{
				HideMe();
			}
		}
	}
	
	private void GoToPowerUpPage () {
		
		GameObject ResourceRef = null, InstRef = null;
				
		ResourceRef = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		InstRef = (GameObject) Instantiate(ResourceRef);
		InstRef.name = "PowerUpPage";
		InstRef.transform.localPosition = CONTROLLER.SHOWPOS;
		
	}
	
	
	public void ShowMe () {
		
		// The unused group is hidden by moving it to y 5000; if myTeamIndex matches neither team
		// index, nothing is moved.
		if(CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex)
		{
			var BattingPos = BattingPowerUp.transform.position; 
			BattingPos.y = 120;
			BattingPowerUp.transform.position = BattingPos;
			
			var BowlingPos = BowlingPowerUp.transform.position; 
			BowlingPos.y = 5000;
			BowlingPowerUp.transform.position = BowlingPos;
		}else if(CONTROLLER.myTeamIndex == CONTROLLER.BowlingTeamIndex)
		{
			var BowlingPos = BowlingPowerUp.transform.position; 
			BowlingPos.y = -120;
			BowlingPowerUp.transform.position = BowlingPos;
			
			var BattingPos = BattingPowerUp.transform.position; 
			BattingPos.y = 5000;
			BattingPowerUp.transform.position = BattingPos;
		}

		
	}
	
	public void HideMe() {
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}

	
	
	private void ScaleUp () {
		iTween.ScaleTo(gameObject, iTween.Hash	("scale"	, new Vector3(1,1,1),
												"time"		, 0.5f,
												"delay"		, 0.2f,
												"easeType"	, iTween.EaseType.spring));
	}
	
	private void ScaleDown () {
		// When the shrink ends, iTween calls the method named Hide on gameObject.
		iTween.ScaleTo(gameObject, iTween.Hash	("scale"			, new Vector3(0,0,0),
												"time"				, 0.3f,
												"oncomplete"		, "Hide",
												"oncompletetarget"	, gameObject));
	}
	
	public void Hide () {
		HideMe();
		GameModel.instance.ShowBattingScoreCard();
	}
	
	
}
