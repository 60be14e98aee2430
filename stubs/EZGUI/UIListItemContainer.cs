// Stand-in for the EZGUI library: UIListItemContainer, an item (with its child controls) of a UIScrollList.

public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
	private int index;

	public int Index
	{
		get { return index; }
		internal set { index = value; }
	}
}
