// Stand-in for the EZGUI library: AutoSpriteControlBase, the base of its tappable controls.
using UnityEngine;

public class AutoSpriteControlBase : MonoBehaviour, IUIObject
{
	// A disabled control ignores taps.
	public bool controlIsEnabled = true;
	// The control's label (the text of a UITextField).
	public string text = string.Empty;

	private object data;
	private bool hidden;
	private EZValueChangedDelegate changeDelegate;
	private EZInputDelegate inputDelegate;

	// Any value the game keeps on the control (usually its index).
	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public virtual string Text
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate -= del;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	// Hiding keeps the object where it is but stops drawing it and taking taps.
	public virtual void Hide(bool tf)
	{
		hidden = tf;
		Renderer r = renderer;
		if (r != null)
		{
			r.enabled = !tf;
		}
	}

	public bool IsHidden()
	{
		return hidden;
	}

	// A tap by the player: the control changes itself, then the input delegates get a TAP event,
	// then the value-changed delegates run. A disabled, hidden or inactive control ignores it.
	public virtual void Tap()
	{
		if (!controlIsEnabled || hidden || !gameObject.activeInHierarchy)
		{
			return;
		}
		TapChange();
		Pointer(POINTER_INFO.INPUT_EVENT.TAP);
		CallValueChanged();
	}

	// A touch that goes down on the control and stays there: the input delegates get a PRESS event.
	// A tap that follows is its release.
	public virtual void Press()
	{
		if (controlIsEnabled && !hidden && gameObject.activeInHierarchy)
		{
			Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
		}
	}

	private void Pointer(POINTER_INFO.INPUT_EVENT evt)
	{
		EZInputDelegate input = inputDelegate;
		if (input != null)
		{
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = evt;
			ptr.targetObj = this;
			input(ref ptr);
		}
	}

	// The control's own change on a tap (none for a plain button).
	protected virtual void TapChange()
	{
	}

	protected void CallValueChanged()
	{
		EZValueChangedDelegate del = changeDelegate;
		if (del != null)
		{
			del(this);
		}
	}
}
