/*
 * Drives the in-game pause window. On open it fills the localized labels, formats the booster and
 * drop count labels with the bonus amount, and shows a black background behind the window. Closing
 * first closes any tracked sub-menu, then the window, then removes the background. Each button
 * press is matched by GameObject name to one action: resume play, confirm a return to the main
 * menu, open the shared item-buy window set to booster or drop, or use the booster or drop once.
 * The static use methods take the label to refresh, save the new count to GameData and record that
 * the item was used.
 */
using UnityEngine;
using System;

public class Menu_PauseMenu : Menu
{
	public const string BACK_BUTTON = "BackButton";
	public const string TITLE_BUTTON = "GiveUpButton";
	public const string DROPLIST_BUTTON = "PartsListButton";
	public const string BOOSTBUY_BUTTON = "BoostBuy";
	public const string BOOSTUSE_BUTTON = "BoostUse";
	public const string DROPBUY_BUTTON = "ItemDropBuy";
	public const string DROPUSE_BUTTON = "ItemDropUse";
	/// <summary>
	/// Z position handed to displayBlackBg when the window opens.
	/// </summary>
	private const float BLACKBG_WINDOW_ZPOS = -150; 
	
	
	public SpriteText titleText;
	public SpriteText giveupText;
	public SpriteText partsListText;
	public SpriteText boosterText;
	public SpriteText dropText;
	public SpriteText boosterNumText;
	public SpriteText dropNumText;
	public SpriteText boosterExplainText;
	public SpriteText dropExplainText;
	public SpriteText boostUseText;
	public SpriteText boostBuyText;
	public SpriteText dropUseText;
	public SpriteText dropBuyText;
	
