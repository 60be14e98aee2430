/*
 * Forwards bowler events to the shared GroundController instance that Start fetches, so these
 * calls need Start to have run first; HideBowler also starts a fielder coroutine on this object.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class BowlerController : MonoBehaviour {
	
	GroundController ballScript;
	
	public void Start ()
	{
		ballScript = GroundController.instance;
	}
	
	public void TriggerCameraZoom ()
	{
		ballScript.ZoomCameraToPitch ();
	}
	
	public void FreezeTheBowlingSpot ()
	{
		ballScript.FreezeTheBowlingSpot ();
	}
	
	public void ReleaseTheBall ()
	{
		ballScript.ReleaseTheBall ();
	}
	
	public void HideBowler ()
	{
		StartCoroutine (ballScript.ShowFielder10 (true, false));
		ballScript.ShowBowler (false);
	}
}
