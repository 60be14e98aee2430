// The message popup: the Prefabs/ErrorPopup prefab shows a message and closes
// itself on OK, the back key or the S key.
using UnityEngine;

public class ErrorMsg : MonoBehaviour
{
	public static ErrorMsg instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public SpriteText ErrorText;
	public UIButton OkBtn;

	protected virtual void Awake()
	{
		instance = this;
		OkBtn.SetValueChangedDelegate(CloseMe);
	}

	/// <summary>
	/// Shows the message; from then on the back and S keys close the popup as OK does.
	/// </summary>
	public virtual void DisplayError(string error)
	{
		ErrorText.Text = error;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}

	public virtual void CloseMe(IUIObject Control)
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		Destroy(gameObject);
	}

	public virtual void BackKeySelected()
	{
		CloseMe(OkBtn);
	}

	public virtual void KeySSelected()
	{
		CloseMe(OkBtn);
	}
}
