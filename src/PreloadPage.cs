/*
 * On wake, shows the logo state for the current game mode, with the toggle made non-interactive.
 */
using System;
using UnityEngine;

[Serializable]
public class PreloadPage : MonoBehaviour
{
	public UIStateToggleBtn Logo;
	
	private GameObject Ground;
	
	protected virtual void Awake ()
	{
		ShowModeLogo ();
	}
	
	private void ShowModeLogo ()
	{
		Logo.controlIsEnabled = false;
		Logo.SetToggleState (CONTROLLER.gameMode);
	}
}
