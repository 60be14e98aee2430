// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class ManualFieldMovement : MonoBehaviour
{
	public GameObject fieldIndicator;
	public GameObject fieldSpot;

	public virtual void initFielder(int fielderIndex)
	{
	}

	public virtual void initMovement(Vector3 target)
	{
	}

	public virtual void snapToPosition()
	{
	}

	public virtual void activateMe()
	{
	}

	public virtual void resetMe()
	{
	}
}
