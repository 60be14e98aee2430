// The opponent/friend record: one entry of CONTROLLER.PlayFriendList.

public class FriendInfo
{
	public string Uid = string.Empty;
	public string UserName = string.Empty;
	public string ProfilePicture = string.Empty;
	// 1 when this player is the signed-in player's buddy.
	public int IsBuddy = 0;
}
