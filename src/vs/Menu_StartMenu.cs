/*
 * Runs the title menu. On open it has UITutorial destroy its objects once the tutorial is
 * finished, sets localized button labels and starts the title music; each button press closes this
 * menu and opens another. Update forces a generation-0 garbage collection at most every two
 * seconds. Once the opening has finished and the menu has control, Update also creates a web view
 * banner, which Close tears down.
 */
using System;

public class Menu_StartMenu :  Menu 
{
	public const string START_BUTTON = "StartButton";
	public const string OPTION_BUTTON = "OptionButton";
	public const string HELP_BUTTON = "HelpButton";
	public const string MOREGAMES_BUTTON = "MoreGamesButton";

	public UnityEngine.GameObject moreGamesButtonObject;

	public SpriteText startButtonText;
	public SpriteText helpButtonText;
	public SpriteText optionButtonText;
	public SpriteText moreGamesButtonText;

	//Webview
	private WebViewObject m_WebView; 

	/// <summary>
	/// Time of the last forced collection, compared with Time.time in Update.
	/// </summary>
	float mGcTimer = 0.0f;

	private Menu mSubMenu = null;

	public override void Open(UnityEngine.GameObject iResumeObject, bool iIsAnimation) 
	{
		base.Open(iResumeObject, iIsAnimation);

		mSubMenu = null;

		getNewInfo();

		if (GameData.GetTutorialStatus () == GameData.TUTORIAL_FINISHED) {
			EL_Singleton<UITutorial>.GetInstance().destroyAllObject();
		}

		AssignLocalizedStrings();

		// Skipped when this track is already current, so reopening the menu does not restart it.
		if (SoundPool.GetCurrentBGMID() != "CLEAR") 
		{
			SoundPool.PlayBGM("CLEAR");
		}
	}

	public override void Close(bool iIsAnimation) 
	{

		// Any submenu is closed before the web view is destroyed and the base close runs.
		if (mSubMenu != null) 
		{
			mSubMenu.Close(true);
			mSubMenu = null;
		}

		DestroyWebView();

		base.Close(iIsAnimation);
	}

	public void CreateHeaderWebView() 
	{
		if (Native.IsConnectedNetwork())
		{
			var orientation = "landscape";
			var market = "googleplay";

			// The request carries language, version, bundle identifier, orientation and market as
			// query parameters, and OnEvent receives the page's messages.
			m_WebView = Util.CreateWebView(Property.ApiUrl + "ads/create" + "?" + "lang=en_US" + "&" + "version=2" + "&" + "app="+Property.BundleIdentifier + "&" + "window="+orientation + "&" + "market="+market, OnEvent, true);

			if(m_WebView != null)
			{
				float adHeight = 0.20f;

				// The second margin is the screen height minus 20%: at 720 pixels TOP is 144 and
				// the margin is 576, which leaves a 144-pixel band for the view.
				int TOP = (int)(UnityEngine.Screen.height * adHeight);

				m_WebView.SetMargins(0,
				                     UnityEngine.Screen.height - TOP,
				                     0, 
				                     0);
			}
		}
	}

	public void DestroyWebView()
	{
		if (m_WebView != null)
			UnityEngine.Object.Destroy(m_WebView.gameObject);
	}



	void OnEvent(string message)
	{
		// only messages containing "http" are opened as links
		if (message.Contains ("http")) {
			UnityEngine.Application.OpenURL (message);
		}
	}



	void AssignLocalizedStrings()
	{
		startButtonText.Text = GameString.GetString("StartTitle");
		helpButtonText.Text = GameString.GetString("Help");
		optionButtonText.Text = GameString.GetString("Option");
		moreGamesButtonText.Text = GameString.GetString("MoreGames");
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) 
	{
		bool isHandled = false;

		// Each of the first three buttons closes this menu before opening its target and switching
		// to menu music.
		if (iButton.name == START_BUTTON) 
		{
			GUIManager.CloseMenu("StartMenu", null, true, true);
			GUIManager.OpenMenu("MainMenu", null, true);

			SoundPool.PlaySE("SELECT");
			SoundPool.PlayBGM("MENU");
		}
		else if(iButton.name == OPTION_BUTTON) 	
		{
			GUIManager.CloseMenu("StartMenu", null, true, true);
			GUIManager.OpenMenu("OptionMenu", null, true);

			SoundPool.PlaySE("SELECT");
			SoundPool.PlayBGM("MENU");
		}
		else if(iButton.name == HELP_BUTTON) 	
		{
			GUIManager.CloseMenu("StartMenu", null, true, true);
			GUIManager.OpenMenu("HelpMenu", null, true);

			SoundPool.PlaySE("SELECT");
			SoundPool.PlayBGM("MENU");
		}
		else if (iButton.name == MOREGAMES_BUTTON) 
		{
			// When offline, a network error dialog appears and this menu stays open, but the sound
			// and music change below still run.
			if(Native.IsConnectedNetwork() == false)
			{
				Native.ShowMessage(GameString.GetString("RankingNetworkErrorTitle"), 
				                   GameString.GetString("RankingNetworkErrorMessage"),
				                   GameString.GetString("RankingUserNameErrorButtonCaption")
				                   );
			}
			else
			{
				GUIManager.CloseMenu("StartMenu", null, true, true);
				GUIManager.OpenMenu("RecommendAppMenu", null, true);
			}
			
			SoundPool.PlaySE("SELECT");
			SoundPool.PlayBGM("MENU");
		}

		return isHandled;
	}

	void getNewInfo()
	{
	}

	void checkAdRemoved()
	{
		bool isAdsRemoved = GameData.IsAdsRemoved();
	}

	void OnUpgrade(Menu iMenu)
	{
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update ();

		// This collection runs before the control check, so it keeps running while the menu is not
		// in control.
		if( UnityEngine.Time.time - mGcTimer > 2.0f )
		{
			System.GC.Collect(0);
			mGcTimer = UnityEngine.Time.time;
		}

		if (IsControl () == false) {
			return;
		}

		// Checked every frame; once a view exists, no new one is created.
		if(MenuManager.finishedOP && m_WebView == null)
		{
			CreateHeaderWebView();
		}
	}

	public bool IsHavingSubMenu()
	{
		return false;
	}

	protected override void OnClose(Menu iMenu) 
	{
		if (mSubMenu == iMenu) 
		{
			mSubMenu = null;
		}

		base.OnClose(iMenu);
	}

}
