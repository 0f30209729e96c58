using UnityEngine;

public class UITutorial : MonoBehaviour
{
	public void goTutorialEnd1()
	{
		GameData.SetTutorialStatus(GameData.TUTORIAL_FINISHED);
		GameData.Save(false);
	}

	// the tutorial's objects are this object and its children
	public void destroyAllObject()
	{
		Destroy(gameObject);
	}
}
