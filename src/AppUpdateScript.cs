/*
 * Shows an app-update panel. Start fills the description from CONTROLLER.updateDescription, then
 * bounces the panel to y = 0 over one second. The buttons are wired only when that tween
 * completes: Update Now opens CONTROLLER.updateAppLink, and Close tells LoadPlayerPrefs and
 * destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[Serializable]
public class AppUpdateScript : MonoBehaviour
{
	public UIStateToggleBtn blocker;
	public SpriteText descriptionText;
	public UIButton updateNowBtn;
	public UIButton closeBtn;

	public AppUpdateScript()
	{
	}

	protected void Start()
	{
		showDescription();
	}

	private void enableButtons()
	{
		updateNowBtn.SetValueChangedDelegate(obj => goToStore());
		closeBtn.SetValueChangedDelegate(obj => destoryMe());
	}

	private void showDescription()
	{
		// "Faster|New levels" becomes "* Faster" and "* New levels", each followed by a blank
		// line.
		string[] _updateDescriptionArray = CONTROLLER.updateDescription.Split(new char[] {"|"[0]});
		for (int i = 0; i < _updateDescriptionArray.Length; i++)
		{
			descriptionText.Text = descriptionText.Text + "* ";
			descriptionText.Text = descriptionText.Text + _updateDescriptionArray[i] + "\n\n";
		}

		Hashtable MasterMoveTable = new Hash();
		MasterMoveTable.Add("y", 0);
		MasterMoveTable.Add("time", 1);
		MasterMoveTable.Add("easetype", "bounce");
		// iTween calls enableButtons by name on this object, so renaming that method breaks the
		// button wiring.
		MasterMoveTable.Add("oncomplete", "enableButtons");
		MasterMoveTable.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject, MasterMoveTable);
	}

	private void goToStore()
	{
		Application.OpenURL(CONTROLLER.updateAppLink);
	}

	private void destoryMe()
	{
		LoadPlayerPrefs.instance.AlertSelected("CLOSE");
		Destroy(gameObject);
	}
}
