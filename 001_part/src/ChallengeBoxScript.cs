// Skeleton: only the members the build needs; issue 10 fills it.
using UnityEngine;

public class ChallengeBoxScript : MonoBehaviour
{
	public static ChallengeBoxScript instance;
	public GameObject ProfilePic;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void InitChallengeBox(string result)
	{
	}

	public virtual void AssignValuestoPrefab(int listType, int index)
	{
	}

	public virtual void updateAfterDeleteChallenge()
	{
	}
}
