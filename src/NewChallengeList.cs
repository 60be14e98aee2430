// The new-challenge tab: its controls, which ChallengeScreenScript wires and
// fills: the random, buddy, recent and Facebook radios, the email search and the list of players found.
using UnityEngine;

public class NewChallengeList : MonoBehaviour
{
	public UIRadioBtn RandomBtn;
	public UIRadioBtn BuddyBtn;
	public UIRadioBtn RecentBtn;
	public UIRadioBtn FacebookBtn;
	public UIButton EmailBtn;
	public UITextField EmailText;
	public SpriteText EmailBgText;
	public SpriteText EmptyTxt;
	public UIScrollList ListHolder;
	// "random", "buddy", "recent", "facebook" or "email": the list last asked for.
	public string selectedTab;
}
