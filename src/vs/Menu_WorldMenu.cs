/*
 * Menu screen whose back button closes it and opens the main menu. It tracks at most one sub-menu
 * and closes that with itself. It forces a generation-0 garbage collection every two seconds.
 */
using System;

public class Menu_WorldMenu :  Menu 
{
	public const string BACK_BUTTON = "BackButton";


	float mGcTimer = 0.0f;

	private Menu mSubMenu = null;

	public override void Open(UnityEngine.GameObject iResumeObject, bool iIsAnimation) 
	{
		base.Open(iResumeObject, iIsAnimation);

		mSubMenu = null;

		AssignLocalizedStrings();
	}

	public override void Close(bool iIsAnimation) 
	{

		if (mSubMenu != null) 
		{
			mSubMenu.Close(true);
			mSubMenu = null;
		}

		base.Close(iIsAnimation);
	}

    private void AssignLocalizedStrings()
	{

	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) 
	{
		bool isHandled = false;

		if (iButton.name == BACK_BUTTON) 
		{
			GUIManager.CloseMenu("WorldMenu", null, true, false);
			GUIManager.OpenMenu("MainMenu", null, true, true);
		}

		return isHandled;
	}

	void OnUpgrade(Menu iMenu)
	{
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update ();

		// Time.time is in seconds: after a collection at 3.0, the next runs once the clock passes
		// 5.0.
		if(UnityEngine.Time.time - mGcTimer > 2.0f)
		{
			System.GC.Collect(0);
			mGcTimer = UnityEngine.Time.time;
		}

		if (IsControl() == false) {
			return;
		}
	}

	public bool IsHavingSubMenu()
	{
		return false;
	}

	protected override void OnClose(Menu iMenu) 
	{
		// Forget the sub-menu once it closes, so Close does not close it a second time.
		if (mSubMenu == iMenu) 
		{
			mSubMenu = null;
		}

		base.OnClose(iMenu);
	}

}
