/// <summary>
/// Each instance holds one part from the parts table. create reads column 0 as the type: 0 to 3
/// give head, body, arm or leg data, and any other number gives WeaponData, the only kind that
/// reads column 10 as weaponType (a row of type 7 becomes a weapon whose getPartsType is 4).
/// Columns 1 to 9 fill the shared fields, and a non-numeric cell makes int.Parse throw. Column 11,
/// the starting state, is left to GameData, which also sets collectStatus; until then it is 0.
/// getPartsType's 0 to 4 indexes textureDirectories and GameData's per-type lists, so the directory
/// order must match the constants.
/// </summary>
public abstract class AbstractPartsData : EL_IDMapValue<int> {
	public const int PARTS_HEAD = 0;
	public const int PARTS_BODY = 1;
	public const int PARTS_ARM = 2;
	public const int PARTS_LEG = 3;
	public const int PARTS_WEAPON = 4;

	// Resources folders of each type's icons
	private static readonly string[] textureDirectories = { "Parts/Head/", "Parts/Body/", "Parts/Arm/", "Parts/Leg/", "Parts/Weapon/" };

	public int id;
	public string nameEn;
	public int hp;
	public int atk;
	public int def;
	public int barrier;
	public int def_slash;
	public int def_blunt;
	public string icon;
	// 0 locked, 1 new, 2 opened, 3 equipped (as PartsButtonParent)
	private int collectStatus;

	public int GetID() {
		return id;
	}

	public abstract int getPartsType();

	public string getPartsIconName() {
		return icon;
	}

	public static string getTextureDirectory(int type) {
		return textureDirectories[type];
	}

	public void setCollectStatus(int status) {
		collectStatus = status;
	}

	public int getCollectStatus() {
		return collectStatus;
	}

	// one row of the parts table: type id nameEn hp atk def barrier def_slash def_blunt icon weaponType state
	public static AbstractPartsData create(string[] row) {
		AbstractPartsData parts;
		switch (int.Parse(row[0])) {
		case PARTS_HEAD:
			parts = new HeadPartsData();
			break;
		case PARTS_BODY:
			parts = new BodyPartsData();
			break;
		case PARTS_ARM:
			parts = new ArmPartsData();
			break;
		case PARTS_LEG:
			parts = new LegPartsData();
			break;
		default:
			parts = new WeaponData { weaponType = int.Parse(row[10]) };
			break;
		}
		parts.id = int.Parse(row[1]);
		parts.nameEn = row[2];
		parts.hp = int.Parse(row[3]);
		parts.atk = int.Parse(row[4]);
		parts.def = int.Parse(row[5]);
		parts.barrier = int.Parse(row[6]);
		parts.def_slash = int.Parse(row[7]);
		parts.def_blunt = int.Parse(row[8]);
		parts.icon = row[9];
		return parts;
	}
}

public class HeadPartsData : AbstractPartsData {
	public override int getPartsType() { return PARTS_HEAD; }
}

public class BodyPartsData : AbstractPartsData {
	public override int getPartsType() { return PARTS_BODY; }
}

public class ArmPartsData : AbstractPartsData {
	public override int getPartsType() { return PARTS_ARM; }
}

public class LegPartsData : AbstractPartsData {
	public override int getPartsType() { return PARTS_LEG; }
}

public class WeaponData : AbstractPartsData {
	// 0 slash, 1 blunt
	public int weaponType;

	public override int getPartsType() { return PARTS_WEAPON; }
}
