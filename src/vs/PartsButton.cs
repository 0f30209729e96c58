/*
 * Forwards presses of the attached UIButton through SendMessageUpwards as OnPressPartsButton, so
 * ancestors receive the pressed button.
 */
using UnityEngine;

public class PartsButton : MonoBehaviour {

	public PartsButtonParent partsButtonParent;
	UIButton uiButton;

	void Awake()
	{
		uiButton = GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnPressed";
	}
	
	public void OnPressed()
	{
		SendMessageUpwards("OnPressPartsButton", uiButton);
	}
}
