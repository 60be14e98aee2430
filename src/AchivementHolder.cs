/*
 * Queues achievement IDs as they are earned and shows them one at a time on a sliding trophy
 * panel. Each display is a chain of iTween completion callbacks: StartAnimation takes the oldest
 * ID and calls ShowAchievement, which slides the panel down and calls Shown, which slides it back
 * up and calls GOHidden, which calls StartAnimation again. isAnimating stays true for the whole
 * chain, so PushId only starts a chain when none is running. IDs 0 to 16 count as fame and the
 * rest as shame. SkipReplayCalled empties the queue and stops the chain.
 */
using UnityEngine;
using System.Collections;

public class AchivementHolder : MonoBehaviour
{

	static public AchivementHolder instance;
	public UIStateToggleBtn Trophy;
	public SpriteText DescText;
	public SpriteText TypeText;
	
	private UnityScript.Lang.Array AchievedIDs = new UnityScript.Lang.Array();
	
	private bool isAnimating;
	private int CurrentID;
	
	protected void Awake()
	{
		instance = this;
	}
	
	protected void Start()
	{
		Trophy.controlIsEnabled = false;	
	}

	public void PushId(int ID)
	{
		// Play mode 2 records nothing: no queue entry, no stored ID and no points.
		if(CONTROLLER.PlayModeSelected==2)
			return;		
			
		if(!CONTROLLER.isFreeVersion)
		{
			AchievedIDs.Push(ID);
			
			// CONTROLLER.achievements is kept as a comma-separated list: from empty, pushing 3
			// gives "3", then pushing 7 gives "3,7".
			if(CONTROLLER.achievements == string.Empty || CONTROLLER.achievements == null  )
				CONTROLLER.achievements = CONTROLLER.achievements + string.Empty +ID;
			else
				CONTROLLER.achievements = CONTROLLER.achievements + ","+ID;
			
			// The web edition posts each one through the game server (to the wall when the player allows it).
			if(CONTROLLER.STORE == "facebook")
				StartCoroutine(PHPIntegrator.instance.PostToFacebook(ID, string.Empty, string.Empty, string.Empty, string.Empty));
			
			if(!isAnimating)
				StartAnimation();			
		}

		// Only fame IDs (0 to 16) add points and counters, and only outside the free version.
		if(ID<=16 && !CONTROLLER.isFreeVersion)
		{
			Scoreboard.instance.UpdatePointsCaps(50,0);
			
			CurrencyPoints.HOFPoints++;
			
			UserStarCaps.AchievementCaps++;
			UserStarCaps.inMatchCaps++;
			Scoreboard.instance.UpdatePointsCaps(0,1);
		}	
			
	}
	
	private void StartAnimation()
	{
		
		// An empty queue ends the chain: the flag is cleared and the panel is parked at y = 1100.
		if(AchievedIDs.length>0)
		{
			CurrentID = (int)AchievedIDs[0];
			AchievedIDs.Splice(0,1);
			
			string ID = null;
			// The trophy state name is the ID padded to two digits: 5 gives "05" and 12 gives
			// "12".
			if(CurrentID<10 )
				ID = "0"+CurrentID;
			else
				ID = string.Empty +CurrentID;
				
			Trophy.SetToggleState(ID);
			isAnimating = true;
			ShowAchievement();
			DescribeText();
		}
		else
		{
			isAnimating = false;
			gameObject.transform.localPosition = new Vector3(0,1100,-0.1f);
		
		}
	}
	
