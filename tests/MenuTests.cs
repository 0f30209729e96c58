/*
 * Tests for the title, main menu, mission select, shop and pause screens, each starting a fresh
 * scene through Play and asserting on menu visibility, texts, background music and the console
 * output. Calls into the platform helpers are checked only as logged lines in Play.Output, and
 * purchases are completed by calling ItemShop.buyItem directly. Tests that need the full menus
 * call Play.FinishTutorial first, while the gating test relies on it not being called.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// On the title the header ad is the only web view, with a top margin of 480 minus 96, that is
	/// 384.
	/// </summary>
	[Fact]
	public void TitleOpensWithItsTextsMusicAndHeaderAd() {
		Play.Start();
		Assert.True(Play.IsOpen("StartMenu"));
		Assert.Equal("Start", Play.Text("StartMenu", "StartButton/StartText"));
		Assert.Equal("More Games", Play.Text("StartMenu", "MoreGamesButton/MoreGamesText"));
		Assert.Equal("CLEAR", SoundPool.GetCurrentBGMID());
		WebViewObject header = Program.Shown<WebViewObject>().Single();
		Assert.Equal("http://game-api.example/ads/create?lang=en_US&version=2&app=jp.brarovik.fighting_en&window=landscape&market=googleplay", header.url);
		Assert.Equal(480 - 96, (int)header.margins.y);
	}

	/// <summary>
	/// Leaving the title by any of its four buttons closes it, removes the header ad and switches
	/// the music from CLEAR to MENU.
	/// </summary>
	[Theory]
	[InlineData("StartButton", "MainMenu")]
	[InlineData("OptionButton", "OptionMenu")]
	[InlineData("HelpButton", "HelpMenu")]
	[InlineData("MoreGamesButton", "RecommendAppMenu")]
	public void TitleButtonsOpenTheirMenus(string button, string menu) {
		Play.Start();
		Play.Tap(button);
		Assert.True(Play.IsOpen(menu));
		Assert.False(Play.IsOpen("StartMenu"));
		Assert.DoesNotContain(Program.Shown<WebViewObject>(), w => w.url.Contains("ads/create"));
		Assert.Equal("MENU", SoundPool.GetCurrentBGMID());
	}

	/// <summary>
	/// Offline, More Games only logs the network error message and no web view is created.
	/// </summary>
	[Fact]
	public void MoreGamesOfflineShowsTheNetworkErrorAndStaysOnTheTitle() {
		Play.Start(online: false);
		Play.Tap("MoreGamesButton");
		Assert.Contains("KumaApiHelper.ShowMessage(Network Error, Cannot connect to the network., OK)", Play.Output.ToString());
		Assert.True(Play.IsOpen("StartMenu"));
		Assert.False(Play.IsOpen("RecommendAppMenu"));
		Assert.Empty(Program.Shown<WebViewObject>());
	}

	/// <summary>
	/// Only a JS callback that looks like a URL is opened; the plain "clicked" message is ignored.
	/// </summary>
	[Fact]
	public void MoreGamesLoadsThePickupListOpensLinksAndGoesBack() {
		Play.Start();
		Play.Tap("MoreGamesButton");
		Assert.Equal("More Games", Play.Text("RecommendAppMenu", "TitleText"));
		WebViewObject list = Program.Shown<WebViewObject>().Single();
		Assert.StartsWith("http://game-api.example/ads/pickuplist?lang=en_US&version=2&app=jp.brarovik.fighting_en&window=landscape", list.url);
		list.CallFromJS("clicked");
		list.CallFromJS("http://example.org/app");
		Assert.Contains("open url: http://example.org/app", Play.Output.ToString());
		Assert.DoesNotContain("open url: clicked", Play.Output.ToString());
		Play.Tap("BackButton");
		Assert.True(Play.IsOpen("StartMenu"));
		// Compares with == rather than Assert.Null, so the type's own equality operator decides
		// whether the closed list counts as gone.
		Assert.True(list == null);
	}

	/// <summary>
	/// The shown HP and barrier are the sums over the five equipped parts.
	/// </summary>
	[Fact]
	public void MainMenuShowsTheParametersAndOpensItsMenus() {
		Play.Start();
		Play.Tap("StartButton");
		PlayerData player = GameData.currentPlayerData;
		Assert.Equal(player.head.hp + player.body.hp + player.arm.hp + player.leg.hp + player.weapon.hp, player.hp);
		Assert.Equal(player.head.barrier + player.body.barrier + player.arm.barrier + player.leg.barrier + player.weapon.barrier, player.barrier);
		Assert.Equal("HP " + player.hp, Play.Text("MainMenu", "HPText"));
		Assert.Equal("ATK " + player.atk, Play.Text("MainMenu", "ATKText"));
		Assert.Equal("weapon_01", Play.Menu<Menu_MainMenu>("MainMenu").partsModelObjects[4].GetComponent<Renderer>().material.mainTexture.name);
		foreach (string[] pair in new[] { new[] { "SelectMissionButton", "SelectMissionMenu" }, new[] { "ShopButton", "ShopMenu" }, new[] { "WorldButton", "WorldMenu" } }) {
			// Set inside the loop, before each tap, so every menu button is usable on every pass.
			Play.FinishTutorial();
			Play.Tap(pair[0]);
			Assert.True(Play.IsOpen(pair[1]));
			Assert.False(Play.IsOpen("MainMenu"));
			// Mission select goes back through Back2MainButton. Opening the shop shows the daily
			// present window, so the loop taps Close and Back again before the main menu returns.
			Play.Tap(pair[1] == "SelectMissionMenu" ? "Back2MainButton" : "BackButton");
			if (pair[1] == "ShopMenu") {
				Play.Tap("CloseButton");
				Play.Tap("BackButton");
			}
			Assert.True(Play.IsOpen("MainMenu"));
			Assert.False(Play.IsOpen(pair[1]));
		}
	}

	/// <summary>
	/// Before the tutorial ends, Next, a drag and Back2Main all leave mission select on page 1/2,
	/// and stage 1 is stored as ready to play.
	/// </summary>
	[Fact]
	public void MissionSelectIsGatedUntilTheTutorialIsDone() {
		Play.Start();
		Play.Tap("StartButton");
		Play.Tap("SelectMissionButton");
		Play.Tap("NextButton");
		Play.Drag(-100);
		Play.Tap("Back2MainButton");
		Assert.True(Play.IsOpen("SelectMissionMenu"));
		Assert.Equal("1/2", Play.Text("SelectMissionMenu", "StagePageText"));
		// Assigning the path to itself runs the FilePath setter again before PlayerPrefs is read.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.Equal(StageData.STAGE_PLAY_READY, PlayerPrefs.GetInt("Stage_1"));
	}

	/// <summary>
	/// Pages hold ten stages and then five; a drag of 100 goes back a page and -100 forward, and
	/// the page is still 2/2 after the two Back taps.
	/// </summary>
	[Fact]
	public void MissionSelectPagesTenStagesInTheirBossDesigns() {
		Play.Start();
		Play.FinishTutorial();
		Play.Tap("StartButton");
		GameData.AddCoin(7);
		Play.Tap("SelectMissionButton");
		Assert.Equal("7", Play.Text("SelectMissionMenu", "CoinStatus/CoinBg/Text"));
		Assert.Equal("1/2", Play.Text("SelectMissionMenu", "StagePageText"));
		Assert.Equal("1 2 3 4 Mid5 6 7 8 9 Big10", Stages());
		Play.Tap("NextButton");
		Assert.Equal("2/2", Play.Text("SelectMissionMenu", "StagePageText"));
		Assert.Equal("11 12 13 14 Big15", Stages());
		Play.Drag(100);
		Assert.Equal("1 2 3 4 Mid5 6 7 8 9 Big10", Stages());
		Play.Drag(-100);
		Assert.Equal("2/2", Play.Text("SelectMissionMenu", "StagePageText"));
		Play.Tap("BackButton");
		Play.Tap("BackButton");
		Assert.Equal("2/2", Play.Text("SelectMissionMenu", "StagePageText"));
	}

	/// <summary>
	/// Joins each mission button's stage text, prefixed by its name with "BossStage" removed. Boss
	/// stages therefore read like Mid5 or Big10 and the others show only their number.
	/// </summary>
	private static string Stages() {
		return string.Join(" ", GUIManager.GetMenu("SelectMissionMenu").transform.Find("MissionControlContainer/MissionButtonContainer").Cast<Transform>()
			.Select(button => button.GetComponent<MissionButton>().stageNumberText)
			.Select(text => text.name.Replace("BossStage", string.Empty) + text.Text));
	}

	/// <summary>
	/// The daily present window opens only on the first shop visit and blocks shop control until
	/// closed. Coin, Booster and Drop each open the buy window with their title.
	/// </summary>
	[Fact]
	public void ShopShowsItsItemsAndTheDailyPresentOnceADay() {
		Play.Start();
		Play.FinishTutorial();
		Play.Tap("StartButton");
		GameData.AddBoost(4);
		Play.Tap("ShopButton");
		Assert.Equal("Shop", Play.Text("ShopMenu", "ShopTitle"));
		Assert.Equal("4", Play.Text("ShopMenu", "BoosterNum"));
		Assert.Contains("AppHelper.setShopMode(True)", Play.Output.ToString());
		Assert.True(Play.IsOpen("DailyPresentWindow"));
		Assert.False(Play.Menu<Menu>("ShopMenu").IsControl());
		Play.Tap("CoinTouchScreen");
		Assert.False(Play.IsOpen("ItemBuyWindow"));
		Play.Tap("CloseButton");
		Assert.True(Play.Menu<Menu>("ShopMenu").IsControl());
		string[] titles = { "Coins", "Booster", "Drop" };
		string[] buttons = { "CoinTouchScreen", "BoosterTouchScreen", "DropTouchScreen" };
		for (int i = 0; i < 3; i++) {
			Play.Tap(buttons[i]);
			Assert.Equal(titles[i], Play.Text("ItemBuyWindow", "TitleText"));
			Play.Tap("BackButton");
			Assert.False(Play.IsOpen("ItemBuyWindow"));
		}
		// The ad remover asks billing for index 0 but does not mark ads removed by itself.
		Play.Tap("AdTouchScreen");
		Assert.Contains("InAppBillingHelper.requestMarket(0)", Play.Output.ToString());
		Assert.False(GameData.IsAdsRemoved());
		Play.Tap("BackButton");
		Play.Tap("ShopButton");
		Assert.False(Play.IsOpen("DailyPresentWindow"));
		Assert.Contains("AppHelper.setShopMode(False)", Play.Output.ToString());
	}

	/// <summary>
	/// Tapping a pack only logs requestMarket with its index; items arrive only through buyItem,
	/// called here as the billing callback would.
	/// </summary>
	[Fact]
	public void APackIsAskedOfBillingAndOnlyItsCallbackGivesItems() {
		Play.Start();
		Play.FinishTutorial();
		Play.Tap("StartButton");
		Play.Tap("ShopButton");
		Play.Tap("CloseButton");
		Play.Tap("BoosterTouchScreen");
		Assert.Equal("x10", Play.Text("ItemBuyWindow", "Pack2Button/AmountText"));
		Play.Tap("Pack2Button");
		Assert.Contains("InAppBillingHelper.requestMarket(" + ItemShop.ITEMINDEX_BOOST2 + ")", Play.Output.ToString());
		Assert.Equal(0, GameData.GetBoost());

		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.booster2");
		Assert.Equal("x203", Play.Text("ShopMenu", "BoosterNum"));
		Play.Tap("BackButton");
		Assert.Equal("10", Play.Text("ShopMenu", "BoosterNum"));
		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.coin4");
		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.drop1");
		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.gold");
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		// After the coin4, drop1 and gold callbacks, the saved totals are 60 coins, 10 boosters
		// and 1 drop.
		Assert.Equal(new[] { 60, 10, 1 }, new[] { GameData.GetCoin(), GameData.GetBoost(), GameData.GetDrop() });

		Vector3 before = Play.Menu<Transform>("ShopMenu").Find("CoinTouchScreen").position;
		// Bought twice, yet the coin button moves by MoveY only once.
		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.adsremover");
		ItemShop.GetInstance().buyItem("jp.brarovik.fighting_en.adsremover");
		Assert.True(GameData.IsAdsRemoved());
		Assert.Equal(before.y + ItemShop.MoveY, Play.Menu<Transform>("ShopMenu").Find("CoinTouchScreen").position.y);
	}

	/// <summary>
	/// In the pause menu the shop button is not tappable.
	/// </summary>
	[Fact]
	public void PauseUsesBuysAndGivesUp() {
		Play.Start();
		Play.Tap("StartButton");
		Play.Tap("PauseButton");
		Assert.True(Play.IsOpen("PauseMenu"));
		Assert.Equal("x3", Play.Text("PauseMenu", "BoosterNumText"));
		Assert.False(Program.Tap("ShopButton"));

		// The first booster use asks for confirmation and spends one of the BONUS_AMOUNT boosters;
		// a second use skips the alert and says it is already used.
		Play.Tap("BoostUse");
		Assert.Equal("Use a booster?", Play.Text("AlertWindow", "AlertText"));
		Assert.True(GUIManager.GetMenu("AlertWindow").getIsDisplayingAlert());
		Play.Tap("YesButton");
		Assert.True(GameData.getIsBoostUsed());
		Assert.Equal(Menu_ItemBuyMenu.BONUS_AMOUNT - 1, GameData.GetBoost());
		Assert.Equal("Booster used!", Play.Text("ItemUsedWindow", "UsedText"));
		Play.Tap("OKButton");
		Play.Tap("BoostUse");
		Assert.False(Play.IsOpen("AlertWindow"));
		Assert.Equal("Booster already used", Play.Text("ItemUsedWindow", "UsedText"));
		Play.Tap("OKButton");

		// Declining the drop leaves it unused; Buy opens the Drop buy window and the parts list
		// opens the dropped-items window.
		Play.Tap("ItemDropUse");
		Play.Tap("NoButton");
		Assert.False(GameData.getIsDropUsed());
		Play.Tap("ItemDropBuy");
		Assert.Equal("Drop", Play.Text("ItemBuyWindow", "TitleText"));
		Play.Tap("BackButton");
		Play.Tap("PartsListButton");
		Assert.True(Play.IsOpen("DroppedItemListWindow"));
		Play.Tap("CloseButton");

		// Declining Give Up keeps pause in control; confirming returns control to the main menu
		// without the black background.
		Play.Tap("GiveUpButton");
		Play.Tap("NoButton");
		Assert.True(Play.Menu<Menu>("PauseMenu").IsControl());
		Play.Tap("GiveUpButton");
		Play.Tap("YesButton");
		Assert.False(Play.IsOpen("PauseMenu"));
		Assert.True(Play.Menu<Menu>("MainMenu").IsControl());
		Assert.DoesNotContain(Program.Shown<UIButton>(), b => b.name == "BlackBackground");

		// Back alone closes pause, and it can be opened again.
		Play.Tap("PauseButton");
		Play.Tap("BackButton");
		Assert.False(Play.IsOpen("PauseMenu"));
		Play.Tap("PauseButton");
		Assert.True(Play.IsOpen("PauseMenu"));
	}
}
