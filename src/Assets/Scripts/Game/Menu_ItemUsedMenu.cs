/// <summary>
/// A one-button notice popped up over other menus, saying that a booster or drop was used or had
/// already been used. Each opener opens "ItemUsedWindow" and sets its text from the given string
/// key; OK closes it.
/// </summary>
public class Menu_ItemUsedMenu : Menu
{
	public const string OK_BUTTON = "OKButton";

	public SpriteText usedText;

	public static void OpenBoosterUsed() { OpenNotice("BoosterUsed"); }

	public static void OpenDropUsed() { OpenNotice("DropUsed"); }

	public static void OpenBoosterAlreadyUsed() { OpenNotice("BoosterAlreadyUsed"); }

	public static void OpenDropAlreadyUsed() { OpenNotice("DropAlreadyUsed"); }

	private static void OpenNotice(string iKey)
	{
		GUIManager.OpenSecondaryPopUpMenu("ItemUsedWindow", null, true);
		GUIManager.GetMenu("ItemUsedWindow").GetComponent<Menu_ItemUsedMenu>().usedText.Text = GameString.GetString(iKey);
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		if (iButton.name == Menu_ItemUsedMenu.OK_BUTTON)
		{
			SoundPool.PlaySE("SELECT");
			GUIManager.CloseMenu("ItemUsedWindow", null, true, false);
		}
		return false;
	}
}
