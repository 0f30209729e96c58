/*
 * In Start, points this object's UIButton at OnPressed, which then sends each press, with the
 * button, up the hierarchy to OnPartsDetailWindowButtonPressed.
 */
using UnityEngine;

public class PartsDetailWindowButtons : MonoBehaviour {

	UIButton uiButton;

	// Use this for initialization
	void Start () {

		uiButton = GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnPressed";
	}

	private void OnPressed()
	{
		SendMessageUpwards("OnPartsDetailWindowButtonPressed", uiButton);
	}
}
