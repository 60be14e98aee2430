/*
 * Switches scenes every frame: the Preloader or Ground scene leads to MainMenu, and MainMenu leads
 * to Ground, with a shared flag marking a load in progress.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadScene : MonoBehaviour
{
	protected virtual void Awake ()
	{
		CONTROLLER.SceneIsLoading = true;
	}
		
	protected virtual void Update ()
	{
		if(Application.loadedLevelName.Equals("Preloader") || Application.loadedLevelName.Equals("Ground"))
		{
			// On the facebook store, loading waits until the target level has streamed in; other
			// stores load at once.
			if((Application.CanStreamedLevelBeLoaded("MainMenu") && CONTROLLER.STORE == "facebook") || CONTROLLER.STORE != "facebook")
				Application.LoadLevel("MainMenu");
		}
		
		if(Application.loadedLevelName.Equals("MainMenu"))
		{
			if((Application.CanStreamedLevelBeLoaded("Ground") && CONTROLLER.STORE == "facebook") || CONTROLLER.STORE != "facebook")
			{
				if(MainMenu.instance != null)
					MainMenu.instance.stopGettingUserDetails();
				Application.LoadLevel("Ground");
			}
		}
	}
}
