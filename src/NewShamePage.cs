/*
 * Shows the nine shame achievements. On Start, SetShamePage reads fixed AchievementList counters
 * and marks each trophy locked or unlocked with its count. It then fills in the percentage, the
 * progress bar and the summary text, and adds its unlocked total to the running total on
 * LandingPage.instance. Update keeps the scroll arrows in step with the list position every frame.
 * Awake sets the static instance, and in the free edition it also destroys the page.
 */
using UnityEngine;

[System.Serializable]
public class NewShamePage : MonoBehaviour 
{
	
	[System.NonSerialized]
	public static NewShamePage instance;
	/// <summary>
	/// SetShamePage indexes Tropies and countTxt from 0 to 8, so each array needs at least 9
	/// entries.
	/// </summary>
	public UIStateToggleBtn[] Tropies;
	public SpriteText[] countTxt;
	public SpriteText receivedAchievementsText;
	public SpriteText percentText;
	public UIProgressBar progressStat ;
	public UIStateToggleBtn leftArrow;
	public UIStateToggleBtn rightArrow;
	public UIScrollList uiList;
	
	void Awake()
	{
		instance = this;
		// Free edition: the page destroys itself while instance still refers to it.
		if (CONTROLLER.isFreeVersion)
			Destroy(gameObject);
	}
	
	void Start () 
	{
		SetShamePage() ;
	}
	
	/// <summary>
	/// Arrow visibility follows the scroll position, the same as on the fame page.
	/// </summary>
	void Update()
	{
		if (uiList.ScrollPosition == 0 && leftArrow.gameObject.renderer.enabled == true)
			leftArrow.Hide(true);
		else if (uiList.ScrollPosition > 0 && leftArrow.gameObject.renderer.enabled != true)
			leftArrow.Hide(false);
		
		// Any scroll position at or past 1 counts as the end of the list.
		if (uiList.ScrollPosition >= 1 && rightArrow.gameObject.renderer.enabled == true)
			rightArrow.Hide(true);
		else if (uiList.ScrollPosition < 1 && rightArrow.gameObject.renderer.enabled != true)
			rightArrow.Hide(false);
	}
	
	/// <summary>
	/// Slots 0 to 8 each map to one fixed AchievementList field; a count of zero shows the trophy
	/// as locked with "NIL".
	/// </summary>
	public void  SetShamePage ()
	{
		// Counts the trophies whose counter is nonzero, from 0 to 9.
		int obtainedAchievementCount = 0;
		// Show Achieved & Not achieved and there counts 
		//<!--0-->
		if (AchievementList.LostOneMatch == 0)
		{
			Tropies[0].SetToggleState("locked");
			countTxt[0].Text = "NIL";
		}
		else{
			Tropies[0].SetToggleState("unlocked");
			countTxt[0].Text = ""+AchievementList.LostOneMatch;
			obtainedAchievementCount += 1;
		}
		//<!--1-->
		if (AchievementList.MaidenOver == 0)
		{
			Tropies[1].SetToggleState("locked");
			countTxt[1].Text = "NIL";
		}
		else{
			Tropies[1].SetToggleState("unlocked");
			countTxt[1].Text = ""+AchievementList.MaidenOver;
			obtainedAchievementCount += 1;
		}
		//<!--2-->
		if (AchievementList.GoldenDuck == 0)
		{
			Tropies[2].SetToggleState("locked");
			countTxt[2].Text = "NIL";
		}
		else{
			Tropies[2].SetToggleState("unlocked");
			countTxt[2].Text = ""+AchievementList.GoldenDuck;
			obtainedAchievementCount += 1;
		}
		//<!--3-->
		if (AchievementList.MaxRunsInAOver == 0)
		{
			Tropies[3].SetToggleState("locked");
			countTxt[3].Text = "NIL";
		}
		else{
			Tropies[3].SetToggleState("unlocked");
			countTxt[3].Text = ""+AchievementList.MaxRunsInAOver;
			obtainedAchievementCount += 1;
		}
		//<!--4-->
		if (AchievementList.GivenHatrickSixes == 0)
		{
			Tropies[4].SetToggleState("locked");
			countTxt[4].Text = "NIL";
		}
		else{
			Tropies[4].SetToggleState("unlocked");
			countTxt[4].Text = ""+AchievementList.GivenHatrickSixes;
			obtainedAchievementCount += 1;
		}
		//<!--5-->
		if (AchievementList.WithoutBoundary == 0)
		{
			Tropies[5].SetToggleState("locked");
			countTxt[5].Text = "NIL";
		}
		else{
			Tropies[5].SetToggleState("unlocked");
			countTxt[5].Text = ""+AchievementList.WithoutBoundary;
			obtainedAchievementCount += 1;
		}
		//<!--6-->
		if (AchievementList.MaxWides == 0)
		{
			Tropies[6].SetToggleState("locked");
			countTxt[6].Text = "NIL";
		}
		else{
			Tropies[6].SetToggleState("unlocked");
			countTxt[6].Text = ""+AchievementList.MaxWides;
			obtainedAchievementCount += 1;
		}
		//<!--7-->
		if (AchievementList.AllOut == 0)
		{
			Tropies[7].SetToggleState("locked");
			countTxt[7].Text = "NIL";
		}
		else{
			Tropies[7].SetToggleState("unlocked");
			countTxt[7].Text = ""+AchievementList.AllOut;
			obtainedAchievementCount += 1;
		}
		//<!--8-->
		if (AchievementList.LoseInARow == 0)
		{
			Tropies[8].SetToggleState("locked");
			countTxt[8].Text = "NIL";
		}
		else{
			Tropies[8].SetToggleState("unlocked");
			countTxt[8].Text = ""+AchievementList.LoseInARow;
			obtainedAchievementCount += 1;
		}
		
		// Adds to a running total shared with the fame page, so calling this method more than once
		// counts the same trophies again.
		LandingPage.instance.totalAchievedAchievements += obtainedAchievementCount;
		//Update Received Text
		var percentAchieved  = obtainedAchievementCount / 9.0f;
		var x = (int) (percentAchieved*100);
		percentText.Text = "" + x + "% unlocked";
		
		// The bar receives the same fraction, from 0 for none to 1 for all nine.
		progressStat.Value = percentAchieved ;
		
		receivedAchievementsText.Text = "You have unlocked " + obtainedAchievementCount + " out of 9 shames.";
		// Refreshes the remaining count on the fame page after adding this page's total; this
		// needs the fame page to exist, which it does not in the free edition.
		NewFamePage.instance.updateAchievementsEarned();
	}
}
