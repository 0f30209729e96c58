/*
 * Tests for the bridge to the Android side, the language and bundle settings, paging, weighted
 * dice, the scene helpers and debug logging. Each test that changes a static setting
 * (Property.release, Property.BundleIndex, the UI culture, logging) puts it back in a finally
 * block, so the next test again sees release mode, bundle 1 and English. Play.Start begins a run,
 * and Play.Output collects the printed text that the asserts search by substring.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class BridgeTests {
	[Fact]
	public void InReleaseEachCallReachesTheAndroidSide() {
		Play.Start(online: false);
		// AndroidSide keeps the argument of setScreenLockMode under "ScreenLockMode", so the
		// getter reads back false; with nothing set, the Android side answers "true".
		Native.setScreenLockMode(false);
		Assert.False(Native.getScreenLockMode());
		Assert.False(Native.IsConnectedNetwork());
		Assert.False(Native.IsAdsRemoved());
		Assert.True(Native.IsDailyPresentEnable());
		Assert.NotEqual(DateTime.MinValue, Native.GetApplicationBootTime());
		Assert.True(Native.IsNativeTimeReceived());
		Native.TrackLevelCount(3);
		Native.RequestPurchase(ItemShop.ITEMINDEX_COIN1);
		Native.agecheck();
		string output = Play.Output.ToString();
		Assert.Contains("AnalyticsHelper.trackPageView(/L/3)", output);
		Assert.Contains("InAppBillingHelper.requestMarket(1)", output);
		Assert.DoesNotContain("KoreanHelper", output);
		// requestMarket on the Android side buys nothing and never calls back, so the purchase
		// request leaves the coins at 0.
		Assert.Equal(0, GameData.GetCoin());
		// Bundle index 2 is the Korean bundle (jp.brarovik.krfighting in the theory below), and
		// only there does agecheck reach KoreanHelper.
		Property.BundleIndex = 2;
		try {
			Property.init();
			Native.agecheck();
			Assert.Contains("KoreanHelper.agecheck()", Play.Output.ToString());
		} finally {
			Property.BundleIndex = 1;
			Property.init();
		}
	}

	[Fact]
	public void OutsideReleaseEachCallReturnsItsOwnValue() {
		Play.Start(online: false);
		Property.release = false;
		try {
			Assert.True(Native.getScreenLockMode());
			Assert.True(Native.IsConnectedNetwork());
			Assert.True(Native.IsAdsRemoved());
			// The Android side answers 0 for this call, so the -1 shows that outside release the
			// value comes from Native itself.
			Assert.Equal(-1, Native.hasNewBrarovikRoundTrip());
			Assert.Equal(DateTime.MinValue, Native.GetApplicationBootTime());
			Native.RequestPurchase(1);
			Assert.DoesNotContain("android:", Play.Output.ToString());
		} finally {
			Property.release = true;
		}
	}

	[Theory]
	[InlineData(0, "ja-JP", 0, "jp.brarovik.fighting", "スタート")]
	[InlineData(0, "en-US", 1, "jp.brarovik.fighting", "Start")]
	[InlineData(1, "ja-JP", 1, "jp.brarovik.fighting_en", "Start")]
	[InlineData(2, "en-US", 2, "jp.brarovik.krfighting", "시작")]
	[InlineData(3, "zh-CN", 3, "jp.brarovik.cnfighting", "开始")]
	[InlineData(3, "ko-KR", 1, "jp.brarovik.cnfighting", "Start")]
	public void TheLanguageFollowsTheBundleAndTheSystem(int bundle, string culture, int language, string identifier, string start) {
		CultureInfo previous = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Property.BundleIndex = bundle;
		try {
			Property.init();
			Assert.Equal(language, Property.LanguageIndex);
			Assert.Equal(identifier, Property.BundleIdentifier);
			Assert.Equal("http://game-api.example/", Property.ApiUrl);
			Assert.Equal(start, GameString.GetString("StartTitle"));
		} finally {
			CultureInfo.CurrentUICulture = previous;
			Property.BundleIndex = 1;
			Property.init();
		}
	}

	/// <summary>
	/// Records the first item index of each page it is asked to show.
	/// </summary>
	private class Pages : PagingInterface {
		public List<int> items = new List<int>();
		public void UpdateItems(int itemIndex, int itemNumberPerPage) { items.Add(itemIndex); }
		public void setPageObjects() { }
	}

	[Fact]
	public void PagingWrapsBothWaysAndShortensTheLastPage() {
		PagingUtil paging = new PagingUtil();
		// With 15 items at 10 a page there are 2 pages. Going back from page 1 wraps to page 2,
		// which holds only items 10 to 14. Going forward from page 2 wraps to index 0. Asking for
		// page 5 lands on the last page, index 1.
		paging.init(15, 10);
		Assert.Equal("1/2", paging.getPagingText());
		Pages pages = new Pages();
		paging.changePage(-1);
		paging.UpdateItems(pages);
		Assert.Equal(new[] { 10, 11, 12, 13, 14 }, pages.items);
		Assert.Equal("2/2", paging.getPagingText());
		paging.changePage(1);
		Assert.Equal(0, paging.getCurrentPage());
		paging.setCurrentPageNumber(5);
		Assert.Equal(1, paging.getCurrentPage());

		paging = new PagingUtil();
		// With no items, moving either way keeps the page at 0.
		paging.init(0, 10);
		paging.changePage(1);
		paging.changePage(-1);
		Assert.Equal(0, paging.getCurrentPage());
	}

	[Fact]
	public void TheDicePicksByWeight() {
		int[] counts = new int[3];
		for (int i = 0; i < 3000; i++) {
			// With weights 1, 0 and 3, the expected counts over 3000 draws are 750, 0 and 2250.
			// The range 600 to 900 allows for chance, and a weight of 0 is never picked.
			counts[Util.dice(new[] { 1, 0, 3 })]++;
		}
		Assert.Equal(0, counts[1]);
		Assert.InRange(counts[0], 600, 900);
		Assert.Equal(2, Util.dice(new[] { 0, 0, 1 }));
	}

	[Fact]
	public void TheHelpersWorkOnTheScene() {
		Assert.Equal(2f, Util.GetFrameRate(1f / 30f), 3);
		Assert.Equal(1f, Util.fixRate());

		string log = Path.GetTempFileName();
		Property.logfile = log;
		// Logging is still off here, so this line writes nothing and the file holds only the two
		// lines logged afterwards, read back as UTF-16.
		Util.logger("off");
		Property.logging = true;
		try {
			Util.logger("first");
			Util.logger("second");
		} finally {
			Property.logging = false;
		}
		Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(log, Encoding.Unicode));

		Play.Start();
		GameObject model = Play.Menu<Transform>("MainMenu").Find("PlayerModel").gameObject;
		Util.changeLayer(model, 5);
		Assert.Equal(5, model.transform.Find("HeadModel").gameObject.layer);
		GameObject head = model.transform.Find("HeadModel").gameObject;
		Util.changeTexture(head, "Parts/Head/head_03");
		// A texture path that finds nothing leaves the previous texture in place.
		Util.changeTexture(head, "Parts/Head/missing");
		Assert.Equal("head_03", head.GetComponent<Renderer>().material.mainTexture.name);

		string message = null;
		WebViewObject webView = Util.CreateWebView("http://localhost/list", m => message = m, true);
		Assert.Equal("http://localhost/list", webView.url);
		Assert.True(webView.visibility);
		Assert.Contains("Unity.call('clicked')", webView.script);
		webView.CallFromJS("clicked");
		Assert.Equal("clicked", message);
	}

	[Fact]
	public void DebugWritesOnlyInADebugBuildOutsideRelease() {
		Play.Start();
		Debug.Log("in release");
		Property.release = false;
		try {
			Debug.Log("in debug");
			UnityEngine.Debug.isDebugBuild = false;
			Debug.LogError("not a debug build");
		} finally {
			Property.release = true;
			UnityEngine.Debug.isDebugBuild = true;
		}
		// Only "log: in debug" may follow the first "log:": release mode suppresses the first
		// message, and a non-debug build suppresses the error.
		Assert.Equal("log: in debug" + Environment.NewLine, Play.Output.ToString().Substring(Play.Output.ToString().IndexOf("log:")));
	}
}
