/*
 * Global static settings: build flags, bundle and language indexes, API URLs, and per-bundle
 * lookup tables. The static constructor calls init on first access to any member. When release is
 * true, init replaces the debug defaults with production values and chooses the bundle identifier.
 * setLanguage then derives LanguageIndex and passes it to GameString.
 */
using UnityEngine;

public static class Property {
	/** property for debug */

	public const int MAX_BUNDLES = 4;
	public static bool release = true;
	/// <summary>
	/// Indexes extendIdentifiers and the localized path arrays, and selects the setLanguage branch;
	/// only 0 to 3 have entries.
	/// </summary>
	public static int BundleIndex = 1;
	public static int LanguageIndex = 1; // 0:JP 1:EN
	public static string SAVE_VERSION = "0";
	public static bool analytics = false;
	public static bool logging = false;
	public static string logfile = "fighting.log";

	public static bool skipOP = false;             // OP表示有り無し
	public static int autoSelectSaveSlot = 2;     // 0:自動 1:手動 2:毎回選択
	public static bool auto = false;               // オート移動
	public static float autoTimeScale = 1.0f;      // オートモード時の時間倍率

	/** Bundle別の情報など */
	public static string BundleIdentifier = "jp.brarovik.fighting_en";

	public static string DEVELOPMENT_API_URL = "http://stg.game-api.example/";
	public static string PRODUCTION_API_URL = "http://game-api.example/";
	/// <summary>
	/// Starts as the development URL and switches to production only inside init when release is
	/// true.
	/// </summary>
	public static string ApiUrl = Property.DEVELOPMENT_API_URL;

	public static SystemLanguage[] supportLanguages = { 
		SystemLanguage.Japanese, 
		SystemLanguage.English, 
		SystemLanguage.Korean, 
		SystemLanguage.Chinese 
	};

	public static string[] extendIdentifiers = { 
		"jp.brarovik.fighting", 
		"jp.brarovik.fighting_en", 
		"jp.brarovik.krfighting", 
		"jp.brarovik.cnfighting" 
	};

	// ゲーム中QTEのテクスチャパス
	public static string[] localizedUITexturePath = {
		"Localize/UI_Localized",    // 日本
		"Localize/UI_Localized_En", // 北米
		"Localize/UI_Localized",    // 韓国
		"Localize/UI_Localized"     // 中国
	};
	// ヘルプ画面_1ページ目のテクスチャパス
	public static string[] localizedHelp01TexturePath = {
		"Localize/UI_Localized_Help_001",    // 日本
		"Localize/UI_Localized_Help_001_En", // 北米
		"Localize/UI_Localized_Help_001",    // 韓国
		"Localize/UI_Localized_Help_001"     // 中国
	};
	// ヘルプ画面_2ページ目のテクスチャパス
	public static string[] localizedHelp02TexturePath = {
		"Localize/UI_Localized_Help_002",     // 日本
		"Localize/UI_Localized_Help_002_En",  // 北米
		"Localize/UI_Localized_Help_002",     // 韓国
		"Localize/UI_Localized_Help_002"      // 中国
	};

	static Property() {
		init();
	}

	/// <summary>
	/// Public, so it can be called again after changing release or BundleIndex; editing those
	/// fields alone does not re-apply the derived values.
	/// </summary>
	public static void init() {
		if (Property.release) {
			Property.SAVE_VERSION = "9999";
			skipOP = false;
			auto = false;
			analytics = true;
			logging = false;
			ApiUrl = Property.PRODUCTION_API_URL;
			// A BundleIndex outside 0 to 3 throws IndexOutOfRangeException here.
			BundleIdentifier = Property.extendIdentifiers[Property.BundleIndex];
		}

		setLanguage();
	}

	private static void setLanguage(){
		// Non-release builds ignore the bundle and system language and always use index 1.
		if(!Property.release){
			LanguageIndex = 1;
			GameString.SetIndex(LanguageIndex);
			return;
		}

		// Examples: bundle 0 on a Japanese system gives 0, otherwise 1. Bundle 1 gives 1. Bundle 2
		// gives 2 whatever the system language. Bundle 3 on a Chinese system gives 3, otherwise 1.
		switch(BundleIndex){
			case 0:
				if(Application.systemLanguage == supportLanguages[0]){
					LanguageIndex = 0;
				}else{
					LanguageIndex = 1;
				}
				break;
			case 1:
				if(Application.systemLanguage == supportLanguages[1]){
					LanguageIndex = 1;
				}else
				LanguageIndex = 1;
				break;
			case 2:
				LanguageIndex = 2;
				break; 
			case 3:
				if(Application.systemLanguage == supportLanguages[3]){
					LanguageIndex = 3;
				}else{
					LanguageIndex = 1;
				}
				break;
			default:
				LanguageIndex = 1;
				break;
		}
		// Runs only in release; the non-release path has already passed its index to GameString
		// and returned.
		GameString.SetIndex(LanguageIndex);
	}

}
