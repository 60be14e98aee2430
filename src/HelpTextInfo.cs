// The help-text entry: one entry of CONTROLLER.HelpText.

public class HelpTextInfo
{
	public string title = string.Empty;
	public string desc = string.Empty;
}
