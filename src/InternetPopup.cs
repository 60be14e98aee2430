/*
 * Shows a message popup over a blocker of alpha 0.6. DisplayError with showOK 1 hides the OK
 * button and leaves BackKeyEnable as it was, which is false on a new popup. Any other value places
 * the button and lets both it and the back key close the popup, while the parameterless hideMe
 * closes it regardless.
 */
using UnityEngine;

[System.Serializable]
public class InternetPopup : MonoBehaviour
{
	[System.NonSerialized]
	public static InternetPopup instance;
	
	public UIButton BackBtn;
	public UIStateToggleBtn Blocker;
	
	public SpriteText msgText;
	
	public bool BackKeyEnable;
	private bool canGoBack;
	
	protected virtual void Awake()
	{
	    instance = this;
	}
	
	// Use this for initialization
	protected virtual void Start ()
	{
		Color temp = this.Blocker.gameObject.renderer.material.color;
		temp.a = 0.6f;
		this.Blocker.gameObject.renderer.material.color = temp;

		BackBtn.SetValueChangedDelegate(hideMe);
	}
	
	public virtual void DisplayError(string str, int showOK)
	{
		msgText.Text = str;
		
		if(showOK == 1)
			this.BackBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else
		{
			BackKeyEnable = true;
			this.BackBtn.gameObject.transform.localPosition = new Vector3(0, -90, -0.02f);
		}
		
	}
	
	/// <summary>
	/// Button clicks go through BackKeySelected, so they obey the same BackKeyEnable check as the
	/// back key.
	/// </summary>
	void hideMe(IUIObject Control)
	{
		BackKeySelected();
	}
	
	public virtual void BackKeySelected()
	{
		if(BackKeyEnable)
		{
			Destroy(this.gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
	
	public virtual void hideMe()
	{
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
}
