/*
 * Fills the fame page from the static AchievementList counters: each of 17 counters sets one
 * trophy toggle and one count label, locked with NIL when zero and unlocked with its value
 * otherwise. The unlocked count drives the percentage text, progress bar and summary line, and is
 * added to LandingPage.instance.totalAchievedAchievements, which updateAchievementsEarned turns
 * into a remaining count out of 26. Update shows or hides the scroll arrows each frame from the
 * list's scroll position. In the free edition the page destroys itself in Awake.
 */
using UnityEngine;

[System.Serializable]
public class NewFamePage : MonoBehaviour 
{
	[System.NonSerialized]
	public static NewFamePage instance;
	public UIStateToggleBtn[] Tropies;
	public SpriteText[] countTxt;
	public SpriteText receivedAchievementsText;
	public SpriteText percentText;
	public SpriteText remainingAchievementText;
	public UIProgressBar progressStat ;
	public UIStateToggleBtn leftArrow;
	public UIStateToggleBtn rightArrow;
	public UIScrollList uiList;
	
	/// <summary>
	/// instance is set before the free-edition check, so it still points at this page after Destroy
	/// is called.
	/// </summary>
	void Awake()
	{
		instance = this ;
		if (CONTROLLER.isFreeVersion)
			Destroy(gameObject);
	}
	
	void Start () 
	{
		SetFamePage();
	}
	

	void Update()
	{
		// The left arrow hides at position 0 and the right at 1 or more; checking renderer.enabled
		// first means Hide is called only when the state must change, not every frame.
		if (uiList.ScrollPosition == 0 && leftArrow.gameObject.renderer.enabled == true)
			leftArrow.Hide(true);
		else if (uiList.ScrollPosition > 0 && leftArrow.gameObject.renderer.enabled != true)
			leftArrow.Hide(false);

		if (uiList.ScrollPosition >= 1 && rightArrow.gameObject.renderer.enabled == true)
			rightArrow.Hide(true);
		else if (uiList.ScrollPosition < 1 && rightArrow.gameObject.renderer.enabled != true)
			rightArrow.Hide(false);
	}
	
