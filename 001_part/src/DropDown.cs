// Skeleton: only the members the build needs; issue 4 fills it.
using UnityEngine;

public class DropDown : MonoBehaviour
{
	public static DropDown instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void ShowMe(int list)
	{
	}
}
