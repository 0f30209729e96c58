/*
 * Loads the parts table once on Awake and keeps each part both in a map by id and in one list per
 * parts type (0 to 4). A part's collect status comes from its saved Parts_<id> value, or from the
 * table's state column when nothing is saved. Item counts, flags and tutorial and stage states are
 * static PlayerPrefs wrappers, and setters such as SetBoost only write the key without saving.
 * currentPlayerData builds the player lazily through the GameData singleton, so it needs Awake to
 * have filled partsMap and starterIds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour {
	public const int TUTORIAL_FINISHED = 4;

	// PlayerPrefs keys
	private const string KEY_COIN = "Coin";
	private const string KEY_BOOST = "Boost";
	private const string KEY_DROP = "Drop";
	private const string KEY_ADS_REMOVED = "AdsRemoved";
	private const string KEY_BOOST_USED = "BoostUsed";
	private const string KEY_DROP_USED = "DropUsed";
	private const string KEY_STAGE_LIST_PAGE = "StageListPage";
	private const string KEY_TUTORIAL = "TutorialStatus";
	private const string KEY_DAILY_PRESENT_DAY = "DailyPresentDay";
	private const string KEY_STAGE_PREFIX = "Stage_";
	private const string KEY_PARTS_PREFIX = "Parts_";
	private static readonly string[] KEY_EQUIPS = { "HeadPartsId", "BodyPartsId", "ArmPartsId", "LegPartsId", "WeaponPartsId" };

	private Dictionary<int, AbstractPartsData> partsMap = new Dictionary<int, AbstractPartsData>();
	private List<AbstractPartsData>[] partsLists = new List<AbstractPartsData>[5];
	// the table's starter of each type (starting state 3)
	private int[] starterIds = new int[5];
	private PlayerData playerData;

	void Awake() {
		for (int i = 0; i < partsLists.Length; i++) {
			partsLists[i] = new List<AbstractPartsData>();
		}
		// Rows arrive in table order, so each type's list keeps that order. A repeated id makes
		// partsMap.Add throw. When several rows of one type start equipped, the last becomes the
		// starter; a type with none keeps starter id 0.
		foreach (string[] row in loadTable("Data/PartsData")) {
			AbstractPartsData parts = AbstractPartsData.create(row);
			int state = int.Parse(row[11]);
			if (state == PartsButtonParent.PARTSBUTTON_EQUIPPED) {
				starterIds[parts.getPartsType()] = parts.id;
			}
			// A saved status wins over the table's, so a part saved as 2 shows as opened even when
			// its row starts it at 0.
			parts.setCollectStatus(PlayerPrefs.GetInt(KEY_PARTS_PREFIX + parts.id, state));
			partsMap.Add(parts.GetID(), parts);
			partsLists[parts.getPartsType()].Add(parts);
		}
	}

	// rows of a tab-separated table in Resources, without its header line
	internal static List<string[]> loadTable(string path) {
		List<string[]> rows = new List<string[]>();
		string[] lines = ((TextAsset)Resources.Load(path, typeof(TextAsset))).text.Split('\n');
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].TrimEnd('\r');
			if (line.Length > 0) {
				rows.Add(line.Split('\t'));
			}
		}
		return rows;
	}

	public static int GetCoin() { return PlayerPrefs.GetInt(KEY_COIN, 0); }
	public static int GetBoost() { return PlayerPrefs.GetInt(KEY_BOOST, 0); }
	public static int GetDrop() { return PlayerPrefs.GetInt(KEY_DROP, 0); }
	public static void SetBoost(int num) { PlayerPrefs.SetInt(KEY_BOOST, num); }
	public static void SetDrop(int num) { PlayerPrefs.SetInt(KEY_DROP, num); }
	/// <summary>
	/// The new total is only written to the key; it is stored on disk by a later PlayerPrefs.Save,
	/// such as Save below.
	/// </summary>
	public static void AddCoin(int num) { PlayerPrefs.SetInt(KEY_COIN, GetCoin() + num); }
	public static void AddBoost(int num) { SetBoost(GetBoost() + num); }
	public static void AddDrop(int num) { SetDrop(GetDrop() + num); }

	// the callers change only the item counts and pass false; PlayerPrefs writes every key anyway
	public static void Save(bool isAllData) {
		PlayerPrefs.Save();
	}

	public static void setIsAdRemoved(bool flag) { PlayerPrefs.SetInt(KEY_ADS_REMOVED, flag ? 1 : 0); }
	public static bool IsAdsRemoved() { return PlayerPrefs.GetInt(KEY_ADS_REMOVED, 0) == 1; }
	public static void setIsBoostUsed(bool flag) { PlayerPrefs.SetInt(KEY_BOOST_USED, flag ? 1 : 0); }
	public static bool getIsBoostUsed() { return PlayerPrefs.GetInt(KEY_BOOST_USED, 0) == 1; }
	public static void setIsDropUsed(bool flag) { PlayerPrefs.SetInt(KEY_DROP_USED, flag ? 1 : 0); }
	public static bool getIsDropUsed() { return PlayerPrefs.GetInt(KEY_DROP_USED, 0) == 1; }

	public static int GetViewingStageListPage() {
		return PlayerPrefs.GetInt(KEY_STAGE_LIST_PAGE, 0);
	}

	public static int GetTutorialStatus() {
		return PlayerPrefs.GetInt(KEY_TUTORIAL, 0);
	}

	public static void SetTutorialStatus(int status) {
		PlayerPrefs.SetInt(KEY_TUTORIAL, status);
	}

	// true on the first call of a day, when the daily present is enabled
	public static bool GetDailyPresentFlag() {
		if (!Native.IsDailyPresentEnable()) {
			return false;
		}
		// The local date is kept as a yyyy-MM-dd string and saved at once, so a second call on the
		// same day returns false even after a restart.
		string today = DateTime.Today.ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString(KEY_DAILY_PRESENT_DAY, string.Empty) == today) {
			return false;
		}
		PlayerPrefs.SetString(KEY_DAILY_PRESENT_DAY, today);
		PlayerPrefs.Save();
		return true;
	}

	// the player as saved (a new save wears the table's starters)
	public static PlayerData currentPlayerData {
		get {
			// The player is built once and cached. A slot with no saved id falls back to its
			// type's starter: with no HeadPartsId saved, the head is starterIds[0]. setEquipments
			// then looks the ids up, so an id missing from the table throws.
			GameData gameData = EL_Singleton<GameData>.GetInstance();
			if (gameData.playerData == null) {
				int[] ids = new int[KEY_EQUIPS.Length];
				for (int i = 0; i < ids.Length; i++) {
					ids[i] = PlayerPrefs.GetInt(KEY_EQUIPS[i], gameData.starterIds[i]);
				}
				gameData.playerData = new PlayerData { headparts_id = ids[0], bodyparts_id = ids[1], armparts_id = ids[2], legparts_id = ids[3], weaponparts_id = ids[4] };
				gameData.playerData.setEquipments();
			}
			return gameData.playerData;
		}
	}

	public static void SavePlayerData() {
		// Reading through currentPlayerData means a call made before anything has read the player
		// first builds it from the saved ids.
		PlayerData data = currentPlayerData;
		int[] ids = { data.headparts_id, data.bodyparts_id, data.armparts_id, data.legparts_id, data.weaponparts_id };
		for (int i = 0; i < ids.Length; i++) {
			PlayerPrefs.SetInt(KEY_EQUIPS[i], ids[i]);
		}
		PlayerPrefs.Save();
	}

	public void saveStageStatus(StageData stageData) {
		PlayerPrefs.SetInt(KEY_STAGE_PREFIX + stageData.id, stageData.getPlayStatus());
		PlayerPrefs.Save();
	}

	public void loadStageStatus(StageData stageData) {
		stageData.setPlayStatus(PlayerPrefs.GetInt(KEY_STAGE_PREFIX + stageData.id, StageData.STAGE_PLAY_NONE));
	}

	public void savePartsStatus(AbstractPartsData partsData) {
		PlayerPrefs.SetInt(KEY_PARTS_PREFIX + partsData.id, partsData.getCollectStatus());
		PlayerPrefs.Save();
	}

	// the parts of a type in table order
	public List<AbstractPartsData> getPartsList(int type) {
		return partsLists[type];
	}

	public AbstractPartsData getPartsData(int id) {
		// An id that is not in the table throws KeyNotFoundException.
		return partsMap[id];
	}
}
