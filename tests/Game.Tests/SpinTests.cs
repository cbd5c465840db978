/*
 * Exercises the daily spin panel. OpenSpin starts a fresh game with the guides skipped and opens
 * the panel from the menu; SpinTo forces the wheel onto a slot through LotteryReward.StartAction,
 * waits for it to stop and, when asked, takes the claim dialog. Spin state is read from
 * DailyLotteryReward's statics and PlayerPrefs keys, and prizes from the money and user data in
 * Main.Sington. Dispose calls StoreBilling.PayPurchases(false) after every test, so each test
 * starts from that store setting.
 */
using System;
using GameDataEditor;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.SceneTests;

namespace Game.Tests
{
	// The daily spin from the Host's scene: free, ad and bought spins, the wheel and its prizes.
	public class SpinTests : IDisposable
	{
		const string Spin = "Canvas/Panels/SpinPanel/";

		public void Dispose() { StoreBilling.PayPurchases(false); }

		static LotteryReward Reward { get { return Find(Spin + "Lottery").GetComponent<LotteryReward>(); } }

		static void OpenSpin()
		{
			StartGame(SkipGuides);
			Click("Canvas/UI/Menu/Spin");
			EngineLoop.Step();
		}

		// Lands the wheel on the slot of the prize and takes the claim dialog and its animation.
		static void SpinTo(int slot, bool claim = true)
		{
			Reward.StartAction(slot);
			Assert.True(EngineLoop.RunUntil(() => !Reward.lottery.inAction, 30));
			// The slot's selectObj marks where the wheel stopped.
			Assert.True(Find(Spin + "Wheel/Slot" + slot + "/selectObj").gameObject.activeSelf);
			if (claim && Active(Spin + "ClaimDialog"))
			{
				Click(Spin + "ClaimDialog/claimBtn");
				EngineLoop.Run(1);
			}
		}

		[Fact]
		public void TheFreeSpinIsTakenOnceADayAndTheWheelLandsOnItsPrize()
		{
			OpenSpin();
			int slots = Reward.datas.Count;
			// Refreshing does not add slots to the list.
			Reward.RefreshData();
			Assert.Equal(slots, Reward.datas.Count);
			Assert.True(Active(Spin + "SpinButton"));
			Click(Spin + "SpinButton");
			Assert.True(Reward.lottery.inAction);
			Assert.False(Active(Spin + "WatchAdSpin"));
			Assert.True(EngineLoop.RunUntil(() => !Reward.lottery.inAction, 30));
			Assert.True(DailyLotteryReward.HasUsedNormalSpin);
			Assert.True(DailyLotteryReward.HasGotFirSpinReward);
			Assert.False(Active(Spin + "SpinButton"));

			// A new day brings it back only while no prize was ever won.
			PlayerPrefs.SetInt(DailyLotteryReward.usedNormalSpinPrefsKey, DateTime.Now.DayOfYear - 1);
			Find(Spin + "Lottery").GetComponent<DailyLotteryReward>().FreshDailySpinButton();
			Assert.False(Active(Spin + "SpinButton"));
			// Clearing the first-reward key is what lets the free spin return.
			PlayerPrefs.SetInt(DailyLotteryReward.hasGotFirstSpinRewardKey, 0);
			Find(Spin + "Lottery").GetComponent<DailyLotteryReward>().FreshDailySpinButton();
			Assert.True(Active(Spin + "SpinButton"));
		}

