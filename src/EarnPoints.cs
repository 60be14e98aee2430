// The page telling how points are earned; the controls page's continue opens it
// (web edition), and back returns there.
using UnityEngine;

public class EarnPoints : MonoBehaviour
{
	public static EarnPoints instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public UIButton BackBtn;
	public UIButton ContinueBtn;
	private bool fromControls;

	protected virtual void Awake()
	{
		instance = this;
		HideMe();
	}

	protected virtual void Start()
	{
		BackBtn.SetValueChangedDelegate(BackSelected);
		ContinueBtn.SetValueChangedDelegate(ContinueSelected);
	}

	/// <summary>
	/// fromControls: opened by the controls page's continue, so back opens the controls page again.
	/// </summary>
	public virtual void ShowMe(bool fromControls)
	{
		this.fromControls = fromControls;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}

	public virtual void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	private void BackSelected(IUIObject control)
	{
		BackKeySelected();
	}

	private void ContinueSelected(IUIObject control)
	{
		KeySSelected();
	}

	public virtual void BackKeySelected()
	{
		HideMe();
		if (fromControls)
		{
			GameObject page = Instantiate(Resources.Load("Prefabs/13_MouseControls")) as GameObject;
			page.name = "13_Controls";
			page.transform.localPosition = new Vector3(0, 0, 1);
		}
		else
			MainMenu.instance.ShowMe();
	}

	public virtual void KeySSelected()
	{
		HideMe();
		MainMenu.instance.ShowMe();
	}
}
