// The player box: one player of the new-challenge lists (random, buddies,
// Facebook friends), from the prefab ChallengeScreenScript's FriendBox field names.
using UnityEngine;

public class FBFriendListBoxScript : MonoBehaviour
{
	public SpriteText NameText;
	// Challenge this player.
	public UIButton PlayBtn;
	// In the buddy list: remove the buddy.
	public UIButton RemoveBtn;
	public GameObject ProfilePic;
	private int friend;

	protected virtual void Awake()
	{
		PlayBtn.SetValueChangedDelegate(delegate(IUIObject obj) { PlaySelected(); });
		RemoveBtn.SetValueChangedDelegate(delegate(IUIObject obj) { ChallengeScreenScript.instance.DeletedBuddy(GetComponent<UIListItemContainer>(), friend); });
	}

	/// <summary>Fills the box from entry index of CONTROLLER.PlayFriendList (the only list, 1).</summary>
	public virtual void AssignValuestoPrefab(int listType, int index)
	{
		friend = index;
		NameText.Text = CONTROLLER.PlayFriendList[index].UserName;
		RemoveBtn.Hide(ChallengeScreenScript.instance._newChallenge.selectedTab != "buddy");
	}

	private void PlaySelected()
	{
		FriendInfo player = CONTROLLER.PlayFriendList[friend];
		CONTROLLER.RandomOppUserid = player.Uid;
		CONTROLLER.RandomOppUsername = player.UserName;
		CONTROLLER.RandomOppFbpic = player.ProfilePicture;
		CONTROLLER.ChOpponentIsMyBuddy = player.IsBuddy;
		ChallengeScreenScript.instance.MovetoNewChallenge();
	}
}
