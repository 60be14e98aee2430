/*
 * Runs the help menu, a hub where the player can go back, open a controls page, open a text
 * instructions page, or send feedback through FacebookIntegrator. All setup happens in Awake. Each
 * menu choice destroys this page first and then instantiates the next page's prefab from Resources
 * at local position (0, 0, 1). ControlPage's back button recreates this page the same way.
 */
using UnityEngine;

[System.Serializable]
public class HelpPage : MonoBehaviour
{
	[System.NonSerialized]
	public static HelpPage instance;
	
	public bool BackKeyEnable;
	
	public UIStateToggleBtn Blocker;
	
	public UIButton feedbackBtn;
	public UIButton[] MenuBtns;
	
	protected virtual void Awake()
	{
	    instance = this;
		BackKeyEnable = true;
		addEventListener();
	}
	
	public virtual void addEventListener()
	{
		feedbackBtn.SetValueChangedDelegate(sendFeedback);
		
		for(int i=0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			if(ButtonSource.instance != null)
				MenuBtns[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		
		// Only the alpha of the Blocker's material changes, to 0.7.
		Color temp = this.Blocker.gameObject.renderer.material.color;
		temp.a = 0.7f;
		this.Blocker.gameObject.renderer.material.color = temp;
		
	}
	
	public virtual void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		
		BackKeyEnable = false;
		
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void sendFeedback(IUIObject _control)
	{
		if(FacebookIntegrator.instance != null)
		{
			FacebookIntegrator.instance.sendFeedback();
		}
	}
	
	public virtual void MenuSelected(IUIObject Control) 
	{
		UIButton control = Control as UIButton;
		
		GameObject instControlPage = null;
		GameObject instControlPageObj = null;
		GameObject instTextPageObj = null;
		GameObject instHelpPage = null;
		
		if (control.Data != null)
		{
			HideMe();
			
			// Index 0 returns to where help was opened from: the main menu in the MainMenu scene,
			// or the pause screen in the Ground scene. In any other scene the page just closes.
			if (object.Equals(control.Data, 0))
			{
				if(Application.loadedLevelName == "MainMenu")
					MainMenu.instance.ShowMe();
				else if(Application.loadedLevelName == "Ground")
				{
					GameModel.instance.AgainToGamePauseScreen();
					PauseGameScreen.instance.Hide(false);
				}
			}
			else if (object.Equals(control.Data, 1))
			{
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Controls");
				
				// The shared scheme is set before the controls page is created, because that
				// page's Start disables the button that matches it. Mobile platforms get the touch
				// layout, and everything else gets the mouse layout.
				if(CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "android")
				{				
					CONTROLLER.controlPageKeyOrTouch = "touch";
					instControlPageObj = Resources.Load("Prefabs/13_MobileControls") as GameObject;
				}
				else
				{
					CONTROLLER.controlPageKeyOrTouch = "mouse";
					instControlPageObj = Resources.Load("Prefabs/13_MouseControls") as GameObject;
				}
				
				instControlPage = Instantiate(instControlPageObj) as GameObject;
				
				instControlPage.name = "13_Controls";
				
	        	Vector3 temp = instControlPage.transform.localPosition;
				temp.x = 0;
				instControlPage.transform.localPosition = temp;
				
	        	Vector3 temp2 = instControlPage.transform.localPosition;
				temp2.y = 0;
				instControlPage.transform.localPosition = temp2;
				
	        	Vector3 temp3 = instControlPage.transform.localPosition;
				temp3.z = 1;
				instControlPage.transform.localPosition = temp3;
			}
			else if (object.Equals(control.Data, 2))
			{
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Instructions");
				
				instTextPageObj = Resources.Load("Prefabs/14_TextHelp") as GameObject;
				
				instHelpPage = Instantiate(instTextPageObj) as GameObject;
				instHelpPage.name = "14_TextHelp";
				
	        	Vector3 temp = instHelpPage.transform.localPosition;
				temp.x = 0;
				instHelpPage.transform.localPosition = temp;
				
	        	Vector3 temp2 = instHelpPage.transform.localPosition;
				temp2.y = 0;
				instHelpPage.transform.localPosition = temp2;
				
	        	Vector3 temp3 = instHelpPage.transform.localPosition;
				temp3.z = 1;
				instHelpPage.transform.localPosition = temp3;
			}
		}
	}
	
	/// <summary>
	/// Acts like pressing the first menu button, whose Data is 0.
	/// </summary>
	public virtual void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]);
	}
}
