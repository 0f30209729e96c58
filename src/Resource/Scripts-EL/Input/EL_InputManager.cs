/*
 * Copies only the first touch into a small struct; with no touches it returns false and a default
 * struct.
 */
using UnityEngine;

public class EL_InputManager {
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static bool GetTouch(out Touch touch) {
		touch = new Touch();
		if (Input.touchCount == 0) {
			return false;
		}
		UnityEngine.Touch first = Input.GetTouch(0);
		touch.phase = first.phase;
		touch.position = first.position;
		touch.deltaPosition = first.deltaPosition;
		return true;
	}
}
