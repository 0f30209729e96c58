/*
 * Adds a rectangle, set through setTouchArea and kept in touchArea, to EL_FlickRotation; Update
 * simply runs the base class's per-frame update.
 */
using UnityEngine;

public class ExtendFlickRotation : EL_FlickRotation{
	
	private Rect touchArea;

	public void setTouchArea(float x, float y, float w, float h){
		touchArea = new Rect(x, y, w, h);
	}

	protected void Update(){
		base.Update();
	}

	private bool isInsideTouchArea(){
		EL_InputManager.Touch touch;
		if(!EL_InputManager.GetTouch(out touch)){
			return false;
		}

		if(Input.touchCount > 1){
			return false;
		}

		if(touch.phase == TouchPhase.Began){
		}


		return false;
	}
}
