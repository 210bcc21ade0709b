/*
 * Tracks the player car's speed, travelled distance and best speed, and manages its engine peak.
 * Crashes lower the peak, and recoverEngine, called on a near miss, restores it. Start stores the
 * starting pose and engine peak, which stopAndResetManager later puts back along with zeroed
 * motion and telemetry. A random timer also calls explodeDetonators.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public float maxRotateAngle=60;
	public int minDetonator=3;
	public int maxDetonator=10;
	public Transform detonatorLeft;
	public Transform detonatorRight;
	public GameObject detonator;
	#region CAR REFERENCES
	public CarControl carControl;
	public CarTelemetry carTelemetry;
	public CarSound carSound;
	#endregion
	#region MISC

	public float motorPeakPerformanceOriginal; //it is for engine near miss boost recovery
	public float speed;
	public float distance;
	public float bestSpeed;
	#endregion
	#region PRIVATE
	
	private float startAngle;
	private GameObject dLeft;
	private GameObject dRight;
	private float currentTimer;
	private float timer;
	private float timerSecondForDistance;
	private Vector3 startPosition;
	private Vector3 startRotation;
	private bool isManagerActive = true;
	#endregion
	void Start () {
		startAngle=transform.rotation.eulerAngles.y;
    	startPosition=new Vector3(transform.position.x,transform.position.y,transform.position.z);
		startRotation=new Vector3(transform.rotation.eulerAngles.x,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z);
		// This must be read before any crash lowers the peak, since both recoverEngine and
		// NearMissManager compare against it.
		motorPeakPerformanceOriginal=carControl.motorPerformancePeak;
	}

	void OnEnable(){
		CrashDetector.onObjectCrashed+=crashed;
	}
	
	void OnDisable(){
		CrashDetector.onObjectCrashed-=crashed;
	}

	public void crashed(GameObject crashingObject, GameObject crashedObject,int crashCounter){
		// Cuts 12% of the current peak, so cuts compound: 100 becomes 88, then 77.44.
		carControl.motorPerformancePeak=carControl.motorPerformancePeak-(carControl.motorPerformancePeak*0.12f);
	}

	
	void Update () {
		if(isManagerActive){
		updateRotateAngle();
		updateTimers();
		updateTelemetry();
	
		}
	}

	public void updateTelemetry(){
		speed=carTelemetry.speed;
		// Adds speed/1800 roughly once per second while moving; at speed 90 that is 0.05 per step.
		if(timerSecondForDistance>1 && speed>0){
			distance+=(carTelemetry.speed/1800f);
			timerSecondForDistance=0;
		}

		if(speed>bestSpeed)
			bestSpeed=speed;
	}

	public void updateRotateAngle(){
	}

	private void updateTimers(){
		timer+=Time.deltaTime;
		timerSecondForDistance+=Time.deltaTime;
		if(timer>=currentTimer){
			// Random.Range with ints excludes the top, so the defaults give 3 to 9 seconds.
			// currentTimer starts at 0, so the first call comes on the first active frame.
			currentTimer=Random.Range(minDetonator,maxDetonator);
			timer=0;
			explodeDetonators();
		}
	}

	public void recoverEngine(){
		carControl.motorPerformancePeak=motorPeakPerformanceOriginal;
	}

	public void explodeDetonators(){
	}
	
	public void startManager(){
		isManagerActive=true;
	}
	
	public void stopManager(){
		isManagerActive=false;
	}
	
	public void stopAndResetManager(){
		isManagerActive=false;
		timer=0;
		timerSecondForDistance=0;
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity=Vector3.zero;
        transform.position=new Vector3(startPosition.x,startPosition.y,startPosition.z);
		transform.rotation=Quaternion.Euler(startRotation.x,startRotation.y,startRotation.z);
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity=Vector3.zero;
        transform.position=new Vector3(startPosition.x,startPosition.y,startPosition.z);
		transform.rotation=Quaternion.Euler(startRotation.x,startRotation.y,startRotation.z);
		
		// Straightens the front wheels so the car does not start the next round turned.
		carControl.WheelFL.getWheelCollider().steerAngle=0;
		carControl.WheelFR.getWheelCollider().steerAngle=0;
		speed=0;
		distance=0;
		bestSpeed=0;
		carControl.motorPerformancePeak=motorPeakPerformanceOriginal;
	}

	private void log(string info){
		Debug.Log("PlayerManager "+info);
	}
}
