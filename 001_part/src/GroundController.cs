// Skeleton: only the members the build needs; issue 5 fills it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundController : MonoBehaviour
{
	public static GroundController instance;
	public List<GameObject> fielder = new List<GameObject>();
	public string currentBatsmanHand;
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

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void ActivateStadiumAndSkybox(bool active)
	{
	}

	public virtual void showSkyBox(bool show)
	{
	}

	public virtual void ResetFielders()
	{
	}

	public virtual void removeGround()
	{
	}

	public virtual void ZoomCameraToPitch()
	{
	}

	public virtual void FreezeTheBowlingSpot()
	{
	}

	public virtual void ReleaseTheBall()
	{
	}

	public virtual IEnumerator ShowFielder10(bool show, bool bowlerToo)
	{
		yield break;
	}

	public virtual void ShowBowler(bool show)
	{
	}
}
