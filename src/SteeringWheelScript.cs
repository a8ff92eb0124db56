/*
 * Rotates a UI wheel by touch and publishes the steering value in the static HorizontalDir.
 * MouseDown and MouseUp switch touchDown. While touchDown is set, a touch that begins over a UI
 * element is captured by its finger id, and its starting signed angle around the wheel is kept.
 * While the touch is held, the wheel's z rotation and HorizontalDir follow the change in angle
 * from that start. On release, both reset to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class SteeringWheelScript : MonoBehaviour {
	private int counter;
	private bool isDown;
	private Vector2 wheelCenter;
	private float wheelAngle;
	private float wheelTempAngle;
	private Touch touch;
	private bool wheelBeingHeld;
	private Rect wheelRect;
	public RectTransform wheelImage;
	private Vector3[] wheelCorner = new Vector3[4];
	private Vector3[] wheelScreenPos = new Vector3[4];
	public static float HorizontalDir;
	private int touchId;
	private int counterT;
	private bool touchDown = false;
 
	public virtual void  Start (){
		wheelCenter = transform.position;
		wheelAngle = 0;
		wheelRect = wheelImage.rect;
		wheelBeingHeld = false;
	}
	
	public virtual void  Update (){
		Vector2 touchPos  = new Vector2();
		if (wheelBeingHeld) {
			foreach (Touch touch in Input.touches) {
				if (touch.fingerId == touchId) {
					touchPos = touch.position;
					if(touch.phase ==  TouchPhase.Canceled || touch.phase ==  TouchPhase.Ended)
						wheelBeingHeld = false;
					// The angle from straight up is unsigned, so touches to the right of the wheel
					// are negated to give a signed angle; 30 degrees to the right reads -30.
					float tempWheelAngle  = Vector2.Angle(Vector2.up, touchPos - wheelCenter);
					if (touchPos.x > transform.position.x)
						tempWheelAngle *= -1;
					Quaternion angle  = Quaternion.Euler(0, 0, tempWheelAngle - wheelTempAngle);
					wheelImage.GetWorldCorners(wheelCorner);
					// A change of 90 degrees or more leaves the rotation where it is, while
					// HorizontalDir below still takes the full change.
					if (Mathf.Abs(tempWheelAngle - wheelTempAngle) < 90)
						transform.rotation = angle;
					Debug.Log(tempWheelAngle - wheelTempAngle);
					// A drag 45 degrees right of the start gives a difference of -45 and a
					// HorizontalDir of 0.5.
					HorizontalDir = -1 * (tempWheelAngle - wheelTempAngle) / 90;
					// Let go, the wheel stands upright again and stops steering.
					if (!wheelBeingHeld) {
						transform.rotation = Quaternion.Euler(0, 0, 0);
						HorizontalDir = 0;
					}
				}
			}
		}
		else if(touchDown){
			foreach (Touch touch in Input.touches) {
				int id  = touch.fingerId;
				if (touch.phase == TouchPhase.Began && EventSystem.current.IsPointerOverGameObject(id)) {
					wheelBeingHeld = true;
					wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
					touchId = touch.fingerId;
					touchPos = touch.position;
					wheelTempAngle = Vector2.Angle(Vector2.up, touchPos - wheelCenter);
					if (touchPos.x > transform.position.x)
						wheelTempAngle *= -1;
				}
			}
		}
	}

	public virtual void MouseDown(){
		touchDown = true;
	}

	public virtual void MouseUp(){
		touchDown = false;
	}
	
	public virtual void Main (){
	}
}
