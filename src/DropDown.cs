// The quick play drop-down list: QuickPlay's team and overs boxes open it; a
// tap on a choice sets the CONTROLLER index and updates QuickPlay.
using UnityEngine;

public class DropDown : MonoBehaviour
{
	public static DropDown instance;
	public UIScrollList ChoiceList;
	// The prefab of one choice (a UIListItemContainer).
	public GameObject ChoiceItem;
	// Which list is open: 0 my team, 1 opponent, 2 overs (the Data of QuickPlay's boxes).
	private int listShown;

	protected virtual void Awake()
	{
		instance = this;
		HideMe();
	}

	/// <summary>
	/// Lists the teams (0 my team, 1 opponent) or the overs (2). A team list leaves out the other
	/// side's team, so both sides never hold the same team. QuickPlay's keys rest until a choice is made.
	/// </summary>
	public virtual void ShowMe(int list)
	{
		listShown = list;
		// Shown before the choices are added, so they take their place inside the list.
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		QuickPlay.instance.BackKeyEnable = false;
		QuickPlay.instance.ContinueKeyEnable = false;
		ChoiceList.ClearList(true);

		int count = list == 2 ? CONTROLLER.Overs.Length : CONTROLLER.TeamList.Length;
		for(int i = 0; i < count; i++)
		{
			if((list == 0 && i == CONTROLLER.opponentTeamIndex) || (list == 1 && i == CONTROLLER.myTeamIndex))
				continue;
			GameObject itemGO = (GameObject)Instantiate(ChoiceItem);
			itemGO.name = "Choice" + i;
			UIListItemContainer item = itemGO.GetComponent<UIListItemContainer>();
			if(list == 2)
				item.Text = string.Empty + CONTROLLER.Overs[i];
			else
				item.Text = CONTROLLER.TeamList[i].teamName.ToUpper();
			item.Data = i;
			item.SetValueChangedDelegate(ChoiceSelected);
			ChoiceList.AddItem(itemGO);
		}
	}

	public virtual void HideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public virtual void ChoiceSelected(IUIObject Control)
	{
		UIListItemContainer item = Control as UIListItemContainer;
		if(item != null)
		{
			if(listShown == 0)
				CONTROLLER.myTeamIndex = (int)item.Data;
			else if(listShown == 1)
				CONTROLLER.opponentTeamIndex = (int)item.Data;
			else
				CONTROLLER.oversSelectedIndex = (int)item.Data;

			HideMe();
			QuickPlay.instance.BackKeyEnable = true;
			QuickPlay.instance.ContinueKeyEnable = true;
			QuickPlay.instance.SetQuickPlay();
		}
	}
}
