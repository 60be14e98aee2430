// Skeleton: only the members the build needs; issue 4 fills it.
using UnityEngine;

public class EditPlayer : MonoBehaviour
{
	public static EditPlayer instance;
	public bool BackKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void EditPlayerInfo()
	{
	}

	public virtual void BackKeySelected()
	{
	}
}