	void SetFamePage()
	{
		// Counts how many counters are non-zero; a counter's value only sets its label, so a
		// counter of 5 still adds 1.
		int obtainedAchievementCount = 0;
		// Show Achieved & Not achieved and there counts 
		//<!--0-->
		if (AchievementList.RunMargin == 0) {
			Tropies[0].SetToggleState("locked");
			countTxt[0].Text = "NIL";
		}
		else{
			Tropies[0].SetToggleState("unlocked");
			countTxt[0].Text = ""+AchievementList.RunMargin;
			obtainedAchievementCount += 1;
		}
		//<!--1-->
		if (AchievementList.HatrickFours == 0) {
			Tropies[1].SetToggleState("locked");
			countTxt[1].Text = "NIL";
		}
		else{
			Tropies[1].SetToggleState("unlocked");
			countTxt[1].Text = ""+AchievementList.HatrickFours;
			obtainedAchievementCount += 1;
		}
		//<!--2-->
		if (AchievementList.MaidenOverWicket == 0) {
			Tropies[2].SetToggleState("locked");
			countTxt[2].Text = "NIL";
		}
		else{
			Tropies[2].SetToggleState("unlocked");
			countTxt[2].Text = ""+AchievementList.MaidenOverWicket;
			obtainedAchievementCount += 1;
		}
		//<!--3-->
		if (AchievementList.GoodRunRate == 0) {
			Tropies[3].SetToggleState("locked");
			countTxt[3].Text = "NIL";
		}
		else{
			Tropies[3].SetToggleState("unlocked");
			countTxt[3].Text = ""+AchievementList.GoodRunRate;
			obtainedAchievementCount += 1;
		}
		//<!--4-->
		if (AchievementList.Century == 0) {
			Tropies[4].SetToggleState("locked");
			countTxt[4].Text = "NIL";
		}
		else{
			Tropies[4].SetToggleState("unlocked");
			countTxt[4].Text = ""+AchievementList.Century;
			obtainedAchievementCount += 1;
		}
		//<!--5-->
		if (AchievementList.StrikeRate == 0) {
			Tropies[5].SetToggleState("locked");
			countTxt[5].Text = "NIL";
		}
		else{
			Tropies[5].SetToggleState("unlocked");
			countTxt[5].Text = ""+AchievementList.StrikeRate;
			obtainedAchievementCount += 1;
		}
		//<!--6-->
		if (AchievementList.OverMargin == 0) {
			Tropies[6].SetToggleState("locked");
			countTxt[6].Text = "NIL";
		}
		else{
			Tropies[6].SetToggleState("unlocked");
			countTxt[6].Text = ""+AchievementList.OverMargin;
			obtainedAchievementCount += 1;
		}
		//<!--7-->
		if (AchievementList.HalfCentury == 0) {
			Tropies[7].SetToggleState("locked");
			countTxt[7].Text = "NIL";
		}
		else{
			Tropies[7].SetToggleState("unlocked");
			countTxt[7].Text = ""+AchievementList.HalfCentury;
			obtainedAchievementCount += 1;
		}
		//<!--8-->
		if (AchievementList.HatrickSixes == 0) {
			Tropies[8].SetToggleState("locked");
			countTxt[8].Text = "NIL";
		}
		else{
			Tropies[8].SetToggleState("unlocked");
			countTxt[8].Text = ""+AchievementList.HatrickSixes;
			obtainedAchievementCount += 1;
		}
		//<!--9-->
		if (AchievementList.WonOneMatch == 0) {
			Tropies[9].SetToggleState("locked");
			countTxt[9].Text = "NIL";
		}
		else{
			Tropies[9].SetToggleState("unlocked");
			countTxt[9].Text = ""+AchievementList.WonOneMatch;
			obtainedAchievementCount += 1;
		}
		//<!--10-->
		if (AchievementList.SixWickets == 0) {
			Tropies[10].SetToggleState("locked");
			countTxt[10].Text = "NIL";
		}
		else{
			Tropies[10].SetToggleState("unlocked");
			countTxt[10].Text = ""+AchievementList.SixWickets;
			obtainedAchievementCount += 1;
		}
		//<!--11-->
		if (AchievementList.HatrickWickets == 0) {
			Tropies[11].SetToggleState("locked");
			countTxt[11].Text = "NIL";
		}
		else{
			Tropies[11].SetToggleState("unlocked");
			countTxt[11].Text = ""+AchievementList.HatrickWickets;
			obtainedAchievementCount += 1;
		}
		//<!--12-->
		if (AchievementList.MaxSixes == 0) {
			Tropies[12].SetToggleState("locked");
			countTxt[12].Text = "NIL";
		}
		else{
			Tropies[12].SetToggleState("unlocked");
			countTxt[12].Text = ""+AchievementList.MaxSixes;
			obtainedAchievementCount += 1;
		}
		//<!--13-->
		if (AchievementList.SixFours == 0) {
			Tropies[13].SetToggleState("locked");
			countTxt[13].Text = "NIL";
		}
		else{
			Tropies[13].SetToggleState("unlocked");
			countTxt[13].Text = ""+AchievementList.SixFours;
			obtainedAchievementCount += 1;
		}
		//<!--14-->
		if (AchievementList.SixSixes == 0) {
			Tropies[14].SetToggleState("locked");
			countTxt[14].Text = "NIL";
		}
		else{
			Tropies[14].SetToggleState("unlocked");
			countTxt[14].Text = ""+AchievementList.SixSixes;
			obtainedAchievementCount += 1;
		}
		//<!--15-->
		if (AchievementList.NoLossWin == 0) {
			Tropies[15].SetToggleState("locked");
			countTxt[15].Text = "NIL";
		}
		else{
			Tropies[15].SetToggleState("unlocked");
			countTxt[15].Text = ""+AchievementList.NoLossWin;
			obtainedAchievementCount += 1;
		}
		//<!--16-->
		if (AchievementList.WonInARow == 0) {
			Tropies[16].SetToggleState("locked");
			countTxt[16].Text = "NIL";
		}
		else{
			Tropies[16].SetToggleState("unlocked");
			countTxt[16].Text = ""+AchievementList.WonInARow;
			obtainedAchievementCount += 1;
		}
		
		// The count is added to the shared total rather than stored, so the landing page total
		// also includes whatever it held before this page ran.
		LandingPage.instance.totalAchievedAchievements += obtainedAchievementCount;
		//Update Received Text
		var percentAchieved  = obtainedAchievementCount / 17.0f;
		var x = (int) (percentAchieved*100);
		percentText.Text = "" + x + "% unlocked";
		
		progressStat.Value = percentAchieved ;
		
		receivedAchievementsText.Text = "You have unlocked " + obtainedAchievementCount + " out of 17 fames.";
		
		updateAchievementsEarned();
	}
		
	public void updateAchievementsEarned ()
	{
		// Remaining is 26 minus the shared total, e.g. a total of 10 shows 16 ACHIEVEMENTS
		// REMAINING; the total is read at call time, so calling this again after it changes
		// refreshes the text.
		remainingAchievementText.Text = ""+(26-LandingPage.instance.totalAchievedAchievements) + " ACHIEVEMENTS REMAINING";
	}
}
