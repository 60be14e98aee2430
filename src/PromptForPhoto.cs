/*
 * Shows a dimmed popup offering to take a photo or pick one from the gallery, and hides the camera
 * button when the native camera check fails. Each button stores a number in Data (0 camera, 1
 * gallery, 2 cancel) that MenuSelected reads. Any press destroys the popup first, and only 0 and 1
 * pass a choice string on to LoadPlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class PromptForPhoto : MonoBehaviour 
{
	[System.NonSerialized]
	public static PromptForPhoto instance;
	
	public UIStateToggleBtn 	fade;
	public UIButton 			TakePhoto;
	public UIButton 			Gallery;
	public UIButton 			CancelBtn;
	public bool 				BackKeyEnable;
	
	public PromptForPhoto()
	{
	}

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		// Black at 0.7 alpha dims whatever sits behind the popup.
		fade.gameObject.renderer.material.color = new Color(0, 0, 0, 0.7f);
		addEventListener();
		BackKeyEnable = true;
		
		NativeConnection native = new NativeConnection();
		if(!native.checkTheCamera())
			TakePhoto.gameObject.SetActive(false);
		native = null;
	}
	
	private void addEventListener()
	{
		TakePhoto.Data = 0;
		TakePhoto.SetValueChangedDelegate(MenuSelected);	
		
		Gallery.Data = 1;
		Gallery.SetValueChangedDelegate(MenuSelected);	
		
		CancelBtn.Data = 2;
		CancelBtn.SetValueChangedDelegate(MenuSelected);	
	}

	public void MenuSelected(IUIObject Control) 
	{
		var pressed = Control as UIButton;
		
		if(pressed != null)
		{
			HideMe();
			
			if(object.Equals(pressed.Data, 0))
			{
				LoadPlayerPrefs.instance.AlertSelected("Take Photo");
			}
			else if(object.Equals(pressed.Data, 1))
			{
				LoadPlayerPrefs.instance.AlertSelected("Photo from Gallery");
			}
		}
	}
	
	void HideMe()
	{
		Destroy(this.gameObject); 	
	}
	
	public void BackKeySelected()
	{
		BackKeyEnable = false;
		// Going through the cancel button means the back key only closes the popup and sends no
		// choice.
		MenuSelected(CancelBtn);
	}
}
