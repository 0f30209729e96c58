/*
 * Grants in-app items and records them in GameData. In non-release builds, requestPurchase and
 * requestPurchaseAdremove grant an item at once through addItemDebug, keyed by an index. In
 * release builds they hand the index to Native.RequestPurchase, and a full product id coming back
 * through buyItem is shortened and granted by addItem. Both grant paths save GameData after a
 * recognised item and refresh the label stored by the last requestPurchase. Removing ads also
 * moves the RemovedAds transforms, at most once per run.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour {
	/// <summary>
	/// Returns the first ItemShop whose Awake ran; later instances never replace it, and it is null
	/// before any Awake.
	/// </summary>
	public static ItemShop GetInstance() { return mItemShop; }
	void Awake() { if( mItemShop == null ) mItemShop = this; }
	
	/// <summary>
	/// Short product ids; the full store id is the bundle identifier, a dot, then one of these (see
	/// GetItemID).
	/// </summary>
	public const string ADS_REMOVER = "adsremover";
	public const string ITEM_COIN1 = "coin1";
	public const string ITEM_COIN2 = "coin2";
	public const string ITEM_COIN3 = "coin3";
	public const string ITEM_COIN4 = "coin4";
	public const string ITEM_BOOSTER1 = "booster1";
	public const string ITEM_BOOSTER2 = "booster2";
	public const string ITEM_BOOSTER3 = "booster3";
	public const string ITEM_BOOSTER4 = "booster4";
	public const string ITEM_DROP1 = "drop1";
	public const string ITEM_DROP2 = "drop2";
	public const string ITEM_DROP3 = "drop3";
	public const string ITEM_DROP4 = "drop4";

	public const string ITEM_COIN_PREFIX = "coin";
	/// <summary>
	/// Amount granted per pack, for example coin3 adds COIN_3 = 20 through GameData.AddCoin.
	/// </summary>
	public const int COIN_1 = 3;
	public const int COIN_2 = 10;
	public const int COIN_3 = 20;
	public const int COIN_4 = 60;
	public const int BOOSTER_1 = 3;
	public const int BOOSTER_2 = 10;
	public const int BOOSTER_3 = 20;
	public const int BOOSTER_4 = 60;
	public const int DROP_1 = 1;
	public const int DROP_2 = 3;
	public const int DROP_3 = 6;
	public const int DROP_4 = 16;

	/// <summary>
	/// Indexes passed to Native.RequestPurchase and addItemDebug, in the same order as the short
	/// ids: 0 is the ad remover, 1-4 coins, 5-8 boosters, 9-12 drops.
	/// </summary>
	public const int ITEMINDEX_ADDREMOVE = 0;
	public const int ITEMINDEX_COIN1 = 1;
	public const int ITEMINDEX_COIN2 = 2;
	public const int ITEMINDEX_COIN3 = 3;
	public const int ITEMINDEX_COIN4 = 4;
	public const int ITEMINDEX_BOOST1 = 5;
	public const int ITEMINDEX_BOOST2 = 6;
	public const int ITEMINDEX_BOOST3 = 7;
	public const int ITEMINDEX_BOOST4 = 8;
	public const int ITEMINDEX_DROP1 = 9;
	public const int ITEMINDEX_DROP2 = 10;
	public const int ITEMINDEX_DROP3 = 11;
	public const int ITEMINDEX_DROP4 = 12;

	private static ItemShop mItemShop = null;
	public Transform[] RemovedAds;

	/// <summary>
	/// Static, so the label and format from the most recent requestPurchase receive the update from
	/// whichever grant comes next.
	/// </summary>
	private static SpriteText itemText;
	private static string format;

	/// <summary>
	/// Static guard that stops updateAdRemovedMenu from shifting RemovedAds a second time in the
	/// same run.
	/// </summary>
	private static bool isRepositioned = false;
	public const float MoveY = -20f;

	/// <summary>
	/// Stores the label and format before granting or forwarding, because the grant may arrive
	/// later and updateItemNumber reads them then.
	/// </summary>
	public static void requestPurchase(SpriteText itemText, int index, string format) {
		ItemShop.itemText = itemText;
		ItemShop.format = format;

		if (!Property.release) {
			addItemDebug (index);
		} else {
			Debug.Log("requestPurchace: index: " + index);
			Native.RequestPurchase(index);
		}
			
	}

	public static void requestPurchaseAdremove() {
		if (!Property.release) {
			addItemDebug(ItemShop.ITEMINDEX_ADDREMOVE);
		} else {
			Native.RequestPurchase(ItemShop.ITEMINDEX_ADDREMOVE);
		}	
	}
	
	/// <summary>
	/// For example, shortID "coin1" becomes BundleIdentifier + ".coin1".
	/// </summary>
	private static string GetItemID( string shortID ) {
		return Property.BundleIdentifier + "." + shortID;	
	}

	public void buyItem(string productId) {
		// Removes every occurrence of the bundle prefix; an id without the prefix passes through
		// unchanged.
		string shortId = productId.Replace(Property.BundleIdentifier + ".", string.Empty );
		addItem(shortId);
	}

	private static void addItem(string shortID) {
		switch (shortID) {
			case ADS_REMOVER:
				setIsAdsRemoved(true);
				break;
			case ITEM_COIN1:
				GameData.AddCoin(COIN_1);
				updateItemNumber(203);
				break;
			case ITEM_COIN2:
				GameData.AddCoin(COIN_2);
				updateItemNumber(203);
				break;
			case ITEM_COIN3:
				GameData.AddCoin(COIN_3);
				updateItemNumber(203);
				break;
			case ITEM_COIN4:
				GameData.AddCoin(COIN_4);
				updateItemNumber(203);
				break;
			case ITEM_BOOSTER1:
				GameData.AddBoost(BOOSTER_1);
				updateItemNumber(203);
				break;
			case ITEM_BOOSTER2:
				GameData.AddBoost(BOOSTER_2);
				updateItemNumber(203);
				break;
			case ITEM_BOOSTER3:
				GameData.AddBoost(BOOSTER_3);
				updateItemNumber(203);
				break;
			case ITEM_BOOSTER4:
				GameData.AddBoost(BOOSTER_4);
				updateItemNumber(203);
				break;
			case ITEM_DROP1:
				GameData.AddDrop(DROP_1);
				updateItemNumber(203);
				break;
			case ITEM_DROP2:
				GameData.AddDrop(DROP_2);
				updateItemNumber(203);
				break;
			case ITEM_DROP3:
				GameData.AddDrop(DROP_3);
				updateItemNumber(203);
				break;
			case ITEM_DROP4:
				GameData.AddDrop(DROP_4);
				updateItemNumber(203);
				break;
			// Unknown ids return here, so nothing is granted and GameData.Save is skipped.
			default:
				return;
		}
		// Persists every recognised grant, including ad removal.
		GameData.Save(false);
	}
	
	private static void updateItemNumber(int total) {
		// requestPurchaseAdremove never sets itemText, so this stays null until requestPurchase
		// has run at least once.
		if (itemText != null) {
			itemText.Text = string.Format(format, total);
		}
	}

	/// <summary>
	/// Mirrors addItem but selects the grant by ITEMINDEX value; unknown indexes return without
	/// saving.
	/// </summary>
	public static void addItemDebug(int id) {
		switch (id) {
		case ITEMINDEX_ADDREMOVE:
			ItemShop.setIsAdsRemoved(true);
			break;
		case ITEMINDEX_COIN1:
			GameData.AddCoin(COIN_1);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_COIN2:
			GameData.AddCoin(COIN_2);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_COIN3:
			GameData.AddCoin(COIN_3);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_COIN4:
			GameData.AddCoin(COIN_4);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_BOOST1:
			GameData.AddBoost(BOOSTER_1);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_BOOST2:
			GameData.AddBoost(BOOSTER_2);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_BOOST3:
			GameData.AddBoost(BOOSTER_3);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_BOOST4:
			GameData.AddBoost(BOOSTER_4);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_DROP1:
			GameData.AddDrop(DROP_1);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_DROP2:
			GameData.AddDrop(DROP_2);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_DROP3:
			GameData.AddDrop(DROP_3);
			ItemShop.updateItemNumber(203);
			break;
		case ITEMINDEX_DROP4:
			GameData.AddDrop(DROP_4);
			ItemShop.updateItemNumber(203);
			break;
		default:
			return;
		}
		GameData.Save(false);
	}

	private static void setIsAdsRemoved(bool flag) {
		GameData.setIsAdRemoved(flag);
		ItemShop.updateAdRemovedMenu();
	}
	
	public static void updateAdRemovedMenu() {
		// Reads RemovedAds from GetInstance(), so an ItemShop must already have run Awake when ads
		// are reported removed.
		if (GameData.IsAdsRemoved() && !ItemShop.isRepositioned) {
			for (int i=0; i < GetInstance().RemovedAds.Length; i++) {
				updateAdRemovedMenu(GetInstance().RemovedAds[i]);
			}
			ItemShop.isRepositioned = true;
		}
	}

	public static void updateAdRemovedMenu(Transform menuItem) {
		// MoveY is -20, so each item moves down 20 world units, for example y 100 becomes 80.
		menuItem.position += Vector3.up * MoveY;
	}
		
}
