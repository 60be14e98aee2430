/*
 * Runs a controls screen where the player can switch between keyboard, touch and mouse control
 * pages, go back to the help page, or continue to EarnPoints. Each scheme has its own prefab.
 * Switching destroys this page and instantiates another prefab from Resources instead of changing
 * the current one, so the chosen scheme is carried across in the shared
 * CONTROLLER.controlPageKeyOrTouch string. Awake arranges the scheme buttons by platform, and
 * Start wires the buttons and then disables the one matching the current scheme. HideMe is the
 * common exit that each navigation handler calls before it creates the next page.
 */
using UnityEngine;

[System.Serializable]
public class ControlPage : MonoBehaviour
{
	/// <summary>
	/// Points at the most recently awoken page; Awake sets it and nothing in this class clears it.
	/// </summary>
	[System.NonSerialized]
	public static ControlPage instance;
	
	public UIButton BackBtn;
	public UIButton ContinueBtn;
	public UIButton KeyboardBtn;
	public UIButton TouchBtn;
	public UIButton MouseBtn;
	public GameObject OptionGO;
	public UIStateToggleBtn Blocker;
	
	/// <summary>
	/// Set by addEventListener only when the store is facebook and the scene is not Ground;
	/// KeySSelected reads it before continuing, and HideMe clears it.
	/// </summary>
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;
	
	protected virtual void Awake()
	{
	    instance = this;
		
		// Only pages that have a scheme selector are rearranged; the mouse and touch buttons are
		// expected to be present whenever KeyboardBtn is.
		if(KeyboardBtn != null)
		{
			
			// On web and standalone the keyboard and mouse buttons get depth -0.01. On every other
			// platform they are pushed to depth -10, the touch button moves to x = -260, and each
			// child of it carrying a SpriteText is relabelled "Touch".
			if(CONTROLLER.TargetPlatform == "web" || CONTROLLER.TargetPlatform == "standalone")
			{
				Vector3 temp = KeyboardBtn.transform.localPosition;
				temp.z = -0.01f;
				KeyboardBtn.transform.localPosition = temp;
				
				Vector3 temp2 = MouseBtn.transform.localPosition;
				temp2.z = -0.01f;
				MouseBtn.transform.localPosition = temp2;
			}
			else
			{
				Vector3 temp = KeyboardBtn.transform.localPosition;
				temp.z = -10;
				KeyboardBtn.transform.localPosition = temp;
				
				Vector3 temp2 = MouseBtn.transform.localPosition;
				temp2.z = -10;
				MouseBtn.transform.localPosition = temp2;
				
				Vector3 temp3 = TouchBtn.transform.localPosition;
				temp3.x = -260;
				TouchBtn.transform.localPosition = temp3;
				
				foreach (Transform controlGO in TouchBtn.gameObject.transform)
				{
					SpriteText label = (SpriteText)controlGO.GetComponent("SpriteText");
					if(label != null)
						label.Text = "Touch";
				}
			}
		}
	}
	
	// Use this for initialization
	protected virtual void Start ()
	{
		// DisableButtons runs after the wiring, so the button for the current scheme keeps its
		// handler but cannot be pressed. The Blocker keeps its material's RGB, and only its alpha
		// becomes 0.7.
		addEventListener();
		DisableButtons();
		
		Color temp = this.Blocker.gameObject.renderer.material.color;
		temp.a = 0.7f;
		this.Blocker.gameObject.renderer.material.color = temp;
	}
	
