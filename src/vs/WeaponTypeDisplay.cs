/*
 * Shows the slash or the blunt marker for a weapon's type; any other type value hides both.
 */
using UnityEngine;

public class WeaponTypeDisplay : MonoBehaviour {
	public const int WEAPONTYPE_SLASH = 0;
	public const int WEAPONTYPE_BLUNT = 1;

	public GameObject slashObject;
	public GameObject bluntObject;

	public void setWeaponType(WeaponData weaponData) {
		slashObject.SetActiveRecursively(weaponData.weaponType == WEAPONTYPE_SLASH);
		bluntObject.SetActiveRecursively(weaponData.weaponType == WEAPONTYPE_BLUNT);
	}
}
