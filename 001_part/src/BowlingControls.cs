// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class BowlingControls : MonoBehaviour
{
	public static BowlingControls instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void Hide(bool hide)
	{
	}

	public virtual void ShowBlocker()
	{
	}

	public virtual void HideBlocker()
	{
	}
}
