/*
 * Shows the parts of one type as a grid of buttons, six to a page. Opening starts at type 0.
 * Choosing a type reloads its list from GameData and starts new paging state. Each page change
 * destroys the old buttons and passes this object to pagingUtil.UpdateItems. The UpdateItems
 * callback here builds one button for the item index it is given, and setPageObjects writes the
 * page text. Pressing an unlocked part opens a detail window that is linked to the main menu, this
 * container and the pressed button.
 */
using UnityEngine;
using System.Collections.Generic;

// the parts list of the main menu's customize: one category a page at a time
public class PartsListContainer : MonoBehaviour, PagingInterface {
	public const string CUSTOMIZE_BACK_BUTTON = "CustomizeBackButton";
	public const string PARTS_BACK_BUTTON = "PartsBackButton";
	public const string PARTS_NEXT_BUTTON = "PartsNextButton";
	// category buttons, by parts type (0 head, 1 body, 2 arm, 3 leg, 4 weapon)
	public static readonly string[] CATEGORY_BUTTONS = { "HeadButton", "BodyButton", "ArmButton", "LegButton", "WeaponButton" };

	private const int PARTS_PER_PAGE = 6;
	private const int PARTS_X_MAX = 3;
	private const int ITEM_WIDTH = 120;
	private const int ITEM_HEIGHT = 120;

	public GameObject partsButtonPrefab;
	public GameObject partsDetailWindowPrefab;
	public GameObject partsButtonContainer;
	public SpriteText pageText;

	private PagingUtil pagingUtil;
	private List<AbstractPartsData> partsList;
	private List<GameObject> partsButtonList = new List<GameObject>();

	public void openPartsList() {
		gameObject.SetActiveRecursively(true);
		showCategory(0);
	}

	private void showCategory(int type) {
		partsList = EL_Singleton<GameData>.GetInstance().getPartsList(type);
		// A new PagingUtil per category, so no paging state carries over from the previous type.
		pagingUtil = new PagingUtil();
		pagingUtil.init(partsList.Count, PARTS_PER_PAGE);
		showPage();
	}

	private void showPage() {
		// The old page's buttons are destroyed and the list cleared before new ones are added, so
		// getCurrentPartsButtonList holds only the page that is shown.
		foreach (GameObject partsButton in partsButtonList) {
			Destroy(partsButton);
		}
		partsButtonList.Clear();
		pagingUtil.UpdateItems(this);
	}

	public List<GameObject> getCurrentPartsButtonList() {
		return partsButtonList;
	}

	public void UpdateItems(int itemIndex, int itemNumberPerPage) {
		// The slot on the current page, e.g. item 7 with six per page is slot 1.
		int pos = itemIndex % itemNumberPerPage;
		GameObject instance = Instantiate(partsButtonPrefab) as GameObject;
		instance.transform.parent = partsButtonContainer.transform;
		// Slots fill a three-wide grid centred on the container: x is -120, 0 or 120 and y is 60
		// for the top row and -60 for the bottom row; e.g. slot 4 gives x (4%3-1)*120 = 0 and y
		// (0.5-4/3)*120 = (0.5-1)*120 = -60, with integer division.
		instance.transform.localPosition = new Vector3((pos % PARTS_X_MAX - 1) * ITEM_WIDTH, (0.5f - pos / PARTS_X_MAX) * ITEM_HEIGHT, -10);

		AbstractPartsData partsData = partsList[itemIndex];
		PartsButtonParent partsButtonParent = instance.GetComponent<PartsButtonParent>();
		partsButtonParent.setPartsData(partsData);
		// Any status other than locked, new or opened shows the equipped button.
		switch (partsData.getCollectStatus()) {
		case PartsButtonParent.PARTSBUTTON_LOCKED:
			partsButtonParent.activateLockedButton();
			break;
		case PartsButtonParent.PARTSBUTTON_NEW:
			partsButtonParent.activateNewButton();
			break;
		case PartsButtonParent.PARTSBUTTON_OPENED:
			partsButtonParent.activateOpenButton();
			break;
		default:
			partsButtonParent.activateEquippedButton();
			break;
		}
		partsButtonList.Add(instance);
	}

	public void setPageObjects() {
		pageText.Text = pagingUtil.getPagingText();
	}

	public void OnPressPartsButton(UIButton uiButton) {
		// Locked parts do nothing and play no sound.
		if (uiButton.GetComponent<PartsButton>().partsButtonParent.getFlag() == PartsButtonParent.PARTSBUTTON_LOCKED) {
			return;
		}
		SoundPool.PlaySE("SELECT");
		PartsDetailWindow window = (Instantiate(partsDetailWindowPrefab) as GameObject).GetComponent<PartsDetailWindow>();
		window.setParentWindow(GUIManager.GetMenu("MainMenu").gameObject);
		window.setPartsListContainer(gameObject);
		window.setPartsButton(uiButton);
		window.updateDifferences();
		window.animateDetailWindowContainer(window.menuBackground, PartsDetailWindow.DETAILWINDOW_OPEN);
	}

	public void OnPressPartsBackNextButton(UIButton uiButton) {
		SoundPool.PlaySE("SELECT");
		// Any button other than PartsNextButton moves back one page.
		pagingUtil.changePage(uiButton.name == PARTS_NEXT_BUTTON ? 1 : -1);
		showPage();
	}

	public void OnCustomCategoryButtonPressed(UIButton uiButton) {
		if (uiButton.name == CUSTOMIZE_BACK_BUTTON) {
			SoundPool.PlaySE("CANCEL");
			gameObject.SetActiveRecursively(false);
			return;
		}
		SoundPool.PlaySE("SELECT");
		// A name that is not in CATEGORY_BUTTONS gives index -1, which is passed on as the type.
		showCategory(System.Array.IndexOf(CATEGORY_BUTTONS, uiButton.name));
	}
}
