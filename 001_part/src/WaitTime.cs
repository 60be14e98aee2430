// Skeleton: only the members the build needs; issue 9 fills it.
using UnityEngine;

public class WaitTime : MonoBehaviour
{
	public static WaitTime instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void updateText(string text)
	{
	}

	public virtual void HideMe()
	{
	}
}
