using UnityEngine;

/// <summary>
/// The pause screen: MenuBtns 0 resumes, 1 opens the settings, 2 the help, 3 asks whether to quit
/// the match. The settings, help and quit confirm come back here through
/// GameModel.AgainToGamePauseScreen.
/// </summary>
public class PauseGameScreen : MonoBehaviour
{
	public static PauseGameScreen instance;
	public UIButton[] MenuBtns;

	protected virtual void Awake()
	{
		instance = this;
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}

	public virtual void Hide(bool hide)
	{
		transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
	}

	public virtual void MenuSelected(IUIObject control)
	{
		UIButton button = control as UIButton;
		if (object.Equals(button.Data, 0))
			GameModel.instance.ResumeGame();
		else if (object.Equals(button.Data, 1))
			Open("11_Settings");
		else if (object.Equals(button.Data, 2))
			Open("12_Help");
		else if (object.Equals(button.Data, 3))
		{
			// The quit confirm opens over this screen; No leaves it as it is.
			GameObject popup = Instantiate(Resources.Load("Prefabs/GameQuitConfirm")) as GameObject;
			popup.name = "GameQuitConfirm";
			popup.transform.localPosition = new Vector3(0, 0, 1);
		}
	}

	void Open(string page)
	{
		Hide(true);
		GameObject pageObject = Instantiate(Resources.Load("Prefabs/" + page)) as GameObject;
		pageObject.name = page;
		pageObject.transform.localPosition = new Vector3(0, 0, 1);
	}
}
