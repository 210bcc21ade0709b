/*
 * Turns an on-screen wheel widget into a steering value. While it is pressed, each drag measures
 * the touch's angle around the widget's screen center and adds the change to wheelAngle, clamped
 * to plus or minus wheelAngleMax. It then rotates the widget and publishes wheelAngleScaledToOne
 * in the range -1 to 1, which CarControlInput reads. After release, Update turns the wheel back
 * toward zero at speedRotateBack degrees per second until isReset latches.
 */
using UnityEngine;

public class CarSteeringWheel : MonoBehaviour {

	public Camera camera;
	public float wheelAngleScaledToOne = 0;
	public float wheelAngleMax = 500f;
	public float speedRotateBack = 1000f;

	private UIWidget uiWidget;
	private Vector3 wheelCenter;
	private float wheelAngle = 0f;
	private float wheelOldAngle;
	private bool isReset = false;
	private bool isPressed = false;

	void Start () {
		uiWidget = this.GetComponent<UIWidget>();
		// The screen center is computed once here, so angles assume the widget stays in place on
		// screen.
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
		log("Widget Center: " + wheelCenter.ToString());
	}

	void Update () {
		if(!isPressed && !isReset){
			resetWheel();
		}

	}

	void OnPress(bool isPressed){
		this.isPressed = isPressed;
		// Records the angle at the press point, so the first drag measures change from there
		// rather than from straight up.
		wheelOldAngle = Vector2.Angle(Vector2.up, 
		                              new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, 
		            								   UICamera.lastTouchPosition.y - wheelCenter.y,
		            									0));
		isReset = false;
	}


	void OnDrag (Vector2 delta) {

		if(isPressed){
			doSteeringCalculations();
			doSteeringWidgetRotation();
		}
		
	}

	private void doSteeringCalculations(){
		// Vector2.Angle gives an unsigned angle of 0 to 180 from screen up. The side of the center
		// the touch is on sets the sign: right of center subtracts and left adds.
		float wheelAngleCurrent = Vector2.Angle( Vector2.up, 
		                                         new Vector3( UICamera.lastTouchPosition.x - wheelCenter.x, 
		            														   UICamera.lastTouchPosition.y - wheelCenter.y,
		            														   0));
		// Touches within 10 pixels of the center leave wheelAngle unchanged, though wheelOldAngle
		// is still updated below.
		if(Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), 
		                    new Vector2(wheelCenter.x, wheelCenter.y)) > 10){
			if(UICamera.lastTouchPosition.x > wheelCenter.x){
				wheelAngle-= wheelAngleCurrent - wheelOldAngle;
			}else{
				wheelAngle+= wheelAngleCurrent - wheelOldAngle;
			}
			
			
		}
		
		if(wheelAngle > wheelAngleMax){
			wheelAngle = wheelAngleMax;
		}else  if(wheelAngle < -wheelAngleMax){
			wheelAngle = -wheelAngleMax;
		}
		
		wheelOldAngle = wheelAngleCurrent;
		log("Wheel Angle: " + wheelAngle);
	}
	
	private void doSteeringWidgetRotation(){
		this.transform.rotation = Quaternion.Euler( 0, 0, wheelAngle);
		if(wheelAngle != 0){
			// Negated and scaled. For example, wheelAngle -250 with a maximum of 500 gives 0.5.
			wheelAngleScaledToOne = (wheelAngle / wheelAngleMax) * -1f;
		}else{
			wheelAngleScaledToOne = 0f;
		}
		log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}

	private void resetWheel(){
		if(!Mathf.Approximately(0f, wheelAngle)){
			log("Resetting wheel angle: " + wheelAngle);
			// The widget is rotated before the angle shrinks, so each frame shows the previous
			// frame's angle.
			this.doSteeringWidgetRotation();
			var automaticChange = speedRotateBack * Time.deltaTime;
			// Snaps to zero when one frame's step would pass it. At 1000 per second and 60 fps the
			// step is about 16.7, so an angle of 10 goes straight to 0.
			if(Mathf.Abs(automaticChange) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0;
			}else{
				if(wheelAngle > 0) 
					wheelAngle -= automaticChange; 
				else wheelAngle += automaticChange;
			}
		}else{
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
		}
	}

	public void reset(){
		wheelAngleScaledToOne = 0f;
		wheelAngle = 0f;
		wheelOldAngle = 0f;
		isReset = false;
		isPressed = false;
	}

	private void log(string info){
	}

}
