// Skeleton: only the members the build needs; issue 4 fills it.
using UnityEngine;

public class ErrorMsg : MonoBehaviour
{
	public static ErrorMsg instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void DisplayError(string error)
	{
	}

	public virtual void BackKeySelected()
	{
	}

	public virtual void KeySSelected()
	{
	}
}
