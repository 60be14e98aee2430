// Skeleton: only the members the build needs; issue 10 fills it.
using UnityEngine;

public class ChallengeStatistics : MonoBehaviour
{
	public static ChallengeStatistics instance;
	public bool BackKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void ShowMe()
	{
	}

	public virtual void FormatStatisticsScreen()
	{
	}

	public virtual void BackKeySelected()
	{
	}
}
