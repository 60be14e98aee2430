// The sound controller: sound is a device here, so it keeps the state asked of it and logs it.
using System;
using UnityEngine;

public class SoundController
{
	public bool MusicOn { get; private set; }
	public bool CommentaryOn { get; private set; }
	// The last sound played, e.g. "Fame".
	public string LastSound { get; private set; }

	public SoundController()
	{
		MusicOn = true;
		CommentaryOn = true;
		LastSound = string.Empty;
	}

	// Applies CONTROLLER.BGMusicVal (1 on, 0 off).
	public void BGMusicToggle()
	{
		MusicOn = CONTROLLER.BGMusicVal == 1;
		Debug.Log("Sound: music " + (MusicOn ? "on" : "off"));
	}

	// Applies CONTROLLER.CommentaryVal (1 on, 0 off).
	public void CommentaryToggle()
	{
		CommentaryOn = CONTROLLER.CommentaryVal == 1;
		Debug.Log("Sound: commentary " + (CommentaryOn ? "on" : "off"));
	}

	// "Fame" or "Shame": the achievement jingle, played while sound is on.
	public void PlayAchievementsSnd(string name)
	{
		if (CONTROLLER.BGMusicVal != 1)
		{
			return;
		}
		LastSound = name;
		Debug.Log("Sound: play " + name);
	}

	/// <summary>
	/// The daily points have just been given: when a day has passed since the last award, the
	/// current second count is saved under "pointsinaday", where LoadPlayerPrefs reads it back.
	/// </summary>
	public void UpdatePointsProvidedTime()
	{
		if (CONTROLLER.PointsAwardTimeDiff > 86400)
		{
			PlayerPrefs.SetString("pointsinaday", string.Empty + NowSeconds());
			CONTROLLER.PointsAwardTimeDiff = 0;
		}
	}

	/// <summary>
	/// The update popup has just been shown: when a day has passed since it was last shown, the
	/// current second count is saved under "newupdate", so it shows at most once a day.
	/// </summary>
	public void SetUpdatePopupWizardTime()
	{
		if (CONTROLLER.UpdateWizardTimeDiff > 86400)
		{
			PlayerPrefs.SetString("newupdate", string.Empty + NowSeconds());
			CONTROLLER.UpdateWizardTimeDiff = 0;
		}
	}

	private static long NowSeconds()
	{
		return DateTime.Now.Ticks / 10000000;
	}
}
