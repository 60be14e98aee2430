/*
 * Shows nine trophy slots, each locked with NIL when its AchievementList counter is zero and
 * unlocked with the count otherwise, plus a scrolling list whose snapped position is mirrored by a
 * row of dot indicators. Start sets the instance and calls addEventListener, which prepares the
 * dots, fills the trophies and wires the menu buttons and the snap callback. Any menu button
 * closes the page, and button 0 also reopens the main menu.
 */
using UnityEngine;
[System.Serializable]
public class ShamePage : MonoBehaviour
{
	public static ShamePage instance;
	public bool BackKeyEnable;
	public UIScrollList UIScroller;
	public UIButton[] MenuBtns;
	public UIStateToggleBtn[] Tropies;
	public SpriteText[] countTxt;
	public UIStateToggleBtn[] Dots;
	/// <summary>
	/// Index of the dot currently shown Active; it starts at 0, so the first dot is lit at setup.
	/// </summary>
	private int CurrentItemSnapped;
	protected void Start()
	{
		instance = this;
		BackKeyEnable = true;
		addEventListener();
	}
	/// <summary>
	/// Dots only display the position, so their input is disabled; button sounds are attached only
	/// when a ButtonSource exists.
	/// </summary>
	public void addEventListener()
	{
		for (int i =0; i< Dots.Length; i++)
			Dots[i].controlIsEnabled = false;
		Dots[ CurrentItemSnapped ].SetToggleState("Active");
		SetShamePage();
		for(int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			if (ButtonSource.instance != null)
				MenuBtns[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		UIScroller.AddItemSnappedDelegate(UIScrollerSnapped);
	}
	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Moves Active from the previously snapped dot to the snapped item's Index; snapping from item
	/// 0 to 2 resets Dots[0] to Normal and lights Dots[2]. Dots needs an entry for every list
	/// index.
	/// </summary>
	public void UIScrollerSnapped(IUIObject Control)
	{
		UIListItemContainer SnappedItem = UIScroller.SnappedItem as UIListItemContainer;
		Dots[ CurrentItemSnapped ].SetToggleState("Normal");
		CurrentItemSnapped = SnappedItem.Index;
		Dots[CurrentItemSnapped].SetToggleState("Active");
	}
	/// <summary>
	/// Tropies[i] and countTxt[i] pair with one counter each; for example a MaidenOver of 3 unlocks
	/// Tropies[1] and shows "3", since string.Empty + int yields the number's text.
	/// </summary>
	private void SetShamePage()
	{
		if(AchievementList.LostOneMatch == 0){
			Tropies[0].SetToggleState("locked");
			countTxt[0].Text = "NIL";
		}else{
			Tropies[0].SetToggleState("unlocked");
			countTxt[0].Text = string.Empty + AchievementList.LostOneMatch;
		}
		
		
		if(AchievementList.MaidenOver == 0){
			Tropies[1].SetToggleState("locked");
			countTxt[1].Text = "NIL";
		}else{
			Tropies[1].SetToggleState("unlocked");
			countTxt[1].Text = string.Empty + AchievementList.MaidenOver;
		}
		
		if(AchievementList.GoldenDuck == 0){
			Tropies[2].SetToggleState("locked");
			countTxt[2].Text = "NIL";
		}else{
			Tropies[2].SetToggleState("unlocked");
			countTxt[2].Text = string.Empty + AchievementList.GoldenDuck;
		}
		
		if(AchievementList.MaxRunsInAOver == 0){
			Tropies[3].SetToggleState("locked");
			countTxt[3].Text = "NIL";
		}else{
			Tropies[3].SetToggleState("unlocked");
			countTxt[3].Text = string.Empty + AchievementList.MaxRunsInAOver;
		}
		
		if(AchievementList.GivenHatrickSixes == 0){
			Tropies[4].SetToggleState("locked");
			countTxt[4].Text = "NIL";
		}else{
			Tropies[4].SetToggleState("unlocked");
			countTxt[4].Text = string.Empty + AchievementList.GivenHatrickSixes;
		}
		
		if(AchievementList.WithoutBoundary == 0){
			Tropies[5].SetToggleState("locked");
			countTxt[5].Text = "NIL";
		}else{
			Tropies[5].SetToggleState("unlocked");
			countTxt[5].Text = string.Empty + AchievementList.WithoutBoundary;
		}
		
		
		if(AchievementList.MaxWides == 0){
			Tropies[6].SetToggleState("locked");
			countTxt[6].Text = "NIL";
		}else{
			Tropies[6].SetToggleState("unlocked");
			countTxt[6].Text = string.Empty + AchievementList.MaxWides;
		}
		
		if(AchievementList.AllOut == 0){ 
			Tropies[7].SetToggleState("locked");
			countTxt[7].Text = "NIL";
		}else{
			Tropies[7].SetToggleState("unlocked");
			countTxt[7].Text = string.Empty + AchievementList.AllOut;
		}
		
		if(AchievementList.LoseInARow == 0){
			Tropies[8].SetToggleState("locked");
			countTxt[8].Text = "NIL";
		}else{
			Tropies[8].SetToggleState("unlocked");
			countTxt[8].Text = string.Empty + AchievementList.LoseInARow;
		}
	}	
	/// <summary>
	/// The direct cast and (int) unboxing require a UIButton whose Data is a boxed int; the page is
	/// destroyed before the main menu is shown.
	/// </summary>
	public void MenuSelected(IUIObject Control)
	{
		UIButton Button = (UIButton)Control;
		if(Button.Data != null)
		{
			HideMe();
			if((int)Button.Data == 0)
			{
				MainMenu.instance.ShowMe();
			}
		}
	}
	/// <summary>
	/// Ignored once HideMe has cleared BackKeyEnable, so a back press after closing does nothing.
	/// </summary>
	public void BackKeySelected(){
		if(BackKeyEnable == true)
			MenuSelected (MenuBtns[0] );
	}
}
