/*
 * Sets the attached UIButton to call OnPressed, which passes the button itself up the hierarchy as
 * OnCustomCategoryButtonPressed.
 */
using UnityEngine;

public class CustomizeBackButton : MonoBehaviour {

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
