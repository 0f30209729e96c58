/*
 * Runs the popup that shows one part and lets the player equip it. setPartsButton loads the part
 * from the pressed list button and fills in the title, the image, and either the defence grades or
 * the weapon type; updateDifferences compares the current totals with the totals after the swap.
 * The list container and the parent main menu must be set before the equip button is pressed,
 * because equipping resets the page's buttons, rewrites statuses and player data, and refreshes
 * the main menu. Closing plays an animation and removes the black backdrop made in Start, and
 * Update destroys the window background once the animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartsDetailWindow : MonoBehaviour {

	public const int DETAILWINDOW_OPEN = 0;
	public const int DETAILWINDOW_CLOSE = 1;
	/// <summary>
	/// Z position for the black backdrop placed in Start.
	/// </summary>
	private const float BLACKBG_WINDOW_ZPOS = -1200;
	private const string BACK_BUTTON = "BackButton";
	private const string EQUIP_BUTTON = "EquipButton";

	private UIButton partsButton;
	private AbstractPartsData partsData;

	public GameObject partsImageObject;
	public BluntSlashDef slashDefObject;
	public BluntSlashDef bluntDefObject;
	public GameObject weaponTypeObject;
	public GameObject menuBackground;
	private GameObject partsListContainerObject;

	public SpriteText HPDifferenceText;
	public SpriteText ATKDifferenceText;
	public SpriteText DEFDifferenceText;
	public SpriteText BARDifferenceText;
	public SpriteText partsTitleText;

	private GameObject parentWindow;
	/// <summary>
	/// Set by either button; Update then waits for the close animation before destroying the
	/// background.
	/// </summary>
	private bool isClosing;

	/// <summary>
	/// Each format shows the old value in the base colour, and the new value in red when it rises
	/// or blue when it falls; equal values use a single colour.
	/// </summary>
	private string increase = "[#3B2213]{0} -> [#FF0000]{1}";
	private string decrease = "[#3B2213]{0} -> [#0000FF]{1}";
	private string noDifference = "[#3B2213]{0} -> {1}";

	public SpriteText equipButtonText;
	public GameObject blackBgWindowPrefab;
	/// <summary>
	/// Holds the instantiated backdrop so displayBlackBg can reuse it and destroyBlackBg can remove
	/// it.
	/// </summary>
	private GameObject blackBgWindowObject;

	public void Start() {
		applyLocalize ();
		displayBlackBg (BLACKBG_WINDOW_ZPOS);
	}

	public void Update() {
		// Destroy runs only after the close clip has stopped, so the animation is not cut short.
		if (isClosing && !menuBackground.GetComponent<Animation> ().IsPlaying ("DroppedPartsListMenu_Close")) {
			Destroy (menuBackground);
		}
	}
	
	public void setPartsButton (UIButton uiButton) {
		partsButton = uiButton;
		// The data is reached through the PartsButton on the pressed button and its parent, so
		// that link must already be set.
		partsData = uiButton.GetComponent<PartsButton>().partsButtonParent.getPartsData();
		
		partsTitleText.Text = partsData.nameEn;
		
		string resourceDirectory = AbstractPartsData.getTextureDirectory(partsData.getPartsType()) + partsData.getPartsIconName() ;
		Util.changeTexture(partsImageObject , resourceDirectory);
		
		decideWeaponType();
	}
	
	/// <summary>
	/// Kept so the equip handler can get the current page's buttons from its PartsListContainer.
	/// </summary>
	public void setPartsListContainer(GameObject partsListContainerObject){
		this.partsListContainerObject = partsListContainerObject;
	}
	
	public void updateDifferences () {
		
		// Each row compares the player's stored stat with the total the player would have if this
		// part replaced the one in its slot.
		setStatusDifference(HPDifferenceText  , GameData.currentPlayerData.hp , getTotalHP());
		setStatusDifference(ATKDifferenceText , GameData.currentPlayerData.atk , getTotalAtk());
		setStatusDifference(DEFDifferenceText , GameData.currentPlayerData.def , getTotalDef());
		setStatusDifference(BARDifferenceText , GameData.currentPlayerData.barrier , getTotalBarrier());
	}

	/// <summary>
	/// For old 50 and new 62, the increase format gives 50 -&gt; 62 with 62 in red; for old 62 and
	/// new 50, the decrease format is used.
	/// </summary>
	private void setStatusDifference(SpriteText spText , int oldPoint , int newPoint){
		if(newPoint > oldPoint){
			spText.Text = string.Format(increase , oldPoint , newPoint);
		}else if(newPoint < oldPoint){
			spText.Text = string.Format(decrease , oldPoint , newPoint);
		}else{
			spText.Text = string.Format(noDifference , oldPoint , newPoint);
		}
	}
	
	/// <summary>
	/// Receives presses sent upward by PartsDetailWindowButtons and tells them apart by the pressed
	/// object's name.
	/// </summary>
	public void OnPartsDetailWindowButtonPressed( UIButton uiButton){
		if (uiButton.name == BACK_BUTTON) {
			// The back button does nothing until the tutorial is finished.
			if(GameData.GetTutorialStatus() != GameData.TUTORIAL_FINISHED){
				return;
			}

			SoundPool.PlaySE("CANCEL");

			isClosing = true;
			animateDetailWindowContainer(menuBackground , DETAILWINDOW_CLOSE);
			destroyBlackBg();

		} else if( uiButton.name == EQUIP_BUTTON ){
			
			//update currentpage parts buttons 
			List<GameObject> partsButtonList = partsListContainerObject.GetComponent<PartsListContainer>().getCurrentPartsButtonList();
			// Runs before this button is marked equipped, so resetting the equipped buttons of the
			// same type cannot undo that mark.
			updateCurrentPagePartsButtons(partsButtonList);

			//update parts status
			updatePartsStatus();
			
			//select equip button
			partsButton.GetComponent<PartsButton>().partsButtonParent.activateEquippedButton();


			//update player status
			updatePlayerStatus();
			
			//update mainmenu info
			updateMainMenuInfo();

			//update mainmenu model
			parentWindow.GetComponent<Menu_MainMenu>().changePlayerEquipment();
			
			//animate close detail window
			isClosing = true;
			// The equip path closes the window like the back button does, but it skips the
			// tutorial check and also plays the equip sound.
			animateDetailWindowContainer(menuBackground , DETAILWINDOW_CLOSE);
			EL_Singleton<UITutorial>.GetInstance().goTutorialEnd1();
			SoundPool.PlaySE("EQUIP");
			destroyBlackBg();

		}
		
	}

	private void updateCurrentPagePartsButtons(List<GameObject> partsButtonList){

		// Every button on the current page that is flagged equipped and has the same part type as
		// this part is switched to opened. For each such button, the saved status of this window's
		// part is set to opened, and updatePartsStatus later replaces that with equipped.
		foreach(GameObject partsButton in partsButtonList ){
			PartsButtonParent partsButtonParent = partsButton.GetComponent<PartsButtonParent>();
			AbstractPartsData buttonPartsData = partsButtonParent.getPartsData();
			
			if(partsButtonParent.getFlag() == PartsButtonParent.PARTSBUTTON_EQUIPPED && (partsData.getPartsType() == buttonPartsData.getPartsType())){
				partsButtonParent.activateOpenButton();
				//update parts status to OPENED //savepartsstatus
				partsData.setCollectStatus(PartsButtonParent.PARTSBUTTON_OPENED);
				EL_Singleton<GameData>.GetInstance().savePartsStatus(partsData);
			}
		}
	}

	private void updatePartsStatus(){

		AbstractPartsData currentEquippedParts = null;
		// The default branch picks the weapon slot, both for the weapon type and for any type not
		// listed.
		switch (partsData.getPartsType ()) {
		case AbstractPartsData.PARTS_HEAD:
			currentEquippedParts = GameData.currentPlayerData.head;
			break;
		case AbstractPartsData.PARTS_BODY:
			currentEquippedParts = GameData.currentPlayerData.body;
			break;		
		case AbstractPartsData.PARTS_ARM:
			currentEquippedParts = GameData.currentPlayerData.arm;
			break;		
		case AbstractPartsData.PARTS_LEG:
			currentEquippedParts = GameData.currentPlayerData.leg;
			break;
		default:
			currentEquippedParts = GameData.currentPlayerData.weapon;
			break;
		}

		//set previous to opened
		if(currentEquippedParts != null){
			// The previous part is saved as opened before the new one is saved as equipped.
			currentEquippedParts.setCollectStatus(PartsButtonParent.PARTSBUTTON_OPENED);
			EL_Singleton<GameData>.GetInstance().savePartsStatus(currentEquippedParts);
			Debug.Log("set " + currentEquippedParts.id + " to IS_OPENED");

			//set new to equipped
			partsData.setCollectStatus(PartsButtonParent.PARTSBUTTON_EQUIPPED);
			EL_Singleton<GameData>.GetInstance().savePartsStatus(partsData);

			Debug.Log("set " + partsData.id + " to IS_EQUIPPED");
		}else{
			Debug.Log("ERROR! equipting parts is null!!");
		}

	}

	private void updatePlayerStatus(){
		
		switch (partsData.getPartsType()) {
		case AbstractPartsData.PARTS_HEAD:
			GameData.currentPlayerData.headparts_id = partsData.id;
			Debug.Log("head parts changed: " + partsData.id);
			break;
		case AbstractPartsData.PARTS_BODY:
			GameData.currentPlayerData.bodyparts_id = partsData.id;
			Debug.Log("body parts changed: " + partsData.id);
			break;		
		case AbstractPartsData.PARTS_ARM:
			GameData.currentPlayerData.armparts_id = partsData.id;
			Debug.Log("arm parts changed: " + partsData.id);
			break;		
		case AbstractPartsData.PARTS_LEG:
			GameData.currentPlayerData.legparts_id = partsData.id;
			Debug.Log("leg parts changed: " + partsData.id);
			break;
		default:
			Debug.Log("weapon parts changed: " + partsData.id);
			GameData.currentPlayerData.weaponparts_id = partsData.id;
			break;
		}
		
		// The slot id is written first, then setEquipments and SavePlayerData run on the updated
		// ids.
		GameData.currentPlayerData.setEquipments();
			
		GameData.SavePlayerData();
	}

	private void updateCurrentList(){
		
		
		
	}

	private void updateMainMenuInfo(){
		parentWindow.GetComponent<Menu_MainMenu>().loadPlayerParameters ();
	}

	public void animateDetailWindowContainer(GameObject detailWindow , int openOrClose){
		
		Animation anim = detailWindow.GetComponent<Animation>();
		
		// Any value other than DETAILWINDOW_OPEN plays the close clip.
		if(openOrClose == DETAILWINDOW_OPEN)
			anim.Play("DroppedPartsListMenu_Open");
		else
			anim.Play("DroppedPartsListMenu_Close");
		
	}

	public void displayBlackBg(float zpos){
		
		// An existing backdrop is reused instead of making a second instance.
		if(blackBgWindowObject == null){
			blackBgWindowObject = Instantiate(blackBgWindowPrefab) as GameObject;
		}
		
		blackBgWindowObject.transform.position = new Vector3(0,0,zpos);

		Debug.Log ("displayBlackBg: " + Screen.width + ", " + Screen.height);

		// Sized to 1.5 times the screen, for example 1920 by 1080 on a 1280 by 720 screen.
		blackBgWindowObject.GetComponent<UIButton>().SetSize(Screen.width * 1.50f , Screen.height * 1.50f );

		
	}

	public void destroyBlackBg(){
		
		if(blackBgWindowObject != null){
			Destroy(blackBgWindowObject);
		}
	}

	private void decideWeaponType(){
		// Non-weapon parts show both the slash and blunt grade displays. A weapon hides them and
		// passes the part, cast to WeaponData, to the weapon type display, so any part of the
		// weapon type must be a WeaponData.
		if(partsData.getPartsType() != AbstractPartsData.PARTS_WEAPON){
			slashDefObject.gameObject.SetActiveRecursively(true);
			bluntDefObject.gameObject.SetActiveRecursively(true);
			slashDefObject.setPartsData(partsData);
			bluntDefObject.setPartsData(partsData);
			weaponTypeObject.SetActiveRecursively(false);
		}else{
			slashDefObject.gameObject.SetActiveRecursively(false);
			bluntDefObject.gameObject.SetActiveRecursively(false);
			weaponTypeObject.GetComponent<WeaponTypeDisplay>().setWeaponType((WeaponData)partsData);
		}
	}

	/// <summary>
	/// Sums the hp of the five equipped slots with this part taking its own slot. With head 10,
	/// body 20, arm 5, leg 5 and weapon 0, a head candidate of 15 gives 15+20+5+5+0 = 45. Every
	/// other slot must hold a part, and a part of none of the five classes gives 0.
	/// </summary>
	private int getTotalHP(){
		int totalHP = 0;
		if (partsData is HeadPartsData) {
			totalHP = partsData.hp + GameData.currentPlayerData.body.hp + GameData.currentPlayerData.arm.hp + GameData.currentPlayerData.leg.hp + GameData.currentPlayerData.weapon.hp;
		} else if (partsData is BodyPartsData) {
			totalHP = GameData.currentPlayerData.head.hp + partsData.hp + GameData.currentPlayerData.arm.hp + GameData.currentPlayerData.leg.hp + GameData.currentPlayerData.weapon.hp;
		} else if (partsData is ArmPartsData) {
			totalHP = GameData.currentPlayerData.head.hp + GameData.currentPlayerData.body.hp + partsData.hp + GameData.currentPlayerData.leg.hp + GameData.currentPlayerData.weapon.hp;
		} else if (partsData is LegPartsData) {
			totalHP = GameData.currentPlayerData.head.hp + GameData.currentPlayerData.body.hp + GameData.currentPlayerData.arm.hp + partsData.hp + GameData.currentPlayerData.weapon.hp;
		} else if (partsData is WeaponData) {
			totalHP = GameData.currentPlayerData.head.hp + GameData.currentPlayerData.body.hp + GameData.currentPlayerData.leg.hp + GameData.currentPlayerData.arm.hp + partsData.hp;
		}
		return totalHP;
		
	}
	
	/// <summary>
	/// The same slot swap as getTotalHP, applied to atk.
	/// </summary>
	private int getTotalAtk(){
		int totalAtk = 0;
		if (partsData is HeadPartsData) {
			totalAtk = partsData.atk + GameData.currentPlayerData.body.atk + GameData.currentPlayerData.arm.atk + GameData.currentPlayerData.leg.atk + GameData.currentPlayerData.weapon.atk;
		} else if (partsData is BodyPartsData) {
			totalAtk = GameData.currentPlayerData.head.atk + partsData.atk + GameData.currentPlayerData.arm.atk + GameData.currentPlayerData.leg.atk + GameData.currentPlayerData.weapon.atk;
		} else if (partsData is ArmPartsData) {
			totalAtk = GameData.currentPlayerData.head.atk + GameData.currentPlayerData.body.atk + partsData.atk + GameData.currentPlayerData.leg.atk + GameData.currentPlayerData.weapon.atk;
		} else if (partsData is LegPartsData) {
			totalAtk = GameData.currentPlayerData.head.atk + GameData.currentPlayerData.body.atk + GameData.currentPlayerData.arm.atk + partsData.atk + GameData.currentPlayerData.weapon.atk;
		} else if (partsData is WeaponData) {
			totalAtk = GameData.currentPlayerData.head.atk + GameData.currentPlayerData.body.atk + GameData.currentPlayerData.leg.atk + GameData.currentPlayerData.arm.atk + partsData.atk;
		}
		return totalAtk;
	}
	
	/// <summary>
	/// The same slot swap, applied to def.
	/// </summary>
	private int getTotalDef(){
		int totalDef = 0;
		if (partsData is HeadPartsData) {
			totalDef = partsData.def + GameData.currentPlayerData.body.def + GameData.currentPlayerData.arm.def + GameData.currentPlayerData.leg.def + GameData.currentPlayerData.weapon.def;
		} else if (partsData is BodyPartsData) {
			totalDef = GameData.currentPlayerData.head.def + partsData.def + GameData.currentPlayerData.arm.def + GameData.currentPlayerData.leg.def + GameData.currentPlayerData.weapon.def;
		} else if (partsData is ArmPartsData) {
			totalDef = GameData.currentPlayerData.head.def + GameData.currentPlayerData.body.def + partsData.def + GameData.currentPlayerData.leg.def + GameData.currentPlayerData.weapon.def;
		} else if (partsData is LegPartsData) {
			totalDef = GameData.currentPlayerData.head.def + GameData.currentPlayerData.body.def + GameData.currentPlayerData.arm.def + partsData.def + GameData.currentPlayerData.weapon.def;
		} else if (partsData is WeaponData) {
			totalDef = GameData.currentPlayerData.head.def + GameData.currentPlayerData.body.def + GameData.currentPlayerData.leg.def + GameData.currentPlayerData.arm.def + partsData.def;
		}
		return totalDef;
	}
	
	/// <summary>
	/// The same slot swap, applied to barrier.
	/// </summary>
	private int getTotalBarrier(){
		int totalBarrier = 0;
		if (partsData is HeadPartsData) {
			totalBarrier = partsData.barrier + GameData.currentPlayerData.body.barrier + GameData.currentPlayerData.arm.barrier + GameData.currentPlayerData.leg.barrier + GameData.currentPlayerData.weapon.barrier;
		} else if (partsData is BodyPartsData) {
			totalBarrier = GameData.currentPlayerData.head.barrier + partsData.barrier + GameData.currentPlayerData.arm.barrier + GameData.currentPlayerData.leg.barrier + GameData.currentPlayerData.weapon.barrier;
		} else if (partsData is ArmPartsData) {
			totalBarrier = GameData.currentPlayerData.head.barrier + GameData.currentPlayerData.body.barrier + partsData.barrier + GameData.currentPlayerData.leg.barrier + GameData.currentPlayerData.weapon.barrier;
		} else if (partsData is LegPartsData) {
			totalBarrier = GameData.currentPlayerData.head.barrier + GameData.currentPlayerData.body.barrier + GameData.currentPlayerData.arm.barrier + partsData.barrier + GameData.currentPlayerData.weapon.barrier;
		} else if (partsData is WeaponData) {
			totalBarrier = GameData.currentPlayerData.head.barrier + GameData.currentPlayerData.body.barrier + GameData.currentPlayerData.leg.barrier + GameData.currentPlayerData.arm.barrier + partsData.barrier;
		}
		return totalBarrier;
	}
	
	private void applyLocalize () {
		
		equipButtonText.Text = GameString.GetString ("Equip");
	}

	public GameObject getParentWindow(){
		return parentWindow;
	}

	/// <summary>
	/// This object must carry a Menu_MainMenu component, which equipping uses to reload the
	/// parameters and change the model.
	/// </summary>
	public void setParentWindow(GameObject parentWindow){
		this.parentWindow = parentWindow;
	}

}
