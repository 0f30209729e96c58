using UnityEngine;
using System.Collections.Generic;

public static class GUIManager
{
	private static Dictionary<string, Menu> mMenus = new Dictionary<string, Menu>();
	internal static List<Menu> openMenus = new List<Menu>();

	public static void AddMenu(Menu iMenu)
	{
		mMenus[iMenu.name] = iMenu;
	}

	public static Menu GetMenu(string iName)
	{
		Menu menu;
		return mMenus.TryGetValue(iName, out menu) ? menu : null;
	}

	// iIsLeft: the side the slide goes through; going forward the old menu leaves left, going back the old one comes in from the left.
	public static void OpenMenu(string iName, GameObject iResumeObject, bool iIsAnimation, bool iIsLeft = false)
	{
		Menu menu = GetMenu(iName);
		menu.mIsLeft = iIsLeft;
		menu.Open(iResumeObject, iIsAnimation);
	}

	public static void CloseMenu(string iName, GameObject iResumeObject, bool iIsAnimation, bool iIsLeft)
	{
		Menu menu = GetMenu(iName);
		menu.mIsLeft = iIsLeft;
		menu.Close(iIsAnimation);
	}

	// Opens the popup over the given menu, or over the menu opened last; that menu gets control back when the popup closes.
	public static void OpenSecondaryPopUpMenu(string iName, GameObject iResumeObject, bool iIsAnimation)
	{
		openMenus.RemoveAll(menu => menu == null);
		Menu over = iResumeObject != null ? iResumeObject.GetComponent<Menu>() : openMenus[openMenus.Count - 1];
		over.OpenPopUp(GetMenu(iName), iIsAnimation);
	}
}
