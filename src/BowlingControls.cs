using UnityEngine;

/// <summary>
/// The bowling controls, shown while the player's side bowls; the blocker covers them while no
/// delivery is awaited.
/// </summary>
public class BowlingControls : MonoBehaviour
{
	public static BowlingControls instance;
	public UIStateToggleBtn Blocker;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void Hide(bool hide)
	{
		transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
	}

	public virtual void ShowBlocker()
	{
		Blocker.Hide(false);
	}

	public virtual void HideBlocker()
	{
		Blocker.Hide(true);
	}
}