	private void addEventListener()
	{
		BackBtn.Data = 0;
		BackBtn.SetValueChangedDelegate(BackToHelp);
	 	if(ButtonSource.instance != null)
			BackBtn.soundOnClick = ButtonSource.instance.audioSource;
		
		if(ContinueBtn != null)
		{
			ContinueBtn.Data = 1;
			ContinueBtn.SetValueChangedDelegate(ContinueFromControls);
			if(ButtonSource.instance != null)
				ContinueBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		if(KeyboardBtn != null)
		{
			// The Data values 0, 1 and 2 are what SwapControls compares to choose keyboard, touch
			// or mouse.
			KeyboardBtn.Data = 0;
			KeyboardBtn.SetValueChangedDelegate(SwapControls);
		}
		
		if(TouchBtn != null)
		{
			TouchBtn.Data = 1;
			TouchBtn.SetValueChangedDelegate(SwapControls);
		}
		
		if(MouseBtn != null)
		{
			MouseBtn.Data = 2;
			MouseBtn.SetValueChangedDelegate(SwapControls);
		}
		
		if(ButtonSource.instance != null)
		{
			if(KeyboardBtn != null)
				KeyboardBtn.soundOnClick = ButtonSource.instance.audioSource;
			if(TouchBtn != null)
				TouchBtn.soundOnClick = ButtonSource.instance.audioSource;
			if(MouseBtn != null)
				MouseBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		// One of Back or Continue ends at depth -0.01 and the other at -100. The Ground scene and
		// the default case keep Back and enable the back key, while the facebook store outside
		// Ground keeps Continue and enables the continue key.
		if(Application.loadedLevelName == "Ground")
		{
			BackKeyEnable = true;
			
			Vector3 temp = this.BackBtn.gameObject.transform.localPosition;
			temp.z = -0.01f;
			this.BackBtn.gameObject.transform.localPosition = temp;
			
			if(ContinueBtn != null)
			{
				Vector3 temp2 = ContinueBtn.gameObject.transform.localPosition;
				temp2.z = -100;
				ContinueBtn.gameObject.transform.localPosition = temp2;
			}
		}
		else if(CONTROLLER.STORE == "facebook")
		{
			ContinueKeyEnable = true;
			
			Vector3 temp = this.ContinueBtn.gameObject.transform.localPosition;
			temp.z = -0.01f;
			this.ContinueBtn.gameObject.transform.localPosition = temp;
			
			if(ContinueBtn != null)
			{
				Vector3 temp2 = BackBtn.gameObject.transform.localPosition;
				temp2.z = -100;
				BackBtn.gameObject.transform.localPosition = temp2;
			}
		}
		else
		{
			BackKeyEnable = true;
			
			Vector3 temp = this.BackBtn.gameObject.transform.localPosition;
			temp.z = -0.01f;
			this.BackBtn.gameObject.transform.localPosition = temp;
			
			if(ContinueBtn != null)
			{
				Vector3 temp2 = ContinueBtn.gameObject.transform.localPosition;
				temp2.z = -100;
				ContinueBtn.gameObject.transform.localPosition = temp2;
			}
		}
	}
	
	/// <summary>
	/// Clearing the key flags stops KeySSelected from continuing again before Destroy takes effect
	/// at the end of the frame. The scheme is reset to "mouse", so a caller choosing a new scheme
	/// must set it after calling this, as SwapControls does.
	/// </summary>
	public virtual void HideMe()
	{
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		CONTROLLER.controlPageKeyOrTouch = "mouse";
		
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void BackToHelp(IUIObject Control)
	{
		UIButton control = Control as UIButton;
		if(control != null)
		{
			HideMe();
			
			// Recreates the help page from its prefab at local position (0, 0, 1). Each of the
			// three steps re-reads localPosition, so x, y and z change in turn.
			GameObject instHelpPageObj = Resources.Load("Prefabs/12_Help") as GameObject;
			GameObject instHelpPage = Object.Instantiate(instHelpPageObj) as GameObject;
			instHelpPage.name = "12_Help";
			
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
	
	public virtual void ContinueFromControls(IUIObject Control)
	{
		UIButton control = Control as UIButton;
		if(control != null)
		{
			HideMe();
			
			// EarnPoints.instance has to exist already, because this page only destroys itself and
			// shows it.
			EarnPoints.instance.ShowMe(true);
		}
	}
	
	void DisableButtons()
	{
		// Disables the button of the scheme already on screen so it cannot reload the same page.
		// An unrecognised value or a missing button leaves all three enabled.
		if (CONTROLLER.controlPageKeyOrTouch == "keyboard" && KeyboardBtn != null)
			KeyboardBtn.controlIsEnabled = false;
		else if(CONTROLLER.controlPageKeyOrTouch == "touch" && TouchBtn != null)
			TouchBtn.controlIsEnabled = false;
		else if(CONTROLLER.controlPageKeyOrTouch == "mouse" && MouseBtn != null)
			MouseBtn.controlIsEnabled = false;
	}
	
	public virtual void SwapControls(IUIObject Control)
	{
		UIButton control = Control as UIButton;
		if(control != null)
		{
			HideMe();
			
			GameObject instControlPageObj = null;
			GameObject instControlPage = null;
			
			// Data holds a boxed int, so object.Equals compares it by value. For example, pressing
			// TouchBtn (Data 1) sets "touch" and loads 13_MobileControls, and the new page's Start
			// then disables its touch button.
			if (object.Equals(control.Data, 0))
			{
				CONTROLLER.controlPageKeyOrTouch = "keyboard";
				instControlPageObj = Resources.Load("Prefabs/13_Controls") as GameObject;
			}
			else if (object.Equals(control.Data, 1))
			{
				CONTROLLER.controlPageKeyOrTouch = "touch";
				instControlPageObj = Resources.Load("Prefabs/13_MobileControls") as GameObject;
			}
			else if (object.Equals(control.Data, 2))
			{
				CONTROLLER.controlPageKeyOrTouch = "mouse";
				instControlPageObj = Resources.Load("Prefabs/13_MouseControls") as GameObject;
			}
			
			instControlPage = Object.Instantiate(instControlPageObj) as GameObject;
			// The page gets the name "13_Controls" whichever of the three prefabs it came from.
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
	}
	
	/// <summary>
	/// Continues only when addEventListener enabled the continue key.
	/// </summary>
	public virtual void KeySSelected()
	{
		if(ContinueKeyEnable)
			ContinueFromControls(ContinueBtn);
	}
	
	/// <summary>
	/// Routes through BackToHelp with BackBtn, so the key and the button share one path.
	/// </summary>
	public virtual void BackKeySelected()
	{
		BackToHelp(BackBtn);
	}
}
