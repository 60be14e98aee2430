using UnityEngine;
using System;

[Serializable]
public class destroyFireWork : MonoBehaviour {
	public float destroyTime = 5;
	GameModel interfaceConnector;
	bool startTime = false;
	float calcDestroyTime;

	public virtual void Start () {
		calcDestroyTime = Time.time + destroyTime;
		
	}

	public virtual void Update () {

		// Once Time.time passes the deadline (destroyTime 5 from a start at 10 fires after 15),
		// startTime latches so destroyFireWorks runs only once.
		if (!(calcDestroyTime >= Time.time) && !startTime) {
			startTime = true;
			GameModel.instance.destroyFireWorks();
		
		} 


	}

	// The Escape key skips the fireworks (LoadPlayerPrefs.Update).
	public virtual void destroyMe () {
		// A zero deadline makes the next Update treat the time as passed.
		calcDestroyTime = 0;
	}

	public virtual void Main() {
	}
}
