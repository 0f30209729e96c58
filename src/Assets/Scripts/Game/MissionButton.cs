/*
 * A button that keeps one stage's data and shows that stage's id.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour {
	public SpriteText stageNumberText;
	private StageData stageData;

	public void setStageData(StageData stageData) {
		this.stageData = stageData;
		stageNumberText.Text = stageData.id.ToString();
	}
}
