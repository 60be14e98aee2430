/*
 * Draws name and picture cards over the players, taken from each player's facebookName and
 * PlayerProfileImageTexture2D, but only in the facebook store. Each card is an FBProfile prefab,
 * parented under a holder object on the FBProfile layer that RenderCamera draws. The Show and Set
 * methods create and fill the cards. The Position methods place a card over its player: they
 * project the player through the active game camera, pass that point through RenderCamera, and
 * move the card there. RemoveFielderProfile destroys the holder with every card on it and makes a
 * new empty one, so Awake or RemoveFielderProfile must run before any card is created.
 */
using UnityEngine;

public class ProfileDisplayer : MonoBehaviour
{
	/// <summary>
	/// Set only in the facebook store; elsewhere Awake destroys the object before this assignment.
	/// </summary>
	static public ProfileDisplayer instance;
	
	GameObject fielderProfileHolder;
	GameObject WicketKeeperProfileGO;
	GameObject BowlerProfileGO;
	GameObject StrikerProfileGO;
	GameObject NonStrikerProfileGO;
	
	GameObject BatsmanRefPoint;
	GameObject RunnerRefPoint;
	
	/// <summary>
	/// Index 0 holds the wicket keeper and indices 1 to CONTROLLER.totalWickets hold the fielders
	/// found in Start.
	/// </summary>
	private UnityScript.Lang.Array fielder = new UnityScript.Lang.Array();
	/// <summary>
	/// Fielder cards created by SetFielderProfile, scanned by PositionFielderProfile to find the
	/// card whose name matches a fielder.
	/// </summary>
	private UnityScript.Lang.Array RemoveFielderProfileArray = new UnityScript.Lang.Array();
	
	int nameMaxLength=8;
	
	public Camera mainCamera;
	public Camera rightSideCamera;
	public Camera leftSideCamera;
	public Camera closeUpCamera;
	public Camera replayCamera;
	public Camera RenderCamera;
	
	Vector3 replayInitPos;
	
	protected void Awake()
	{
		// Outside the facebook store this component destroys itself and its render camera, and
		// sets up nothing more.
		if(CONTROLLER.STORE!="facebook")
		{
			Destroy(gameObject);
			if(RenderCamera!=null) Destroy(RenderCamera.gameObject);
			return;
		}
		
		instance = this;
		
		fielderProfileHolder = new GameObject("FielderProfileHolder");
		fielderProfileHolder.layer = LayerMask.NameToLayer("FBProfile");
		
		// Fixed points on the batsman and runner rigs, used by SetBatsmanPosition as anchors for
		// the striker and non-striker cards.
		BatsmanRefPoint = GameObject.Find("Batsman/Armature/BatsmanRefPoint");
		RunnerRefPoint = GameObject.Find("Runner/Armature/BatsmanRefPoint");
	}
	
		
	protected void Start()
	{		
		for(int i=1; i<=CONTROLLER.totalWickets;i++)
			fielder[i] = GameObject.Find("/Fielders/Fielder"+i);
			
		fielder[0] = GameObject.Find("WicketKeeper");
			
			
		// An orthographic size of half the screen height makes one RenderCamera world unit span
		// one pixel vertically; a 768-pixel-high screen gives a size of 384.
		RenderCamera.orthographicSize = Screen.height/2;
		ActivateCamera(true);
	}
	
	public void ShowStrikerProfile()
	{
		string fullName = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].facebookName;
		// Each call creates a new card and overwrites the field; earlier cards stay under the
		// holder until RemoveFielderProfile destroys it.
		StrikerProfileGO = (GameObject)Instantiate(Resources.Load("Prefabs/FBProfile", typeof(GameObject)));
			StrikerProfileGO.transform.parent = fielderProfileHolder.transform;
			StrikerProfileGO.name = "Batsman";
			
		string fd = StrikerProfileGO.name;
		
						// The children are found by a path built from the card's name, so only one
						// card with that name should exist when this runs.
						GameObject ps = GameObject.Find( fd+"/ProfileImage");
						SpriteText lab = GameObject.Find(fd+"/ProfileName").GetComponent( "SpriteText" ) as SpriteText;
						lab.Text = fullName;
						
