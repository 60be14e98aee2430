// The challenge sign-in record: CONTROLLER.ChallengeLoginData.

public class ChallengeLoginInfo
{
	// True once the player has signed in on this device.
	public bool InitialLogin = false;
	// "Email" or "Facebook".
	public string LoginMode = string.Empty;
	public string UserName = string.Empty;
	public string Email = string.Empty;
}
