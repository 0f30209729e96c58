using UnityEngine;

public class GameSystem : MonoBehaviour
{
	private bool mIsPause = false;

	// the pause button's method: pauses the running game with the pause menu; called again (the menu's Back) it resumes
	public void OnPressedPause()
	{
		mIsPause = !mIsPause;
		if (mIsPause)
		{
			GUIManager.OpenMenu("PauseMenu", null, true);
		}
	}
}
