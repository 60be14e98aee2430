/*
 * Plays a one-shot overlay animation as a chain of iTween callbacks. StartAnimation picks the
 * toggle state and instantly shrinks and clears the object. FadeOutCompleted then shows it,
 * growing and fading it in. FadeInCompleted holds it before fading it out, and StopAnimation hides
 * it and notifies GameModel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimationScreen : MonoBehaviour{
	public static AnimationScreen instance;
	public UIStateToggleBtn animObj;
	private int animType;
	
	void Awake(){
		instance = this;
		// Parks the object at the hidden position until an animation shows it.
		Hide(true);
	}
	public virtual void addEventListener(){
		this.animObj.controlIsEnabled = false;
	}	
	public virtual void StartAnimation(int type){
		animType = type;
		// For example, type 2 selects toggle state "State 2".
		string state = "State " + type;
		this.animObj.SetToggleState(state);
		
		Hashtable scaleHash = new Hashtable();
		scaleHash.Add("scale", new Vector3(0,0,0));
		// With zero time the collapse is immediate, and its completion callback starts the visible
		// part of the sequence.
		scaleHash.Add("time", 0);
		scaleHash.Add("oncomplete", "FadeOutCompleted");
		scaleHash.Add("oncompletetarget", this.gameObject);
		
		iTween.FadeTo(animObj.gameObject, 0, 0);
		iTween.ScaleTo(animObj.gameObject, scaleHash);
	}
	public virtual void FadeOutCompleted(){
		Hide(false);
		Vector3 scale = new Vector3(1,1,0);
		
		Hashtable scaleHash = new Hashtable();
		scaleHash.Add("scale", scale);
		scaleHash.Add("time", 0.5f);
		scaleHash.Add("oncomplete", "FadeInCompleted");
		scaleHash.Add("oncompletetarget", this.gameObject);
		iTween.FadeTo(animObj.gameObject, 1, 0.5f);
		iTween.ScaleTo(animObj.gameObject, scaleHash);
	}
	public virtual IEnumerator FadeInCompleted(){
		Hashtable fadeHash = new Hashtable();
		fadeHash.Add("alpha", 0);
		fadeHash.Add("time", 0.5f);
		fadeHash.Add("oncomplete", "StopAnimation");
		fadeHash.Add("oncompletetarget", this.gameObject);
		// Keeps the object fully visible for one second before the half-second fade-out.
		yield return new WaitForSeconds(1);
		iTween.FadeTo(animObj.gameObject, fadeHash);
	}
	public virtual IEnumerator StopAnimation(){
		Hide(true);
		// In WPL mode, types 0 and 1 wait two extra seconds after hiding before reporting
		// completion.
		if(CONTROLLER.gameMode=="WPL")
			if(this.animType == 0 || this.animType == 1)
				yield return new WaitForSeconds(2);		
		GameModel.instance.AnimationCompleted();
	}
	public virtual void Hide(bool hide){
		if(hide)
			this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else
			this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
