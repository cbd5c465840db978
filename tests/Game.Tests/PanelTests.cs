/*
 * Drives the menu of the Host's scene through the SceneTests helpers (StartGame, Click, Active,
 * Text, Find, Launch, PlayToResult) and through Program's Click, Show and Run, then checks both
 * the widgets and the data of Main.Sington(). StartGame takes a setup action: either SkipGuides or
 * a lambda that also presets user data or PlayerPrefs. Two switches are shared by all tests:
 * StoreBilling.PayPurchases decides whether purchases go through, and the ADS_NO_FILL environment
 * variable makes ads unavailable. Dispose turns both off after each test.
 */
using System;
using GameDataEditor;
using Host;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.SceneTests;

namespace Game.Tests
{
	// The menu's panels from the Host's scene: collection, targets, store, upgrades, mode, refills,
	// offers and ads. Purchases are not paid unless a test makes the billing pay.
	public class PanelTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test and calls Dispose after it, so a test that paid
		/// or blocked ads leaves neither switch on for the next one; the environment variable is
		/// process-wide.
		/// </summary>
		public void Dispose()
		{
			StoreBilling.PayPurchases(false);
			Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
		}

		const string Manual = "Canvas/Panels/ManualPanel/";

		/// <summary>
		/// Child 0 of the grid is not a target item, so target i is child i + 1.
		/// </summary>
		static Transform TaskItem(int index) { return Find("Canvas/UI/TaskPanel/Scroll/Content/Grid").GetChild(index + 1); }

		[Fact]
		public void CollectionUnlocksByCoinsOnlyWhenTheyAreEnough()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Manual");
			// Item names run one below the data keys: the item bat5 stands for bat6, as the claim
			// text Bat 6 shows, and the same holds for ball2 and bat1 below.
			Click(Manual + "BatScroll/Grid/bat5/selectBtn");
			Assert.True(Active(Manual + "buttons/coinBtn"));
			Assert.False(Active(Manual + "buttons/watchAdsBtn"));
			Assert.Equal("3000", Text(Manual + "coinText"));
			Click(Manual + "buttons/coinBtn");
			// The price is 3000 and the fresh game holds 500 coins, so the tip says money is
			// short, and Ok leads on to the store.
			Assert.Equal(Language.noEnoughMoney, Text("Canvas/CommonTip/Panel/Text"));
			Click("Canvas/CommonTip/Panel/Ok");
			Assert.True(Active("Canvas/Panels/StorePanel"));

