// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class PauseGameScreen : MonoBehaviour
{
	public static PauseGameScreen instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void Hide(bool hide)
	{
	}
}
