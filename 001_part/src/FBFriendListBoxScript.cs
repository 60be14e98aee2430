// Skeleton: only the members the build needs; issue 10 fills it.
using UnityEngine;

public class FBFriendListBoxScript : MonoBehaviour
{
	public GameObject ProfilePic;

	public virtual void AssignValuestoPrefab(int listType, int index)
	{
	}
}
