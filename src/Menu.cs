using UnityEngine;

/// <summary>
/// Base of the tournament menus (WPLTournamentMenu, WPLPlayOff): the calls each menu answers.
/// A menu starts hidden; ShowMe and HideMe move its root between CONTROLLER.SHOWPOS and
/// CONTROLLER.HIDEPOS. The menus register their own buttons and key flags.
/// </summary>
public class Menu : MonoBehaviour
{
	protected virtual void Awake()
	{
		HideMe();
	}

	public virtual void addEventListener()
	{
	}

	public virtual void ShowMe()
	{
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}

	public virtual void HideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public virtual void MenuSelected(IUIObject Control)
	{
	}

	public virtual void LeftMenuSelected(IUIObject Control)
	{
	}

	public virtual void RightMenuSelected(IUIObject Control)
	{
	}

	/// <summary>
	/// Opens the resume-or-discard popup for an unfinished match, as the other screens do.
	/// </summary>
	public virtual void ShowSaveGamePopup()
	{
		GameObject popup = Instantiate(Resources.Load("Prefabs/GameQuitConfirm")) as GameObject;
		popup.name = "SaveGamePopup";
		popup.transform.localPosition = new Vector3(0, 0, 1);
	}

	public virtual void CheckForTeam()
	{
	}

	public virtual void BackKeySelected()
	{
	}

	public virtual void KeySSelected()
	{
	}
}
