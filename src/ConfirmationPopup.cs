/*
 * Shows a yes/no popup whose message and yes-action are chosen by a caller ID string passed to
 * InitConfirmation. Awake registers the static instance and dims the blocker. InitConfirmation
 * stores the IDs, sets the message and wires both buttons to CloseErrorMsg. CloseErrorMsg destroys
 * the popup on either button and runs the yes-action only for button data 0.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class ConfirmationPopup : MonoBehaviour 
{
	[NonSerialized]
	public static ConfirmationPopup instance;
	
	public UIStateToggleBtn blocker;
	public SpriteText displayTxt;
	public UIButton yesBtn;
	public UIButton noBtn;
	
	string calledID;
	string argID;
	
	protected void Awake ()
	{
		instance = this;
		
		Color color = blocker.renderer.material.color;
		color.a = 0.8f;
		blocker.renderer.material.color = color;
	}
	
	public void InitConfirmation (string _calledID, string _argID)
	{
		calledID = _calledID;
		argID = _argID;
		
		// Any other ID leaves the display text unchanged, and the yes button then does nothing but
		// close the popup.
		if (calledID == "removebuddy")
			displayTxt.Text = "Would you like to remove "+CONTROLLER.RandomOppUsername+" from your buddy list";
		else if (calledID == "confirmcancelchallenge")
			displayTxt.Text = "Do you want to cancel the challenge?";
		
		addEventListener ();
	}
	
	void addEventListener ()
	{
		// Data 0 marks yes and 1 marks no; CloseErrorMsg reads these values back.
		yesBtn.Data = 0;
		yesBtn.SetValueChangedDelegate (CloseErrorMsg);
		noBtn.Data = 1;
		noBtn.SetValueChangedDelegate (CloseErrorMsg);
		
		if (ButtonSource.instance != null) {
			yesBtn.soundOnClick = ButtonSource.instance.audioSource;
			noBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
	}

	public void CloseErrorMsg (IUIObject Control)
	{
		UIButton button = Control as UIButton;
		if (button != null) {
			Destroy (gameObject);
			// The no button, with data 1, only closes the popup.
			if (Equals (button.Data, 0))
				if (calledID == "removebuddy")
					PHPChallengeIntegrator.instance.YesClickedForRemoveBuddy (argID);
				else if (calledID == "confirmcancelchallenge") {
					GameObject preload = (GameObject)Resources.Load ("Prefabs/19_Preload");
					GameObject obj = (GameObject)Instantiate (preload);
					obj.name = "19_Preload";

					// x, y and z are set one at a time, which leaves the preload object at (0, 0,
					// 0.5) locally.
					Vector3 localPosition = obj.transform.localPosition;
					localPosition.x = 0f;
					obj.transform.localPosition = localPosition;

					localPosition = obj.transform.localPosition;
					localPosition.y = 0f;
					obj.transform.localPosition = localPosition;

					localPosition = obj.transform.localPosition;
					localPosition.z = 0.5f;
					obj.transform.localPosition = localPosition;

					CONTROLLER.CurrentMenu = "ChallengeHome";
					AutoSave.DeleteFile ();
					Application.LoadLevel ("MainMenu");
				}
		}
	}
}
