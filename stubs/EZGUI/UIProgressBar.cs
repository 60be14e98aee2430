// Stand-in for the EZGUI library: UIProgressBar, a bar filled from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	private float value;

	// The filled part, kept between 0 and 1.
	public float Value
	{
		get { return value; }
		set { this.value = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
