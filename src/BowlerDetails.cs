/*
 * Serializable holder for one bowler's display widgets: seven text labels, a highlight toggle, a
 * click button and a picture object.
 */
using UnityEngine;
using System;
[Serializable]
public class BowlerDetails {
	public SpriteText Name;
	public SpriteText Type;
	public SpriteText Overs;
	public SpriteText Maiden;
	public SpriteText Runs;
	public SpriteText Wickets;
	public SpriteText ERate;
	public UIStateToggleBtn Highlight;
	public UIButton ClickBtn;
	public GameObject ProfilePic;
}
