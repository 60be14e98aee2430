// Skeleton: only the members the build needs; issue 6 fills it.
using UnityEngine;

public class BowlingScoreCard : MonoBehaviour
{
	public static BowlingScoreCard instance;
	public bool BackKeyEnable;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void Hide(bool hide)
	{
	}

	public virtual void BackKeySelected()
	{
	}
}
