// Stand-in for the EZGUI library: UIRadioBtn, an on/off button of which one in its group is on.
using System.Collections.Generic;
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase
{
	// Whether the button is on (a description may set it).
	public bool selected;
	// The group: the radio buttons under the same parent with the same number, and every radio
	// button given that number by SetGroup.
	public int radioGroup;

	private static List<UIRadioBtn> grouped = new List<UIRadioBtn>();

	// Setting it calls the value-changed delegates when it changes; turning it on turns the rest
	// of the group off, and each of those calls its own delegates.
	public bool Value
	{
		get { return selected; }
		set
		{
			if (selected == value)
			{
				return;
			}
			selected = value;
			if (value)
			{
				ClearGroup();
			}
			CallValueChanged();
		}
	}

	public void SetGroup(int group)
	{
		radioGroup = group;
		if (!grouped.Contains(this))
		{
			grouped.Add(this);
		}
	}

	// A tap turns the button on (and the rest of its group off).
	protected override void TapChange()
	{
		if (!selected)
		{
			selected = true;
			ClearGroup();
		}
	}

	private void ClearGroup()
	{
		List<UIRadioBtn> mates = new List<UIRadioBtn>();
		Transform parent = transform.parent;
		if (parent != null)
		{
			foreach (Transform child in parent)
			{
				UIRadioBtn btn = child.gameObject.GetComponent<UIRadioBtn>();
				if (btn != null && btn != this && btn.radioGroup == radioGroup)
				{
					mates.Add(btn);
				}
			}
		}
		grouped.RemoveAll(btn => btn == null);
		if (radioGroup != 0)
		{
			foreach (UIRadioBtn btn in grouped)
			{
				if (btn != this && btn.radioGroup == radioGroup && !mates.Contains(btn))
				{
					mates.Add(btn);
				}
			}
		}
		foreach (UIRadioBtn btn in mates)
		{
			btn.Value = false;
		}
	}
}
