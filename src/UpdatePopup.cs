/*
 * Shows an update prompt that lists the entries of CONTROLLER.updateDescription and scales the
 * popup in with a spring tween on Start. Either button records a choice and scales the popup out.
 * The tween's completion calls HideMe, which passes the choice to LoadPlayerPrefs and destroys the
 * popup. Both tweens ignore time scale, so they still run while time is frozen.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UpdatePopup : MonoBehaviour {
	
	[NonSerialized]
	public static UpdatePopup instance;
	
	public UIStateToggleBtn fade;
	public GameObject popupHolder;
	public SpriteText TitleTxt;
	public SpriteText UpdatesTxt;
	public UIButton UpdateBtn;
	public UIButton LaterBtn;
	
	string selectedTxt;
	
	protected void Awake ()
	{
		instance = this;
	}
	
	protected void Start ()
	{
		fade.renderer.material.color = new Color (0f, 0f, 0f, 0.8f);
		UpdateBtn.Data = 0;
		UpdateBtn.SetValueChangedDelegate (ButtonClicked);
		LaterBtn.Data = 1;
		LaterBtn.SetValueChangedDelegate (ButtonClicked);
		
		if (ButtonSource.instance != null) {
			UpdateBtn.soundOnClick = ButtonSource.instance.audioSource;
			LaterBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		ScaleUp ();
		showDescription ();
	}
	
	void showDescription ()
	{
		// Splits on '|', and each part becomes a starred line followed by a blank line, so "a|b"
		// shows as "* a" and "* b".
		string[] desc = CONTROLLER.updateDescription.Split (new char[1] { "|"[0] });
		
		foreach(string x in desc)
		{
			UpdatesTxt.Text += "* ";
			UpdatesTxt.Text += x + "\n\n";
		}
	}
	
	public void ButtonClicked (IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if (button != null) {
			// A button with any other data leaves selectedTxt unchanged but still closes the
			// popup.
			if (Equals (button.Data, 0))
				selectedTxt = "UPGRADE";
			else if (Equals (button.Data, 1))
				selectedTxt = "LATER";
			ScaleDown ();
		}
	}

	void ScaleUp ()
	{
		iTween.ScaleTo (popupHolder, iTween.Hash (new object[] { "scale", new Vector3 (1f, 1f, 1f), "time", 0.5f, "ignoretimescale", true, "easeType", iTween.EaseType.spring }));
	}
	
	public void ScaleDown ()
	{
		iTween.ScaleTo (popupHolder, iTween.Hash (new object[] { "scale", new Vector3 (0f, 0f, 0f), "time", 0.3f, "ignoretimescale", true, "oncomplete", "HideMe", "oncompletetarget", gameObject }));
	}

	void HideMe ()
	{
		LoadPlayerPrefs.instance.AlertSelected (selectedTxt);
		Destroy (gameObject);
		Resources.UnloadUnusedAssets ();
	}
}
