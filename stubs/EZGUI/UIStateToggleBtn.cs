// Stand-in for the EZGUI library: UIStateToggleBtn, a button with named states that a tap steps through.
using System;
using UnityEngine;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	// The state names in order (a description may list them). A name or index the game sets that
	// is not listed yet is added, an index as "State N", the naming the game's flag buttons use.
	public string[] states = new string[0];
	// The sound the button would play when tapped (kept, not played: there is no audio here).
	[System.NonSerialized]
	public AudioSource soundToPlay;
	public float width;
	public float height;

	private int stateNum;

	public int StateNum
	{
		get { return stateNum; }
	}

	public string StateName
	{
		get { return (states != null && stateNum < states.Length) ? states[stateNum] : null; }
	}

	public void SetToggleState(int s)
	{
		if (s < 0)
		{
			return;
		}
		if (states == null)
		{
			states = new string[0];
		}
		while (states.Length <= s)
		{
			AddState("State " + states.Length);
		}
		stateNum = s;
	}

	public void SetToggleState(string stateName)
	{
		if (states == null)
		{
			states = new string[0];
		}
		int s = Array.IndexOf(states, stateName);
		if (s < 0)
		{
			AddState(stateName);
			s = states.Length - 1;
		}
		stateNum = s;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	// A tap moves to the next state, after the last back to the first.
	protected override void TapChange()
	{
		if (states != null && states.Length > 0)
		{
			stateNum = (stateNum + 1) % states.Length;
		}
	}

	private void AddState(string stateName)
	{
		Array.Resize(ref states, states.Length + 1);
		states[states.Length - 1] = stateName;
	}
}
