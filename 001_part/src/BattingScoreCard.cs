// Skeleton: only the members the build needs; issue 6 fills it.
using UnityEngine;

public class BattingScoreCard : MonoBehaviour
{
	public static BattingScoreCard instance;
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
