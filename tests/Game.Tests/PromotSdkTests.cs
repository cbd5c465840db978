/*
 * Drives the promotion SDK manager through its public calls and checks the results against the
 * counters and records of the server that PromotExample.EnsureServer provides. Each test begins
 * with Fresh, which registers the prefabs, clears the server's failure switch, re-inits the single
 * manager and runs the engine loop until banner and interstitial report ready. OpenMoreGames and
 * Names read the more-games window back from the scene, and tests that open it close it and take
 * one engine step before ending. Server counters add up across tests, so each test reads them
 * before acting and compares against that reading afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using PromotSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The SDK's jobs, through the example's prefabs and the promotion server stand-in.
	public class PromotSdkTests
	{
		/// <summary>
		/// Read through PromotExample.EnsureServer on every access rather than kept in a field.
		/// </summary>
		static PromotServer.Server server { get { return PromotExample.EnsureServer(); } }

		// The manager is created once per process, as in the game; each test starts it afresh.
		internal static PromotSystemManagers Fresh()
		{
			PromotPrefabs.Register();
			// A test that set Failing and then stopped on a failed assertion would otherwise leave
			// every later Init talking to a failing server.
			server.Failing = false;
			PromotSystemManagers manager = PromotSystemManagers.Instance();
			manager.Init();
			// A setup that never becomes ready fails here, within the RunUntil limit of 10,
			// instead of surfacing as an odd failure in the test's own checks.
			Assert.True(EngineLoop.RunUntil(() => manager.IsPromotBannerReady() && manager.IsPromotInterstitialReady(), 10));
			return manager;
		}

		static PromotMoregames OpenMoreGames(PromotSystemManagers manager)
		{
			Assert.True(manager.OpenPromotMoreGames(false));
			// Runs the loop for 1 so the window is built and filled before it is looked up;
			// FindObjectOfType gives null if it never opened.
			EngineLoop.Run(1);
			return UnityEngine.Object.FindObjectOfType<PromotMoregames>();
		}

		static string[] Names(PromotScrollList list)
		{
			// Items without a game stay in the list but inactive, so only the active ones are
			// counted, in list order, as the player sees them.
			return list.items.Where(i => i.gameObject.activeSelf).Select(i => i.gameName.text).ToArray();
		}

		[Fact]
		public void StartSendsTheStartEventAndLoadsThePromotedGames()
		{
			// Read before Fresh because Init sends the start event.
			int starts = server.StartEvents;
			PromotSystemManagers manager = Fresh();
			Assert.Equal(starts + 1, server.StartEvents);
			Assert.True(manager.enablePromot);
			string[] games = null;
			// Fresh has already waited for the data, so the callback runs before this call returns
			// and games is set for the next line.
			manager.GetPromotGameInfos(null, list => games = list.Select(g => g.name).ToArray());
			Assert.Equal(new[] { "Rocket Run", "Tile Quest" }, games);
		}

		[Fact]
		public void RequestsCarryTheCurrentTimeInMilliseconds()
		{
			PromotExample.EnsureServer();
			// The first MoveNext creates the WWW whose url holds the timestamp; the request is
			// left unfinished so the connector is still busy for the next one.
			System.Collections.IEnumerator request = ServerConnector.RequestGamePromotFlag("com.example", PromotPlatformType.Android, null, null);
			request.MoveNext();
			string url = ((WWW)request.Current).url;
			// A checked request while another is out fails at once and sends nothing.
			string failed = null;
			System.Collections.IEnumerator second = ServerConnector.RequestGamePromotFlag("com.example", PromotPlatformType.Android, r => Assert.Fail("sent"), e => failed = e);
			// MoveNext returning false means the second request ended without yielding a WWW; only
			// its error callback ran, with the busy message.
			Assert.False(second.MoveNext());
			Assert.Equal("Wait For Last One Request", failed);
			Assert.True(ServerConnector.inActioning);
			// Runs the first request to its end so it is not left open for later tests.
			while (request.MoveNext()) { }
			long stamp = long.Parse(System.Text.RegularExpressions.Regex.Match(url, "timestamp=(\\d+)").Groups[1].Value);
			// A stamp in seconds would be about a thousand times smaller and fall below the lower
			// bound; the lower bound allows one minute between building the url and this check.
			Assert.InRange(stamp, DateTimeOffset.UtcNow.AddMinutes(-1).ToUnixTimeMilliseconds(), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		}

		[Fact]
		public void BannerIsLaidOutAtTheAskedEdgeAndHiddenWhileLocked()
		{
			PromotSystemManagers manager = Fresh();
			manager.ShowBannerAd(new PromotBannerShowOptions(PromotBannerPosition.Top, PromotBannerType.Banner));
			PromotBanner banner = UnityEngine.Object.FindObjectOfType<PromotBanner>();
			RectTransform rect = banner.detailItem.rectTransform;
			// Compared through ToString so tiny float differences in the computed rect do not fail
			// the check.
			Assert.Equal(new Vector2(432, 100).ToString(), rect.rect.size.ToString());
			Assert.Equal(new Vector2(0.5f, 1), rect.anchorMin);
			// The offset is half the banner's height of 100, inward from the top edge; at the
			// bottom it is +50.
			Assert.Equal(new Vector2(0, -50), rect.anchoredPosition);
			Assert.NotEqual("", banner.detailItem.gameName.text);

			// Showing again with another position moves the same rect rather than making a second
			// banner.
			manager.ShowBannerAd(new PromotBannerShowOptions(PromotBannerPosition.Botton, PromotBannerType.Banner));
			Assert.Equal(new Vector2(0.5f, 0), rect.anchorMin);
			Assert.Equal(new Vector2(0, 50), rect.anchoredPosition);

			GameObject owner = new GameObject("LockOwner");
			PromotSystemManagers.LockBanner(owner);
			// LockBanner is static and hides the banner for as long as the owner object lives.
			Assert.False(banner.gameObject.activeSelf);
			Assert.False(PromotSystemManagers.IsInShowingBanner());
			// A destroyed lock owner no longer keeps the banner hidden.
			UnityEngine.Object.DestroyImmediate(owner);
			Assert.True(PromotSystemManagers.IsInShowingBanner());
			// Hidden so the banner does not stay on screen into the next test.
			manager.HideBannerAd();
		}

		[Fact]
		public void InterstitialShowsOnlyOnceItsImagesAreIn()
		{
			PromotSystemManagers manager = Fresh();
			// A second Init clears the readiness Fresh waited for, so the next show finds nothing
			// ready and creates no interstitial.
			manager.Init();
			manager.ShowInterstitialAds();
			Assert.Null(UnityEngine.Object.FindObjectOfType<PromotInterstital>());

			Assert.True(EngineLoop.RunUntil(() => manager.IsPromotInterstitialReady(), 10));
			manager.ShowInterstitialAds();
			PromotInterstital ad = UnityEngine.Object.FindObjectOfType<PromotInterstital>();
			// The first promoted game, the same one that heads the list checked in the start test.
			Assert.Equal("Rocket Run", ad.detailItem.gameName.text);
			Assert.NotNull(ad.detailItem.imageInfos[0].image.sprite);
			// Press returns true when the button took the press; closing deactivates the ad rather
			// than destroying it.
			Assert.True(PromotExample.Press(ad.transform.Find("Root/Close")));
			Assert.False(ad.gameObject.activeSelf);
		}

		[Fact]
		public void MoreGamesPagesTheOtherGamesToTheirEnd()
		{
			PromotSystemManagers manager = Fresh();
			PromotMoregames more = OpenMoreGames(manager);
			// Tab 0 lists the promoted games and tab 1 the others.
			Assert.Equal(new[] { "Rocket Run", "Tile Quest" }, Names(more.taps[0].scrollList));
			Assert.True(PromotExample.Press(more.taps[1].tapButton.transform));
			EngineLoop.Run(1);
			Assert.Same(more.taps[1], more.currentTap);
			Assert.False(more.taps[0].tapWindow.gameObject.activeSelf);
			PromotScrollList others = more.taps[1].scrollList;
			Assert.Equal(new[] { "Snow Slide", "Word Garden" }, Names(others));
			// Each press on the load-more flag asks for the next page; at most 5 presses, so a
			// list that never reports all loaded fails at the next assert instead of looping.
			for (int i = 0; i < 5 && !others.hasLoadAllContent; i++)
			{
				Assert.True(PromotExample.Press(others.dragToLoadMoreContentFlag.transform));
				EngineLoop.Run(0.5f);
			}
			Assert.Equal(new[] { "Snow Slide", "Word Garden", "Pixel Farm" }, Names(others));
			Assert.True(others.hasLoadAllContentFlag.activeSelf);
			Assert.False(others.dragToLoadMoreContentFlag.activeSelf);
			// Past the end, a page that starts beyond the games is empty.
			System.Collections.Generic.List<PromotResponseBodyGameInfoAndResource> page = null;
			// A page starting at 100 is past the three other games; isDone being true shows the
			// call completed before returning.
			Assert.True(manager.GetUnPromotGameInfos(null, l => page = l, 100).isDone);
			Assert.Empty(page);

			// A new list replaces what is shown: none shows the empty marker, and a fresh one can
			// load more again.
			others.SetInfos(new System.Collections.Generic.List<PromotResponseBodyGameInfoAndResource>());
			Assert.Empty(Names(others));
			Assert.True(others.emptyItemFlag.activeSelf);
			// Reuses tab 0's game list as the fresh one.
			others.SetInfos(more.taps[0].scrollList.infos);
			Assert.Equal(new[] { "Rocket Run", "Tile Quest" }, Names(others));
			Assert.False(others.emptyItemFlag.activeSelf);
			// SetInfos clears the all-loaded state, so the load-more flag shows again.
			Assert.True(others.dragToLoadMoreContentFlag.activeSelf);

			// With no current tap, the instant and the sliding change both bring a window in.
			more.currentTap = null;
			more.ChangeToTap(more.taps[0], true);
			Assert.Equal(more.centerShowPosition, more.taps[0].tapWindow.anchoredPosition);
			more.currentTap = null;
			more.ChangeToTap(more.taps[1], false);
			EngineLoop.Run(1);
			Assert.Equal(more.centerShowPosition, more.taps[1].tapWindow.anchoredPosition);
			more.Close();
			// One step after Close so the window is gone before the next test looks for one.
			EngineLoop.Step();
		}

		[Fact]
		public void ClicksAreSentAtMostOnceAMinuteAndKeptAfterAFailedSend()
		{
			PromotSystemManagers manager = Fresh();
			PromotMoregames more = OpenMoreGames(manager);
			PromotDetailFillItem game = more.taps[0].scrollList.items[0];
			// Runs 61 so more than a minute has passed since any earlier send and the
			// once-a-minute limit is open.
			EngineLoop.Run(61);
			int clicks = server.ClickEvents;

			server.Failing = true;
			// With the server failing, the click reaches no counter.
			game.SendClickPromotEvent();
			EngineLoop.Step();
			Assert.Equal(clicks, server.ClickEvents);
			server.Failing = false;
			// Even with the server back, a second click inside the same minute is only queued.
			game.SendClickPromotEvent();
			EngineLoop.Step();
			Assert.Equal(clicks, server.ClickEvents);
			// Wiring.Get reads the private field by name; both ids, the failed one and the queued
			// one, are still held.
			Assert.Equal(2, ((System.Collections.IList)Wiring.Get(manager, "currentClickEventIds")).Count);

			EngineLoop.Run(61);
			int clicked = server.Clicked.Count;
			game.SendClickPromotEvent();
			EngineLoop.Step();
			Assert.Equal(clicks + 1, server.ClickEvents);
			// After the next minute one send carries all three ids: one click event, three
			// recorded clicks.
			Assert.Equal(clicked + 3, server.Clicked.Count);
			more.Close();
			EngineLoop.Step();
		}

		[Fact]
		public void TappingAGameReportsTheClickAndOpensItsStorePage()
		{
			PromotMoregames more = OpenMoreGames(Fresh());
			PromotDetailFillItem game = more.taps[0].scrollList.items[1];
			EngineLoop.Run(61);
			int clicks = server.ClickEvents;
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// Output is captured to see the OpenURL line and restored in finally, so a failing
			// press cannot leave the console redirected.
			Console.SetOut(output);
			try { Assert.True(PromotExample.Press(game.payforDownLoadButtons[0].transform)); }
			finally { Console.SetOut(console); }
			// Item 1 is Tile Quest; the store link uses its package id.
			Assert.Contains("OpenURL: market://details?id=com.example.tilequest", output.ToString());
			EngineLoop.Step();
			Assert.Equal(clicks + 1, server.ClickEvents);
			// A view without a paid button still fills a paid game.
			game.payforDownLoadButtons.Clear();
			// With no paid button left, FillInfo must still keep the free button hidden for this
			// game.
			game.FillInfo(game.gameInfo);
			Assert.False(game.freeDownLoadButtons[0].activeSelf);
			more.Close();
			EngineLoop.Step();
		}
	}
}
