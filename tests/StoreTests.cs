using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// A fresh device to the FCL main menu, its inventory (button 5), then the power-up store.
	static readonly string[] ToStore = { "wait 2", "alert OK", "wait 1", "tap 00_GameModeNew/MenuBtns[2]", "wait 0.5",
		"tap MainMenu/MenuBtns[5]", "tap InventoryPage/PurchaseBtn" };

	/// <summary>
	/// Every store test starts from the same route; this appends the test's own steps after it.
	/// </summary>
	static string[] Then(params string[] commands) { return ToStore.Concat(commands).ToArray(); }

	[Fact]
	public void BuyingPowerUpsWithPointsFillsTheInventory()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, Then("tap PurchasePage/BowlingPowerUpIcons[0]",
			"tap PowerupPopup/plusBtn", "tap PowerupPopup/plusBtn", "tap PowerupPopup/minusBtn", "show",
			"tap PowerupPopup/PurchaseBtn", "show", "wait 0.3", "tap PopupHolder/OkButton", "wait 0.4", "show",
			"tap PurchasePage/BackBtn", "tap InventoryPage/BowlingPowerUpIcons[0]", "show"));
		Assert.Contains("PowerupPopup/PowerupName \"SUPER 11\"", play.Output);
		Assert.Contains("PowerupPopup/countText \"2\"", play.Output);
		Assert.Contains("PopupHolder/DisplayText \"Your power-up is successfully stored in your inventory.\"", play.Output);
		// Two plus taps and one minus from a starting count of one leave two, and the balance
		// drops from 450500 to 440500, so two Super 11s cost 10000.
		Assert.Contains("4,40,500", play.Output);
		// The inventory's first bowling slot shows the Super 11 count beside its description.
		Assert.Contains("InventoryPage/PowerUpText \"A super hero Fielding.\"", play.Output);
		Assert.Contains("InventoryPage/PuchasedBowlingPowerUp[0] \"2\"", play.Output);
		Assert.Contains("InventoryPage/PointsTxt \"440500\"", play.Output);
		string prefs = File.ReadAllText(device);
		// Only the first bowling slot holds a count.
		Assert.Contains("BowlingPowerUps\tstring\t2|0|0|0|0", prefs);
		Assert.Contains("PowerUpPoints\tint\t440500", prefs);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void TooFewPointsBuyNothingAndTheCountStaysAtLeastOne()
	{
		string device = Play.NewDevice();
		Play.Run(device, "wait 2", "alert OK", "wait 1");
		// This assumes a fresh device starts with 450500 points; if that changes, Replace does
		// nothing and the test runs with the full balance.
		File.WriteAllText(device, File.ReadAllText(device).Replace("PowerUpPoints\tint\t450500", "PowerUpPoints\tint\t3000"));
		// The first run already dismissed the alert, so the route's boot steps are swapped for a
		// single wait.
		Play play = Play.Run(device, new[] { "wait 2" }.Concat(ToStore.Skip(3)).Concat(new[] { "tap PurchasePage/BattingPowerUpIcons[1]",
			"tap PowerupPopup/minusBtn", "show", "tap PowerupPopup/PurchaseBtn", "show" }).ToArray());
		Assert.Contains("PowerupPopup/countText \"1\"", play.Output);
		// The count never drops below one, so the minus button is disabled at one.
		Assert.Contains("PowerupPopup/minusBtn [UIButton disabled]", play.Output);
		Assert.Contains("PopupHolder/DisplayText \"You do not have enough points to purchase the power-up.\"", play.Output);
		string prefs = File.ReadAllText(device);
		Assert.Contains("PowerUpPoints\tint\t3000", prefs);
		Assert.Contains("BattingPowerUps\tstring\t0|0|0|0", prefs);
		Assert.False(play.Failed, play.Log);
	}

	[Fact]
	public void ThePointsStoreListsThePacksAndAnUnpaidPurchaseCreditsNothing()
	{
		string device = Play.NewDevice();
		Play play = Play.Run(device, Then("tap PurchasePage/PurchasePointsBtn", "show",
			"tap PurchasePage/BuyButton[1]", "show", "tap PurchasePage/PurchaseBtn", "show"));
		Assert.Contains("PurchasePage/PointsText[1] \"2,40,000\"", play.Output);
		Assert.Contains("PurchasePage/DollarText[1] \"$1.99\"", play.Output);
		Assert.Contains("PurchasePage/DollarText[4] \"$4.99\"", play.Output);
		Assert.Contains("PopupHolder/DisplayText \"Purchase Failed. User cancelled; no payment was made for pack2\"", play.Output);
		// A cancelled purchase must not leave the loading page open.
		Assert.DoesNotContain("LoadingPage", play.Output);
		Assert.Contains("PowerUpPage/PointsTxt \"You have 4,50,500", play.Output);
		Assert.Contains("PowerUpPoints\tint\t450500", File.ReadAllText(device));
		Assert.False(play.Failed, play.Log);
	}

	// The only test that runs the game in this process: a store that reports a paid purchase.
	[Fact]
	public void APurchaseTheStoreReportsPaidCreditsThePack()
	{
		// The prefs file and the proxy must be set before Boot, because the game reads them at
		// startup.
		PlayerPrefs.FilePath = Play.NewDevice();
		System.Environment.SetEnvironmentVariable("http_proxy", Play.Proxy);
		UnityPlayer.Boot();
		foreach (string command in Then("tap PurchasePage/PurchasePointsBtn"))
			UnityPlayer.Command(command, TextWriter.Null);
		// This pack adds 100000 points, from 450500 to 550500.
		GoogleIABManager.TestReportPurchase("pack1");
		UnityPlayer.Command("wait 0.2", TextWriter.Null);
		string shown = UnityPlayer.Show();
		Assert.Contains("PopupHolder/DisplayText \"Purchase successfully done.\"", shown);
		Assert.Contains("PurchasePage/PointsStatus \"You have 5,50,500", shown);
		Assert.DoesNotContain("LoadingPage", shown);
		Assert.Contains("PowerUpPoints\tint\t550500", File.ReadAllText(PlayerPrefs.FilePath));
		// This in-process run has no Play.Failed, so engine errors are checked instead.
		Assert.Empty(Engine.Errors);
	}
}