		[Fact]
		public void AdAndBoughtSpinsTurnTheWheel()
		{
			OpenSpin();
			SpinTo(0);
			Assert.True(Active(Spin + "WatchAdSpin"));
			Click(Spin + "WatchAdSpin");
			Assert.True(Reward.lottery.inAction);
			Assert.True(EngineLoop.RunUntil(() => !Reward.lottery.inAction, 30));
			Assert.True(DailyLotteryReward.HasUsedWatchAdSpin);
			// The extra spins come back with the ad spin once the prize is taken.
			Assert.True(EngineLoop.RunUntil(() =>
			{
				if (Active(Spin + "ClaimDialog")) Click(Spin + "ClaimDialog/claimBtn");
				return Active(Spin + "WatchAdSpin/ExtraSpin");
			}, 30));

			int money = Main.Sington().ChangeMoney;
			// The dollar button leaves the wheel still.
			Click(Spin + "WatchAdSpin/ExtraSpin/dollarBtn");
			Assert.False(Reward.lottery.inAction);
			Click(Spin + "WatchAdSpin/ExtraSpin/coinBtn");
			Assert.True(Reward.lottery.inAction);
			// No more spins are sold while the wheel turns.
			Assert.StartsWith("can't", Program.Click(Find(Spin + "WatchAdSpin/ExtraSpin/coinBtn")));
			// The coin spin costs 200.
			Assert.Equal(money - 200, Main.Sington().ChangeMoney);
		}

		[Fact]
		public void PrizesAreGrantedAfterTheClaimAndTheRewardAnimation()
		{
			OpenSpin();
			int money = Main.Sington().ChangeMoney;
			// Slot 8 holds the 1000-money prize.
			Reward.StartAction(8);
			Assert.True(EngineLoop.RunUntil(() => Active(Spin + "ClaimDialog"), 30));
			Assert.Equal("1000", Text(Spin + "ClaimDialog/infoText"));
			Assert.False(Active(Spin + "SpinButton"));
			Click(Spin + "ClaimDialog/claimBtn");
			Assert.Equal(money + 1000, Main.Sington().ChangeMoney);
			Assert.True(Active(Spin + "RewardFly"));
			Assert.False(Active(Spin + "WatchAdSpin"));
			EngineLoop.Run(1);
			Assert.False(Active(Spin + "RewardFly"));
			Assert.True(Active(Spin + "WatchAdSpin"));

			// Slot 9 grants bat18, slot 11 sets the undo count to 3, slot 12 sets energy to 30 and
			// slot 13 removes the ads.
			SpinTo(9);
			Assert.Equal(0, Main.Sington().GetBatData("bat18").unLockItem.goodCount);
			Main.Sington().GetUserData().regretCount = 0;
			SpinTo(11);
			Assert.Equal(3, Main.Sington().GetUserData().regretCount);
			Main.Sington().GetUserData().ReviseEnergy = 0;
			SpinTo(12);
			Assert.Equal(30f, Main.Sington().GetUserData().ReviseEnergy);
			SpinTo(13);
			Assert.False(Active("Canvas/UI/RemoveAdsButton"));
			Assert.True(SDKManager.Instance().HasClosedAds());
		}

		[Fact]
		public void AnExtraSpinPrizeSpinsAgainAndAnEmptyOneGivesNothing()
		{
			OpenSpin();
			int money = Main.Sington().ChangeMoney;
			// Slot 15 gives nothing: no dialog and no money.
			SpinTo(15);
			Assert.False(Active(Spin + "ClaimDialog"));
			Assert.Equal(money, Main.Sington().ChangeMoney);
			Assert.True(Active(Spin + "WatchAdSpin"));
			// Slot 14 gives an extra spin: no claim is taken, and within 1.5 the wheel turns
			// again.
			SpinTo(14, false);
			EngineLoop.Run(1.5f);
			Assert.True(Reward.lottery.inAction);
		}

		[Fact]
		public void TheLightsRunWhileThePanelIsOpen()
		{
			OpenSpin();
			FlashLightControl lights = Find(Spin + "Lights").GetComponent<FlashLightControl>();
			int index = lights.nowIndex;
			bool on = Active(Spin + "Lights/Light0/On");
			// After 2.1 the lit index has moved and the first light has changed state.
			EngineLoop.Run(2.1f);
			Assert.NotEqual(index, lights.nowIndex);
			Assert.NotEqual(on, Active(Spin + "Lights/Light0/On"));
		}
	}
}
