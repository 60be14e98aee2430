// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class ManualFieldInstructionScript : MonoBehaviour
{
	public static ManualFieldInstructionScript instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void closeInstructions()
	{
	}
}
