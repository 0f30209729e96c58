/*
 * Shows the stage (mission) selection screen as pages of 10 buttons in a 5 by 2 grid. Open marks
 * the first stage playable, builds a PagingUtil over all stages starting on the last viewed page,
 * and fills in the coin, boost and drop counters. A page turn starts either from the next/back
 * buttons or from a horizontal swipe. That first step only plays an "out" animation on the button
 * container. Update waits for the animation to stop, changes the page by one, refreshes items and
 * page text, then plays the matching "in" animation before returning to idle. Until the tutorial
 * is finished, navigation buttons and swiping do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Menu_SelectMissionMenu : Menu, PagingInterface
{
	public const string BACK2MAIN_BUTTON = "Back2MainButton";
	public const string BACK_BUTTON = "BackButton";
	public const string NEXT_BUTTON = "NextButton";
	public const string MISSION_BUTTON = "MissionButton";
	
	/// <summary>
	/// 5 columns by 2 rows gives 10 buttons per page, matching the page size passed to
	/// pagingUtil.init in Open.
	/// </summary>
	private const int MISSION_X_MAX = 5;
	private const int MISSION_Y_MAX = 2;
	private const string MISSIONBUTTONCONTAINER = "MissionControlContainer/MissionButtonContainer";
	private const string MISSIONBUTTONPRESSED_METHOD = "OnPressMissionButton";
	/// <summary>
	/// Layout is computed in a fixed 800x480 coordinate space centred on the container's origin.
	/// </summary>
	private const int SCREEN_WIDTH = 800;
	private const int SCREEN_HEIGHT = 480;
	private const int ITEM_WIDTH = 125;
	private const int ITEM_HEIGHT = 127;
	private const float IPHONE_SCALE_ADJUST = 0.8f;
	private const int PAGEPOSITION_WIDTH = 11;
	
	/// <summary>
	/// Animation state read by Update; OUT states trigger the page change, IN states end the
	/// sequence.
	/// </summary>
	public const int PAGINGANIMATION_NONE = 0;
	public const int PAGINGANIMATION_LEFTOUT = 1;
	public const int PAGINGANIMATION_LEFTIN = 2;
	public const int PAGINGANIMATION_RIGHTOUT = 3;
	public const int PAGINGANIMATION_RIGHTIN = 4;

	/// <summary>
	/// Horizontal distance from the touch-down point, in pixels, a drag must exceed before a page
	/// turn starts.
	/// </summary>
	private const float TOUCHPAGING_DELTAPOS_THREASHOLD = 60;
	private const float TOUCHPAGING_INITIALVELOCITY_DIVIDE = 20.0f;
	private const float BLACKBG_WINDOW_ZPOS = -405; 

	/// <summary>
	/// Swipe state: READY allows one page turn per touch; DOPAGING blocks further turns until a new
	/// touch begins.
	/// </summary>
	private const int PAGING_NONE = 0;
	private const int PAGING_READY = 1;
	private const int PAGING_DOPAGING = 2;
	
	private Menu mSubMenu;
	public GameObject missionButtonPrefab;
	public GameObject missionButtonPrefabMidBoss;
	public GameObject missionButtonPrefabBigBoss;
	public GameObject pageButtonPrefab;
	public GameObject missionButtonContainer;
	private PagingUtil pagingUtil;
	private GameObject[] pagePositionObjects;
	private int pagingAnimationStatus = PAGINGANIMATION_NONE;
	private int pagingStatus = PAGING_READY;
	private bool triggerBounceBack = false;
	private float vec = 0;
	private float deltaVec = 0;
	
	public SpriteText titleText;
	public SpriteText stagePageText;

	private Vector2 downPos;
	private float mGcTimer = 0.0f;

	

	/// <summary>
	/// Static defaults that Awake overwrites from the grid and screen sizes.
	/// </summary>
	static float HORIZONTAL_INDENT = 10.0f;
	static float VERTICAL_INDENT = 100.0f;
	static float HORIZONTAL_SPACING = 15.0f;
	static float VERTICAL_SPACING = 25.0f;
	
	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);
		mSubMenu = null;
		
		AssignLocalizedStrings();

		// The first stage is made playable when it has never been played, so there is always a
		// stage to start.
		StageData preStageData = EL_Singleton<StageDataList>.GetInstance().stageArray[0];
		if( preStageData.getPlayStatus() == StageData.STAGE_PLAY_NONE ) {
			preStageData.setPlayStatus( StageData.STAGE_PLAY_READY );
			EL_Singleton<GameData>.GetInstance().saveStageStatus( preStageData );
		}

		this.pagingUtil = new PagingUtil();
		// The 10 must stay equal to MISSION_X_MAX * MISSION_Y_MAX, or pages and the grid will
		// disagree.
		this.pagingUtil.init(EL_Singleton<StageDataList>.GetInstance().getTotalStageNum(), 10);
		// Reopening the menu returns to the page last viewed.
		this.pagingUtil.setCurrentPageNumber(GameData.GetViewingStageListPage());
		this.pagingUtil.UpdateItems( this );
		
		this.stagePageText.Text = pagingUtil.getPagingText();

		// コインと状態の表示
		SpriteText coinText = transform.Find("CoinStatus/CoinBg/Text").GetComponent<SpriteText>();
		SpriteText boostText = transform.Find("CoinStatus/BoostBg/Text").GetComponent<SpriteText>();
		SpriteText dropText = transform.Find("CoinStatus/DropBg/Text").GetComponent<SpriteText>();
    	EL_Singleton<MenuManager>.GetInstance().SetCoinNum( coinText );
		EL_Singleton<MenuManager>.GetInstance().SetBoostNum( boostText );
		EL_Singleton<MenuManager>.GetInstance().SetDropNum( dropText );
	}
	

	/// <summary>
	/// Rebuilds the page indicator dots, centred horizontally. With 3 pages, pageXPos = -(3*11*2)/2
	/// - 11 = -44, so the dots sit at -44, -22 and 0, each at y = -127 - 25 = -152. At least one
	/// page is expected, since index 0 is lit.
	/// </summary>
	protected void initPagePositions() {
		destroyChildButtons( this.transform.Find("MissionControlContainer/StagePages") );

		// generate page position objects
		int pagecnt = pagingUtil.getPageCount();
		pagePositionObjects = new GameObject[pagecnt];
		float pageXPos = -(pagecnt*PAGEPOSITION_WIDTH*2)/2f - PAGEPOSITION_WIDTH;
		for( int i=0; i<pagecnt; ++i ) {
			GameObject instance      = UnityEngine.Object.Instantiate(pageButtonPrefab) as GameObject;
			float pagePosXPos = pageXPos + i*PAGEPOSITION_WIDTH*2;
			float pagePosYPos = -ITEM_HEIGHT - VERTICAL_SPACING;
			instance.transform.parent = this.transform.Find("MissionControlContainer/StagePages");
			instance.transform.localPosition = new Vector3(pagePosXPos, pagePosYPos, 0 );
			Transform pagePositionOnObject = instance.transform.Find("PageButtonOn");
			pagePositionOnObject.gameObject.SetActiveRecursively(false);
			
			pagePositionObjects[i] = instance;
		} 
		// set first page
		pagePositionObjects[0].transform.Find("PageButtonOn").gameObject.active = true;
		
	}
	
	/// <summary>
	/// Turns every dot off and lights the one at page; page must be a valid index into
	/// pagePositionObjects.
	/// </summary>
	protected void setPagePosition(int page ) {
		for( int i=0; i<pagePositionObjects.Length; ++i ) {
			pagePositionObjects[i].transform.Find("PageButtonOn").gameObject.SetActiveRecursively(false);
		}
		pagePositionObjects[page].transform.Find("PageButtonOn").gameObject.active = true;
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
	
	void AssignLocalizedStrings()
	{
		titleText.Text = GameString.GetString("MissionSelectTitle");
	}
	
	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		bool ret = false;
		
		if (iButton.name == Menu_SelectMissionMenu.BACK2MAIN_BUTTON)
		{
			// Until the tutorial is finished, these buttons are swallowed and return false.
			if( GameData.GetTutorialStatus() != GameData.TUTORIAL_FINISHED ) return false;
			SoundPool.PlaySE("CANCEL");
			Close( true );
			GUIManager.OpenMenu("MainMenu",null,true,true);
		}
		else if (iButton.name == Menu_SelectMissionMenu.NEXT_BUTTON) {
			if( GameData.GetTutorialStatus() != GameData.TUTORIAL_FINISHED ) return false;
		    // page changing will be done in Update()
			SoundPool.PlaySE("SELECT");
		    leftOutAnimation();
		}
		else if (iButton.name == Menu_SelectMissionMenu.BACK_BUTTON) {		    	
			if( GameData.GetTutorialStatus() != GameData.TUTORIAL_FINISHED ) return false;
			SoundPool.PlaySE("SELECT");
			rightOutAnimation();
		}


		return ret;
	}
	
	private void leftOutAnimation() {
		missionButtonContainer.GetComponent<Animation>().Play("LeftOut");
		pagingAnimationStatus = PAGINGANIMATION_LEFTOUT;
	}
	
	private void leftInAnimation() {
		missionButtonContainer.GetComponent<Animation>().Play("LeftIn");
		pagingAnimationStatus = PAGINGANIMATION_LEFTIN;
	}
	
	private void rightOutAnimation() {
		missionButtonContainer.GetComponent<Animation>().Play("RightOut");
		pagingAnimationStatus = PAGINGANIMATION_RIGHTOUT;
	}
	
	private void rightInAnimation() {
		missionButtonContainer.GetComponent<Animation>().Play("RightIn");
		pagingAnimationStatus = PAGINGANIMATION_RIGHTIN;
	}

	
	private void OnUpgrade(Menu iMenu)
	{
	}
	
	protected override void Update()
	{
		base.Update();
		
		
		// Forces a generation-0 collection every 2 seconds; it runs before the control checks, so
		// it also happens while the menu is not in control.
		if (Time.time - this.mGcTimer > 2.0f)
		{
			System.GC.Collect(0);
			this.mGcTimer = Time.time;
		}
		
		if (! IsControl())
		{
			return;
		}
		if( GameData.GetTutorialStatus() != GameData.TUTORIAL_FINISHED ) {
			return;
		}


		Menu alert = GUIManager.GetMenu("AlertWindow").GetComponent<Menu_AlertMenu>();
		// Swipes are ignored while the alert window is showing.
		checkPagingByTouch( alert.getIsDisplayingAlert() );
		bounceBacktoZero();

		// ページ描画が必要な場合
		if( pagingAnimationStatus != PAGINGANIMATION_NONE ) {
			// アニメーションが終わった場合
			if( !missionButtonContainer.GetComponent<Animation>().isPlaying && pagingUtil != null ) {
				switch( pagingAnimationStatus ) {
				// Leaving to the left means the next page (+1), which then slides in from the
				// right.
				case PAGINGANIMATION_LEFTOUT:
					pagingUtil.changePage(1);
					pagingUtil.UpdateItems( this );
					stagePageText.Text = pagingUtil.getPagingText ();
					rightInAnimation();
					break;
				case PAGINGANIMATION_RIGHTIN:
					pagingAnimationStatus = PAGINGANIMATION_NONE;
					deltaVec = 0;
					break;
				// Leaving to the right means the previous page (-1), which then slides in from the
				// left.
				case PAGINGANIMATION_RIGHTOUT:
					pagingUtil.changePage(-1);
					pagingUtil.UpdateItems( this );
					stagePageText.Text = pagingUtil.getPagingText ();
					leftInAnimation();
					break;
				case PAGINGANIMATION_LEFTIN:
					pagingAnimationStatus = PAGINGANIMATION_NONE;
					deltaVec = 0;
					break;
				}
			}
		}

	}


	protected void Awake() {
		base.Awake ();
		
		// remainderW = 800 - (125 + 15) * 5 = 100, so HORIZONTAL_INDENT = 60.
		float remainderW = SCREEN_WIDTH - (ITEM_WIDTH + HORIZONTAL_SPACING)*MISSION_X_MAX;
		HORIZONTAL_INDENT = remainderW/2 + 10.0f;
		
		// remainderH = 480 - (127 + 25) * 2 = 176, so VERTICAL_INDENT = 98.
		float remainderH = SCREEN_HEIGHT - (ITEM_HEIGHT + VERTICAL_SPACING)*MISSION_Y_MAX;
		VERTICAL_INDENT = remainderH/2 + 10.0f;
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

	private void checkPagingByTouch(bool isDisplayingAlert) {
		if( isDisplayingAlert ) return;
		EL_InputManager.Touch touch;
		if (!EL_InputManager.GetTouch(out touch)) return;

		// Multi-finger touches never start a page turn.
		if( Input.touchCount > 1 ) return;
		
		if( touch.phase == TouchPhase.Began ) {
			downPos = touch.position;
			triggerBounceBack = false;
			pagingStatus = PAGING_READY;
		}
		else if( touch.phase == TouchPhase.Moved ) {
			deltaVec = touch.deltaPosition.x;
			// Measured from the touch-down point, not per frame. A touch down at x=400 that
			// reaches x=330 gives -70, past -60, so the next page starts.
			float deltaDown = touch.position.x - downPos.x;
			// スワイプがページ移動のための判定に達したときページ移動処理を開始する
			if( pagingStatus == PAGING_READY ) {
				if( deltaDown < -TOUCHPAGING_DELTAPOS_THREASHOLD ) { // 現在のページで左側に移動中の場合
					leftOutAnimation();
					pagingStatus = PAGING_DOPAGING;
				}
				else if( deltaDown > TOUCHPAGING_DELTAPOS_THREASHOLD ) { // 現在のページで右側に移動中の場合
					rightOutAnimation();
					pagingStatus = PAGING_DOPAGING;
				}
			}			
		}
		else if( touch.phase == TouchPhase.Ended ) {
			// After the touch ends, swiping stays disabled until the next Began resets the state
			// to READY.
			pagingStatus = PAGING_NONE;
			downPos = Vector2.zero;
		}
	}
	
	/**
	 * ページ送り、ページ戻する時速度の処理を行うメソッド
	 */
	private void bounceBacktoZero() {
		if( triggerBounceBack == false ) return;

		// Each call moves the container's x toward 0 by vec. Once it reaches or crosses 0, it
		// snaps the whole local position to zero, resetting y and z as well.
		float currentXpos = missionButtonContainer.transform.localPosition.x;
		float currentYpos = missionButtonContainer.transform.localPosition.y;
		float currentZpos = missionButtonContainer.transform.localPosition.z;
		if( missionButtonContainer.transform.localPosition.x < 0 ) // 左にスクロールした場合:正
		{
			missionButtonContainer.transform.localPosition = 
				new Vector3( currentXpos + vec, currentYpos, currentZpos);
			if( missionButtonContainer.transform.localPosition.x >= 0 ) {
				triggerBounceBack = false;
				missionButtonContainer.transform.localPosition = Vector3.zero;
			}
		}
		else if( missionButtonContainer.transform.localPosition.x > 0 ) // 右にスクロールした場合:負
		{
			missionButtonContainer.transform.localPosition = 
				new Vector3( currentXpos - vec, currentYpos, currentZpos);

			if( missionButtonContainer.transform.localPosition.x <= 0 ) {
				triggerBounceBack = false;
				missionButtonContainer.transform.localPosition = Vector3.zero;
			}
		}
	}


	#region PagingInterface implementation


	public void UpdateItems (int itemIndex, int itemNumberPerPage)
	{
	}		
	/// <summary>
	/// Replaces the container's buttons with those for the current page. cnt counts placed buttons
	/// and is mapped to a stage index by pagingUtil.getIndex. On a short last page, break leaves
	/// only the column loop.
	/// </summary>
	public void setPageObjects() {
		destroyChildButtons( missionButtonContainer.transform );
		
		int cnt = 0;
		int height = 0;
		for(int ypos=0; ypos<MISSION_Y_MAX; ypos++ ) {
			for(int xpos=0; xpos<MISSION_X_MAX; xpos++ ) {
				int realindex = pagingUtil.getIndex( cnt );
	
				if( realindex < EL_Singleton<StageDataList>.GetInstance().stageArray.Length ) {
					GameObject instance = checkMissionButtonDesign(realindex);
					
					instance.transform.parent = missionButtonContainer.transform;
					float[] indentTmp = getMissionButtonXY( xpos, ypos, height );
					// z of -30 puts the buttons in front of the container's other content.
					instance.transform.localPosition = new Vector3( indentTmp[0], indentTmp[1], -30 );
					
					// Each button is bound to its StageData.
					instance.GetComponent<MissionButton>().setStageData( EL_Singleton<StageDataList>.GetInstance().stageArray[realindex] );
					cnt++;
				} else break;
			}
			height++;
		}
	}
	
	/// <summary>
	/// Chooses the prefab from the boss ids, treating null, "0" and empty as unset. The checks run
	/// in order normal, mid, big, so a later match replaces the earlier result and a big boss wins.
	/// When none is set, the result is null.
	/// </summary>
	private GameObject checkMissionButtonDesign(int realindex) {
		StageData stageData = EL_Singleton<StageDataList>.GetInstance().stageArray[realindex];

		GameObject ret = null;
		if( (stageData.boss_id != null) && (stageData.boss_id != "0") && (stageData.boss_id != string.Empty) ) {
			ret = UnityEngine.Object.Instantiate(missionButtonPrefab) as GameObject;
		}
		if( (stageData.bossMid_id != null) && (stageData.bossMid_id != "0") && (stageData.bossMid_id != string.Empty) ) {
			ret = UnityEngine.Object.Instantiate(missionButtonPrefabMidBoss) as GameObject;
		}
		if( (stageData.bossBig_id != null) && (stageData.bossBig_id != "0") && (stageData.bossBig_id != string.Empty) ) {
			ret = UnityEngine.Object.Instantiate(missionButtonPrefabBigBoss) as GameObject;
		}
		return ret;
	}

	private float[] getMissionButtonXY( int xpos, int ypos, int height ) {
		float[] ret = new float[2];
		// With HORIZONTAL_INDENT 60, column 0 sits at 0 - 400 + 60 = -340 and column 4 at 560 -
		// 400 + 60 = 220.
		ret[0] = (ITEM_WIDTH+HORIZONTAL_SPACING) * xpos - SCREEN_WIDTH/2 + HORIZONTAL_INDENT;
		// With VERTICAL_INDENT 98, row 0 sits at 240 - 98 = 142 and row 1 at -152 + 142 = -10.
		ret[1] = (ITEM_HEIGHT+VERTICAL_SPACING)    * -ypos + (SCREEN_HEIGHT/2) - VERTICAL_INDENT;
		return ret;
	}

	#endregion

	/// <summary>
	/// Gathers the children into a list before destroying them, rather than destroying while
	/// enumerating the transform. Unity's Destroy takes effect at the end of the frame, so the old
	/// children still exist for the rest of this frame.
	/// </summary>
	private void destroyChildButtons( Transform transform ) {
		new List<GameObject>(
			from Transform child in transform
			where child != null
			select child.gameObject)
			.ForEach(delegate(GameObject child) {
			UnityEngine.Object.Destroy(child);
			});
	}	
}
