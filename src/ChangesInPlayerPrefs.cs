using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings PlayerPrefs written by an earlier version up to the layout LoadPlayerPrefs reads.
/// Lists only ever grew at their end (SavePlayerPrefs: "Add new achievements only at the end";
/// the streak counters got their own "AchievementsVar" key), and the readers parse fixed fields,
/// so a list saved short is padded with zeros. A list that was never saved is left alone: its
/// reader writes it with the defaults.
/// </summary>
public class ChangesInPlayerPrefs
{
	// Each key with the number of fields its reader parses, and whether each field ends with '|'.
	private static readonly string[] listKeys = { "Achievements", "AchievementsVar", "Profiles", "BattingPowerUps", "BowlingPowerUps" };
	private static readonly int[] listFields = { 27, 2, 12, 4, 5 };
	private static readonly bool[] listTrailing = { false, false, true, false, false };

	/// <summary>
	/// Called with the "version" the saved data was written by. No change depends on which
	/// earlier version that was, so it runs the whole update.
	/// </summary>
	public void updatePlayerPrefs(int previousVersion)
	{
		updateAllPlayerPrefs();
	}

	/// <summary>
	/// Called when no "version" was saved: data from before versions were saved, or a first run.
	/// </summary>
	public void updateAllPlayerPrefs()
	{
		// GetAchievementList reads "AchievementsVar" whenever "Achievements" exists.
		if (PlayerPrefs.HasKey("Achievements") && !PlayerPrefs.HasKey("AchievementsVar"))
		{
			PlayerPrefs.SetString("AchievementsVar", string.Empty);
		}
		for (int i = 0; i < listKeys.Length; i++)
		{
			padList(listKeys[i], listFields[i], listTrailing[i]);
		}
	}

	private void padList(string key, int fields, bool trailing)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return;
		}
		string list = PlayerPrefs.GetString(key);
		List<string> items = new List<string>(list.Split('|'));
		if (list == string.Empty || list.EndsWith("|"))
		{
			items.RemoveAt(items.Count - 1);
		}
		if (items.Count >= fields)
		{
			return;
		}
		while (items.Count < fields)
		{
			items.Add("0");
		}
		list = string.Join("|", items.ToArray());
		if (trailing)
		{
			list += "|";
		}
		PlayerPrefs.SetString(key, list);
	}
}
