// Skeleton: only the members the build needs; issue 6 fills it.
public class AutoSave
{
	/// <summary>
	/// The saved unfinished match; empty when there is none.
	/// </summary>
	public static string ReadFile()
	{
		return string.Empty;
	}

	public static void LoadGame()
	{
	}

	public static void DeleteFile()
	{
	}
}
