// Skeleton: only the members the build needs; issue 10 fills it.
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
	public string selectedTab;
}
