// The scene's part, which Unity's editor would hold: the objects of the menu scene, wired as the inspector would.
// Menus sit at z 0, the pause menu in front of its black background (-150), the popups in front of the menus, and the
// parts detail window in front of its black background (-1200).
using UnityEngine;

/// <summary>
/// Build creates the menu scene in code and sets by hand each field the inspector would hold. Every
/// child starts at its parent's position, so a button shares its menu's z, and Program.Tap compares
/// that z with the nearest full-screen button's to decide what can be tapped.
/// </summary>
public static class Scene {
	public static void Build() {
		PlayerLoop.UnloadScene();
		// Templates live under this inactive root and the fields below point at them;
		// Menu.displayBlackBg copies BlackBackground with Instantiate rather than showing it.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.active = false;
		GameObject blackBg = Child(prefabs, "BlackBackground");
		// A UIButton is its only component. Menu.displayBlackBg sizes each copy to 1.5 times the
		// screen, which passes Program.Tap's width >= Screen.width test, so a shown copy hides
		// every button whose z is greater than its own.
		blackBg.AddComponent<UIButton>();

		new GameObject("MenuManager").AddComponent<MenuManager>();
		GameObject tutorial = new GameObject("UITutorial");
		tutorial.AddComponent<UITutorial>();
		Child(tutorial, "TutorialGuide");
		GameObject gameSystem = new GameObject("GameSystem");
		// The pause button calls GameSystem.OnPressedPause through its UIButton directly, with no
		// EZGUI_Button, so no menu's IsControl check stands between the press and the pause.
		UIButton pause = Child(gameSystem, "PauseButton").AddComponent<UIButton>();
		pause.scriptWithMethodToInvoke = gameSystem.AddComponent<GameSystem>();
		pause.methodToInvoke = "OnPressedPause";

		// Each text field is the SpriteText child of the button named by the menu's constant, and
		// the button gets an EZGUI_Button so its press reaches this menu.
		Menu_StartMenu start = MakeMenu<Menu_StartMenu>("StartMenu", 0);
		start.startButtonText = Text(Button(start, Menu_StartMenu.START_BUTTON), "StartText");
		start.optionButtonText = Text(Button(start, Menu_StartMenu.OPTION_BUTTON), "OptionText");
		start.helpButtonText = Text(Button(start, Menu_StartMenu.HELP_BUTTON), "HelpText");
		start.moreGamesButtonObject = Button(start, Menu_StartMenu.MOREGAMES_BUTTON);
		start.moreGamesButtonText = Text(start.moreGamesButtonObject, "MoreGamesText");

		Menu_MainMenu main = MakeMenu<Menu_MainMenu>("MainMenu", 0);
		// No field keeps these four buttons; their presses reach Menu_MainMenu only as the
		// EZGUI_Button passed up with OnEZGUIButtonPressed.
		foreach (string name in new string[] { Menu_MainMenu.MISSION_BUTTON, Menu_MainMenu.SHOP_BUTTON, Menu_MainMenu.WORLD_BUTTON, Menu_MainMenu.CUSTOMIZE_BUTTON }) {
			Button(main, name);
		}
		main.hpText = Text(main.gameObject, "HPText");
		main.atkText = Text(main.gameObject, "ATKText");
		main.defText = Text(main.gameObject, "DEFText");
		main.barrierText = Text(main.gameObject, "BarrierText");
		GameObject model = Child(main.gameObject, "PlayerModel");
		model.AddComponent<ExtendFlickRotation>();
		// The slots follow PARTS_HEAD to PARTS_WEAPON (0 to 4), so partsModelObjects[i] is the
		// model for parts type i; each slot gets a Renderer, whose texture Program.Print shows.
		main.partsModelObjects = new GameObject[5];
		string[] slots = { "HeadModel", "BodyModel", "ArmModel", "LegModel", "WeaponModel" };
		for (int i = 0; i < slots.Length; i++) {
			main.partsModelObjects[i] = Child(model, slots[i]);
			main.partsModelObjects[i].AddComponent<Renderer>();
		}
		GameObject list = Child(main.gameObject, "PartsList");
		main.partsListContainer = list.AddComponent<PartsListContainer>();
		// The category, back and next buttons carry their own scripts in place of EZGUI_Button, so
		// no EZGUI_Button sends their presses up to the menu.
		foreach (string name in PartsListContainer.CATEGORY_BUTTONS) {
			Button<PartsCategoryButton>(list, name);
		}
		Button<CustomizeBackButton>(list, PartsListContainer.CUSTOMIZE_BACK_BUTTON);
		Button<PartsBackNextButton>(list, PartsListContainer.PARTS_BACK_BUTTON);
		Button<PartsBackNextButton>(list, PartsListContainer.PARTS_NEXT_BUTTON);
		main.partsListContainer.pageText = Text(list, "PartsPageText");
		main.partsListContainer.partsButtonContainer = Child(list, "PartsButtons");
		main.partsListContainer.partsButtonPrefab = PartsButtonPrefab(prefabs);
		main.partsListContainer.partsDetailWindowPrefab = PartsDetailWindowPrefab(prefabs, blackBg);

		Menu_SelectMissionMenu mission = MakeMenu<Menu_SelectMissionMenu>("SelectMissionMenu", 0);
		foreach (string name in new string[] { Menu_SelectMissionMenu.BACK2MAIN_BUTTON, Menu_SelectMissionMenu.BACK_BUTTON, Menu_SelectMissionMenu.NEXT_BUTTON }) {
			Button(mission, name);
		}
		mission.titleText = Text(mission.gameObject, "TitleText");
		mission.stagePageText = Text(mission.gameObject, "StagePageText");
		GameObject control = Child(mission.gameObject, "MissionControlContainer");
		mission.missionButtonContainer = Child(control, "MissionButtonContainer");
		mission.missionButtonContainer.AddComponent<Animation>();
		Child(control, "StagePages");
		GameObject coinStatus = Child(mission.gameObject, "CoinStatus");
		foreach (string name in new string[] { "CoinBg", "BoostBg", "DropBg" }) {
			Text(Child(coinStatus, name), "Text");
		}
		mission.missionButtonPrefab = MissionButtonPrefab(prefabs, "BossStage");
		mission.missionButtonPrefabMidBoss = MissionButtonPrefab(prefabs, "MidBossStage");
		mission.missionButtonPrefabBigBoss = MissionButtonPrefab(prefabs, "BigBossStage");
		mission.pageButtonPrefab = Child(prefabs, "PageButton");
		Child(mission.pageButtonPrefab, "PageButtonOn");

		Menu_ShopMenu shop = MakeMenu<Menu_ShopMenu>("ShopMenu", 0);
		Button(shop, Menu_ShopMenu.BACK_BUTTON);
		shop.shopTitle = Text(shop.gameObject, "ShopTitle");
		shop.coinNumText = Text(shop.gameObject, "CoinNum");
		shop.boosterNumText = Text(shop.gameObject, "BoosterNum");
		shop.dropNumText = Text(shop.gameObject, "DropNum");
		GameObject coin = Button(shop, Menu_ShopMenu.ITEMSHOP_COIN);
		shop.coinTitleText = Text(coin, "CoinTitle");
		shop.coinDescText = Text(coin, "CoinDesc");
		shop.coinGetText = Text(coin, "CoinGet");
		GameObject booster = Button(shop, Menu_ShopMenu.ITEMSHOP_BOOSTER);
		shop.boosterTitleText = Text(booster, "BoosterTitle");
		shop.boosterDescText = Text(booster, "BoosterDesc");
		shop.boosterGetText = Text(booster, "BoosterGet");
		GameObject drop = Button(shop, Menu_ShopMenu.ITEMSHOP_DROP);
		shop.dropTitleText = Text(drop, "DropTitle");
		shop.dropDescText = Text(drop, "DropDesc");
		shop.dropGetText = Text(drop, "DropGet");
		GameObject ad = Button(shop, Menu_ShopMenu.ITEMSHOP_REMOVEAD);
		shop.adTitleText = Text(ad, "AdTitle");
		shop.adDescText = Text(ad, "AdDesc");
		shop.adGetText = Text(ad, "AdGet");
		// ItemShop is a separate root object. Its RemovedAds list holds the coin, booster and drop
		// buttons' transforms and leaves out the remove-ad button.
		new GameObject("ItemShop").AddComponent<ItemShop>().RemovedAds = new Transform[] { coin.transform, booster.transform, drop.transform };

		Button(MakeMenu<Menu_WorldMenu>("WorldMenu", 0), Menu_WorldMenu.BACK_BUTTON);

		// At -200 the pause menu is in front of its black background at -150. With that background
		// shown, Program.Tap can reach the pause buttons (-200 <= -150) but not the menus at 0.
		Menu_PauseMenu pauseMenu = MakeMenu<Menu_PauseMenu>("PauseMenu", -200);
		pauseMenu.blackBgWindowPrefab = blackBg;
		pauseMenu.titleText = Text(pauseMenu.gameObject, "TitleText");
		pauseMenu.giveupText = Text(Button(pauseMenu, Menu_PauseMenu.TITLE_BUTTON), "GiveUpText");
		pauseMenu.partsListText = Text(Button(pauseMenu, Menu_PauseMenu.DROPLIST_BUTTON), "PartsListText");
		Button(pauseMenu, Menu_PauseMenu.BACK_BUTTON);
		pauseMenu.boosterText = Text(pauseMenu.gameObject, "BoosterText");
		pauseMenu.boosterNumText = Text(pauseMenu.gameObject, "BoosterNumText");
		pauseMenu.boosterExplainText = Text(pauseMenu.gameObject, "BoosterExplainText");
		pauseMenu.boostUseText = Text(Button(pauseMenu, Menu_PauseMenu.BOOSTUSE_BUTTON), "BoostUseText");
		pauseMenu.boostBuyText = Text(Button(pauseMenu, Menu_PauseMenu.BOOSTBUY_BUTTON), "BoostBuyText");
		pauseMenu.dropText = Text(pauseMenu.gameObject, "DropText");
		pauseMenu.dropNumText = Text(pauseMenu.gameObject, "DropNumText");
		pauseMenu.dropExplainText = Text(pauseMenu.gameObject, "DropExplainText");
		pauseMenu.dropUseText = Text(Button(pauseMenu, Menu_PauseMenu.DROPUSE_BUTTON), "DropUseText");
		pauseMenu.dropBuyText = Text(Button(pauseMenu, Menu_PauseMenu.DROPBUY_BUTTON), "DropBuyText");

		Menu_RecommendApp recommend = MakeMenu<Menu_RecommendApp>("RecommendAppMenu", 0);
		recommend.titleText = Text(recommend.gameObject, "TitleText");
		Button(recommend, Menu_RecommendApp.BACK_BUTTON);

		// Popups at -300 are in front of the pause menu and its background too, so an alert over
		// the pause menu stays tappable (-300 <= -150).
		Menu_AlertMenu alert = MakeMenu<Menu_AlertMenu>("AlertWindow", -300);
		alert.alertText = Text(alert.gameObject, "AlertText");
		alert.yesText = Text(Button(alert, Menu_AlertMenu.YES_BUTTON), "YesText");
		alert.noText = Text(Button(alert, Menu_AlertMenu.NO_BUTTON), "NoText");

		Menu_ItemBuyMenu buy = MakeMenu<Menu_ItemBuyMenu>("ItemBuyWindow", -300);
		buy.titleText = Text(buy.gameObject, "TitleText");
		buy.packAmountTexts = new SpriteText[4];
		foreach (string name in new string[] { Menu_ItemBuyMenu.PACK1_BUTTON, Menu_ItemBuyMenu.PACK2_BUTTON, Menu_ItemBuyMenu.PACK3_BUTTON, Menu_ItemBuyMenu.PACK4_BUTTON }) {
			// The slot index comes from the fifth character of each pack name, so the names must
			// carry their digit there: '1' gives slot 0 and '4' gives slot 3, which fills the four
			// packAmountTexts.
			buy.packAmountTexts[name[4] - '1'] = Text(Button(buy, name), "AmountText");
		}
		Button(buy, Menu_ItemBuyMenu.BACK_BUTTON);

		Menu_ItemUsedMenu used = MakeMenu<Menu_ItemUsedMenu>("ItemUsedWindow", -300);
		used.usedText = Text(used.gameObject, "UsedText");
		Button(used, Menu_ItemUsedMenu.OK_BUTTON);

		// These are plain Menu objects, which close on any of their buttons. A name ending in
		// Window puts the menu at -300 with the popups (DailyPresentWindow,
		// DroppedItemListWindow); the others sit at 0.
		foreach (string name in new string[] { "OptionMenu", "HelpMenu", "DailyPresentWindow", "DroppedItemListWindow" }) {
			Button(MakeMenu<Menu>(name, name.EndsWith("Window") ? -300 : 0), "CloseButton");
		}
	}