			Main.Sington().ChangeMoney = 3000;
			Click("Canvas/UI/Menu/Manual");
			Click(Manual + "BatScroll/Grid/bat5/selectBtn");
			Click(Manual + "buttons/coinBtn");
			// 500 + 3000 − 3000 leaves 500, and the new bat is equipped at once.
			Assert.Equal(500, Main.Sington().ChangeMoney);
			Assert.Equal("500", Text("Canvas/UI/userGoldText"));
			Assert.Equal("bat6", Main.Sington().NowBat);
			Assert.True(Active("Canvas/Panels/ClaimPanel"));
			Assert.Equal("Bat 6", Text("Canvas/Panels/ClaimPanel/singleGoodText"));
			Assert.False(Active(Manual + "buttons"));
		}

		[Fact]
		public void CollectionUnlocksByAdAndGiftOpensTheOffers()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Manual");
			Click(Manual + "BallScroll/Grid/ball2/selectBtn");
			// With ads available, watching unlocks and equips ball3 at once.
			Click(Manual + "buttons/watchAdsBtn");
			Assert.Equal("ball3", Main.Sington().NowBall);
			Assert.Equal(0, Main.Sington().GetNowBallData().unLockItem.goodCount);

			Click(Manual + "BatScroll/Grid/bat3/selectBtn");
			Assert.True(Active(Manual + "buttons/claimBtn"));
			// This item offers a claim button instead of a price, and claiming opens the
			// first-purchase offers.
			Click(Manual + "buttons/claimBtn");
			Assert.True(Active("Canvas/Panels/FirstPurchasePanel"));
		}

		[Fact]
		public void PurchasesChangeNothingUntilPaidAndTheFirstOneGivesItsReward()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Manual");
			Click(Manual + "BatScroll/Grid/bat1/selectBtn");
			Assert.True(Active(Manual + "buttons/buyBtn"));
			Click(Manual + "buttons/buyBtn");
			// While unpaid, bat2 still has goodCount 1, the coins stay at 500 and no claim panel
			// shows.
			Assert.Equal(1, Main.Sington().GetBatData("bat2").unLockItem.goodCount);
			Assert.Equal(500, Main.Sington().ChangeMoney);
			Assert.False(Active("Canvas/Panels/ClaimPanel"));

			StoreBilling.PayPurchases(true);
			Click(Manual + "buttons/buyBtn");
			Assert.Equal(0, Main.Sington().GetBatData("bat2").unLockItem.goodCount);
			Assert.Equal("bat2", Main.Sington().NowBat);
			// The first paid purchase also gives bat 12 and 50000 coins, shown two at a time.
			Assert.Equal(50500, Main.Sington().ChangeMoney);
			Assert.Equal(0, Main.Sington().GetBatData("bat12").unLockItem.goodCount);
			Assert.True(Active("Canvas/Panels/ClaimPanel/twoGoods"));

			Click(Manual + "buyAllBallBtn");
			Assert.False(Active(Manual + "buyAllBallBtn"));
			Assert.True(Active(Manual + "buyAllBatBtn"));
			foreach (GDEBallData ball in GDEDataExtensions.GetDataList<GDEBallData>()) Assert.True(ball.isunlcok);
			// Buying every ball costs no coins; only its own button hides, and the bat button
			// stays.
			Assert.Equal(50500, Main.Sington().ChangeMoney);
		}

		[Fact]
		public void TargetsShowProgressOnTheFirstLockedOneAndUnlockByAd()
		{
			StartGame(SkipGuides);
			// Only the first target not yet beaten shows its progress bar.
			Assert.True(TaskItem(0).Find("Progress").gameObject.activeSelf);
			Assert.False(TaskItem(1).Find("Progress").gameObject.activeSelf);
			// Buying is offered only on a selected target, and only up to the bat after the last won.
			Assert.StartsWith("can't", Program.Click(TaskItem(0).Find("buyButtons/buyBtn")));
			Program.Click(TaskItem(1).Find("selectBtn"));
			Assert.StartsWith("can't", Program.Click(TaskItem(1).Find("buyButtons/WatchAd")));
			Program.Click(TaskItem(0).Find("selectBtn"));
			Assert.True(Active("Canvas/UI/TaskPanel/Scroll/Content/Grid/Item(Clone)/buyButtons/buyBtn"));
			Assert.False(TaskItem(0).Find("buyButtons/WatchAd").gameObject.activeSelf);

			// With bat2 reached, the bat3 of the next target comes within reach, so its ad button
			// works.
			Main.Sington().ReachTargetUnlockBat("bat2");
			// Same-named items are told apart by their place among their siblings.
			Assert.Contains("Grid/Item(Clone)#2/ballNameText: Bat 3", Program.Show());
			// Item(Clone)#2 is the item that TaskItem(1) returns, and it is selected here through
			// Program.Run.
			Program.Run(new[] { "click", "Canvas/UI/TaskPanel/Scroll/Content/Grid/Item(Clone)#2/selectBtn" });
			Program.Click(TaskItem(1).Find("buyButtons/WatchAd"));
			Assert.Equal("bat3", Main.Sington().NowBat);
			Assert.True(TaskItem(1).Find("selectBG").gameObject.activeSelf);
			Assert.True(Active("Canvas/Panels/ClaimPanel"));
			Assert.False(TaskItem(1).Find("buyButtons").gameObject.activeSelf);
		}

		[Fact]
		public void ABeatenTargetPlaysItsUnlockOnceTheCoinsAreTaken()
		{
			StartGame(SkipGuides);
			Launch();
			PlayToResult();
			// Once the run beats the first target, its progress bar goes away before the coins are
			// taken.
			Assert.False(TaskItem(0).Find("Progress").gameObject.activeSelf);
			Click("Canvas/Panels/CoinPanel/getBtn");
			// The unlock effect plays only after getBtn, and the bar then moves on to the new
			// NowTarget.
			Assert.True(EngineLoop.RunUntil(() => Active("World/Effects/completeTaskEffect"), 5));
			int next = Main.Sington().NowTarget;
			Assert.True(TaskItem(next).Find("Progress").gameObject.activeSelf);
		}

		[Fact]
		public void TheStoreSellsCashPacksOnlyWhenPaid()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Store");
			Click("Canvas/Panels/StorePanel/Pack1");
			// While unpaid, the pack changes nothing; once paid, it gives its 3000 plus the 50000
			// first-purchase bonus: 500 + 3000 + 50000 = 53500.
			Assert.Equal(500, Main.Sington().ChangeMoney);
			StoreBilling.PayPurchases(true);
			Click("Canvas/Panels/StorePanel/Pack1");
			Assert.Equal(500 + 3000 + 50000, Main.Sington().ChangeMoney);
		}

		[Fact]
		public void UpgradesCostGoldAndRaiseTheLevel()
		{
			StartGame(SkipGuides);
			Assert.True(Active("Canvas/UI/raiseMarkObj"));
			Click("Canvas/UI/Menu/Raise");
			Click("Canvas/Panels/RaisePanel/Raise0");
			// Each level costs 1.5 times the last: 100, then 150, then 225, so three raises take
			// 500 down to 400, then 250, then 25.
			Assert.Equal(400, Main.Sington().ChangeMoney);
			Assert.Equal("Lv.2", Text("Canvas/Panels/RaisePanel/Level0"));
			Assert.Equal("150", Text("Canvas/Panels/RaisePanel/Cost0"));
			Assert.Equal(2 * Main.Sington().GetUserData().ballBaseForce, Main.Sington().CurrentForce);
			Click("Canvas/Panels/RaisePanel/Raise0");
			Click("Canvas/Panels/RaisePanel/Raise0");
			Assert.Equal(25, Main.Sington().ChangeMoney);
			// At 25 coins the upgrade mark is gone, and Raise1 fails: speed stays at level 0 and
			// the tip opens.
			Assert.False(Active("Canvas/UI/raiseMarkObj"));
			Click("Canvas/Panels/RaisePanel/Raise1");
			Assert.Equal(0, Main.Sington().GetUserData().ballSpeed);
			Assert.True(Active("Canvas/CommonTip/Panel"));
		}

		[Fact]
		public void HardModeOpensAfterTheLastTargetAndSwitchesTheWorld()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Raise");
			Click("Canvas/Panels/RaisePanel/Raise0");
			Click("Canvas/UI/Menu/Mode");
			// Hard mode stays shut before the last target, and the second click on Mode closes the
			// panel.
			Assert.False(Find("Canvas/Panels/ModePanel/hardBtn").GetComponent<Button>().interactable);
			Click("Canvas/UI/Menu/Mode");
			// GetTargetNumber() − 1 is the index of the last target, 15 of 16, and it opens the
			// hard button.
			Main.Sington().NowTarget = Main.Sington().GetTargetNumber() - 1;
			Click("Canvas/UI/Menu/Mode");
			Click("Canvas/Panels/ModePanel/hardBtn");
			Assert.Equal(1, Main.Sington().GetUserData().currentModeId);
			Assert.False(Active("Canvas/Panels/ModePanel"));
			Assert.True(Active("World/HomeHard"));
			Assert.False(Active("World/HomeNormal"));
			Assert.Equal("SkyHard", RenderSettings.skybox.name);
			// Hard mode keeps its own target count and, below, its own upgrade level, so the Lv.2
			// raise bought above does not show there.
			Assert.Equal(0, Main.Sington().NowTarget);
			// The screen shows the hard mode's own levels, costs and target.
			Assert.Equal("Lv.1", Text("Canvas/Panels/RaisePanel/Level0"));
			Assert.Equal("100", Text("Canvas/Panels/RaisePanel/Cost0"));
			Assert.Equal("Target: 30m", Text("Canvas/UI/currentTipText"));
			Assert.Equal("30m", Text("Canvas/UI/targetEndText"));
		}

		[Fact]
		public void RefillsComeByAdAndPaidRefillsOnlyWhenPaid()
		{
			// The setup action sets ReviseEnergy to 1 along with skipping the guides.
			StartGame(() => { SkipGuides(); Main.Sington().GetUserData().ReviseEnergy = 1; });
			Main.Sington().GetUserData().regretCount = 1;
			Click("Canvas/UI/regretBtn");
			Assert.True(Active("Canvas/Panels/FillPanel"));
			// The ad refill, shown as 3x, raises regretCount from 1 to 3.
			Assert.Equal("3x", Text("Canvas/Panels/FillPanel/fillContentText"));
			Click("Canvas/Panels/FillPanel/WatchAd");
			Assert.Equal(3, Main.Sington().GetUserData().regretCount);
			Assert.False(Active("Canvas/Panels/FillPanel"));

			Click("Canvas/UI/addEnergyBtn");
			Assert.Equal("30s", Text("Canvas/Panels/FillPanel/fillContentText"));
			Click("Canvas/Panels/FillPanel/dollerBtn");
			// The paid refill does nothing while billing is unpaid; once paid, it turns on
			// unlimitedRevise and fills ReviseEnergy to 30, the 30s shown.
			Assert.False(Main.Sington().GetUserData().unlimitedRevise);
			StoreBilling.PayPurchases(true);
			Click("Canvas/Panels/FillPanel/dollerBtn");
			Assert.True(Main.Sington().GetUserData().unlimitedRevise);
			Assert.Equal(30f, Main.Sington().GetUserData().ReviseEnergy);
		}

		[Fact]
		public void CoinsDoubleByAdAndWithoutAdsTheNoNetworkPanelShows()
		{
			StartGame(SkipGuides);
			Launch();
			PlayToResult();
			int coins = int.Parse(Text("Canvas/Panels/CoinPanel/coinText"));
			// Without ad fill, Double opens the no-network panel and gives nothing; with ads back
			// it doubles, so a result of 40 coins would end at 500 + 80 = 580.
			Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
			EngineLoop.Step();
			Click("Canvas/Panels/CoinPanel/Double");
			Assert.True(Active("Canvas/Panels/NoWlanPanel"));
			Click("Canvas/Panels/NoWlanPanel/closeBtn");
			Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
			EngineLoop.Step();
			Click("Canvas/Panels/CoinPanel/Double");
			Assert.Equal(500 + 2 * coins, Main.Sington().ChangeMoney);
		}

		[Fact]
		public void FirstPurchaseOffersGiveWhatTheyStandFor()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Manual");
			Click(Manual + "BatScroll/Grid/bat3/selectBtn");
			Click(Manual + "buttons/claimBtn");
			Transform grid = Find("Canvas/Panels/FirstPurchasePanel/Scroll/Content/Grid");
			// The grid holds one item for each outlet entry plus one other child, as the target
			// grid does.
			Assert.Equal(Main.Sington().GetOutLetsDataList().Count, grid.childCount - 1);
			StoreBilling.PayPurchases(true);
			Transform bat13 = null;
			// Finds the shown offer whose infoText reads Bat 13; here the text and the key bat13
			// agree.
			foreach (Transform item in grid) if (item.gameObject.activeSelf && item.Find("infoText").GetComponent<Text>().text == "Bat 13") bat13 = item;
			Program.Click(bat13.Find("buyBtn"));
			Assert.Equal(0, Main.Sington().GetBatData("bat13").unLockItem.goodCount);
			Assert.False(bat13.Find("buyBtn").gameObject.activeSelf);
		}


		[Fact]
		public void TheGoldCannonIsBoughtFromItsButton()
		{
			// With Guide_useCannonCount preset to 3, the cannon button shows on the menu.
			StartGame(() => { SkipGuides(); PlayerPrefs.SetInt("Guide_useCannonCount", 3); });
			Assert.True(Active("Canvas/UI/CannonButton/Button"));
			Click("Canvas/UI/CannonButton/Button");
			Assert.True(Active("Canvas/Panels/CannonBuyPanel"));
			Assert.Equal("$1.99", Text("Canvas/Panels/CannonBuyPanel/buyText"));
			StoreBilling.PayPurchases(true);
			Click("Canvas/Panels/CannonBuyPanel/buyBtn");
			Assert.True(Main.Sington().HasUnlockedGoldCannon());
			Assert.False(Active("Canvas/UI/CannonButton/Button"));
			// Once paid, the gold cannon is owned, its buy button hides and the gold texture
			// appears on the cannon.
			Assert.True(Active("World/Cannon/goldTexture"));
		}

		[Fact]
		public void TheCannonOfferFiresByAdAndIsLeftOutWithoutAdOrCoins()
		{
			// With the count at 2, a launch brings up the cannon offer, which shows the ad button
			// and not the coin one.
			StartGame(() => { SkipGuides(); PlayerPrefs.SetInt("Guide_useCannonCount", 2); });
			Launch();
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/Panels/CannonPanel"), 60));
			Assert.True(Active("Canvas/Panels/CannonPanel/adBtn"));
			Assert.False(Active("Canvas/Panels/CannonPanel/coinBtn"));
			float stopped = Ball.transform.position.z;
			Click("Canvas/Panels/CannonPanel/adBtn");
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/Panels/CoinPanel"), 60));
			// The ad shot carries the ball more than 20 units further in z than where it stopped.
			Assert.True(Ball.transform.position.z > stopped + 20);

			Click("Canvas/Panels/CoinPanel/getBtn");
			EngineLoop.Run(5);
			Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
			Launch();
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/Panels/CoinPanel"), 60));
			// With no ad fill and no coin button, the next run goes straight to the coin panel
			// without the offer.
			Assert.False(Active("Canvas/Panels/CannonPanel"));
		}

		[Fact]
		public void InterstitialsShowAfterFourResultsUntilAdsAreRemoved()
		{
			StartGame(() => { SkipGuides(); PlayerPrefs.SetInt("currentPastGameNumber", 3); });
			Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
			Launch();
			PlayToResult();
			// With the count preset to 3 and ads unfilled, the first result here shows no house
			// ad, and the second one does.
			Assert.Null(UnityEngine.Object.FindObjectOfType<PromotInterstital>());
			Click("Canvas/Panels/CoinPanel/getBtn");
			EngineLoop.Run(5);
			Launch();
			PlayToResult();
			// The house ad is on screen, and closes from its own place.
			Assert.Contains("PromotInterstital(Clone)/Root/Detail/Name: ", Program.Show());
			// Program.Run returns text starting with clicked when a press went through, where
			// Program.Click gives can't for a refused one.
			Assert.StartsWith("clicked", Program.Run(new[] { "click", "PromotInterstital(Clone)/Root/Close" }));
			Assert.Null(UnityEngine.Object.FindObjectOfType<PromotInterstital>());

			Click("Canvas/UI/RemoveAdsButton");
			StoreBilling.PayPurchases(true);
			Click("Canvas/Panels/RemoveAdsPanel/buyBtn");
			// The remove-ads purchase hides its menu button and keeps the house ad away after the
			// next result.
			Assert.False(Active("Canvas/UI/RemoveAdsButton"));
			Click("Canvas/Panels/CoinPanel/getBtn");
			EngineLoop.Run(5);
			Launch();
			PlayToResult();
			Assert.Null(UnityEngine.Object.FindObjectOfType<PromotInterstital>());
		}

		[Fact]
		public void TheMusicToggleSwitchesTheVolume()
		{
			StartGame(SkipGuides);
			// Each press flips the toggle: the music volume goes to 0, then back to 1.
			Click("Canvas/UI/musicToggle");
			Assert.Equal(0f, DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume);
			Click("Canvas/UI/musicToggle");
			Assert.Equal(1f, DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume);
		}
	}
}
