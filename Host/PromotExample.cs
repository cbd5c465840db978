/*
 * Drives the promotion SDK through a scripted session and prints what it shows. It makes sure a
 * promotion server address is set, registers the SDK prefabs, and waits until both the banner and
 * interstitial lists are ready. It then shows banners at the top and bottom, locks and unlocks the
 * banner, shows an interstitial, opens the more-games window, pages through the other games, and
 * taps games. Finally it prints the events that the locally started server counted. EngineLoop
 * advances frames and time between these steps, so each FindObjectOfType lookup comes after a Step
 * or Run that lets the requested view be created.
 */
using System;
using System.Linq;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	// The SDK's short example: start, banner, interstitial, "more games", a tap on a game.
	public static class PromotExample
	{
		static PromotServer.Server server;

		// Starts the promotion server stand-in on a free loopback port unless PROMOT_SERVER names one;
		// returns the one started here, if any.
		public static PromotServer.Server EnsureServer()
		{
			// When PROMOT_SERVER is already set, nothing is started and the field keeps what it
			// held, which is null on a first call, so Run then skips the counters and Dispose.
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROMOT_SERVER")))
			{
				return server;
			}
			// Port 0 leaves the port choice to the server; the game list is read from games.json
			// beside the executable.
			server = new PromotServer.Server(System.IO.Path.Combine(AppContext.BaseDirectory, "games.json"), 0);
			// Publishing the address makes the SDK read it as if set externally, and makes any
			// later EnsureServer call return at the check above.
			Environment.SetEnvironmentVariable("PROMOT_SERVER", server.Address);
			Console.WriteLine("Started the promotion server stand-in on " + server.Address);
			return server;
		}

		public static void Run()
		{
			EnsureServer();
			PromotPrefabs.Register();
			PromotSystemManagers manager = PromotSystemManagers.Instance();
			// Both lists must be ready; 10 is the limit passed to EngineLoop, and false means it
			// ran out first.
			bool ready = EngineLoop.RunUntil(() => manager.IsPromotBannerReady() && manager.IsPromotInterstitialReady(), 10);
			Console.WriteLine("== lists loaded: " + ready + ", promotion enabled: " + manager.enablePromot);
			if (!ready)
			{
				Console.WriteLine("== the game lists did not load; the example ends");
				return;
			}

			foreach (PromotBannerPosition position in new[] { PromotBannerPosition.Top, PromotBannerPosition.Botton })
			{
				manager.ShowBannerAd(new PromotBannerShowOptions(position, PromotBannerType.Banner));
				// One step lets the banner be created before it is looked up.
				EngineLoop.Step();
				PromotBanner banner = UnityEngine.Object.FindObjectOfType<PromotBanner>();
				RectTransform rect = banner.detailItem.rectTransform;
				Console.WriteLine("== banner at " + position + ": " + banner.detailItem.gameName.text + ", size " + rect.rect.size + ", anchor " + rect.anchorMin + ", position " + rect.anchoredPosition);
			}
			// Prints IsInShowingBanner once while locked and once after unlocking, using the
			// manager's object as the lock owner.
			PromotSystemManagers.LockBanner(manager.gameObject);
			Console.WriteLine("== banner locked, showing: " + PromotSystemManagers.IsInShowingBanner());
			PromotSystemManagers.UnLockBanner(manager.gameObject);
			Console.WriteLine("== banner unlocked, showing: " + PromotSystemManagers.IsInShowingBanner());

			manager.ShowInterstitialAds();
			EngineLoop.Step();
			PromotInterstital ad = UnityEngine.Object.FindObjectOfType<PromotInterstital>();
			Console.WriteLine("== interstitial: " + (ad == null ? "none" : ad.detailItem.gameName.text));

			manager.OpenPromotMoreGames(false);
			EngineLoop.Run(1);
			PromotMoregames more = UnityEngine.Object.FindObjectOfType<PromotMoregames>();
			PrintList("promoted games", more.taps[0].scrollList);
			// Switching to tap 1 and running a second lets the other-games list fill before it is
			// printed.
			Press(more.taps[1].tapButton.transform);
			EngineLoop.Run(1);
			PromotScrollList others = more.taps[1].scrollList;
			PrintList("other games", others);
			// At most 5 load-more presses, stopping early once hasLoadAllContent is true; each
			// waits half a second for the page.
			for (int i = 0; i < 5 && !others.hasLoadAllContent; i++)
			{
				Press(others.dragToLoadMoreContentFlag.transform);
				EngineLoop.Run(0.5f);
				PrintList("other games, next page", others);
			}
			Console.WriteLine("== all other games loaded: " + others.hasLoadAllContentFlag.activeSelf);

			// Relies on the other-games list having at least one item after loading.
			Console.WriteLine("== tap on " + others.items[0].gameName.text);
			TapGame(others.items[0]);
			Console.WriteLine("== publisher page");
			manager.OpenPromotMoreGames(true);

			// Events go out at most once a minute.
			EngineLoop.Run(61);
			// Taps the first promoted game after waiting past that interval, so this click is
			// reported too.
			Console.WriteLine("== tap on " + more.taps[0].scrollList.items[0].gameName.text + " a minute later");
			Press(more.taps[0].tapButton.transform);
			EngineLoop.Run(1);
			TapGame(more.taps[0].scrollList.items[0]);
			EngineLoop.Run(1);
			// The server is non-null only when EnsureServer started it in this process.
			if (server != null)
				Console.WriteLine("== server received: " + server.StartEvents + " start, " + server.ShowEvents + " show (" + server.Shown.Count + " resources), " + server.ClickEvents + " click (" + server.Clicked.Count + " resources)");
			if (server != null) server.Dispose();
		}

		static void TapGame(PromotDetailFillItem item)
		{
			// Uses the first active button, free ones before paid ones; First throws if none of
			// them is active.
			Transform button = item.freeDownLoadButtons.Concat(item.payforDownLoadButtons).First(b => b.activeSelf).transform;
			Press(button);
		}

		public static bool Press(Transform t) { return t.GetComponent<Button>().Press(); }

		static void PrintList(string title, PromotScrollList list)
		{
			// Only active items are printed, so unused list entries do not appear.
			Console.WriteLine("== " + title + ": " + string.Join(", ", list.items.Where(i => i.gameObject.activeSelf)
				.Select(i => i.gameName.text + " " + i.price.text + " " + i.install.text)));
		}
	}
}