	/// <summary>
	/// Each call adds a new template named MissionButton under the prefab root. The three templates
	/// therefore share a name and differ only in their text child, which is named after kind and
	/// becomes stageNumberText.
	/// </summary>
	private static GameObject MissionButtonPrefab(GameObject prefabs, string kind) {
		GameObject prefab = Child(prefabs, "MissionButton");
		prefab.AddComponent<MissionButton>().stageNumberText = Text(prefab, kind);
		return prefab;
	}

	/// <summary>
	/// PartsButtonParent gets one child for each collect state (New, Opened, Equipped, Locked).
	/// Among the children only PartsTouch and PartsImage get UIButtons, and only PartsTouch adds a
	/// script, PartsButton, beside its UIButton.
	/// </summary>
	private static GameObject PartsButtonPrefab(GameObject prefabs) {
		GameObject prefab = Child(prefabs, "PartsButton");
		PartsButtonParent parent = prefab.AddComponent<PartsButtonParent>();
		parent.newButton = Child(prefab, "New");
		Child(parent.newButton, "NewIcon").AddComponent<Animation>();
		parent.newIconText = Text(parent.newButton, "NewIconText");
		parent.openedButton = Child(prefab, "Opened");
		parent.equippedButton = Child(prefab, "Equipped");
		parent.equippedIconText = Text(parent.equippedButton, "EquippedIconText");
		parent.lockedButton = Child(prefab, "Locked");
		parent.touchDetectButton = Button<PartsButton>(prefab, "PartsTouch");
		parent.imageUIButtonObject = Child(prefab, "PartsImage");
		parent.imageUIButtonObject.AddComponent<UIButton>();
		parent.imageUIButtonObject.AddComponent<Renderer>();
		return prefab;
	}

