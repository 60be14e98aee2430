// Stand-in for the EZGUI library: UIButton, a push button.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	// The sound the button would play when clicked (kept, not played: there is no audio here).
	[System.NonSerialized]
	public AudioSource soundOnClick;
}
