/*
 * The main menu shows the current player's HP, ATK, DEF and barrier and dresses the player model
 * in the equipped parts' textures. Both are refreshed on every Open, which also hides the
 * customize parts list. The mission, shop and world buttons replace this menu with that menu.
 * Customize opens the parts list over it.
 */
using UnityEngine;

public class Menu_MainMenu : Menu
{
	public const string MISSION_BUTTON = "SelectMissionButton";
	public const string SHOP_BUTTON = "ShopButton";
	public const string WORLD_BUTTON = "WorldButton";
	public const string CUSTOMIZE_BUTTON = "CustomizeButton";

	public SpriteText hpText;
	public SpriteText atkText;
	public SpriteText defText;
	public SpriteText barrierText;

	// player model: one object per parts type (0 head, 1 body, 2 arm, 3 leg, 4 weapon)
	public GameObject[] partsModelObjects;
	public PartsListContainer partsListContainer;

	public override void Open(GameObject iResumeObject, bool iIsAnimation)
	{
		base.Open(iResumeObject, iIsAnimation);

		loadPlayerParameters();
		changePlayerEquipment();
		partsListContainer.gameObject.SetActiveRecursively(false);
	}

	public void loadPlayerParameters()
	{
		PlayerData player = GameData.currentPlayerData;
		setParameterText(hpText, "HP", player.hp);
		setParameterText(atkText, "ATK", player.atk);
		setParameterText(defText, "DEF", player.def);
		setParameterText(barrierText, "BAR", player.barrier);
	}

	private void setParameterText(SpriteText iText, string iKey, int iValue)
	{
		// The label is looked up by key and joined to the number by one space, e.g. the "HP"
		// string followed by " 120".
		iText.Text = GameString.GetString(iKey) + " " + iValue;
	}

	public void changePlayerEquipment()
	{
		PlayerData player = GameData.currentPlayerData;
		// Each part's own getPartsType picks both the model object and the texture folder, so the
		// order of this array does not decide where a texture goes.
		AbstractPartsData[] equipments = { player.head, player.body, player.arm, player.leg, player.weapon };
		foreach (AbstractPartsData parts in equipments) {
			Util.changeTexture(partsModelObjects[parts.getPartsType()], AbstractPartsData.getTextureDirectory(parts.getPartsType()) + parts.getPartsIconName());
		}
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
	{
		if (iButton.name == MISSION_BUTTON) {
			openSubMenu("SelectMissionMenu");
		}
		else if (iButton.name == SHOP_BUTTON) {
			openSubMenu("ShopMenu");
		}
		else if (iButton.name == WORLD_BUTTON) {
			openSubMenu("WorldMenu");
		}
		else if (iButton.name == CUSTOMIZE_BUTTON) {
			SoundPool.PlaySE("SELECT");
			partsListContainer.openPartsList();
		}
		return false;
	}

	private void openSubMenu(string iMenuName)
	{
		SoundPool.PlaySE("SELECT");
		GUIManager.CloseMenu("MainMenu", null, true, true);
		GUIManager.OpenMenu(iMenuName, null, true);
	}
}
