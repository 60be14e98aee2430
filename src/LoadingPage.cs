using UnityEngine;
using Boo.Lang;
using System;

/// <summary>
/// Loading screen with a spinner that keeps turning even while the game is paused.
/// </summary>
[Serializable]
public class LoadingPage : MonoBehaviour {
	//Holds the loading page instance
	[NonSerialized]
	public static LoadingPage instance;
	//Variable holds the UI state toggle button.
	public UIStateToggleBtn fade;
	//Variable holds the gameobject being rotated.
	public GameObject RotatingObj;
	//Variable holds the text objects.
	public SpriteText _preloadText;
	//Variables holds the elapsed time in the realtime since of the grounds screen.
	private float runningTime;
	//Variables holds the elapsed time in the realtime since of the grounds screen.
	private float lastRealTime;
	
	//=========================================================================
	//
	//Method called before start
	//
	//=========================================================================
	protected virtual void Awake(){
		// A second loading page replaces the first, so only one stays alive.
		if(instance!=null) GameObject.Destroy(instance.gameObject);
		// Set after destroying the old one so instance always points to the newest page.
		instance 	= this;
		
		//We set the text to blank
		_preloadText.Text = string.Empty;
	}

	//=========================================================================
	//
	//Method called before first frame
	//
	//=========================================================================
	protected virtual void Start ()
	{
		//We set the alpha of the background
		fade.gameObject.renderer.material.color = new Color(0,0,0,1);
	}
	
	//=========================================================================
	//
	//Method is called every frame to rotate the loading object
	//
	//=========================================================================
	public virtual void Update(){
    	//Use normal time when we are not paused
    	if (Time.timeScale > 0)
        	runningTime = Time.deltaTime;
    	else
        	//Use delta time between frames.
        	//usually delta is approx. 1/60 sec.
        	runningTime = Time.realtimeSinceStartup - lastRealTime;
			//Rotating the object
			RotatingObj.transform.Rotate(-Vector3.forward * runningTime * 200);
			// Always recorded, so the first paused frame after unpausing uses a short gap, not
			// time since startup.
			lastRealTime = Time.realtimeSinceStartup;
	}
	//=========================================================================
	//Method allows the ui page to hide itself.
	//=========================================================================
	public virtual void HideMe(){
		//We destroy ourself
		GameObject.Destroy(gameObject);
		// Frees assets left unused once the loading page is destroyed.
		Resources.UnloadUnusedAssets();
	} 
	//=========================================================================
	//Method updates the text on the loading page.
	//=========================================================================
	public virtual void UpdateText(string str){
		//Sets the loading text
		_preloadText.Text = string.Empty + str;
	}
}
