/*
 * Sends presses of its UIButton up the hierarchy as OnPressPartsBackNextButton, passing the
 * pressed button.
 */
using UnityEngine;

public class PartsBackNextButton : MonoBehaviour
{
	
	UIButton uiButton;

	void Awake()
	{
		uiButton = GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnPressed";
	}

	public void OnPressed()
	{
		SendMessageUpwards("OnPressPartsBackNextButton", uiButton);
	}
}