	/// <summary>
	/// Time.time of the last forced generation-0 collection in Update.
	/// </summary>
	private float mGcTimer = 0.0f;
	/// <summary>
	/// Cleared on open, closed along with this window, and cleared again in OnClose when that same
	/// menu reports closing.
	/// </summary>
	private Menu mSubMenu;
	
	
	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);
		mSubMenu = null;
		
		// Must run before SetBoosterText and SetDropText, because those treat the label's current
		// text (the "BoosterAndDropNum" template) as the format string.
		AssignLocalizedStrings();

		SetBoosterText( this.boosterNumText );
		SetDropText( this.dropNumText );

		//黒背景を表示
		displayBlackBg(BLACKBG_WINDOW_ZPOS);
		
	}

	public override void Close(bool iIsAnimation)
	{
		// The sub-menu is closed with animation before the base close, so it does not outlive this
		// window.
		if (mSubMenu != null)
		{
			mSubMenu.Close(true);
			mSubMenu = null;
		}
		
		base.Close(iIsAnimation);
		
		//黒背景を削除
		destroyBlackBg();
		
	}
	
	void AssignLocalizedStrings()
	{
		this.titleText.Text = GameString.GetString("PauseTitle");
		this.giveupText.Text = GameString.GetString("GiveUp");
		this.partsListText.Text = GameString.GetString("PartsList");
		this.boosterText.Text = GameString.GetString("Booster");
		this.dropText.Text = GameString.GetString("Drop");
		this.boosterNumText.Text = GameString.GetString("BoosterAndDropNum");
		this.dropNumText.Text = GameString.GetString("BoosterAndDropNum");
		this.boosterExplainText.Text = GameString.GetString("BoosterExplain");
		this.dropExplainText.Text = GameString.GetString("DropExplain");
		this.boostUseText.Text = GameString.GetString("BoosterAndDropUse");
		this.boostBuyText.Text = GameString.GetString("BoosterAndDropBuy");
		this.dropUseText.Text = GameString.GetString("BoosterAndDropUse");
		this.dropBuyText.Text = GameString.GetString("BoosterAndDropBuy");
	}

	
	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		bool ret = false;
		
		if (iButton.name == Menu_PauseMenu.BACK_BUTTON)
		{
			// The pause menu closes without animation, then GameSystem is notified through
			// OnPressedPause.
			GUIManager.CloseMenu("PauseMenu", null, false, false);
			EL_Singleton<GameSystem>.GetInstance().OnPressedPause();
			SoundPool.PlaySE("CANCEL");
		}
		else if (iButton.name == Menu_PauseMenu.TITLE_BUTTON)
		{
			// Start確認Menuの表示
			Menu_AlertMenu.OpenBack2MAIN();
			SoundPool.PlaySE("SELECT");
		}
		else if (iButton.name == Menu_PauseMenu.BOOSTBUY_BUTTON) {
			SoundPool.PlaySE("SELECT");
			// The popup is opened first and then looked up by name to set its shop type. Only the
			// booster label is passed, so only that count is refreshed by a purchase.
			GUIManager.OpenSecondaryPopUpMenu("ItemBuyWindow", null, true);
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setShopType( Menu_ItemBuyMenu.SHOP_BOOSTER );
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setChangingTexts( null, this.boosterNumText, null, false );
		}
		else if (iButton.name == Menu_PauseMenu.BOOSTUSE_BUTTON) {
			SoundPool.PlaySE("SELECT");
			// A GameData flag allows one use. Once it is set, the already-used notice shows
			// instead of the confirmation.
			if( !GameData.getIsBoostUsed() )
				Menu_AlertMenu.OpenUseBooster( this.boosterNumText );
			else
				Menu_ItemUsedMenu.OpenBoosterAlreadyUsed();
		}
		else if (iButton.name == Menu_PauseMenu.DROPBUY_BUTTON) {
			SoundPool.PlaySE("SELECT");
			GUIManager.OpenSecondaryPopUpMenu("ItemBuyWindow", null, true);
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setShopType( Menu_ItemBuyMenu.SHOP_DROP );
			// Only the drop label is passed here, mirroring the booster branch.
			GUIManager.GetMenu( "ItemBuyWindow" ).GetComponent<Menu_ItemBuyMenu>().setChangingTexts( null, null, this.dropNumText, false );
		}
		else if (iButton.name == Menu_PauseMenu.DROPUSE_BUTTON) {
			SoundPool.PlaySE("SELECT");
			if( !GameData.getIsDropUsed() )
				Menu_AlertMenu.OpenUseDrop( this.dropNumText );
			else	
				Menu_ItemUsedMenu.OpenDropAlreadyUsed();
		}
		else if (iButton.name == Menu_PauseMenu.DROPLIST_BUTTON) {
			SoundPool.PlaySE("SELECT");
			GUIManager.OpenSecondaryPopUpMenu("DroppedItemListWindow", null, true);
		}
	
		// Every branch leaves ret false.
		return ret;
	}

	public static void useBooster( SpriteText boosterNumText ) {
		// Stores BONUS_AMOUNT minus one as the booster count. For example, a bonus of 3 stores 2.
		// The value is saved at once.
		GameData.SetBoost( 0 + Menu_ItemBuyMenu.BONUS_AMOUNT - 1 );
		GameData.Save( false );
		
		// The label is reset from the template with BONUS_AMOUNT, then passed through
		// SetBoosterText, which formats the resulting text once more.
		boosterNumText.Text = System.String.Format( GameString.GetString("BoosterAndDropNum"), Menu_ItemBuyMenu.BONUS_AMOUNT );
		SetBoosterText( boosterNumText );
		GameData.setIsBoostUsed( true );
		
		Menu_ItemUsedMenu.OpenBoosterUsed();
	}

	private static void SetBoosterText( SpriteText boosterNumText ) {
		// The label's current text is the format string. Text without placeholders comes back
		// unchanged, and an unmatched brace makes String.Format throw FormatException.
		string text = System.String.Format( boosterNumText.Text, Menu_ItemBuyMenu.BONUS_AMOUNT );
		boosterNumText.Text = text;
	}

	public static void useDrop( SpriteText dropNumText ) {
		// Same steps as useBooster, applied to the drop count and the drop-used flag.
		GameData.SetDrop( 0 + Menu_ItemBuyMenu.BONUS_AMOUNT - 1 );
		GameData.Save( false );
	
		dropNumText.Text = System.String.Format( GameString.GetString("BoosterAndDropNum"), Menu_ItemBuyMenu.BONUS_AMOUNT );
		SetDropText( dropNumText );
		GameData.setIsDropUsed( true );
		
		Menu_ItemUsedMenu.OpenDropUsed();
	}

	private static void SetDropText( SpriteText dropNumText ) {
		string text = System.String.Format( dropNumText.Text, Menu_ItemBuyMenu.BONUS_AMOUNT );
		dropNumText.Text = text;
	}


	private void OnUpgrade(Menu iMenu)
	{
	}
	
	protected override void Update()
	{
		base.Update();
		
		// After more than 2 seconds of Time.time since the last collection, a generation-0 garbage
		// collection is forced and the timer is reset.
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
		// mSubMenu is cleared only when the closing menu is the one being tracked, so a stale
		// reference is not kept.
		if (this.mSubMenu == iMenu)
		{
			this.mSubMenu = null;
		}
		
		base.OnClose(iMenu);
	}
}
