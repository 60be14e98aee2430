// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class PreviewScreen : MonoBehaviour
{
	public static PreviewScreen instance;
	public GameObject[] FielderIcon;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void PowerChoosed(string power)
	{
	}

	public virtual void HidePowerBtn(bool hide)
	{
	}

	public virtual void closedManualField()
	{
	}
}
