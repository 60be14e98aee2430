/*
 * Loading overlay kept as a static instance so other code can update its text or hide it, with its
 * background made slightly transparent on wake. In play mode 2 it gives up after sixty seconds: it
 * shows an error popup and, if the timeout struck during login, logs out of Facebook.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PreloaderScreen : MonoBehaviour
{
	[NonSerialized]
	 public static PreloaderScreen instance;

	public GameObject BG;
	
	public SpriteText DisplayText;
		
	protected virtual void Awake ()
	{
		instance = this;
		if (BG != null) {
			Color tempColor = BG.renderer.material.color;
			tempColor.a = 0.9f;
			BG.renderer.material.color = tempColor;
		}
	}
	
	protected virtual IEnumerator Start ()
	{
		if(CONTROLLER.PlayModeSelected == 2)
		{
			// If hideMe destroys this object first, the coroutine stops and no timeout fires.
			yield return new WaitForSeconds (60f); 
			
			CONTROLLER.isTimedOut = true;
			ShowErrorPopup("Timed out.. please try again");
			
			if (CONTROLLER.isTimedOutDuringLogin) {
				CONTROLLER.isTimedOutDuringLogin = false;
				FacebookAndroid.logout();
			}
			if (gameObject.activeSelf) Destroy (gameObject);
		}
	}
	
	private void ShowErrorPopup (string errorStr)
	{
		GameObject newPopup = Resources.Load ("Prefabs/ErrorPopup") as GameObject;
		GameObject o = (GameObject) Instantiate (newPopup);
		o.name = "ErrorPopup";
		o.transform.localPosition = new Vector3 (0, 0, 0.5f);
		ErrorMsg error = o.GetComponent ("ErrorMsg") as ErrorMsg;
		if (error != null) {
			error.DisplayError (errorStr);
		} 
	}
	
	public virtual void UpdateText(string str)
	{
		if(DisplayText != null)
			DisplayText.Text = str;
	}
	
	public virtual void hideMe()
	{
		Destroy (gameObject);
	}
}
