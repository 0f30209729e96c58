/*
 * On Awake, reads the stage table into stageArray in table order (id and three boss ids per row)
 * and loads each stage's saved play status through the GameData singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageDataList : MonoBehaviour {
	public StageData[] stageArray;

	void Awake() {
		List<string[]> rows = GameData.loadTable("Data/StageData");
		stageArray = new StageData[rows.Count];
		for (int i = 0; i < rows.Count; i++) {
			string[] row = rows[i];
			stageArray[i] = new StageData { id = int.Parse(row[0]), boss_id = row[1], bossMid_id = row[2], bossBig_id = row[3] };
			EL_Singleton<GameData>.GetInstance().loadStageStatus(stageArray[i]);
		}
	}

	public int getTotalStageNum() {
		return stageArray.Length;
	}
}
