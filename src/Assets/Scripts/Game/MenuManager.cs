using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public static bool finishedOP = false;

	void Start()
	{
		GUIManager.OpenMenu("StartMenu", null, true);
		// there is no opening movie: the opening is over at once
		finishedOP = true;
	}

	public void SetCoinNum(SpriteText iText)
	{
		iText.Text = GameData.GetCoin().ToString();
	}

	public void SetBoostNum(SpriteText iText)
	{
		iText.Text = GameData.GetBoost().ToString();
	}

	public void SetDropNum(SpriteText iText)
	{
		iText.Text = GameData.GetDrop().ToString();
	}
}
