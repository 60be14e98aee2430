// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
	public static Scoreboard instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void Hide(bool hide)
	{
	}

	public virtual void HidePowerUps(bool hide)
	{
	}

	public virtual void UpdatePointsCaps(int points, int caps)
	{
	}
}
