/*
 * Runs a store screen that sells five fixed point packs through Google Play billing or Amazon
 * in-app purchasing, with the store chosen by CONTROLLER.STORE. Start wires the buttons,
 * subscribes to the store manager events, shows a loading page and starts the store's product
 * request. The asynchronous callbacks then either fill in the pack prices and move the page to
 * SHOWPOS, or route to ProductsFailed. A buy button's index goes through BuyProduct, which records
 * PurchasedIndex before the store call so that SuccessFullPurchase can later add the matching
 * PointsArray entry to CONTROLLER.PowerUpPoints and save it. HideMe unsubscribes the events and
 * destroys the page.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PurchasePage : MonoBehaviour {
	
	[System.NonSerialized]
	public static PurchasePage instance;
	
	/// <summary>
	/// Gates BackKeySelected; HideMe clears it so a back press during teardown does nothing.
	/// </summary>
	public bool BackKeyEnable;

	public UIButton BackBtn;
	
	public UIButton PurchaseBtn;	
	
	/// <summary>
	/// Prefab instantiated only for the kindle store; the copy is kept in inAppManagerGO and
	/// destroyed in HideMe.
	/// </summary>
	public GameObject KindleInAppManager;
	/// <summary>
	/// PriceText, PointsText and DollarText are walked in parallel up to PriceText.Length, so the
	/// other two need at least as many entries; DollarText slots 0 to 4 receive the prices for
	/// pack1 to pack5.
	/// </summary>
	public SpriteText[] PriceText;
	public SpriteText[] PointsText;
	public SpriteText[] DollarText;
	public SpriteText PointsStatus;
	public UIButton[] BuyButton; 
	
	private GameObject inAppManagerGO;
	
	/// <summary>
	/// Zero-based index into PointsArray, set by BuyProduct before the store call and read by
	/// SuccessFullPurchase when the callback arrives; a second BuyProduct before that callback
	/// overwrites it.
	/// </summary>
	private int PurchasedIndex;
	
	/// <summary>
	/// Points granted per pack; entry i matches BuyButton i, product "pack" + (i + 1) and the SKU
	/// with that number, so index 2 ("pack3") adds 400000.
	/// </summary>
	private string[] PointsArray = new string[5] {
				"100000",
				"240000",
				"400000",
				"560000",
				"700000" }; 
	
	
	
	// Use this for initialization
	protected void Awake () {
		instance = this;
		BackKeyEnable = true;
	}
	
	protected void Start () {
		
		const bool DEBUGMODE = true;
		
		if(GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("PurchasePoints_Store");
		
		// Handlers are attached before the store requests below, which report back only through
		// these events.
		AddEventListener();
		EnableEvents();
		
		//Set the default values
		ChangeTextColor();
		UpdatePoints();
		// DEBUGMODE is true, so this holds only inside the editor: the labels are set but no store
		// is contacted and the page stays where the prefab put it.
		if( Application.isEditor == DEBUGMODE ) {
			return;
		}
		
		// The page waits at HIDEPOS behind a loading page until ProductsReceived or
		// itemDataRequestFinishedEvent moves it to SHOWPOS.
		ShowLoadingPage();
		
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		if( CONTROLLER.STORE == "android") {
			string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			// The Google chain continues in billingSupportedEvent, which calls RequestProducts,
			// whose result arrives in queryInventorySucceededEvent or queryInventoryFailedEvent.
			GoogleIAB.init( publicKey );
		} else if( CONTROLLER.STORE == "kindle") {
			if(KindleInAppManager != null) {
				inAppManagerGO = (GameObject) Instantiate(KindleInAppManager);
				// Five SKUs in PointsArray order; the free and paid sets are chosen by
				// isFreeVersion and must match the ids BuyProduct builds.
				var skus = new string[5];
				if(CONTROLLER.isFreeVersion == true) {
					skus[0] = "GFIAP1-001"; 
					skus[1] = "GFIAP2-001"; 
					skus[2] = "GFIAP3-001"; 
					skus[3] = "GFIAP4-001"; 
					skus[4] = "GFIAP5-001"; 
				}else {
					skus[0] = "GPIAP1-001"; 
					skus[1] = "GPIAP2-001"; 
					skus[2] = "GPIAP3-001"; 
					skus[3] = "GPIAP4-001"; 
					skus[4] = "GPIAP5-001"; 
				}
				AmazonIAP.initiateItemDataRequest(skus);
			}else {
				// Without the manager prefab no request is made, so the failure path shows the
				// message and leaves the page.
				ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
			}
			
		} else if( CONTROLLER.STORE == "gionee") {
			// This store makes no product request; the page is shown at once.
			HideLoadingPage();
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
	
	private void AddEventListener () {
		
		int i;
		
		for(i = 0; i < BuyButton.Length; i++) {
			// The index stored in Data is read back by BuyButtonSelected to pick the pack.
			BuyButton[i].Data = i;
			BuyButton[i].SetValueChangedDelegate(BuyButtonSelected);
			
			if(ButtonSource.instance != null)
				BuyButton[i].soundOnClick = ButtonSource.instance.audioSource;
		}
		
		BackBtn.SetValueChangedDelegate(BackSelected);
		PurchaseBtn.SetValueChangedDelegate(delegate(IUIObject obj) { GoToPowerUpPage(); });
		
		if(ButtonSource.instance != null)
		{
			PurchaseBtn.soundOnClick = ButtonSource.instance.audioSource;
			BackBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
		
		// Only one exit button stays visible: after a completed game Back returns to match
		// earnings, otherwise PurchaseBtn leads to the power-up page.
		if(CONTROLLER.gameCompleted)
			PurchaseBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else
			BackBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	
	private void ChangeTextColor() {
		
		int i;
		
		for(i = 0; i < PriceText.Length; i++)
		{
			PriceText[i].gameObject.renderer.material.color = new Color(1, 1, 0, 1);
			PointsText[i].gameObject.renderer.material.color = new Color(1, 1, 0, 1);
			DollarText[i].gameObject.renderer.material.color = Color.black;
		}
		
	}
	
	private void BuyButtonSelected(IUIObject Control) {
		
		var SelectedControl = Control as UIButton;
		
		if(SelectedControl != null)
		{
			// Data is turned into text and parsed, so it must hold an integer such as the index
			// set in AddEventListener; any other value makes int.Parse throw.
			var ID = int.Parse(SelectedControl.Data + "");
			BuyProduct(ID);
		}
		
	}
	
	private void UpdatePoints () {
		
		var Points = LoadPlayerPrefs.instance.ValidatePoints(CONTROLLER.PowerUpPoints + "");
		// Points sits between a yellow and a white Color, each turned into text by the
		// concatenation.
		PointsStatus.Text = "You have " + new Color(1, 1, 0)  + Points + new Color(1, 1, 1)  + " points.";
	}
	
	
	public void BuyProduct (int ProductID) {
		
		const bool DEBUGMODE = true;
		// Converts the zero-based button index to a one-based pack number: button 0 becomes
		// "pack1" or the SKU ending "1-001", and PurchasedIndex goes back to 0.
		ProductID++;
		
		ShowLoadingPage();
		
		if( Application.isEditor == DEBUGMODE) {
			PurchasedIndex = ProductID-1;
			// In the editor the purchase is granted at once without any store.
			SuccessFullPurchase();
			return;
		}
				
		// Offline, the popup (which also hides the loading page) reports the problem and no
		// purchase is started.
		if( Application.internetReachability == NetworkReachability.NotReachable) {
			CONTROLLER.PopupText = "No internet connection. Make sure your internet connection is available.";
			ShowPopUp();
			return;
		}
		
		string pid = "pack" + ProductID;
        PurchasedIndex = ProductID-1;
		
		if( CONTROLLER.STORE == "android") {
			GoogleIAB.purchaseProduct(pid);
		} else if( CONTROLLER.STORE == "kindle") {
			if(CONTROLLER.isFreeVersion == true) {
				pid = "GFIAP" + ProductID + "-001";
			}else {
				pid = "GPIAP" + ProductID + "-001";
			}
	        
			AmazonIAP.initiatePurchaseRequest(pid);
		} else if( CONTROLLER.STORE == "gionee") {
			// This store only clears the loading page; no purchase is made and no points are
			// added.
			HideLoadingPage();
		}
	}
	
	/// <summary>
	/// Shows the error, then leaves the store the same way the visible exit button would.
	/// </summary>
	public void ProductsFailed (string error) {
		CONTROLLER.PopupText = error;
		ShowPopUp();
		
		if(CONTROLLER.gameCompleted)
			BackSelected(null);
		else
			GoToPowerUpPage();
	}
	
	public void SuccessFullPurchase () {	
		
		if(GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Successful_Purchase");
		
		// Uses the index saved by BuyProduct, e.g. PurchasedIndex 4 adds 700000; the new total is
		// then displayed and saved.
		CONTROLLER.PowerUpPoints += int.Parse(PointsArray[PurchasedIndex] as string);
		CONTROLLER.PopupText = "Purchase successfully done.";
		UpdatePoints();	
		SavePlayerPrefs.SetPowerUpPoints();
		// On kindle only the loading page is hidden and the text set here is not shown; other
		// stores show the popup, which also hides the loading page.
		if(CONTROLLER.STORE != "kindle") {
			ShowPopUp();
		}else {
			HideLoadingPage();	
		}
	}
	
	/// <summary>
	/// Subscribed for both stores' purchase failures and for Google's consume failure.
	/// </summary>
	public void PurchasedFailed (string errorStr) {
		
		if(GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Failed_Purchase");
		
		CONTROLLER.PopupText = "Purchase Failed. " + errorStr;
		if(CONTROLLER.STORE != "kindle") {
			ShowPopUp();
		}else {
			HideLoadingPage();	
		}
	}
	
	public void purchaseCancelled(string errorStr) {
		
		if(GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Cancelled_Purchase");
		
		CONTROLLER.PopupText = "Purchase was cancelled.";
		if(CONTROLLER.STORE != "kindle") {
			ShowPopUp();
		}else {
			HideLoadingPage();	
		}
	}
	
	/// <summary>
	/// Control is ignored; the page destroys itself and brings the match earnings screen back to
	/// SHOWPOS.
	/// </summary>
	public void BackSelected(IUIObject Control) {
		
		HideMe();
		MatchEarnings.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		
	}
	
	public void GoToPowerUpPage() {
		
		HideMe();
		
		GameObject ResourceRef = null, InstRef = null;
		
		// Off the Ground level, or when firstTimeInTheGame is 0, the full power-up page is loaded;
		// during a match the game is paused with timeScale 0, the scoreboard is hidden and a popup
		// version is placed at z 0.5.
		if(Application.loadedLevelName != "Ground" || CONTROLLER.firstTimeInTheGame == 0)
		{
			//HOME Screen
			ResourceRef = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
			InstRef = (GameObject) Instantiate(ResourceRef);
			InstRef.name = "PowerUpPage";
			InstRef.transform.localPosition = CONTROLLER.SHOWPOS;
		} else {
			//IN GAME
			Time.timeScale = 0;
			Scoreboard.instance.Hide(true);
			Scoreboard.instance.HidePowerUps(true);
		    ResourceRef = Resources.Load("Prefabs/PowerupPopup2") as GameObject;  
			InstRef = (GameObject) Instantiate(ResourceRef);
			InstRef.name = "PowerupPopup";
			InstRef.transform.localPosition = CONTROLLER.SHOWPOS;
			
			var IconPos = InstRef.transform.localPosition;
			IconPos.z = 0.5f;
			InstRef.transform.localPosition = IconPos;
		}
		
	}
	
	public void BackKeySelected () {
		
		// Follows the same exit as the visible button chosen in AddEventListener.
		if(BackKeyEnable) {
			if(CONTROLLER.gameCompleted) {
				BackSelected(BackBtn);
			} else {
				GoToPowerUpPage();
			}
		}
	}
	
	/// <summary>
	/// DisableEvents must mirror this list; removing with a new delegate works because C# delegates
	/// to the same method on the same instance compare equal.
	/// </summary>
	private void EnableEvents () {
		if( CONTROLLER.STORE == "android" ) {
			GoogleIABManager.billingSupportedEvent += new System.Action(billingSupportedEvent);
			GoogleIABManager.billingNotSupportedEvent += new System.Action<string>(billingNotSupportedEvent);
			
			GoogleIABManager.queryInventorySucceededEvent += new System.Action<List<GooglePurchase>,List<GoogleSkuInfo>>(queryInventorySucceededEvent);
			GoogleIABManager.queryInventoryFailedEvent += new System.Action<string>(queryInventoryFailedEvent);
			
			GoogleIABManager.purchaseSucceededEvent += new System.Action<GooglePurchase>(purchaseSucceededEvent);
			GoogleIABManager.purchaseFailedEvent += new System.Action<string>(PurchasedFailed);
			
			GoogleIABManager.consumePurchaseSucceededEvent += new System.Action<GooglePurchase>(consumePurchaseSucceededEvent);
			GoogleIABManager.consumePurchaseFailedEvent += new System.Action<string>(PurchasedFailed);
		} else if( CONTROLLER.STORE == "kindle" ) {
			AmazonIAPManager.itemDataRequestFailedEvent += new System.Action(itemDataRequestFailedEvent);
        	AmazonIAPManager.itemDataRequestFinishedEvent += new System.Action<List<string>, List<AmazonItem>>(itemDataRequestFinishedEvent);
       	 	AmazonIAPManager.purchaseFailedEvent += new System.Action<string>(PurchasedFailed);
       	 	AmazonIAPManager.purchaseSuccessfulEvent += new System.Action<AmazonReceipt>(purchaseSuccessfulEvent);
		}
	}
	
	private void DisableEvents () {
		if( CONTROLLER.STORE == "android" ) {
			GoogleIABManager.billingSupportedEvent -= new System.Action(billingSupportedEvent);
			GoogleIABManager.billingNotSupportedEvent -= new System.Action<string>(billingNotSupportedEvent);
			
			GoogleIABManager.queryInventorySucceededEvent -= new System.Action<List<GooglePurchase>,List<GoogleSkuInfo>>(queryInventorySucceededEvent);
			GoogleIABManager.queryInventoryFailedEvent -= new System.Action<string>(queryInventoryFailedEvent);
			
			GoogleIABManager.purchaseSucceededEvent -= new System.Action<GooglePurchase>(purchaseSucceededEvent);
			GoogleIABManager.purchaseFailedEvent -= new System.Action<string>(PurchasedFailed);
			
			GoogleIABManager.consumePurchaseSucceededEvent -= new System.Action<GooglePurchase>(consumePurchaseSucceededEvent);
			GoogleIABManager.consumePurchaseFailedEvent -= new System.Action<string>(PurchasedFailed);
		} else if( CONTROLLER.STORE == "kindle" ) {
			AmazonIAPManager.itemDataRequestFailedEvent -= new System.Action(itemDataRequestFailedEvent);
        	AmazonIAPManager.itemDataRequestFinishedEvent -= new System.Action<List<string>, List<AmazonItem>>(itemDataRequestFinishedEvent);
       	 	AmazonIAPManager.purchaseFailedEvent -= new System.Action<string>(PurchasedFailed);
       	 	AmazonIAPManager.purchaseSuccessfulEvent -= new System.Action<AmazonReceipt>(purchaseSuccessfulEvent);
		}
	}
	
	public string GetBundleIdentifier () {
		return null ;
	}
	
	private void ShowPopUp () {
		// Hiding the loading page first also clears SceneIsLoading; the popup is placed at z 0.4.
		HideLoadingPage();
		GameObject ResourceRef = null, InstRef = null;
		ResourceRef = Resources.Load("Prefabs/22_PopupHolder") as GameObject;  
		InstRef = (GameObject) Instantiate(ResourceRef);
		InstRef.name = "PopupHolder";
		InstRef.transform.localPosition = CONTROLLER.SHOWPOS;
		
		var IconPos = InstRef.transform.localPosition;
		IconPos.z = 0.4f;
		InstRef.transform.localPosition = IconPos;
	}
	
	private void ShowLoadingPage () {
				
		// Stays true until HideLoadingPage or HideMe clears it.
		CONTROLLER.SceneIsLoading = true;
		GameObject ResourceRef = null, InstRef = null;
		ResourceRef = Resources.Load("Prefabs/23_LoadingPage") as GameObject; 
		InstRef = (GameObject) Instantiate(ResourceRef);
		InstRef.name = "LoadingPage";
		InstRef.transform.localPosition = CONTROLLER.SHOWPOS;
		
		var IconPos = InstRef.transform.localPosition;
		IconPos.z = 0.5f;
		InstRef.transform.localPosition = IconPos;
		
	}
	
	private void HideLoadingPage () {
		if(LoadingPage.instance != null) {
			LoadingPage.instance.HideMe();
		}
		CONTROLLER.SceneIsLoading = false;
	}
	
	/// <summary>
	/// Unsubscribing before Destroy keeps the static store events from calling into a destroyed
	/// page; SceneIsLoading and BackKeyEnable are reset as well.
	/// </summary>
	public void HideMe () {
		if(inAppManagerGO != null) {
			Destroy(inAppManagerGO);
		}
		CONTROLLER.SceneIsLoading = false;
		BackKeyEnable = false;
		DisableEvents();
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void CheckForScreenResolution() {
		// Records whether the game was full screen and leaves full screen; SetDefaultScreen
		// switches back only if the recorded state was full screen.
		CONTROLLER.isFullScreen = Screen.fullScreen;   
        if (CONTROLLER.isFullScreen) {
        	Screen.fullScreen = !Screen.fullScreen; 
		}
	} 
	
	public void SetDefaultScreen() {
		if (CONTROLLER.isFullScreen) {
        	Screen.fullScreen = !Screen.fullScreen; 
		}
	}
	
	
	
	// Events
	public void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
		RequestProducts();
	}
	
	public void billingNotSupportedEvent( string error ) {
		Debug.Log("billingNotSupportedEvent: " + error );
		ProductsFailed(error);
	}
	
	private void RequestProducts () {
		// These ids must match the ones PriceListValues looks for and the "pack" + number built in
		// BuyProduct.
		GoogleIAB.queryInventory(new string[5] { "pack1", "pack2", "pack3", "pack4", "pack5" });
	}
	
	public void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		Debug.Log("queryInventorySucceededEvent = " + skus.Count);
		// An empty inventory is handled like a failed query.
		if(skus.Count > 0) 
			ProductsReceived(purchases, skus);
		else 
		   	ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
	}
	
	public void queryInventoryFailedEvent (string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);	
		ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");
	}
	
	private void ProductsReceived(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		HideLoadingPage();
		PriceListValues(purchases, skus);
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;		
	}
	
	
	private void PriceListValues(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		
		int i;
		
		// Matches by productId, not list position, so the order of the returned skus does not
		// matter; unknown ids are skipped and missing packs keep their previous text.
		for(i = 0; i < skus.Count; i++)
		{
			if(skus[i].productId == "pack1")
			{
				DollarText[0].Text = skus[i].price;
			} else if(skus[i].productId == "pack2")
			{
				DollarText[1].Text = skus[i].price;
			} else if(skus[i].productId == "pack3")
			{
				DollarText[2].Text = skus[i].price;
			} else if(skus[i].productId == "pack4")
			{
				DollarText[3].Text = skus[i].price;
			} else if(skus[i].productId == "pack5")
			{
				DollarText[4].Text = skus[i].price;
			}
		}
		
	}	
	
	public void purchaseSucceededEvent( GooglePurchase purchase ) {	
		Debug.Log("purchaseSucceededEvent: " + purchase);
		// Ends in SuccessFullPurchase with the PurchasedIndex saved by BuyProduct.
		SuccessFullPurchase();
	}
	
	public void consumePurchaseSucceededEvent( GooglePurchase purchase ) { 
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		// Also ends in SuccessFullPurchase with the saved PurchasedIndex.
		SuccessFullPurchase();
	}

	
	public void itemDataRequestFailedEvent() {
		Debug.Log("itemDataRequestFailedEvent: ");
		ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");
    }
     
	public void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> skus) {
		Debug.Log("itemDataRequestFinishedEvent = " + skus.Count);
        if(skus.Count > 0) {
			HideLoadingPage();
			int i;
			// Amazon items get "BUY" instead of a price and are placed by list position, so
			// DollarText needs at least skus.Count entries.
			for(i = 0; i < skus.Count; i++)
			{
				DollarText[i].Text = "BUY";
			}
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
		else {
		   ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
		}
    }
	
	public void purchaseSuccessfulEvent(AmazonReceipt receipt) {
		SuccessFullPurchase();
    }
	
}
