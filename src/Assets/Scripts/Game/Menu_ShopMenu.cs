/*
 * Runs the shop screen. On open it fills the localized labels, has MenuManager write the current
 * coin, booster and drop counts into the number labels, opens the daily present popup when
 * GameData flags one, and switches the native shop button state on. Close closes any tracked
 * sub-menu and switches that state off. The coin, booster and drop buttons all open the shared
 * item-buy window with the matching shop type and hand it all three count labels. The ad button
 * starts the ad-removal purchase request.
 */
using UnityEngine;
using System;

public class Menu_ShopMenu : Menu
{
	public const string BACK_BUTTON = "BackButton";
	public const string ITEMSHOP_COIN = "CoinTouchScreen"; 
	public const string ITEMSHOP_BOOSTER = "BoosterTouchScreen";
	public const string ITEMSHOP_DROP = "DropTouchScreen";
	/// <summary>
	/// The button names below are matched against the pressed button's GameObject name.
	/// </summary>
	public const string ITEMSHOP_REMOVEAD = "AdTouchScreen";

	public SpriteText shopTitle;
	public SpriteText coinNumText;
	public SpriteText boosterNumText;
	public SpriteText dropNumText;
	public SpriteText coinDescText;
	public SpriteText coinGetText;
	public SpriteText coinTitleText;
	public SpriteText boosterDescText;
	public SpriteText boosterGetText;
	public SpriteText boosterTitleText;
	public SpriteText dropDescText;
	public SpriteText dropGetText;
	public SpriteText dropTitleText;
	public SpriteText adDescText;
	public SpriteText adGetText;
	public SpriteText adTitleText;
		
	/// <summary>
	/// Time.time of the last forced generation-0 collection in Update.
	/// </summary>
	private float mGcTimer = 0.0f;
	private Menu mSubMenu;
	
	
	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);
		mSubMenu = null;
		
		AssignLocalizedStrings();
		
		// Counts are written after the localized strings, so these labels end up showing the
		// values MenuManager sets.
		EL_Singleton<MenuManager>.GetInstance().SetCoinNum( this.coinNumText );
		EL_Singleton<MenuManager>.GetInstance().SetBoostNum( this.boosterNumText );
		EL_Singleton<MenuManager>.GetInstance().SetDropNum( this.dropNumText );
		// The daily present popup opens on top of the shop after the counts are shown.
		if( GameData.GetDailyPresentFlag() ) {
			GUIManager.OpenSecondaryPopUpMenu("DailyPresentWindow",null,true);
		}


		// This call is paired with the false call in Close.
		Native.SetShopMenuButton( true );
	}

	public override void Close(bool iIsAnimation)
	{
		if (mSubMenu != null)
		{
			mSubMenu.Close(true);
			mSubMenu = null;
		}
		base.Close(iIsAnimation);
		Native.SetShopMenuButton( false );
	}
	
	void AssignLocalizedStrings()
	{
		this.shopTitle.Text = GameString.GetString("ShopTitle");
		this.coinDescText.Text = GameString.GetString("ShopCoinDesc");
		this.coinGetText.Text = GameString.GetString("ShopGet");
		this.coinTitleText.Text = GameString.GetString("ShopCoinTitle");
		this.boosterDescText.Text = GameString.GetString("ShopBoosterDesc");
		this.boosterGetText.Text = GameString.GetString("ShopGet");
		this.boosterTitleText.Text = GameString.GetString("ShopBoosterTitle");
		this.dropDescText.Text = GameString.GetString("ShopDropDesc");
		this.dropGetText.Text = GameString.GetString("ShopGet");
		this.dropTitleText.Text = GameString.GetString("ShopDropTitle");
		this.adDescText.Text = GameString.GetString("ShopAdDesc");
		this.adGetText.Text = GameString.GetString("ShopGet");
		this.adTitleText.Text = GameString.GetString("ShopAdTitle");
	}
	
	/// <summary>
	/// Rewrites all three counts, not only coins, so callers can refresh the labels after any
	/// purchase.
	/// </summary>
	public void UpdateCoinsText() {
		EL_Singleton<MenuManager>.GetInstance().SetCoinNum( this.coinNumText );
		EL_Singleton<MenuManager>.GetInstance().SetBoostNum( this.boosterNumText );
		EL_Singleton<MenuManager>.GetInstance().SetDropNum( this.dropNumText );
	}
	
	private string replaceReturn( string txt ) {
		// Converts each literal backslash followed by "n" into a real newline. For example,
		// "A\\nB" becomes two lines.
		return txt.Replace( "\\n", "\n" );
	}
	
	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		bool ret = false;
		
		if (iButton.name == Menu_ShopMenu.BACK_BUTTON)
		{
			SoundPool.PlaySE("CANCEL");
		    // The shop closes with animation before the main menu is opened.
		    GUIManager.CloseMenu("ShopMenu", null, true, false);
			GUIManager.OpenMenu( "MainMenu", null, true, true );
		}
		else if (iButton.name == Menu_ShopMenu.ITEMSHOP_COIN) {
			SoundPool.PlaySE("SELECT");
			GUIManager.OpenSecondaryPopUpMenu("ItemBuyWindow", null, true);
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setShopType( Menu_ItemBuyMenu.SHOP_COIN );
			// Unlike the pause menu, the shop passes all three labels, so a purchase can refresh
			// every count shown here.
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setChangingTexts( this.coinNumText, this.boosterNumText, this.dropNumText, true );
		}
		else if (iButton.name == Menu_ShopMenu.ITEMSHOP_BOOSTER) {
			SoundPool.PlaySE("SELECT");
			GUIManager.OpenSecondaryPopUpMenu("ItemBuyWindow", null, true);
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setShopType( Menu_ItemBuyMenu.SHOP_BOOSTER );
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setChangingTexts( this.coinNumText, this.boosterNumText, this.dropNumText, true );
		}
		else if (iButton.name == Menu_ShopMenu.ITEMSHOP_DROP) {
			SoundPool.PlaySE("SELECT");
			GUIManager.OpenSecondaryPopUpMenu("ItemBuyWindow", null, true);
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setShopType( Menu_ItemBuyMenu.SHOP_DROP );
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setChangingTexts( this.coinNumText, this.boosterNumText, this.dropNumText, true );
		}
		else if (iButton.name == Menu_ShopMenu.ITEMSHOP_REMOVEAD) {
			SoundPool.PlaySE("SELECT");
			// The ad-removal purchase goes through ItemShop and does not use the item-buy window.
			ItemShop.requestPurchaseAdremove();
		}

		return ret;
	}

	private void OnUpgrade(Menu iMenu)
	{
	}
	
	protected override void Update()
	{
		base.Update();
		
		// After more than 2 seconds of Time.time, a generation-0 collection is forced and the
		// timer is reset.
		if (Time.time - this.mGcTimer > 2.0f)
		{
			System.GC.Collect(0);
			this.mGcTimer = Time.time;
		}
		
		if (! IsControl())
		{
			return;
		}
	}
	
	public bool IsHavingSubMenu()
	{
		return false;
	}
	
	protected override void OnClose(Menu iMenu)
	{
		// mSubMenu is released only when the closing menu is the one being tracked.
		if (this.mSubMenu == iMenu)
		{
			this.mSubMenu = null;
		}
		
		base.OnClose(iMenu);
	}
}
