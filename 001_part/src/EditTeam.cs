// Skeleton: only the members the build needs; issue 4 fills it.
using UnityEngine;

public class EditTeam : MonoBehaviour
{
	public static EditTeam instance;
	public bool BackKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void EditTeamInfo()
	{
	}

	public virtual void BackKeySelected()
	{
	}
}
