// The game's help-text entry (missing from the first commit): one entry of CONTROLLER.HelpText.

public class HelpTextInfo
{
	public string title = string.Empty;
	public string desc = string.Empty;
}