						ps.renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].PlayerProfileImageTexture2D;
		
		// Showing the striker also creates the non-striker and bowler cards, three cards per call.
		ShowNonStrikerProfile();
		ShowBowlerProfile("Bowler");

	}

	public void ShowNonStrikerProfile()
	{
		string fullName = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].facebookName;
		NonStrikerProfileGO = (GameObject)Instantiate(Resources.Load("Prefabs/FBProfile", typeof(GameObject)));
			NonStrikerProfileGO.transform.parent = fielderProfileHolder.transform;
			NonStrikerProfileGO.name = "Runner";
			
		string fd = NonStrikerProfileGO.name;
		
						GameObject ps = GameObject.Find( fd+"/ProfileImage");
						SpriteText lab= GameObject.Find( fd+"/ProfileName" ).GetComponent( "SpriteText" ) as SpriteText;
						lab.Text= fullName;
						
						ps.renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].PlayerProfileImageTexture2D;
		
	}

	public void ShowBowlerProfile(string type)
	{
		string fullName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].facebookName;
		BowlerProfileGO = (GameObject)Instantiate(Resources.Load("Prefabs/FBProfile", typeof(GameObject)));
			BowlerProfileGO.transform.parent = fielderProfileHolder.transform;
		// Any type other than "Bowler" names the card "Fielder10", the same name scheme the
		// fielder objects use.
		if(type=="Bowler")
			BowlerProfileGO.name = "Bowler";
		else
			BowlerProfileGO.name = "Fielder10";	
			
		string fd = BowlerProfileGO.name;
		
						GameObject ps = GameObject.Find( fd+"/ProfileImage");
						SpriteText lab= GameObject.Find( fd+"/ProfileName" ).GetComponent( "SpriteText" ) as SpriteText;
						lab.Text= fullName;
						
						ps.renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerProfileImageTexture2D;
	
	}

	public void SetBatsmanPosition(GameObject Bowler)
	{
		
		Vector3 ScreenPoint;
		Vector3 worldPosition;
		
		float leftValue;
		float topValue;
		
		
		Vector3 position;
		
		if(StrikerProfileGO!=null)
		{
			// The reference point is projected to main-camera screen pixels, and that point is
			// passed through RenderCamera and back. Subtracting half the screen size then gives
			// the card's position: on a 1024×768 screen, a worldPosition of (700, 500) puts the
			// striker card at x = 700 − 512 = 188 and y = 500 − 384 + 35 = 151.
			ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(BatsmanRefPoint.transform.position));
			worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
			
			leftValue= worldPosition.x-Screen.width/2;
			position = StrikerProfileGO.transform.position;
			position.x = leftValue;
			StrikerProfileGO.transform.position = position;
			
			topValue = worldPosition.y-Screen.height/2+35;
			position = StrikerProfileGO.transform.position;
			position.y = topValue;
			StrikerProfileGO.transform.position = position;
						
			position = StrikerProfileGO.transform.position;
			position.z = 0;
			StrikerProfileGO.transform.position = position;

		}
		
		
		if(NonStrikerProfileGO!=null)
		{
			// The non-striker card uses the same mapping as the striker card but without the
			// 35-unit lift.
			ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(RunnerRefPoint.transform.position));
			worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
			
			leftValue= worldPosition.x-Screen.width/2;
			position = NonStrikerProfileGO.transform.position;
			position.x = leftValue;
			NonStrikerProfileGO.transform.position = position;
			
			topValue = worldPosition.y-Screen.height/2;
			position = NonStrikerProfileGO.transform.position;
			position.y = topValue;
			NonStrikerProfileGO.transform.position = position;
						
			position = NonStrikerProfileGO.transform.position;
			position.z = 0;
			NonStrikerProfileGO.transform.position = position;

		}
		
		

		
		if(BowlerProfileGO!=null)
		{
			// Unlike the batsmen, the bowler's anchor is supplied by the caller.
			ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(Bowler.transform.position));
			worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
			
			leftValue= worldPosition.x-Screen.width/2;
			position = BowlerProfileGO.transform.position;
			position.x = leftValue;
			BowlerProfileGO.transform.position = position;
			
			topValue = worldPosition.y-Screen.height/2;
			position = BowlerProfileGO.transform.position;
			position.y = topValue;
			BowlerProfileGO.transform.position = position;
						
			position = BowlerProfileGO.transform.position;
			position.z = 0;
			BowlerProfileGO.transform.position = position;

		}
		
	}
	
	public void SetFielderProfile(int FielderID)
	{

		// FielderArray is indexed from 0 while fielder IDs start at 1, so fielder 3 reads
		// FielderArray[2] to get the player's index in the bowling team.
		string fullName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.FielderArray[FielderID-1]].facebookName;
		GameObject fd = fielder[FielderID] as GameObject;
		
		string fd_name = fd.name;
		// The card starts at the world position of the fielder's "Ref" child;
		// PositionFielderProfile later moves it into RenderCamera space.
		GameObject fd_nameRef = GameObject.Find( fd_name+"/Ref");
		
			GameObject tempGO;
			tempGO= (GameObject)Instantiate(Resources.Load("Prefabs/FBProfile", typeof(GameObject)));
			tempGO.transform.localScale = new Vector3 (1, 1, 1);
			tempGO.transform.position =  fd_nameRef.transform.position;
	    	tempGO.transform.parent=fielderProfileHolder.transform;
	    	RemoveFielderProfileArray.Push(tempGO);
			
					
			// This name matches the fielder objects found in Start ("/Fielders/Fielder" + i), and
			// PositionFielderProfile relies on that match to pair a card with its fielder.
			tempGO.name = "Fielder"+FielderID;
			string tagName = tempGO.name;
			
						GameObject ps = GameObject.Find( tagName+"/ProfileImage");
						SpriteText lab= GameObject.Find( tagName+"/ProfileName" ).GetComponent( "SpriteText" ) as SpriteText;
						lab.Text= fullName;
						
						ps.renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.FielderArray[FielderID-1]].PlayerProfileImageTexture2D;
		
	}
	
	public void SetWicketKeeperProfile()
	{
		
		string fullName = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.wickerKeeperIndex].facebookName;
		WicketKeeperProfileGO = (GameObject)Instantiate(Resources.Load("Prefabs/FBProfile", typeof(GameObject)));
			WicketKeeperProfileGO.transform.parent = fielderProfileHolder.transform;
			WicketKeeperProfileGO.name = "FBWicketKeeper";
			
		string fd = WicketKeeperProfileGO.name;
		
						GameObject ps = GameObject.Find( fd+"/ProfileImage");
						SpriteText lab= GameObject.Find( fd+"/ProfileName" ).GetComponent( "SpriteText" ) as SpriteText;
						lab.Text= fullName;
						
						ps.renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.wickerKeeperIndex].PlayerProfileImageTexture2D;
		
	}
	

	public void RemoveFielderProfile()
	{
		// Destroying the holder also destroys every card parented to it. Unity then treats the
		// card fields as null, so the Position methods skip them until new cards are made.
		if(fielderProfileHolder!=null)
		{
			Destroy(fielderProfileHolder);		
			RemoveFielderProfileArray.Clear();
		}			
		
		// The new holder must be on the FBProfile layer again, or cards added to it would not be
		// drawn by RenderCamera.
		fielderProfileHolder = new GameObject("FielderProfileHolder");
		fielderProfileHolder.layer = LayerMask.NameToLayer("FBProfile");
		
		replayInitPos = replayCamera.transform.position;
	}
	
	public void PositionFielderProfile(GameObject fielderGO, GameObject Ref, GameObject fielderSkin)
	{	
		// Every tracked card is checked by name, so a fielder with no card is ignored and one with
		// several cards moves them all.
		for(int i=0;i<RemoveFielderProfileArray.length;i++)
		{
			GameObject ov = RemoveFielderProfileArray[i] as GameObject;
			
			Vector3 ScreenPoint = Vector3.zero;
			Vector3 worldPosition = Vector3.zero;
			if(fielderGO.name==ov.name)
			{
				// The game cameras are checked in a fixed order and the first enabled one is used;
				// if none is enabled, ScreenPoint stays at zero.
				if(mainCamera.enabled)
					ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(Ref.transform.position));
				else if(leftSideCamera.enabled)
					ScreenPoint = RenderCamera.WorldToScreenPoint(leftSideCamera.WorldToScreenPoint(Ref.transform.position));
				else if(rightSideCamera.enabled)
					ScreenPoint = RenderCamera.WorldToScreenPoint(rightSideCamera.WorldToScreenPoint(Ref.transform.position));
				else if(closeUpCamera.enabled)
					ScreenPoint = RenderCamera.WorldToScreenPoint(closeUpCamera.WorldToScreenPoint(Ref.transform.position));
				else if(replayCamera.enabled)
					ScreenPoint = RenderCamera.WorldToScreenPoint(replayCamera.WorldToScreenPoint(Ref.transform.position));
						
				Vector3 position;
				// A skin not visible to any camera sends its card to x = −5000, off screen,
				// instead of leaving it over an empty spot.
				if(fielderSkin.renderer.isVisible)
				{
				
					
					worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
					
					float leftValue= worldPosition.x-Screen.width/2;
					position = ov.transform.position;
					position.x = leftValue;
					ov.transform.position = position;
					
					// Fielder cards sit 15 units higher than the projected point.
					float topValue = worldPosition.y-Screen.height/2+15;
					position = ov.transform.position;
					position.y = topValue;
					ov.transform.position = position;
					
					position = ov.transform.position;
					// Each card takes its list index as a negative z, so overlapping fielder cards
					// get different depths.
					position.z = -i;
					ov.transform.position = position;
				}
				else
				{
					position = ov.transform.position;
					position.x = -5000;
					ov.transform.position = position;
					
				}
			}
				
		}
	}
	
	public void PositionWicketKeeperProfile(GameObject keeperGO, GameObject keeperSkin)
	{	
		if(WicketKeeperProfileGO!=null)
		{
			Vector3 ScreenPoint = Vector3.zero;
			Vector3 worldPosition = Vector3.zero;
			
			// Same camera order as PositionFielderProfile, with the keeper's own transform used as
			// the anchor.
			if(mainCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(keeperGO.transform.position));
			else if(leftSideCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(leftSideCamera.WorldToScreenPoint(keeperGO.transform.position));
			else if(rightSideCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(rightSideCamera.WorldToScreenPoint(keeperGO.transform.position));
			else if(closeUpCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(closeUpCamera.WorldToScreenPoint(keeperGO.transform.position));
			else if(replayCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(replayCamera.WorldToScreenPoint(keeperGO.transform.position));
				
			Vector3 position;
			if(keeperSkin.renderer.isVisible)
			{
				
				worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
				
				float leftValue= worldPosition.x-Screen.width/2;
				position = WicketKeeperProfileGO.transform.position;
				position.x = leftValue;
				WicketKeeperProfileGO.transform.position = position;
				
				float topValue = worldPosition.y-Screen.height/2;
				position = WicketKeeperProfileGO.transform.position;
				position.y = topValue;
				WicketKeeperProfileGO.transform.position = position;
				
				position = WicketKeeperProfileGO.transform.position;
				// The keeper card gets a fixed depth of −2.
				position.z = -2;
				WicketKeeperProfileGO.transform.position = position;
			}
			else
			{
				position = WicketKeeperProfileGO.transform.position;
				position.x = -5000;
				WicketKeeperProfileGO.transform.position = position;
				
			}
		}
	}
	
	public void PositionBowlerProfile(GameObject bowlerGO, GameObject SkinGO)
	{	
		if(BowlerProfileGO!=null)
		{
			Vector3 ScreenPoint = Vector3.zero;
			Vector3 worldPosition = Vector3.zero;
			
			// The bowler card follows the bowler's own transform, using the same camera order as
			// the other cards.
			if(mainCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(mainCamera.WorldToScreenPoint(bowlerGO.transform.position));
			else if(leftSideCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(leftSideCamera.WorldToScreenPoint(bowlerGO.transform.position));
			else if(rightSideCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(rightSideCamera.WorldToScreenPoint(bowlerGO.transform.position));
			else if(closeUpCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(closeUpCamera.WorldToScreenPoint(bowlerGO.transform.position));
			else if(replayCamera.enabled)
				ScreenPoint = RenderCamera.WorldToScreenPoint(replayCamera.WorldToScreenPoint(bowlerGO.transform.position));
				
			Vector3 position;
			if(SkinGO.renderer.isVisible)
			{
				
				worldPosition=RenderCamera.ScreenToWorldPoint(ScreenPoint);
				
				float leftValue= worldPosition.x-Screen.width/2;
				position = BowlerProfileGO.transform.position;
				position.x = leftValue;
				BowlerProfileGO.transform.position = position;
				
				float topValue = worldPosition.y-Screen.height/2;
				position = BowlerProfileGO.transform.position;
				position.y = topValue;
				BowlerProfileGO.transform.position = position;
				
				position = BowlerProfileGO.transform.position;
				position.z = -2;
				BowlerProfileGO.transform.position = position;
			}
			else
			{
				position = BowlerProfileGO.transform.position;
				position.x = -5000;
				BowlerProfileGO.transform.position = position;
				
			}
		}
	}
	
	
	public void ActivateCamera(bool enable)
	{
		// RenderCamera renders only when all three conditions hold; otherwise the cards are not
		// drawn at all.
		if( enable && CONTROLLER.canShowProfiler==true && CONTROLLER.STORE=="facebook")
			RenderCamera.enabled = true;
		else
			RenderCamera.enabled = false;
	}
	
	public void ScreenSizeChanged(bool fullScreen)
	{
		// Both branches set the same size, recomputed from the current screen height.
		if(!fullScreen)
			RenderCamera.orthographicSize = Screen.height/2;
		else
			RenderCamera.orthographicSize = Screen.height/2;
	}
	
	
}
