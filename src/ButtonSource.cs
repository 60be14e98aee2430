/*
 * Exposes the button-sound AudioSource through a static instance and mutes it in Awake when
 * CONTROLLER.BGMusicVal is zero.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonSource : MonoBehaviour
{
	[NonSerialized]
	public static ButtonSource instance;
	public AudioSource audioSource;

	public ButtonSource()
	{
	}

	protected void Awake()
	{
		ButtonSource.instance = this;
		if (CONTROLLER.BGMusicVal == 0) audioSource.mute = true;
		else audioSource.mute = false;
	}
}