	private static GameObject PartsDetailWindowPrefab(GameObject prefabs, GameObject blackBg) {
		GameObject prefab = Child(prefabs, "PartsDetailWindow");
		// The window template sits at local z -1300 and its parts at local zero, so a copy left at
		// that z keeps its buttons in front of its black background (-1300 <= -1200 in
		// Program.Tap's test).
		prefab.transform.localPosition = new Vector3(0, 0, -1300);
		prefab.AddComponent<Animation>();
		PartsDetailWindow window = prefab.AddComponent<PartsDetailWindow>();
		window.menuBackground = prefab;
		window.blackBgWindowPrefab = blackBg;
		window.partsTitleText = Text(prefab, "PartsTitle");
		window.partsImageObject = Child(prefab, "PartsImage");
		window.partsImageObject.AddComponent<Renderer>();
		window.HPDifferenceText = Text(prefab, "HPDifference");
		window.ATKDifferenceText = Text(prefab, "ATKDifference");
		window.DEFDifferenceText = Text(prefab, "DEFDifference");
		window.BARDifferenceText = Text(prefab, "BARDifference");
		window.slashDefObject = Grades(prefab, "SlashDef", true);
		window.bluntDefObject = Grades(prefab, "BluntDef", false);
		window.weaponTypeObject = Child(prefab, "WeaponType");
		WeaponTypeDisplay weaponType = window.weaponTypeObject.AddComponent<WeaponTypeDisplay>();
		weaponType.slashObject = Child(window.weaponTypeObject, "SlashWeapon");
		weaponType.bluntObject = Child(window.weaponTypeObject, "BluntWeapon");
		Button<PartsDetailWindowButtons>(prefab, "BackButton");
		window.equipButtonText = Text(Button<PartsDetailWindowButtons>(prefab, "EquipButton"), "EquipText");
		return prefab;
	}

