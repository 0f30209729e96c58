/*
 * Shows a "more games" screen whose content is a web view. Open sets the localized title.
 * FinishOpen then loads a pick-up list URL built from the API base, the bundle identifier, the
 * orientation and the market, and places it below a top margin. Links tapped inside the page come
 * back through OnEvent and open in the external browser. Close closes any sub menu and destroys
 * the web view. The back button swaps this menu for the start menu.
 */
using UnityEngine;
using System;

public class Menu_RecommendApp : Menu
{
	public const string BACK_BUTTON = "BackButton";
	public SpriteText titleText;
	WebViewObject m_WebView = null;
	private Menu mSubMenu;
	/// <summary>
	/// Sent as the market query parameter of the pick-up list URL in FinishOpen.
	/// </summary>
	string market = "googleplay";
	/// <summary>
	/// Sent as the window query parameter of the same URL.
	/// </summary>
	string orientation = "landscape";
	
	
	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);
		mSubMenu = null;
		
		AssignLocalizedStrings();
	}

	void OnEvent(string message){
		if (message.Contains("http")) { // check scheme contains for security reason.
			Application.OpenURL(message); // openURL.
		}
	}

	public override void Close(bool iIsAnimation)
	{
		if (mSubMenu != null)
		{
			mSubMenu.Close(true);
			mSubMenu = null;
		}
		if(m_WebView!=null){
			// The web view lives on its own GameObject, so destroying that object removes the page
			// together with the menu.
			Destroy(m_WebView.gameObject);
		}
		
		base.Close(iIsAnimation);
	}
	
	void AssignLocalizedStrings()
	{
		this.titleText.Text = GameString.GetString("MoreGames");
	}
	
	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		bool ret = false;
		
		if (iButton.name == Menu_RecommendApp.BACK_BUTTON)
		{
			// self close
			GUIManager.CloseMenu("RecommendAppMenu", null, true, false);
			// back to start menu
			GUIManager.OpenMenu("StartMenu",null,true,true);
			SoundPool.PlaySE("CANCEL");
		}
		
		// ret is never changed, so every button reports false.
		return ret;
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void OnClose(Menu iMenu)
	{
		if (mSubMenu == iMenu)
		{
			mSubMenu = null;
		}
		
		base.OnClose(iMenu);
	}



	protected override void FinishOpen(){
		// OnEvent is passed as the callback that receives messages from the page.
		m_WebView = Util.CreateWebView(Property.ApiUrl + "ads/pickuplist?lang=en_US&version=2&app=" + Property.BundleIdentifier + "&window=" + orientation + "&market=" + market,  OnEvent, true);
		if (m_WebView != null) {
			float rateY = 0.1f;
			// The top margin is 10% of the screen width, not the height; on a 1280-pixel-wide
			// screen it is 128 pixels, leaving room for the title bar.
			int marginTop = (int)(Screen.width*rateY);
			m_WebView.SetMargins(0, marginTop, 0, 0);
		}
		// The network check runs after the web view is created, so the alert only informs the user
		// and does not stop the page from loading.
		if(!Native.IsConnectedNetwork()){
			Native.ShowMessage(GameString.GetString("RankingNetworkErrorTitle"), GameString.GetString("RankingNetworkErrorMessage"), GameString.GetString("RankingUserNameErrorButtonCaption"));
		}
		
		base.FinishOpen();
	}



}
