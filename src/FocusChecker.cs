/*
 * Covers the game with a persistent overlay when the application pauses outside the preloader and
 * menu scenes, freezing time scale and iTween. Pressing the blocker restores both.
 * OnApplicationPause saves the current time scale before zeroing it, and GotFocus puts that saved
 * value back, so the two work as a pair.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[Serializable]
public class FocusChecker : MonoBehaviour {
	
	public UIStateToggleBtn blocker;

#region "Variables"

	/// <summary>
	/// Holds the time scale saved at the last pause, and stays 1 until the first pause.
	/// </summary>
	float PauseTimeScale	= 1f;

#endregion "Variables"
	
#region "Main Function"

	protected void Awake ()
	{
		HideMe (true);
		DontDestroyOnLoad (gameObject);
		Color color = blocker.renderer.material.color;
		color.a = 0.8f;
		blocker.renderer.material.color = color;
	}
	
	IEnumerator Start () {
		yield return new WaitForSeconds (0.1f); //Wait 0.1 Seconds before triggering the Blocker
		blocker.SetValueChangedDelegate (GotFocus);
	}

#endregion "Main Function"

#region "Events"
	
	void OnApplicationPause (bool focus)
	{
		if (Application.loadedLevelName == "Preloader" || Application.loadedLevelName == "MainMenu") return;
		// A pause the game itself has already applied on the ground scene is left alone.
		if (Application.loadedLevelName == "Ground" && GameModel.instance != null && GameModel.isGamePaused) return;
		
		if (focus && CONTROLLER.GameIsOnFocus && !CONTROLLER.SceneIsLoading) {
			CONTROLLER.GameIsOnFocus = false;
			HideMe (false);
			
			PauseTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			iTween.Pause ();
		}
	}
	
	public void GotFocus (IUIObject Control)
	{
		HideMe (true);
		Time.timeScale = PauseTimeScale;
		iTween.Resume ();
		
		CONTROLLER.GameIsOnFocus = true;
		if (AchivementHolder.instance != null)
			AchivementHolder.instance.SkipReplayCalled ();
	}
	
#endregion "Events"
	
#region "Functions"
	void HideMe (bool hide)
	{
		if (hide)
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
#endregion "Functions"
}