	private void DescribeText()
	{
		// IDs above 25 get the shame heading but leave DescText showing the previous achievement's
		// text.
		if(CurrentID<=16)
			TypeText.Text = "HALL OF FAME";
		else
			TypeText.Text = "HALL OF SHAME";
		
		if(CurrentID ==0)
			DescText.Text = "DOMINANT BOWLING";
		else if(CurrentID ==1)
			DescText.Text = "HAT-TRICK FOUR";
		else if(CurrentID ==2)
			DescText.Text = "MAIDEN OVER WICKET";
		else if(CurrentID ==3)
			DescText.Text = "GOOD RUN-RATE";
		else if(CurrentID ==4)
			DescText.Text = "CENTURION";
		else if(CurrentID ==5)
			DescText.Text = "GOOD STRIKE RATE";
		else if(CurrentID ==6)
			DescText.Text = "DOMINANT BATTING";
		else if(CurrentID ==7)
			DescText.Text = "ELEGANT 50";
		else if(CurrentID ==8)
			DescText.Text = "HAT-TRICK SIX";
		else if(CurrentID ==9)
			DescText.Text = "WINNER";
		else if(CurrentID ==10)
			DescText.Text = "SIX WICKETS IN A ROW";
		else if(CurrentID ==11)
			DescText.Text = "HAT-TRICK WICKET";
		else if(CurrentID ==12)
			DescText.Text = "12 SIXES PER INNING";
		else if(CurrentID ==13)
			DescText.Text = "SIX FOURS IN A ROW";
		else if(CurrentID ==14)
			DescText.Text = "SIX SIXES IN A ROW";
		else if(CurrentID ==15)
			DescText.Text = "WON BY NO-LOSS";
		else if(CurrentID ==16)
			DescText.Text = "CHAMPION";
		else if(CurrentID ==17)
			DescText.Text = "LOSER";
		else if(CurrentID ==18)
			DescText.Text = "GIVEN MAIDEN OVER";
		else if(CurrentID ==19)
			DescText.Text = "GOLDEN DUCK";
		else if(CurrentID ==20)
			DescText.Text = "EXPENSIVE OVER";
		else if(CurrentID ==21)
			DescText.Text = "GIVEN HAT-TRICK SIX";
		else if(CurrentID ==22)
			DescText.Text = "NO BOUNDARY";
		else if(CurrentID ==23)
			DescText.Text = "6 WIDES PER INNING";
		else if(CurrentID ==24)
			DescText.Text = "ALL OUT";
		else if(CurrentID ==25)
			DescText.Text = "3 TIMES A LOSER";	
		
	}
	
	private void ShowAchievement()
	{
		// Resetting to y = 1100 first makes every slide start from the same place, even if an
		// earlier tween left the panel elsewhere.
		gameObject.transform.localPosition = new Vector3(0,1100,-0.1f);
		
		Hashtable iTweenOptions = new Hashtable();
		iTweenOptions.Add("position",new Vector3(0,300,-0.1f));
		iTweenOptions.Add("time",1);
		iTweenOptions.Add("islocal",true);
		iTweenOptions.Add("oncomplete", "Shown");
        iTweenOptions.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject,iTweenOptions);
	}
	
	public void Shown()
	{
		// The panel waits 2 seconds at y = 300, then takes 1 second to rise back to 1100 before
		// GOHidden moves on to the next queued ID.
		Hashtable iTweenOptions = new Hashtable();
		iTweenOptions.Add("position",new Vector3(0,1100,-0.1f));
		iTweenOptions.Add("delay",2);
		iTweenOptions.Add("time",1);
		iTweenOptions.Add("islocal",true);
		iTweenOptions.Add("oncomplete", "GOHidden");
        iTweenOptions.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject,iTweenOptions);
		
		// The sound uses the same fame/shame split at 16 as DescribeText, and is skipped when no
		// sound controller exists.
		if(CurrentID <= 16)
		{
			if(CONTROLLER.sndController!=null)
				CONTROLLER.sndController.PlayAchievementsSnd("Fame");
		}
		else
		{
			if(CONTROLLER.sndController!=null)
				CONTROLLER.sndController.PlayAchievementsSnd("Shame");
		}
			
	}
	
	public void GOHidden()
	{
		StartAnimation();
	}
	
	public void SkipReplayCalled()
	{
		AchievedIDs = new UnityScript.Lang.Array();
		isAnimating = false;
		gameObject.transform.localPosition = new Vector3(0,1100,-0.1f);
		
		// Removing the iTween component stops the running tween, so its oncomplete callback cannot
		// restart the chain after the reset.
		iTween iScript = (iTween)gameObject.GetComponent("iTween");
		if(iScript!=null)
			Destroy(iScript);
			
	}
	
}
