/*
 * Draws an on-screen steering wheel with IMGUI and turns touch drags into a steering value. A
 * touch that begins inside the wheel's rect is followed by its finger id. Each frame, the change
 * in that touch's angle from straight up around the wheel center turns the wheel, clamped to plus
 * or minus maximumAngle. When the touch is released, the wheel springs back toward zero at
 * wheelFreeSpeed degrees per second. The static HorizontalDir publishes wheelAngle/90 for other
 * scripts to read.
 */
using UnityEngine;

[System.Serializable]
public class SteeringWheel : MonoBehaviour {
	public float maximumAngle;
	private float wheelSize;
	public Vector2 deltaPivot;
	public float wheelFreeSpeed;
	public Texture2D wheelTexture;
	private float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	public static float HorizontalDir;
	private int touchId;
	public SteeringWheel (){
		maximumAngle = 500f;
		wheelSize = 256f;
		deltaPivot = Vector2.zero;
		wheelFreeSpeed = 200f;
		touchId = -1;
	}
	
	public virtual void  Start (){
		wheelSize = Screen.height/3;
		wheelBeingHeld = false;
		wheelPosition = new Rect(100, Screen.height-wheelSize-30, wheelSize, wheelSize);
		// wheelCenter is in touch coordinates, whose origin is bottom-left, so the GUI rect's y is
		// flipped here, and the Contains test below flips the touch y the other way.
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width*0.5f, Screen.height - wheelPosition.y - wheelPosition.height*0.5f);
		wheelAngle = 0;
	}
	
	public virtual float  GetAngle (){
		return wheelAngle / maximumAngle;
	}
	
	public virtual void  OnGUI (){
		Matrix4x4 svMat  = GUI.matrix; 
		GUIUtility.RotateAroundPivot(wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = svMat;
	}
	
	public virtual void  Update (){
		if (wheelBeingHeld) {
			Vector2 touchPos  = new Vector2();
			foreach (Touch touch in Input.touches) {
				if (touch.fingerId == touchId) {
					touchPos = touch.position;
					if(touch.phase ==  TouchPhase.Canceled || touch.phase ==  TouchPhase.Ended)
						wheelBeingHeld = false;
				}
			}
			// Vector2.Angle is unsigned, from 0 to 180, so the touch's side of the center decides
			// whether the change is added or subtracted. Drags within 20 pixels of the center are
			// ignored.
			float tempWheelAngle  = Vector2.Angle(Vector2.up, touchPos - wheelCenter);
			if (Vector2.Distance(touchPos, wheelCenter) > 20) {
				if (touchPos.x > wheelCenter.x)
					wheelAngle += tempWheelAngle - wheelTempAngle;
				else
					wheelAngle -= tempWheelAngle - wheelTempAngle;
			}
			if (wheelAngle > maximumAngle)
				wheelAngle = maximumAngle;
			else if (wheelAngle < -maximumAngle)
				wheelAngle = -maximumAngle;
			HorizontalDir = wheelAngle/90;
			wheelTempAngle = tempWheelAngle;
		}
		else {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) {
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			if (!Mathf.Approximately(0, wheelAngle)) {
				float deltaAngle  = wheelFreeSpeed * Time.deltaTime;
				// Snaps to zero instead of overshooting past it.
				if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
					wheelAngle = 0;
				else {
					if (wheelAngle > 0)
						wheelAngle -= deltaAngle;
					else
						wheelAngle += deltaAngle;
				}
				HorizontalDir = wheelAngle/90;
			}
		}
	}
	
	public virtual void Main (){
	}
}
