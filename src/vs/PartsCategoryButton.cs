/*
 * Sends presses of its UIButton upward as OnCustomCategoryButtonPressed, the same message
 * CustomizeBackButton sends.
 */
using UnityEngine;

public class PartsCategoryButton : MonoBehaviour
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
		SendMessageUpwards("OnCustomCategoryButtonPressed", uiButton);
	}
}
