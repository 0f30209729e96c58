/*
 * Points the sibling UIButton at OnPressed, which sends OnEZGUIButtonPressed up the object and its
 * ancestors.
 */
using UnityEngine;

public class EZGUI_Button : MonoBehaviour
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
		SendMessageUpwards("OnEZGUIButtonPressed", this);
	}
}
