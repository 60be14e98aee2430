using UnityEngine;

/// <summary>
/// Base of the match setup pages (SquadPage): the calls each page answers. A page starts hidden;
/// ShowMe and HideMe move its root between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS. The pages
/// register their own buttons and key flags.
/// </summary>
public class AbstractPage : MonoBehaviour
{
	protected virtual void Awake()
	{
		HideMe();
	}

	protected virtual void Update()
	{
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

	public virtual void EditMyTeam(IUIObject Control)
	{
	}

	public virtual void EditOppTeam(IUIObject Control)
	{
	}

	public virtual void ChangeTeamName(IUIObject Control)
	{
	}

	public virtual void BlinkActionReplay()
	{
	}

	public virtual void BackKeySelected()
	{
	}

	public virtual void KeySSelected()
	{
	}
}
