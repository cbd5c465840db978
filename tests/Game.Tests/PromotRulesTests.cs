/*
 * Tests the rules of PromotSystem that need no scene: JsonCustom's import and its ok flag,
 * PromotPlatForm's store URL conversion, PromotResourceInfoLoader's MD5 check and sprite,
 * PromotScrollList's size arithmetic, and the id copy kept by PromotEventBodyPromotIDs. The scroll
 * list and event tests build small GameObjects by hand, the former through Wiring. PngOf makes the
 * few header bytes that the loader test feeds in.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Host;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The SDK's own rules: JSON import, store URLs, the download check, the scroll list's sizes.
	public class PromotRulesTests
	{
		[Fact]
		public void JsonImportAcceptsServerFormsAndFlagsBadInput()
		{
			bool ok = false;
			// The ref ok overload reports whether the import succeeded; 1, as a number or as the
			// string "1", reads as true, and 2 reads as false.
			var flag = JsonCustom.ToObject<PromotResponseBodyPromotFlag>("{\"code\":\"0000\",\"enable_promote_other\":1}", ref ok);
			Assert.True(ok);
			Assert.True(flag.enable_promote_other);
			Assert.True(JsonCustom.ToObject<PromotResponseBodyPromotFlag>("{\"enable_promote_other\":\"1\"}").enable_promote_other);
			Assert.False(JsonCustom.ToObject<PromotResponseBodyPromotFlag>("{\"enable_promote_other\":2}").enable_promote_other);

			var game = JsonCustom.ToObject<PromotResponseBodyGameInfoAndResource>(
				"{\"rating_value\":\"4.5\",\"resources\":[{\"resource_type\":\"1\"},{\"resource_type\":0}]}", ref ok);
			Assert.True(ok);
			Assert.Equal(4.5, game.rating_value);
			// The server's decimal point holds on a device whose locale writes a comma.
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// German formatting uses a comma for decimals, and the finally block restores the
			// culture for the tests that follow.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try { Assert.Equal(4.5, JsonCustom.ToObject<PromotResponseBodyGameInfoAndResource>("{\"rating_value\":\"4.5\"}").rating_value); }
			finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
			Assert.Equal(PromotResourceType.InterstitialHouseAd, game.resources[0].resource_type);
			Assert.Equal(PromotResourceType.Icon, game.resources[1].resource_type);

			// A resource_type of 9 matches no PromotResourceType, so the whole object comes back
			// null and ok is false.
			Assert.Null(JsonCustom.ToObject<PromotResponseBodyGameInfoAndResource>("{\"resources\":[{\"resource_type\":9}]}", ref ok));
			Assert.False(ok);
			JsonCustom.ToObject<PromotResponseBodyMessage>("not json", ref ok);
			Assert.False(ok);
		}

		[Fact]
		public void StoreUrlsAndIdsConvertForBothPlatforms()
		{
			string app = "https://play.google.com/store/apps/details?id=com.example.game";
			Assert.Equal("com.example.game", PromotPlatForm.GetTargetId(app, PromotPlatformType.Android));
			Assert.Equal("market://details?id=com.example.game", PromotPlatForm.OpenMarketPage(app, PromotPlatformType.Android));
			Assert.Equal("market://search?q=pub:Example+Studio",
				PromotPlatForm.OpenMarketPage("https://play.google.com/store/apps/developer?id=Example+Studio", PromotPlatformType.Android));
			// A publisher id has no store-app form on Android, so the browser form is kept.
			Assert.Equal("https://play.google.com/store/apps/dev?id=123",
				PromotPlatForm.OpenMarketPage("https://play.google.com/store/apps/dev?id=123", PromotPlatformType.Android));
			Assert.Equal("itms://itunes.apple.com/app/id42",
				PromotPlatForm.OpenMarketPage("https://itunes.apple.com/us/app/id42", PromotPlatformType.IOS));
			Assert.Equal("42", PromotPlatForm.GetTargetId("https://itunes.apple.com/us/app/id42", PromotPlatformType.IOS));
			// Unknown input is opened as it is; nothing is opened for none.
			Assert.Equal("com.other", PromotPlatForm.OpenMarketPage("com.other", PromotPlatformType.IOS));
			Assert.Null(PromotPlatForm.OpenMarketPage(null, PromotPlatformType.Android));
		}

		[Fact]
		public void DownloadIsKeptOnlyWhenItsMd5Matches()
		{
			byte[] data = Encoding.ASCII.GetBytes("image");
			string md5 = System.Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
			Assert.True(PromotResourceInfoLoader.CheckMd5(data, md5));
			// The hex comparison is case-sensitive: only the lowercase digest matches.
			Assert.False(PromotResourceInfoLoader.CheckMd5(data, md5.ToUpperInvariant()));

			var loader = new PromotResourceInfoLoader(new PromotResponseBodyResourceInfo { resource_id = "r1", md5 = md5 });
			// The state is set by hand, and bytes that don't hash to the expected md5 give no
			// sprite.
			loader.state = PromotResourceInfoLoaderState.Success;
			loader.SetData(Encoding.ASCII.GetBytes("other"));
			Assert.Null(loader.GetSprite());
			loader.SetData(PngOf(3, 2));
			loader.resourceInfo.md5 = "";
			loader.SetData(PngOf(3, 2));
			// The texture takes the size that PngOf wrote into the header: 3 by 2.
			Assert.Equal(3, loader.GetSprite().texture.width);
			Assert.Equal(2, loader.GetSprite().texture.height);
		}

		[Fact]
		public void ScrollListSizesFollowCountSpacingAndPadding()
		{
			// Both results fit count × size + (count − 1) × spacing + padding: 500 + 40 + 20 =
			// 560, and 0 − 10 + 20 = 10.
			Assert.Equal(560f, PromotScrollList.GetMinLayoutSize(5, 100, 10, 20));
			Assert.Equal(10f, PromotScrollList.GetMinLayoutSize(0, 100, 10, 20));
			// The count is the largest whose minimum size fits: 4 items need 450 of 500 and 5
			// would need 560, while one item needs 100 of 90, so the count is 0.
			Assert.Equal(4, PromotScrollList.GetMaxElementCount(500, 100, 10, 20));
			Assert.Equal(0, PromotScrollList.GetMaxElementCount(90, 100, 10, 0));

			// A vertical grid not yet as wide as a cell holds one a row: 3 games, 3 rows.
			GameObject go = new GameObject("Grid", typeof(RectTransform));
			go.SetActive(false);
			PromotScrollList list = go.AddComponent<PromotScrollList>();
			list.scrollRect = Wiring.Add<ScrollRect>("Scroll", go.transform);
			list.scrollRect.horizontal = false;
			list.scrollRect.content = Wiring.Node("Content", list.scrollRect.transform).GetComponent<RectTransform>();
			list.itemParent = Wiring.Node("Items", list.scrollRect.content).GetComponent<RectTransform>();
			// A width of 50 is under the 100 minimum width, so each row holds one game, and three
			// rows of 100 with the grid's zero spacing and padding make 300.
			list.itemParent.sizeDelta = new Vector2(50, 0);
			list.layoutGroup = list.itemParent.gameObject.AddComponent<GridLayoutGroup>();
			list.layoutElementPreset = go.AddComponent<LayoutElement>();
			list.layoutElementPreset.minWidth = list.layoutElementPreset.minHeight = 100;
			list.infos.AddRange(new[] { new PromotResponseBodyGameInfoAndResource(), new PromotResponseBodyGameInfoAndResource(), new PromotResponseBodyGameInfoAndResource() });
			list.CaculateScrollContentSize();
			Assert.Equal(300f, list.scrollRect.content.rect.height);
			UnityEngine.Object.DestroyImmediate(go);
		}

		[Fact]
		public void EventBodyKeepsTheIdsItWasMadeWith()
		{
			PromotDetailFillItem item = new UnityEngine.GameObject("Item").AddComponent<PromotDetailFillItem>();
			item.gameInfo = new PromotResponseBodyGameInfoAndResource { game_id = "g1" };
			item.resource_ids.Add("r1");
			PromotEventBodyPromotIDs body = new PromotEventBodyPromotIDs(item);
			// The body copies the id list when it is built, so changing the item's list afterwards
			// leaves the body with r1.
			item.resource_ids.Clear();
			item.resource_ids.Add("r2");
			Assert.Equal(new[] { "r1" }, body.resource_ids);
		}

		/// <summary>
		/// Builds only a PNG signature and IHDR header: width and height fill the low byte of their
		/// four-byte big-endian fields at 19 and 23, so only 0 to 255 survive the byte cast, and
		/// every other byte stays zero.
		/// </summary>
		internal static byte[] PngOf(int width, int height)
		{
			byte[] png = new byte[33];
			new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
			png[19] = (byte)width;
			png[23] = (byte)height;
			return png;
		}
	}
}
