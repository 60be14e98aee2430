// Stand-in for the EZGUI library: UIScrollList, a list of items that scrolls and snaps to an item.
using System.Collections.Generic;
using UnityEngine;

// Called when the list comes to rest on an item, with that item.
public delegate void ItemSnappedDelegate(IUIObject item);

public class UIScrollList : MonoBehaviour
{
	// The items in order, each a child of the list (an array, so that a copy of the list gets its
	// own). Items already under the list when it is first used are taken in, in their order.
	private UIListItemContainer[] items;
	private float scrollPosition;
	private IUIListObject snappedItem;
	private ItemSnappedDelegate snappedDelegate;

	// From 0 (first item in view) to 1 (last item in view).
	public float ScrollPosition
	{
		get { return scrollPosition; }
	}

	// The item the list last came to rest on, or null.
	public IUIListObject SnappedItem
	{
		get { return snappedItem; }
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del)
	{
		snappedDelegate += del;
	}

	// Adds an object at the end; one without a UIListItemContainer is given one.
	public void AddItem(GameObject itemObject)
	{
		UIListItemContainer item = itemObject.GetComponent<UIListItemContainer>();
		if (item == null)
		{
			item = itemObject.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
		}
		InsertItem(item, Items().Count);
	}

	// Puts the item at the position (moving it if it is in the list already).
	public void InsertItem(UIListItemContainer item, int position)
	{
		List<UIListItemContainer> list = Items();
		list.Remove(item);
		if (position < 0)
		{
			position = 0;
		}
		if (position > list.Count)
		{
			position = list.Count;
		}
		list.Insert(position, item);
		item.transform.parent = transform;
		// The list lays its items out inside itself (here all at its origin), wherever they were.
		item.transform.localPosition = Vector3.zero;
		Keep(list);
	}

	// Empties the list, destroying the items or just taking them out.
	public void ClearList(bool destroy)
	{
		foreach (UIListItemContainer item in Items())
		{
			if (destroy)
			{
				Destroy(item.gameObject);
			}
			else
			{
				item.transform.parent = null;
			}
		}
		items = new UIListItemContainer[0];
		scrollPosition = 0f;
		snappedItem = null;
	}

	// Scrolls to the item and snaps to it (at once: there is no animation here).
	public void ScrollToItem(int index, float scrollTime)
	{
		List<UIListItemContainer> list = Items();
		if (list.Count == 0)
		{
			return;
		}
		if (index < 0)
		{
			index = 0;
		}
		if (index >= list.Count)
		{
			index = list.Count - 1;
		}
		scrollPosition = list.Count > 1 ? (float)index / (list.Count - 1) : 0f;
		snappedItem = list[index];
		ItemSnappedDelegate del = snappedDelegate;
		if (del != null)
		{
			del(list[index]);
		}
	}

	// The live items (those destroyed elsewhere are dropped).
	private List<UIListItemContainer> Items()
	{
		List<UIListItemContainer> list = new List<UIListItemContainer>();
		if (items == null)
		{
			foreach (Transform child in transform)
			{
				list.Add(child.gameObject.GetComponent<UIListItemContainer>());
			}
		}
		else
		{
			list.AddRange(items);
		}
		list.RemoveAll(item => item == null);
		Keep(list);
		return list;
	}

	private void Keep(List<UIListItemContainer> list)
	{
		items = list.ToArray();
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Index = i;
		}
	}
}
