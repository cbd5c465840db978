/*
 * Checks the rules held by the shared Main.Sington() object: money, per-mode targets and records,
 * unlocks, the ball's force, speed and bounce, and NotificationCenter delivery. Each data test
 * first calls GdeDataTests.FreshData, and its expected numbers, such as 500 coins and a first
 * target of 30, are those seen right after that call. The notification test builds its own
 * GameObjects and destroys them at the end.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The rules the game's jobs rest on: money, targets, unlocks, the ball's numbers and notifications.
	public class GameRulesTests
	{
		[Fact]
		public void MoneyIsAddedAndSpentThroughChangeMoney()
		{
			GdeDataTests.FreshData();
			Main main = Main.Sington();
			Assert.Equal(500, main.ChangeMoney);
			main.ChangeMoney = 120;
			main.ChangeMoney = -20;
			// The setter of ChangeMoney adds a delta, while the getter reads the balance: 500 +
			// 120 − 20 = 600, and the user data holds the same total.
			Assert.Equal(600, main.ChangeMoney);
			Assert.Equal(600, main.GetUserData().money);
		}

		[Fact]
		public void TargetsAndRecordsAreKeptPerMode()
		{
			GdeDataTests.FreshData();
			Main main = Main.Sington();
			Assert.Equal(30, main.CurrentTargetDistance);
			main.NowTarget++;
			main.MaxDistance = 42;
			// The next target is 60, and MaxDistance, the record, leaves the target distance
			// alone.
			Assert.Equal(60, main.CurrentTargetDistance);

			// Switching currentModeId gives the other mode its own target index and record, both
			// starting at 0, and switching back brings the 42 back.
			main.GetUserData().currentModeId = 1;
			Assert.Equal(0, main.NowTarget);
			Assert.Equal(0, main.MaxDistance);
			Assert.Equal(30, main.CurrentTargetDistance);
			main.GetUserData().currentModeId = 0;
			Assert.Equal(42, main.MaxDistance);
			Assert.Equal(16, main.GetTargetNumber());
			Assert.Equal("bat17", main.GetTargetData(main.GetTargetNumber() - 1).reward);
		}

		[Fact]
		public void SoldItemsAndBeatenTargetsCountAsOwned()
		{
			GdeDataTests.FreshData();
			Main main = Main.Sington();
			Assert.False(main.HasUnlockedGoldCannon());
			GDEUnLockItemData cannon;
			"GoldCannon".TryGetCustom(out cannon);
			Main.SellUnlockItems(cannon);
			Assert.True(main.HasUnlockedGoldCannon());

			main.ReachTargetUnlockBat("bat5");
			GDEBatData bat = main.GetBatData("bat5");
			Assert.True(bat.isunlcok);
			Assert.Equal(0, bat.unLockItem.goodCount);
			// Reaching bat5 sets the big-bat index to 4, and reaching the lower bat3 afterwards
			// leaves it at 4.
			Assert.Equal(4, main.NowUnlockBigBatIndex);
			main.ReachTargetUnlockBat("bat3");
			Assert.Equal(4, main.NowUnlockBigBatIndex);
			Assert.Equal(5, main.GetOutLetsDataList().FindAll(i => i.Key.StartsWith("cashPack")).Count);
		}

		[Fact]
		public void ForceSpeedAndBounceGrowWithTheLevelsOfTheMode()
		{
			GdeDataTests.FreshData();
			Main main = Main.Sington();
			GDEUserDataData user = main.GetUserData();
			Assert.Equal(user.ballBaseForce * user.raiseForcePersent, main.CurrentForce);
			user.ballForce = 2;
			user.ballSpeed = 1;
			// Levels count from 0, so the factor is level + 1: force level 2 gives 3× and speed
			// level 1 gives 2×, while mode 1 keeps its own levels, still at 0.
			Assert.Equal(3 * user.ballBaseForce * user.raiseForcePersent, main.CurrentForce);
			Assert.Equal(2 * user.ballBaseSpeed * user.raiseSpeedPersent, main.CurrentSpeed);
			user.currentModeId = 1;
			Assert.Equal(user.ballBaseForce * user.raiseForcePersent, main.CurrentForce);
			user.currentModeId = 0;

			float lift = main.GetBallAddUpForce(0).y;
			Assert.Equal(user.ballBaseAddUpForce[0] * user.raiseBouncePersent, lift);
			// The equipped ball's own bounce level adds to the upgrades.
			main.NowBall = "ball4";
			Assert.Equal(2 * lift, main.GetBallAddUpForce(0).y);
			Assert.Equal(2 * user.ballBaseAddForwardForce[1] * user.raiseBouncePersent, main.GetBallAddForwardForce(1));
			main.NowBat = "bat3";
			Assert.Equal(2f, main.NowBatForce);
		}

		class Observer : MonoBehaviour
		{
			public int calls;
			void Ping() { calls++; }
		}

		[Fact]
		public void NotificationsReachLiveObserversByName()
		{
			Observer live = new GameObject("live").AddComponent<Observer>();
			Observer gone = new GameObject("gone").AddComponent<Observer>();
			NotificationCenter.DefaultCenter.AddObserver(live, "Ping");
			NotificationCenter.DefaultCenter.AddObserver(gone, "Ping");
			NotificationCenter.DefaultCenter.AddObserver(live, "Pong");
			UnityEngine.Object.DestroyImmediate(gone.gameObject);
			// Only live gets Ping: gone was destroyed, Pong is never posted and Other has no
			// observers.
			NotificationCenter.DefaultCenter.PostNotification(null, "Ping");
			NotificationCenter.DefaultCenter.PostNotification(null, "Other");
			Assert.Equal(1, live.calls);
			Assert.Equal(0, gone.calls);
			UnityEngine.Object.DestroyImmediate(live.gameObject);
		}
	}
}
