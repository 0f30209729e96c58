public class StageData {
	public const int STAGE_PLAY_NONE = 0;
	public const int STAGE_PLAY_READY = 1;

	public int id;
	// "0" when the stage has no boss of that kind
	public string boss_id;
	public string bossMid_id;
	public string bossBig_id;
	private int playStatus = STAGE_PLAY_NONE;

	public int getPlayStatus() {
		return playStatus;
	}

	public void setPlayStatus(int status) {
		playStatus = status;
	}
}
