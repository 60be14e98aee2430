/// <summary>
/// The rest of ChallengeLogin: clean-up of what the player typed.
/// </summary>
public partial class ChallengeLogin
{
	/// <summary>
	/// Drops every space, e.g. " a b@c.com " gives "ab@c.com". Used on the e-mail address.
	/// </summary>
	public virtual string RemoveSpaces(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		return text.Replace(" ", string.Empty);
	}

	/// <summary>
	/// Drops the spaces before the first other character, e.g. "  Sam K" gives "Sam K". Used on
	/// the user name, whose length is checked after this.
	/// </summary>
	public virtual string RemoveFirstSpaces(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		return text.TrimStart(' ');
	}
}
