/*
 * A yes/no alert opened as a secondary pop-up over other menus, to confirm going back to the main
 * menu or using a booster or a drop. Each static opener opens the "AlertWindow" menu, then writes
 * the alert type and the item count text onto that menu's Menu_AlertMenu. It also sets the message
 * from ALERT_KEYS, indexed by that type. Open fills in the button captions; OnMenuButtonPressed
 * closes the window and, on Yes, acts on the stored type.
 */
using UnityEngine;

public class Menu_AlertMenu : Menu
{
	public const string YES_BUTTON = "YesButton";
	public const string NO_BUTTON = "NoButton";

	private const int ALERT_BACK2MAIN = 0;
	private const int ALERT_USEBOOSTER = 1;
	private const int ALERT_USEDROP = 2;
	/// <summary>
	/// Indexed by the ALERT_ constants above, so the order must stay 0 back to main, 1 booster, 2
	/// drop.
	/// </summary>
	private static readonly string[] ALERT_KEYS = { "Back2MainAlert", "UseBoosterAlert", "UseDropAlert" };

	public SpriteText alertText;
	public SpriteText yesText;
	public SpriteText noText;

	private int mAlertType;
	private SpriteText mItemNumText;

	public static void OpenBack2MAIN() { OpenAlert(ALERT_BACK2MAIN, null); }

	public static void OpenUseBooster(SpriteText iBoosterNumText) { OpenAlert(ALERT_USEBOOSTER, iBoosterNumText); }

	public static void OpenUseDrop(SpriteText iDropNumText) { OpenAlert(ALERT_USEDROP, iDropNumText); }

	private static void OpenAlert(int iAlertType, SpriteText iItemNumText)
	{
		GUIManager.OpenSecondaryPopUpMenu("AlertWindow", null, true);
		Menu_AlertMenu alert = GUIManager.GetMenu("AlertWindow").GetComponent<Menu_AlertMenu>();
		alert.mAlertType = iAlertType;
		alert.mItemNumText = iItemNumText;
		alert.alertText.Text = GameString.GetString(ALERT_KEYS[iAlertType]);
	}

	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);
		this.yesText.Text = GameString.GetString("Yes");
		this.noText.Text = GameString.GetString("No");
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		if (iButton.name == Menu_AlertMenu.YES_BUTTON)
		{
			SoundPool.PlaySE("SELECT");
			GUIManager.CloseMenu("AlertWindow", null, true, false);
			// Going back also closes the pause menu and opens the main menu; any type other than 0
			// or 1 takes the drop branch.
			if (mAlertType == ALERT_BACK2MAIN)
			{
				GUIManager.CloseMenu("PauseMenu", null, false, false);
				EL_Singleton<GameSystem>.GetInstance().OnPressedPause();
				GUIManager.OpenMenu("MainMenu", null, true, true);
			}
			else if (mAlertType == ALERT_USEBOOSTER)
				Menu_PauseMenu.useBooster(mItemNumText);
			else
				Menu_PauseMenu.useDrop(mItemNumText);
		}
		else if (iButton.name == Menu_AlertMenu.NO_BUTTON)
		{
			SoundPool.PlaySE("CANCEL");
			GUIManager.CloseMenu("AlertWindow", null, true, false);
		}
		return false;
	}

	public override bool getIsDisplayingAlert()
	{
		return gameObject.active;
	}
}
