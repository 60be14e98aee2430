using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground: the stadium, the cameras, the bowler and the fielders. The pitch runs along z with the
/// striker at +z; a right-hander's leg side is x &gt; 0. Each field setting (fieldRestriction1 to 10,
/// one for each tenth of the innings, the first two the powerplay's) holds a position for each
/// fielder, for a right-handed striker; for a left-hander the field is mirrored.
/// </summary>
public class GroundController : MonoBehaviour
{
	public static GroundController instance;
	// The wicket keeper, then Fielder1 to Fielder10; Fielder10 stands in for the bowler once he has bowled.
	public List<GameObject> fielder = new List<GameObject>();
	public GameObject bowler;
	public GameObject ball;
	public GameObject stadium;
	public GameObject skyBox;
	public Camera mainCamera;
	public string currentBatsmanHand = "right";
	public Vector3[] fieldRestriction1FielderPosition;
	public Vector3[] fieldRestriction2FielderPosition;
	public Vector3[] fieldRestriction3FielderPosition;
	public Vector3[] fieldRestriction4FielderPosition;
	public Vector3[] fieldRestriction5FielderPosition;
	public Vector3[] fieldRestriction6FielderPosition;
	public Vector3[] fieldRestriction7FielderPosition;
	public Vector3[] fieldRestriction8FielderPosition;
	public Vector3[] fieldRestriction9FielderPosition;
	public Vector3[] fieldRestriction10FielderPosition;
	GameObject ground;
	Vector3 bowlingSpot;

	// Seven fielders inside the circle (with Fielder10 by the pitch), four on the leg side.
	static readonly Vector3[] powerPlayField = { Vector3.zero, new Vector3(-3, 0, 20), new Vector3(-22, 0, 9), new Vector3(-20, 0, -4), new Vector3(-8, 0, -20), new Vector3(18, 0, -2), new Vector3(22, 0, 12), new Vector3(-30, 0, 55), new Vector3(-50, 0, -25), new Vector3(30, 0, 55), new Vector3(4, 0, -5) };
	// Six inside, the deep mid-wicket and long off out.
	static readonly Vector3[] field = { Vector3.zero, new Vector3(-3, 0, 20), new Vector3(-22, 0, 9), new Vector3(-20, 0, -4), new Vector3(-8, 0, -20), new Vector3(45, 0, -30), new Vector3(22, 0, 12), new Vector3(-30, 0, 55), new Vector3(-20, 0, -60), new Vector3(30, 0, 55), new Vector3(4, 0, -5) };

	protected virtual void Awake()
	{
		instance = this;
		fielder.Add(GameObject.Find("WicketKeeper"));
		for (int i = 1; i <= 10; i++)
			fielder.Add(GameObject.Find("Fielders/Fielder" + i));
		fieldRestriction1FielderPosition = fieldRestriction2FielderPosition = powerPlayField;
		fieldRestriction3FielderPosition = fieldRestriction4FielderPosition = fieldRestriction5FielderPosition = fieldRestriction6FielderPosition = field;
		fieldRestriction7FielderPosition = fieldRestriction8FielderPosition = fieldRestriction9FielderPosition = fieldRestriction10FielderPosition = field;
		if (CONTROLLER.gameMode == "WCC")
			ground = Instantiate(Resources.Load("Ground/Ground_V7")) as GameObject;
		else if (CONTROLLER.gameMode == "WPL")
			ground = Instantiate(Resources.Load("Ground/Ground_WPL")) as GameObject;
		else if (CONTROLLER.gameMode == "FCL")
			ground = Instantiate(Resources.Load("Ground/Ground_FCL")) as GameObject;
	}

	// The far stands and the sky are only switched on for the manual field's camera.
	public virtual void ActivateStadiumAndSkybox(bool active)
	{
		stadium.SetActive(active);
		showSkyBox(active);
	}

	public virtual void showSkyBox(bool show)
	{
		skyBox.SetActive(show);
	}

	/// <summary>
	/// Puts each fielder where the current field setting (CONTROLLER.fielderChangeIndex) says.
	/// </summary>
	public virtual void ResetFielders()
	{
		Vector3[][] settings = { fieldRestriction1FielderPosition, fieldRestriction2FielderPosition, fieldRestriction3FielderPosition, fieldRestriction4FielderPosition, fieldRestriction5FielderPosition,
			fieldRestriction6FielderPosition, fieldRestriction7FielderPosition, fieldRestriction8FielderPosition, fieldRestriction9FielderPosition, fieldRestriction10FielderPosition };
		Vector3[] positions = settings[CONTROLLER.fielderChangeIndex - 1];
		for (int i = 1; i < fielder.Count; i++)
		{
			Vector3 position = positions[i];
			if (currentBatsmanHand == "left")
				position.x = -position.x;
			fielder[i].transform.position = position;
		}
	}

	public virtual void removeGround()
	{
		Destroy(ground);
	}

	// The bowler's run-up: the camera closes in on the pitch.
	public virtual void ZoomCameraToPitch()
	{
		mainCamera.fieldOfView = 30;
	}

	public virtual void FreezeTheBowlingSpot()
	{
		bowlingSpot = bowler.transform.position;
	}

	public virtual void ReleaseTheBall()
	{
		ball.transform.position = bowlingSpot;
		ball.renderer.enabled = true;
	}

	/// <summary>
	/// From the next frame Fielder10 is shown or hidden; with bowlerToo the bowler takes the other state.
	/// </summary>
	public virtual IEnumerator ShowFielder10(bool show, bool bowlerToo)
	{
		yield return null;
		fielder[10].renderer.enabled = show;
		if (bowlerToo)
			ShowBowler(!show);
	}

	// Back at the top of his run-up the bowler is seen in the wide view.
	public virtual void ShowBowler(bool show)
	{
		bowler.renderer.enabled = show;
		if (show)
		{
			mainCamera.fieldOfView = 60;
			ball.renderer.enabled = false;
		}
	}
}
