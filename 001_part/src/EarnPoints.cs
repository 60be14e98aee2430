// Skeleton: only the members the build needs; issue 3 fills it.
using UnityEngine;

public class EarnPoints : MonoBehaviour
{
	public static EarnPoints instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void ShowMe(bool fromControls)
	{
	}

	public virtual void BackKeySelected()
	{
	}

	public virtual void KeySSelected()
	{
	}
}
