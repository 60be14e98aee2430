// Skeleton: only the members the build needs; issue 9 fills it.
public class FacebookUI
{
	public static void ShowFBLogin()
	{
	}

	public static void GetUserName()
	{
	}

	public static void GetFriendlist()
	{
	}
}
