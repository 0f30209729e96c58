/// <summary>
/// Holds the five equipped part ids and, after setEquipments, the looked-up parts and their summed
/// hp, atk, def and barrier. setEquipments needs GameData's table loaded. It throws when an id is
/// unknown or names a part of another type, because of the casts. It zeroes the sums first, so
/// calling it again does not double them.
/// </summary>
public class PlayerData {
	public int hp;
	public int atk;
	public int def;
	public int barrier;

	public HeadPartsData head;
	public BodyPartsData body;
	public ArmPartsData arm;
	public LegPartsData leg;
	public WeaponData weapon;

	public int headparts_id;
	public int bodyparts_id;
	public int armparts_id;
	public int legparts_id;
	public int weaponparts_id;

	// looks the equipped ids up and sums the five parts' parameters
	public void setEquipments() {
		GameData gameData = EL_Singleton<GameData>.GetInstance();
		head = (HeadPartsData)gameData.getPartsData(headparts_id);
		body = (BodyPartsData)gameData.getPartsData(bodyparts_id);
		arm = (ArmPartsData)gameData.getPartsData(armparts_id);
		leg = (LegPartsData)gameData.getPartsData(legparts_id);
		weapon = (WeaponData)gameData.getPartsData(weaponparts_id);

		hp = atk = def = barrier = 0;
		foreach (AbstractPartsData parts in new AbstractPartsData[] { head, body, arm, leg, weapon }) {
			hp += parts.hp;
			atk += parts.atk;
			def += parts.def;
			barrier += parts.barrier;
		}
	}
}
