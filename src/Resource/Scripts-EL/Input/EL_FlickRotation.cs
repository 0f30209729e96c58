/*
 * Spins this object about its local Y axis while the first touch moves: each pixel dragged right
 * takes half a degree off its Y angle.
 */
using UnityEngine;

public class EL_FlickRotation : MonoBehaviour {
	private const float ROTATION_PER_PIXEL = 0.5f;

	protected void Update() {
		EL_InputManager.Touch touch;
		if (!EL_InputManager.GetTouch(out touch) || touch.phase != TouchPhase.Moved) {
			return;
		}
		Vector3 angles = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(angles.x, angles.y - touch.deltaPosition.x * ROTATION_PER_PIXEL, angles.z);
	}
}
