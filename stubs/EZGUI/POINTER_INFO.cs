// Stand-in for the EZGUI library: POINTER_INFO (the pointer event given to input delegates) and the delegate types of its controls.

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		PRESS,
		TAP,
		DRAG,
		DRAG_END,
		RELEASE,
		RELEASE_OFF,
		RELEASE_OFF_END
	}

	// What happened.
	public INPUT_EVENT evt;
	// The control the pointer acted on.
	public IUIObject targetObj;
}

// Called after a control's value changed (a tap on a button, a new toggle state, a radio button turned on or off).
public delegate void EZValueChangedDelegate(IUIObject obj);

// Called with each pointer event on a control (AutoSpriteControlBase.SetInputDelegate).
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
