/*
 * Menus register by object name with GUIManager and hide themselves on Awake. Open activates a
 * menu, moves it to the end of GUIManager.openMenus and plays its slide; the menu takes control
 * when the clip ends, checked in Update, or at once when there is none. Close removes the menu
 * from openMenus and hides it after its out clip. It then calls the resume object's OnClose, so
 * that menu drops its popup and regains control.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public GameObject blackBgWindowPrefab;
	private GameObject blackBgWindowObject;

	private GameObject mResumeObject;
	private Menu mPopUpMenu;
	private bool mIsOpened;
	private bool mIsOpening;
	private bool mIsClosing;
	internal bool mIsLeft;

	protected void Awake()
	{
		GUIManager.AddMenu(this);
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		gameObject.SetActiveRecursively(true);
		GUIManager.openMenus.Remove(this);
		GUIManager.openMenus.Add(this);
		mResumeObject = iResumeObject;
		mPopUpMenu = null;
		mIsClosing = false;
		// Animation.Play returns false when it cannot play the clip, so a menu without one opens
		// at once. mIsLeft applies to this slide only and is then reset.
		mIsOpening = iIsAnimation && animation != null && animation.Play(mIsLeft ? "LeftIn" : "RightIn");
		mIsLeft = false;
		if (!mIsOpening)
		{
			FinishOpen();
		}
	}

	public virtual void Close(bool iIsAnimation)
	{
		GUIManager.openMenus.Remove(this);
		mIsOpened = false;
		mIsOpening = false;
		mIsClosing = iIsAnimation && animation != null && animation.Play(mIsLeft ? "LeftOut" : "RightOut");
		mIsLeft = false;
		if (!mIsClosing)
		{
			gameObject.SetActiveRecursively(false);
		}
		if (mResumeObject != null)
		{
			// The resume object must carry a Menu.
			mResumeObject.GetComponent<Menu>().OnClose(this);
		}
	}

	// A menu with no script of its own (option, help, daily present, dropped item list) closes on its button.
	protected virtual bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		Close(true);
		return true;
	}

	private void OnEZGUIButtonPressed(EZGUI_Button iButton)
	{
		if (IsControl())
		{
			OnMenuButtonPressed(iButton);
		}
	}

	public void OpenPopUp(Menu iPopUpMenu, bool iIsAnimation)
	{
		mPopUpMenu = iPopUpMenu;
		iPopUpMenu.Open(gameObject, iIsAnimation);
	}

	protected virtual void Update()
	{
		if (mIsOpening && !animation.isPlaying)
		{
			mIsOpening = false;
			FinishOpen();
		}
		if (mIsClosing && !animation.isPlaying)
		{
			mIsClosing = false;
			gameObject.SetActiveRecursively(false);
		}
	}

	protected virtual void FinishOpen()
	{
		mIsOpened = true;
	}

	public bool IsControl()
	{
		return mIsOpened && mPopUpMenu == null;
	}

	protected virtual void OnClose(Menu iMenu)
	{
		if (mPopUpMenu == iMenu)
		{
			mPopUpMenu = null;
		}
	}

	public virtual bool getIsDisplayingAlert()
	{
		return false;
	}

	public void displayBlackBg(float zpos)
	{
		if (blackBgWindowObject == null)
		{
			blackBgWindowObject = Instantiate(blackBgWindowPrefab) as GameObject;
		}
		blackBgWindowObject.transform.position = new Vector3(0, 0, zpos);
		// Each menu makes one copy and moves it on later calls. At 1.5 times the screen it passes
		// Program.Tap's full-screen width test.
		blackBgWindowObject.GetComponent<UIButton>().SetSize(Screen.width * 1.50f, Screen.height * 1.50f);
	}

	public void destroyBlackBg()
	{
		if (blackBgWindowObject != null)
		{
			// Once destroyed, the copy compares equal to null, so the next displayBlackBg makes a
			// fresh one.
			Destroy(blackBgWindowObject);
		}
	}
}
