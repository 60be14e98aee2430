/*
 * Plays a 5 by 5 sprite-sheet animation on this object's material at 100 frames per second,
 * turning toward the replay camera and growing each frame, then destroys itself. Update maps
 * elapsed time to a tile offset. Once the last frame is reached it sets a flag so the next Update
 * destroys the object.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class ReplayEffectAnimation : MonoBehaviour {
	int uvAnimationTileX	= 5;
	int uvAnimationTileY	= 5;
	
	int framesPerSecond	= 100;
	
	int totalFrames;
	bool lastFrameReached;
	
	float effectStartTime;
	Camera replayCamera;
	
	public void Awake ()
	{
		replayCamera = GameObject.Find ("ReplayCamera").camera;
	}
	
	public void Start ()
	{
		renderer.material.SetTextureScale ("_MainTex", new Vector2(0f, 0f));
		totalFrames = uvAnimationTileX * uvAnimationTileY;
		lastFrameReached = false;
		effectStartTime = Time.time;
	}
	
	public void Update ()
	{
		// For example, 0.13 s after start gives index 13, which is tile column 3, row 2.
		int index = (int)((Time.time - effectStartTime) * framesPerSecond);
		int lindex = index;
		index %= totalFrames;
		// A frame that jumps past the sheet draws the last frame, not a wrapped early one.
		if (lindex >= totalFrames) index = totalFrames - 1;
		
		if (lastFrameReached)
			Destroy (gameObject);
		
		Vector2 size = new Vector2(1.0f / uvAnimationTileX , 1.0f / uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        // The V offset counts rows from the top of the sheet: row 0 gives 1 - 0.2 = 0.8.
        Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
			
        renderer.material.SetTextureOffset ("_MainTex", offset);
        renderer.material.SetTextureScale ("_MainTex", size);
		
		//Sets the rotation towards the replay camera
		gameObject.transform.LookAt(replayCamera.gameObject.transform);
		Vector3 eulerAngles=gameObject.transform.eulerAngles;
		eulerAngles.x=eulerAngles.x+90;
		gameObject.transform.eulerAngles=eulerAngles;
		
		//Increase the size
		gameObject.transform.localScale = gameObject.transform.localScale + 12 * Time.deltaTime * Vector3.one;
		
		// The flag is set here and acted on at the start of the next Update, so the last frame is
		// still drawn once.
		if (lindex >= totalFrames - 1)
		{
			lastFrameReached = true;
		}
	}
	
	public void Main ()
	{
	}
}
