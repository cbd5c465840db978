/*
 * Builds the SDK's four prefabs in code under one inactive holder and registers each with
 * Resources under its object name, so the SDK loads them as it would from a Resources folder.
 * Register does the work once, and every later call returns at the root check. Private fields and
 * the nested private preset type are reached through Wiring's reflection helpers Get and Set.
 * Buttons are wired with persistent listeners that name the target method, so a click travels
 * through the same event chain a saved prefab would use.
 */
using System;
using System.Collections;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
	// The SDK's four prefabs, as its Resources folder would hold them: PromotSystemManagers,
	// PromotBanner, PromotInterstital and PromotMoregames.
	public static class PromotPrefabs
	{
		static Transform root;

		public static void Register()
		{
			// Makes Register idempotent; both Scene.Build and PromotExample.Run call it.
			if (root != null) return;
			GameObject holder = new GameObject("Prefabs");
			// The holder is made inactive before anything is added, so the templates under it stay
			// inactive, and Unity runs no Awake or OnEnable on them while they sit there.
			holder.SetActive(false);
			root = holder.transform;

			PromotSystemManagers manager = Add<PromotSystemManagers>("PromotSystemManagers", root);
			// Only Icon and InterstitialHouseAd resources are listed, the two types the detail
			// views below display.
			Set(manager, "promotListResourceTypes", new[] { PromotResourceType.Icon, PromotResourceType.InterstitialHouseAd });
			manager.maxExpiresResourceUrlCount = 3;
			// debugFlag is true only when PROMOT_DEBUG is exactly "1".
			Set(manager, "debugFlag", Environment.GetEnvironmentVariable("PROMOT_DEBUG") == "1");
			Register(manager.gameObject);
			Register(Banner());
			Register(Interstitial());
			Register(Moregames());
		}

		static void Register(GameObject prefab) { Resources.Register(prefab.name, prefab); }

		static GameObject Banner()
		{
			PromotBanner banner = Add<PromotBanner>("PromotBanner", root);
			banner.gameObject.AddComponent<CanvasScaler>();
			banner.itemRoot = Node("Root", banner.transform);
			banner.detailItem = Detail("Detail", banner.itemRoot.transform, PromotResourceType.Icon);
			// The preset type is a non-public nested class, so it is found and created through
			// reflection, with true allowing its non-public constructor.
			Type preset = typeof(PromotBanner).GetNestedType("PromotBannerSizePreset", System.Reflection.BindingFlags.NonPublic);
			// Adds one preset per banner type to each orientation list. For example, SmartBanner
			// in portrait gets lengthRation 1 and heightPreset 100, while Banner in landscape gets
			// 0.6 and 80.
			foreach (string list in new[] { "bannerSizePortraitPreset", "bannerSizeLandscapePreset" })
			{
				IList presets = (IList)Get(banner, list);
				foreach (PromotBannerType type in Enum.GetValues(typeof(PromotBannerType)))
				{
					object p = Activator.CreateInstance(preset, true);
					Set(p, "type", type);
					Set(p, "lengthRation", type == PromotBannerType.SmartBanner ? 1f : 0.6f);
					Set(p, "heightPreset", list.Contains("Portrait") ? 100f : 80f);
					presets.Add(p);
				}
			}
			return banner.gameObject;
		}

		static GameObject Interstitial()
		{
			PromotInterstital ad = Add<PromotInterstital>("PromotInterstital", root);
			ad.itemRoot = Node("Root", ad.transform);
			ad.detailItem = Detail("Detail", ad.itemRoot.transform, PromotResourceType.InterstitialHouseAd, PromotResourceType.Icon);
			// The Close button calls SetActive(false) on the interstitial's own object, hiding the
			// whole ad.
			Button("Close", ad.itemRoot.transform, ad.gameObject, "SetActive", false);
			return ad.gameObject;
		}

		static GameObject Moregames()
		{
			PromotMoregames more = Add<PromotMoregames>("PromotMoregames", root);
			more.gameObject.AddComponent<CanvasScaler>();
			more.tweenDuration = 0.3f;
			more.hideTweenType = more.showTweenType = DG.Tweening.Ease.OutQuad;
			more.leftSideHideTransform = Node("LeftHide", more.transform).GetComponent<RectTransform>();
			// The hide positions lie 720 units left and right of the center, which the show and
			// hide tweens move between.
			more.leftSideHideTransform.anchoredPosition = new Vector2(-720, 0);
			more.centerShowTransform = Node("Center", more.transform).GetComponent<RectTransform>();
			more.rightSideHideTransform = Node("RightHide", more.transform).GetComponent<RectTransform>();
			more.rightSideHideTransform.anchoredPosition = new Vector2(720, 0);
			Button("Close", more.transform, more, "Close");
			// Tap indexes 0 and 1 match their order in taps; PromotExample reads tap 0 as the
			// promoted games and tap 1 as the other games.
			more.taps.Add(Tap<PromotScrollList_PromotGames>(more, 0, "Promoted"));
			more.taps.Add(Tap<PromotScrollList_UnPromotGames>(more, 1, "MoreGames"));
			return more.gameObject;
		}

		static PromotMoregamesTap Tap<T>(PromotMoregames more, int index, string name) where T : PromotScrollList
		{
			PromotMoregamesTap tap = new PromotMoregamesTap { tapIndex = index };
			tap.tapButton = Add<PromotMoregameTapButton>("Tap" + name, more.transform);
			tap.tapButton.stateLable = Label("Label", tap.tapButton.transform, name);
			// A click runs Button.onClick, then tapButton.InvokeClickEvent, then onClickEvent, and
			// finally more.OnTapClick.
			tap.tapButton.onClickEvent.AddPersistentListener(more, "OnTapClick");
			tap.tapButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(tap.tapButton, "InvokeClickEvent");
			tap.tapWindow = Node("Window" + name, more.transform).GetComponent<RectTransform>();
			tap.tapWindow.sizeDelta = new Vector2(720, 1000);
			T list = tap.tapWindow.gameObject.AddComponent<T>();
			tap.scrollList = list;
			list.scrollRect = Add<ScrollRect>("Scroll", tap.tapWindow);
			list.scrollRect.horizontal = false;
			list.scrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1000);
			list.scrollRect.content = Node("Content", list.scrollRect.transform).GetComponent<RectTransform>();
			list.itemParent = Node("Items", list.scrollRect.content).GetComponent<RectTransform>();
			list.layoutGroup = list.itemParent.gameObject.AddComponent<VerticalLayoutGroup>();
			// The item template is a detail view under itemParent; its LayoutElement gives each
			// item at least 700 by 120 in the vertical layout.
			list.itemPrefab = Detail("Item", list.itemParent, PromotResourceType.Icon);
			LayoutElement size = list.itemPrefab.gameObject.AddComponent<LayoutElement>();
			size.minWidth = 700;
			size.minHeight = 120;
			list.emptyItemFlag = Label("Empty", tap.tapWindow, "No games yet").gameObject;
			// LoadMore is a button calling LoadNextPage; PromotExample presses it to page through
			// a list.
			list.dragToLoadMoreContentFlag = Button("LoadMore", tap.tapWindow, list, "LoadNextPage").gameObject;
			list.hasLoadAllContentFlag = Label("AllLoaded", tap.tapWindow, "All games loaded").gameObject;
			return tap;
		}

		// One game's view: its images, name, rating, installs, price and the download buttons, whose
		// click reports the click and opens the game's store page.
		static PromotDetailFillItem Detail(string name, Transform parent, params PromotResourceType[] images)
		{
			PromotDetailFillItem d = Add<PromotDetailFillItem>(name, parent);
			foreach (PromotResourceType type in images)
				d.imageInfos.Add(new PromotDetailFillItem.ImageInfo { resourceType = type, image = Add<Image>(type.ToString(), d.transform) });
			d.gameName = Label("Name", d.transform, "");
			d.rating_value = Add<Image>("Rating", d.transform);
			d.rating_Count = Label("RatingCount", d.transform, "");
			d.install = Label("Install", d.transform, "");
			d.price = Label("Price", d.transform, "");
			// Both buttons raise onClickEvent through InvokeClickEvent. Its two listeners run in
			// the order added, so the click event is sent before the store page opens.
			d.freeDownLoadButtons.Add(Button("Free", d.transform, d, "InvokeClickEvent").gameObject);
			d.payforDownLoadButtons.Add(Button("Buy", d.transform, d, "InvokeClickEvent").gameObject);
			d.onClickEvent.AddPersistentListener(d, "SendClickPromotEvent");
			d.onClickEvent.AddPersistentListener(d, "OpenPromotItem");
			return d;
		}
	}
}
