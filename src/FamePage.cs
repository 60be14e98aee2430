/*
 * Shows an achievements screen made of a scrolling list of trophies. Each trophy is either locked
 * with "NIL" or unlocked with its count, read from the static fields of AchievementList. A row of
 * dots marks which list item is snapped into view. Start wires everything once, SetFamePage fills
 * the trophies, and the scroll list's snap callback moves the active dot. Leaving through a menu
 * button or the back key destroys the page through HideMe, and menu index 0 reopens the main menu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FamePage : MonoBehaviour
{
	[System.NonSerialized]
	public static FamePage instance;
	
	/// <summary>
	/// True from Start until HideMe; BackKeySelected ignores the key at any other time.
	/// </summary>
	public bool BackKeyEnable;
	
	public UIScrollList UIScroller;
	public UIButton[] MenuBtns;
	public UIStateToggleBtn[] Tropies;
	public SpriteText[] countTxt;
	public UIStateToggleBtn[] Dots;
	/// <summary>
	/// Index of the list item and dot currently marked Active. It starts at the int default of 0
	/// and names the one dot in the "Active" state.
	/// </summary>
	int CurrentItemSnapped;
	
	protected virtual void Start()
	{
	    instance = this;
		BackKeyEnable = true;
		addEventListener();
		CurrentItemSnapped = 0;
	}
	
	public virtual void addEventListener()
	{
		// The dots serve only as indicators, so they are made non-interactive before the first one
		// is marked Active.
		for(int i=0; i < Dots.Length; i++)
		{
			Dots[i].controlIsEnabled = false;
		}
		
		// Dots needs at least as many entries as the list has items, because UIScrollerSnapped
		// indexes it by item Index.
		Dots[CurrentItemSnapped].SetToggleState("Active");
		
		SetFamePage();
		
		for(int i=0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			if(ButtonSource.instance != null)
				MenuBtns[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		
		// The lambda forwards each snap to UIScrollerSnapped.
		UIScroller.AddItemSnappedDelegate( obj => {
			UIScrollerSnapped(obj);
		});
	}
	
	public virtual void HideMe()
	{
		BackKeyEnable = false;
		
		// HIDEPOS is applied before Destroy, which Unity defers to the end of the frame.
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void UIScrollerSnapped(IUIObject Control)
	{		
		// The previous dot goes back to Normal before the new index is recorded, so only one dot
		// stays Active. For example, snapping from item 0 to item 2 sets Dots[0] to Normal and
		// Dots[2] to Active.
		UIListItemContainer selected = UIScroller.SnappedItem as UIListItemContainer;
		
		Dots[CurrentItemSnapped].SetToggleState("Normal");
		CurrentItemSnapped = selected.Index;
		Dots[CurrentItemSnapped].SetToggleState("Active");
	}
	
	/// <summary>
	/// Fills slots 0 to 16 of Tropies and countTxt, one per achievement, so both arrays need at
	/// least 17 entries. A zero count shows the locked state and "NIL", and any other value shows
	/// the unlocked state with the count as text. For example, Century = 3 gives Tropies[4]
	/// "unlocked" and countTxt[4] "3".
	/// </summary>
	void SetFamePage()
	{
		//RUN MARGIN
		if(AchievementList.RunMargin == 0)
		{
			Tropies[0].SetToggleState("locked");
			countTxt[0].Text = "NIL";
		}
		else
		{
			Tropies[0].SetToggleState("unlocked");
			countTxt[0].Text = "" + AchievementList.RunMargin;
		}
		
		//HATRICK 4S
		if(AchievementList.HatrickFours == 0)
		{
			Tropies[1].SetToggleState("locked");
			countTxt[1].Text = "NIL";
		}
		else
		{
			Tropies[1].SetToggleState("unlocked");
			countTxt[1].Text = "" + AchievementList.HatrickFours;
		}
		
		//MAIDEN OVER WICKET
		if(AchievementList.MaidenOverWicket == 0)
		{
			Tropies[2].SetToggleState("locked");
			countTxt[2].Text = "NIL";
		}
		else
		{
			Tropies[2].SetToggleState("unlocked");
			countTxt[2].Text = "" + AchievementList.MaidenOverWicket;
		}
		
		//GOOD RUNRATE
		if(AchievementList.GoodRunRate == 0)
		{
			Tropies[3].SetToggleState("locked");
			countTxt[3].Text = "NIL";
		}
		else
		{
			Tropies[3].SetToggleState("unlocked");
			countTxt[3].Text = "" + AchievementList.GoodRunRate;
		}
		
		//CENTURY
		if(AchievementList.Century == 0)
		{
			Tropies[4].SetToggleState("locked");
			countTxt[4].Text = "NIL";
		}
		else
		{
			Tropies[4].SetToggleState("unlocked");
			countTxt[4].Text = "" + AchievementList.Century;
		}
		
		//STRIKE RATE
		if(AchievementList.StrikeRate == 0)
		{
			Tropies[5].SetToggleState("locked");
			countTxt[5].Text = "NIL";
		}
		else
		{
			Tropies[5].SetToggleState("unlocked");
			countTxt[5].Text = "" + AchievementList.StrikeRate;
		}
				
		//OVER MARGIN
		if(AchievementList.OverMargin == 0)
		{
			Tropies[6].SetToggleState("locked");
			countTxt[6].Text = "NIL";
		}
		else
		{
			Tropies[6].SetToggleState("unlocked");
			countTxt[6].Text = "" + AchievementList.OverMargin;
		}
		
		//HALF CENTURY
		if(AchievementList.HalfCentury == 0)
		{
			Tropies[7].SetToggleState("locked");
			countTxt[7].Text = "NIL";
		}
		else
		{
			Tropies[7].SetToggleState("unlocked");
			countTxt[7].Text = "" + AchievementList.HalfCentury;
		}
		
		//HATRICK 6S
		if(AchievementList.HatrickSixes == 0)
		{
			Tropies[8].SetToggleState("locked");
			countTxt[8].Text = "NIL";
		}
		else
		{
			Tropies[8].SetToggleState("unlocked");
			countTxt[8].Text = "" + AchievementList.HatrickSixes;
		}
		
		//WON ONE MATCH
		if(AchievementList.WonOneMatch == 0)
		{
			Tropies[9].SetToggleState("locked");
			countTxt[9].Text = "NIL";
		}
		else
		{
			Tropies[9].SetToggleState("unlocked");
			countTxt[9].Text = "" + AchievementList.WonOneMatch;
		}
				
		//SIX WICKETS
		if(AchievementList.SixWickets == 0)
		{
			Tropies[10].SetToggleState("locked");
			countTxt[10].Text = "NIL";
		}
		else
		{
			Tropies[10].SetToggleState("unlocked");
			countTxt[10].Text = "" + AchievementList.SixWickets;
		}
		
		//HATRICK WICKETS
		if(AchievementList.HatrickWickets == 0)
		{
			Tropies[11].SetToggleState("locked");
			countTxt[11].Text = "NIL";
		}
		else
		{
			Tropies[11].SetToggleState("unlocked");
			countTxt[11].Text = "" + AchievementList.HatrickWickets;
		}
		
		//MAXIMUM SIX
		if(AchievementList.MaxSixes == 0)
		{
			Tropies[12].SetToggleState("locked");
			countTxt[12].Text = "NIL";
		}
		else
		{
			Tropies[12].SetToggleState("unlocked");
			countTxt[12].Text = "" + AchievementList.MaxSixes;
		}
		
		//SIX FOURS
		if(AchievementList.SixFours == 0)
		{
			Tropies[13].SetToggleState("locked");
			countTxt[13].Text = "NIL";
		}
		else
		{
			Tropies[13].SetToggleState("unlocked");
			countTxt[13].Text = "" + AchievementList.SixFours;
		}
		
		//SIX SIXES
		if(AchievementList.SixSixes == 0)
		{
			Tropies[14].SetToggleState("locked");
			countTxt[14].Text = "NIL";
		}
		else
		{
			Tropies[14].SetToggleState("unlocked");
			countTxt[14].Text = "" + AchievementList.SixSixes;
		}
		
		//NO LOSS WIN
		if(AchievementList.NoLossWin == 0)
		{
			Tropies[15].SetToggleState("locked");
			countTxt[15].Text = "NIL";
		}
		else
		{
			Tropies[15].SetToggleState("unlocked");
			countTxt[15].Text = "" + AchievementList.NoLossWin;
		}
		
		//WON IN A ROW
		if(AchievementList.WonInARow == 0)
		{
			Tropies[16].SetToggleState("locked");
			countTxt[16].Text = "NIL";
		}
		else
		{
			Tropies[16].SetToggleState("unlocked");
			countTxt[16].Text = "" + AchievementList.WonInARow;
		}
	}
	
	public virtual void MenuSelected(IUIObject Control) 
	{
		UIButton control = Control as UIButton;
		
		// Any button with Data set closes the page, but only index 0 opens another screen.
		if (control.Data != null)
		{
			HideMe();
			
			if (object.Equals(control.Data, 0))
				MainMenu.instance.ShowMe();
		}
	}
	
	/// <summary>
	/// Reuses MenuSelected with the first menu button, whose Data is 0, so the back key returns to
	/// the main menu.
	/// </summary>
	public virtual void BackKeySelected()
	{
		if(BackKeyEnable)
			MenuSelected(MenuBtns[0]);
	}
}