	/// <summary>
	/// Grades puts the five grade objects A to E under a new child and names each after the group
	/// plus its letter, e.g. SlashDefA to SlashDefE.
	/// </summary>
	private static BluntSlashDef Grades(GameObject parent, string name, bool isSlashGrade) {
		BluntSlashDef grades = Child(parent, name).AddComponent<BluntSlashDef>();
		grades.isSlashGrade = isSlashGrade;
		grades.gradeAObject = Child(grades.gameObject, name + "A");
		grades.gradeBObject = Child(grades.gameObject, name + "B");
		grades.gradeCObject = Child(grades.gameObject, name + "C");
		grades.gradeDObject = Child(grades.gameObject, name + "D");
		grades.gradeEObject = Child(grades.gameObject, name + "E");
		return grades;
	}

	/// <summary>
	/// Adding the Menu runs its Awake at once. Awake registers the menu with GUIManager under the
	/// object name given here and hides the object, so the returned menu is already inactive. The
	/// Animation is added first and is used by Menu.Open for the slide.
	/// </summary>
	private static T MakeMenu<T>(string name, float z) where T : Menu {
		GameObject menu = new GameObject(name);
		menu.transform.position = new Vector3(0, 0, z);
		menu.AddComponent<Animation>();
		return menu.AddComponent<T>();
	}

	/// <summary>
	/// The zero local position puts each child exactly at its parent, z included, which gives
	/// buttons and texts their menu's depth.
	/// </summary>
	private static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	private static SpriteText Text(GameObject parent, string name) {
		return Child(parent, name).AddComponent<SpriteText>();
	}

	/// <summary>
	/// A menu's plain buttons get an EZGUI_Button, whose press is sent up to the menu's
	/// OnEZGUIButtonPressed.
	/// </summary>
	private static GameObject Button(Menu menu, string name) {
		return Button<EZGUI_Button>(menu.gameObject, name);
	}

	/// <summary>
	/// UIButton must be added before T, because EZGUI_Button's Awake fetches the UIButton on the
	/// same object and points it at OnPressed.
	/// </summary>
	private static GameObject Button<T>(GameObject parent, string name) where T : Component {
		GameObject button = Child(parent, name);
		button.AddComponent<UIButton>();
		button.AddComponent<T>();
		return button;
	}
}
