/*
 * Plays the game through the Host's scene, from launch to result. StartGame removes any earlier
 * scene, resets the time scale and save data, runs an optional setup, then builds the scene and
 * runs it briefly; Restart rebuilds on the same save through Program.Start. Helpers find scene
 * objects by hierarchy path, click through Program.Click, whose answer starts with "clicked" or
 * "can't", and read private fields of FBGManager and SceneController through Wiring.Get by field
 * name. Tests advance EngineLoop until a condition holds or a limit passes, then compare on-screen
 * text with the user data Main.Sington keeps.
 */
using System;
using System.IO;
using GameDataEditor;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// A round of the game through the Host's scene, from launch to result.
	public class SceneTests
	{
		// A first start of the game on a fresh save; setup writes to the save before the scene
		// loads.
		internal static GameObject StartGame(Action setup = null)
		{
			// The step after destroying lets the old objects finish going before the new scene is
			// built.
			if (Scene.Root != null) UnityEngine.Object.DestroyImmediate(Scene.Root);
			EngineLoop.Step();
			// A test that paused or slowed time would otherwise carry that into this one.
			Time.timeScale = 1;
			GdeDataTests.FreshData();
			PromotExample.EnsureServer();
			// Runs after the data is reset but before Build, so what it writes is what the scene
			// reads at start.
			if (setup != null) setup();
			Scene.Build();
			EngineLoop.Run(0.1f);
			return Scene.Root;
		}

		// Restarts on the same save, as quitting and starting again does.
		internal static GameObject Restart()
		{
			UnityEngine.Object.DestroyImmediate(Scene.Root);
			Time.timeScale = 1;
			// Unlike StartGame, the save data is kept and no step runs between teardown and
			// rebuild.
			Program.Start();
			return Scene.Root;
		}

		internal static void SkipGuides()
		{
			// Marks the revise and bounce guides as seen so they do not open during the round.
			PlayerPrefs.SetInt("Guide_revise", 1);
			PlayerPrefs.SetInt("Guide_bounce", 1);
		}

		internal static Transform Find(string path) { return Scene.Root.transform.Find(path); }
		internal static bool Active(string path) { return Find(path).gameObject.activeInHierarchy; }
		internal static string Text(string path) { return Find(path).GetComponent<Text>().text; }
		/// <summary>
		/// A refused click fails here; tests that expect a refusal call Program.Click directly and
		/// check for "can't".
		/// </summary>
		internal static void Click(string path) { Assert.StartsWith("clicked", Program.Click(Find(path))); }
		internal static FBGManager Game { get { return Scene.Root.GetComponentInChildren<FBGManager>(); } }
		/// <summary>
		/// Null while no ball is in play, as after an undo.
		/// </summary>
		internal static Rigidbody Ball { get { Transform t = (Transform)Wiring.Get(Game, "currentBallTrans"); return t == null ? null : t.GetComponent<Rigidbody>(); } }

		internal static void Launch()
		{
			Click("Canvas/UI/playGameBtn");
			// The launch counts as done once a ball exists and physics moves it, that is, it is no
			// longer kinematic.
			Assert.True(EngineLoop.RunUntil(() => Ball != null && !Ball.isKinematic, 3));
		}

		// Lets the round run to its result, tapping through the guides it opens.
		internal static void PlayToResult()
		{
			// Each check taps whichever guide or panel is up (the bounce tap, the cannon fire, or
			// noBtn on the cannon panel) and finishes when the coin panel opens, within 60.
			Assert.True(EngineLoop.RunUntil(() =>
			{
				if (Active("Canvas/Guides/BounceGuide")) Click("Canvas/Guides/BounceGuide/Tap");
				if (Active("Canvas/Guides/CannonGuide")) Click("Canvas/Guides/CannonGuide/Fire");
				if (Active("Canvas/Panels/CannonPanel")) Click("Canvas/Panels/CannonPanel/noBtn");
				return Active("Canvas/Panels/CoinPanel");
			}, 60));
		}

		[Fact]
		public void ARoundShowsItsDistanceOffersCoinsAndKeepsTheRecord()
		{
			// The bat is set in the save before the scene loads.
			StartGame(() => Main.Sington().NowBat = "bat6");
			Assert.Equal("Target: 30m", Text("Canvas/UI/currentTipText"));
			Launch();
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/Guides/ReviseGuide"), 10));
			// Holding the left side for 0.2 completes the revise guide and closes it.
			Program.Hold(Find("Canvas/Guides/ReviseGuide/Left"), 0.2f);
			Assert.False(Active("Canvas/Guides/ReviseGuide"));
			PlayToResult();
			int distance = int.Parse(Text("Canvas/UI/flyDisText").TrimEnd('m'));
			Assert.True(distance > 30);
			Assert.Equal(distance + "m", Text("Canvas/UI/Sign/distanceText"));
			Assert.Equal(distance, Main.Sington().MaxDistance);
			int coins = int.Parse(Text("Canvas/Panels/CoinPanel/coinText"));
			// Coins a metre grow with the bat: ratio ^ addPower (bat 6: 5) x the base rate.
			GDEUserDataData user = Main.Sington().GetUserData();
			// The shown distance is cut to whole metres, so coins lie from distance x rate to
			// (distance+1) x rate; with a ratio of 1.2 and a base of 1, rate is about 2.488, and
			// 40m gives 99 to 102.
			float rate = Mathf.Pow(user.addReachTargetGoldRatio, 5) * user.reachTargetGetGoldRatio;
			Assert.InRange(coins, (int)(distance * rate), (int)((distance + 1) * rate));
			Assert.True(coins > distance);

			Click("Canvas/Panels/CoinPanel/getBtn");
			EngineLoop.Run(2);
			// 500 is the gold a fresh save starts with.
			Assert.Equal((500 + coins).ToString(), Text("Canvas/UI/userGoldText"));
			Assert.False(Active("Canvas/Panels/CoinPanel"));
			Assert.Equal("0m", Text("Canvas/UI/flyDisText"));
			Restart();
			// The record shown after a restart is read back from the save.
			Assert.Equal(distance + "m", Text("Canvas/UI/userRecordText"));
			Assert.Equal((500 + coins).ToString(), Text("Canvas/UI/userGoldText"));
		}

		[Fact]
		public void BeatingTargetsGrantsTheirBatsAndTheNextTarget()
		{
			StartGame(SkipGuides);
			Launch();
			PlayToResult();
			int distance = Main.Sington().MaxDistance;
			int target = Main.Sington().NowTarget;
			// NowTarget indexes the next target: the one before it is beaten, the current one is
			// not.
			Assert.True(Main.Sington().GetTargetData(target - 1).targetDistance < distance);
			Assert.True(Main.Sington().CurrentTargetDistance >= distance);
			Assert.Equal(Main.Sington().CurrentTargetDistance + "m", Text("Canvas/UI/targetEndText"));
			// Target i grants bat i+2: beaten targets' bats have goodCount 0, and the next
			// target's bat does not.
			for (int i = 0; i < target; i++)
				Assert.Equal(0, Main.Sington().GetBatData("bat" + (i + 2)).unLockItem.goodCount);
			Assert.NotEqual(0, Main.Sington().GetBatData("bat" + (target + 2)).unLockItem.goodCount);
			Assert.Equal(target, Main.Sington().NowUnlockBigBatIndex);
		}

		[Fact]
		public void FarFlightsKeepThreeGroundTilesAndOnlyTheirClouds()
		{
			StartGame(SkipGuides);
			SceneController ground = SceneController.Get();
			// 11 calls, from z 0 to 30000 in steps of 3000.
			for (int z = 0; z <= 30000; z += 3000) ground.FlyGround(z);
			var tiles = (System.Collections.Generic.List<Transform>)Wiring.Get(ground, "groundList");
			var clouds = (System.Collections.Generic.List<Transform>)Wiring.Get(ground, "cloudsList");
			Assert.Equal(3, tiles.Count);
			Assert.InRange(clouds.Count, 150, 297);
			// Only 3 tiles remain, and every cloud kept lies beyond the first of them.
			Assert.All(clouds, c => Assert.True(c.localPosition.z > tiles[0].position.z));
		}

		[Fact]
		public void SteeringInFlightSpendsEnergyAndMovesTheBall()
		{
			StartGame(SkipGuides);
			Launch();
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/UI/RightRevise"), 10));
			float energy = Main.Sington().GetUserData().ReviseEnergy;
			float x = Ball.transform.position.x;
			Program.Hold(Find("Canvas/UI/RightRevise"), 0.5f);
			Assert.True(Ball.transform.position.x > x + 3);
			// A hold of 0.5 moves the ball more than 3 to the right and costs between 4 and 6
			// energy.
			Assert.InRange(Main.Sington().GetUserData().ReviseEnergy, energy - 6, energy - 4);
		}

		[Fact]
		public void ATapBeforeLandingBouncesTheBallAtMostThreeTimes()
		{
			StartGame(SkipGuides);
			Launch();
			int bounces = 0;
			for (int i = 0; i < 6; i++)
			{
				// Taps as the ball nears the ground (or rolls on it), then waits for the ground.
				Assert.True(EngineLoop.RunUntil(() => Ball.velocity.y <= 0 && Ball.transform.position.y < 3 || Ball.IsSleeping(), 30));
				if (Ball.IsSleeping()) break;
				Click("Canvas/UI/playGameBtn");
				// Gives the tap up to 1 to lift the ball.
				EngineLoop.RunUntil(() => Ball.velocity.y > 3 || Ball.IsSleeping(), 1);
				int now = (int)Wiring.Get(Game, "canAddForceCount");
				// A tap adds at most one to canAddForceCount, and a counted one must send the ball
				// up faster than 3.
				Assert.True(now <= bounces + 1);
				if (now > bounces) Assert.True(Ball.velocity.y > 3);
				bounces = now;
				EngineLoop.Run(0.3f);
			}
			// Six tries, but only three bounces are counted.
			Assert.Equal(3, bounces);
		}

		[Fact]
		public void UndoInFlightSpendsAHitAndResetsTheRound()
		{
			StartGame(SkipGuides);
			Launch();
			EngineLoop.Run(1);
			Click("Canvas/UI/regretBtn");
			Assert.Null(Ball);
			// On a fresh save the undo leaves 2, both in the data and on screen.
			Assert.Equal(2, Main.Sington().GetUserData().regretCount);
			Assert.Equal("2", Text("Canvas/UI/regretText"));
			Assert.Equal("0m", Text("Canvas/UI/flyDisText"));
			Launch();
		}

		[Fact]
		public void TheCannonOnTheSecondStopAddsDistance()
		{
			// With Guide_useCannonCount at 1, the cannon guide opens on this round's stop.
			StartGame(() => { SkipGuides(); PlayerPrefs.SetInt("Guide_useCannonCount", 1); });
			Launch();
			Assert.True(EngineLoop.RunUntil(() => Active("Canvas/Guides/CannonGuide"), 60));
			float stopped = Ball.transform.position.z;
			Click("Canvas/Guides/CannonGuide/Fire");
			PlayToResult();
			// The cannon shot carries the ball more than 20 beyond where it stopped.
			Assert.True(Ball.transform.position.z > stopped + 20);
		}

		[Fact]
		public void TheSecondStartOpensTheSpinPanel()
		{
			StartGame(SkipGuides);
			Assert.False(Active("Canvas/Panels/SpinPanel"));
			// Opened again once the menu is live, it stays open.
			UIController.Get().OpenSpinPanel();
			Assert.True(Active("Canvas/Panels/SpinPanel"));
			// Marks today's free spin as taken so the next start opens the panel with it gone.
			DailyLotteryReward.HasUsedNormalSpin = true;
			Restart();
			Assert.True(Active("Canvas/Panels/SpinPanel"));
			Assert.True(Find("Canvas/UI/Menu/Spin").GetComponent<Toggle>().isOn);
			// Today's free spin, taken before, is gone before the first command.
			Assert.StartsWith("can't", Program.Click(Find("Canvas/Panels/SpinPanel/SpinButton")));
			Restart();
			// The third start does not open the panel.
			Assert.False(Active("Canvas/Panels/SpinPanel"));
		}

		[Fact]
		public void TimeAwayIsPaidInCoinsOnTheNextStart()
		{
			StartGame();
			Assert.False(Active("Canvas/Panels/CoinPanel"));
			UnityEngine.Object.DestroyImmediate(Scene.Root);
			GDEUserDataData user = Main.Sington().GetUserData();
			// Moving the leave time back by 600 pays 59 to 61 coins, about one for every 10.
			user.lastLeaveGameTime -= 600;
			Restart();
			Assert.True(Active("Canvas/Panels/CoinPanel"));
			Assert.Equal(Language.GetCoinByOnhook, Text("Canvas/Panels/CoinPanel/infoText"));
			Assert.InRange(int.Parse(Text("Canvas/Panels/CoinPanel/coinText")), 59, 61);
		}
	}
}
