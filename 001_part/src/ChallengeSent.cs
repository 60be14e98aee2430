// Skeleton: only the members the build needs; issue 10 fills it.
using UnityEngine;

public class ChallengeSent : MonoBehaviour
{
	public virtual void DisplayError(string message)
	{
	}
}
