// Skeleton: only the members the build needs; issue 10 fills it.
using UnityEngine;

public class AccountSettings : MonoBehaviour
{
	public static AccountSettings instance;
	public bool BackKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void ShowMe()
	{
	}

	public virtual void BackKeySelected()
	{
	}

	public virtual void LoadProfileImage()
	{
	}

	public virtual void imageUploaded()
	{
	}

	public virtual void ShowError(string error)
	{
	}

	public virtual void ResponseFromPHP(int status)
	{
	}
}
