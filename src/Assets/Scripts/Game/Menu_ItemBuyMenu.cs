/// <summary>
/// A shop window that sells four packs of one item kind: coins, boosters or drops. setShopType
/// picks the kind as row 0 to 2 and shows its title and the four pack amounts from PACK_AMOUNTS.
/// setChangingTexts must run before a pack is pressed, because the count text to refresh is taken
/// from its array by that same row. A pack button's position in PACK_BUTTONS is added to the kind's
/// first item index, so Pack3 in the booster shop asks ItemShop for ITEMINDEX_BOOST1 + 2. Back
/// closes the window and, when it was opened from the shop, refreshes the shop's coin text.
/// </summary>
public class Menu_ItemBuyMenu : Menu
{
	public const string BACK_BUTTON = "BackButton";
	public const string PACK1_BUTTON = "Pack1Button";
	public const string PACK2_BUTTON = "Pack2Button";
	public const string PACK3_BUTTON = "Pack3Button";
	public const string PACK4_BUTTON = "Pack4Button";

	public const int SHOP_COIN = 0;
	public const int SHOP_BOOSTER = 1;
	public const int SHOP_DROP = 2;
	public const int BONUS_AMOUNT = 3;

	private static readonly string[] PACK_BUTTONS = { PACK1_BUTTON, PACK2_BUTTON, PACK3_BUTTON, PACK4_BUTTON };
	private static readonly string[] TITLE_KEYS = { "ShopCoinTitle", "ShopBoosterTitle", "ShopDropTitle" };
	private static readonly int[] FIRST_ITEMINDEX = { ItemShop.ITEMINDEX_COIN1, ItemShop.ITEMINDEX_BOOST1, ItemShop.ITEMINDEX_DROP1 };
	private static readonly int[][] PACK_AMOUNTS = {
		new int[] { ItemShop.COIN_1, ItemShop.COIN_2, ItemShop.COIN_3, ItemShop.COIN_4 },
		new int[] { ItemShop.BOOSTER_1, ItemShop.BOOSTER_2, ItemShop.BOOSTER_3, ItemShop.BOOSTER_4 },
		new int[] { ItemShop.DROP_1, ItemShop.DROP_2, ItemShop.DROP_3, ItemShop.DROP_4 } };

	public SpriteText titleText;
	public SpriteText[] packAmountTexts;

	private int mShopType;
	private SpriteText[] mChangingTexts;
	private bool mIsFromShop;

	public void setShopType(int iShopType)
	{
		mShopType = iShopType;
		this.titleText.Text = GameString.GetString(TITLE_KEYS[iShopType]);
		for (int i = 0; i < PACK_BUTTONS.Length; i++)
			this.packAmountTexts[i].Text = System.String.Format(GameString.GetString("PackAmount"), PACK_AMOUNTS[iShopType][i]);
	}

	public void setChangingTexts(SpriteText iCoinText, SpriteText iBoosterText, SpriteText iDropText, bool iIsFromShop)
	{
		mChangingTexts = new SpriteText[] { iCoinText, iBoosterText, iDropText };
		mIsFromShop = iIsFromShop;
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		int pack = System.Array.IndexOf(PACK_BUTTONS, iButton.name);
		if (pack >= 0)
		{
			SoundPool.PlaySE("SELECT");
			ItemShop.requestPurchase(mChangingTexts[mShopType], FIRST_ITEMINDEX[mShopType] + pack, GameString.GetString("BoosterAndDropNum"));
		}
		else if (iButton.name == Menu_ItemBuyMenu.BACK_BUTTON)
		{
			SoundPool.PlaySE("CANCEL");
			GUIManager.CloseMenu("ItemBuyWindow", null, true, false);
			if (mIsFromShop)
				GUIManager.GetMenu("ShopMenu").GetComponent<Menu_ShopMenu>().UpdateCoinsText();
		}
		return false;
	}
}
