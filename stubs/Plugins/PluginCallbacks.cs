// Stand-in for the native side of the mobile plug-ins: their answers reach the game a frame later, on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the plug-in stand-ins' callbacks in its next Update, as the plug-ins' managers received native
/// messages between frames. Its object is made on first use and kept across scene loads.
/// </summary>
public class PluginCallbacks : MonoBehaviour
{
	static readonly List<Action> queue = new List<Action>();

	public static void Later(Action callback)
	{
		queue.Add(callback);
		if (GameObject.Find("PluginCallbacks") == null)
		{
			GameObject host = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(host);
			host.AddComponent<PluginCallbacks>();
		}
	}

	void Update()
	{
		Action[] due = queue.ToArray();
		queue.Clear();
		foreach (Action callback in due)
			callback();
	}
}
