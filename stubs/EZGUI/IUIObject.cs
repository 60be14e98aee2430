// Stand-in for the EZGUI library: IUIObject and IUIListObject, the interfaces of its controls and list items.

// What every control is to the delegates the game registers (EZValueChangedDelegate, POINTER_INFO.targetObj).
public interface IUIObject
{
	object Data { get; set; }
	void Hide(bool tf);
	bool IsHidden();
}

// An item of a UIScrollList (UIScrollList.SnappedItem).
public interface IUIListObject : IUIObject
{
	// Position of the item in its list, from 0.
	int Index { get; }
}
