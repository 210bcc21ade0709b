/*
 * Moves a chasing object along +x at a speed that ramps up over time, tilting it randomly, and
 * raises onChaseFailed once when it gets more than distanceToFail ahead of the player. Update runs
 * the timers, then the distance check, then movement. stopAndResetManager restores the starting
 * pose, speed and difficulty values so the chase can run again.
 */
using UnityEngine;

public class FollowManager : MonoBehaviour {

	public delegate void ChaseFailedEventHandler(float distanceFailed);
    /// <summary>
    /// The event is static, so subscribers hear it from any instance; the argument is the gap on x
    /// at the moment the chase failed.
    /// </summary>
    public static  event ChaseFailedEventHandler onChaseFailed;

	public GameObject player;
	public int difficultyLevel=1;
	public float speed=10;
	public float speedMax=30;
	public float distanceToFail=200;
	public bool isChaseFailed;
	public float distanceToPlayer;

	private float currentTimer;
	private float timer;
	private float timerSpeedUp;
	private bool isMoveSideToSide = false;
	private float followDistance=120;
	private float catchDistance = 60;
	private float catchMoveEachTime = 5;
	private float minMoveSideTime = 1;
	private float maxMoveSideTime = 2;
	private int MAX_DIFFIUCULTY_LEVEL;
	private bool isSpeedMax;
	private Vector3 startPosition;
	private Vector3 startRotation;
	private float speedOriginal;
	private float speedMaxOriginal;
	private bool isManagerActive = true;

	void Awake () {
		// With the defaults this is (120 - 60) / 5 = 12, the number of difficulty levels allowed.
		MAX_DIFFIUCULTY_LEVEL=(int)((followDistance-catchDistance)/catchMoveEachTime);
		startPosition=new Vector3(transform.position.x,transform.position.y,transform.position.z);
		startRotation=new Vector3(transform.rotation.eulerAngles.x,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z);
		speedOriginal=speed;
		speedMaxOriginal=speedMax;
	}



	void Update () {
		if(isManagerActive){
			updateTimers();
			updateDistance();
			updateFollow();
		}
	}

	private void updateTimers(){
		timer+=Time.deltaTime;
		timerSpeedUp+=Time.deltaTime;
		if(timer>=currentTimer){
			timer=0;
			// currentTimer starts at 0, so the first tilt happens on the first active frame; later
			// ones come every 1 to 2 seconds.
			currentTimer=Random.Range(minMoveSideTime,maxMoveSideTime);
			moveSide();
		}

		// Speed rises by one each time more than 0.2 s has built up. From 10 it reaches speedMax
		// 30 after 20 steps, a little over 4 seconds, and then stops rising.
		if(timerSpeedUp>0.2f && !isSpeedMax){
			timerSpeedUp=0;
			speed++;
			if(speed>=speedMax)
				isSpeedMax=true;
		}
	}

	public void updateFollow(){
		transform.Translate(new Vector3(1,0,0) * Time.deltaTime*speed);
	}

	public void updateDistance(){
		// The gap is positive when this object is ahead of the player on x. isChaseFailed keeps
		// the event from firing again on every later frame.
		distanceToPlayer=transform.position.x-player.transform.position.x;
		if(distanceToFail<distanceToPlayer && !isChaseFailed){
			isChaseFailed=true;
			broadcast();
		}
	}

	public void moveSide(){
		isMoveSideToSide=true;
		float randomTilt=Random.Range(-5f,5f);
		// Tilts only around x, to a random angle within ±5 degrees, over 5 seconds.
		iTween.RotateTo(this.gameObject,new Vector3(randomTilt,0,0),5);
	}
	
	// Broadcasting
    private void broadcast()
    {
        if (onChaseFailed != null)
            onChaseFailed(distanceToPlayer);
        else
            log("No subscribers");
    }


	public void increaseDifficulty(){
		if(difficultyLevel<MAX_DIFFIUCULTY_LEVEL){
			followDistance=followDistance-5;
			if(followDistance<30)
				followDistance=30;

			difficultyLevel++;
			log("Diffuculty increased to "+difficultyLevel);
		}
	}	


	public void startManager(){
		isManagerActive=true;
	}

	public void stopManager(){
		isManagerActive=false;
	}

	public void stopAndResetManager(){
		isManagerActive=false;
	    difficultyLevel=1;
	    timer=0;
	    followDistance=120;
	    catchDistance = 60;
	    catchMoveEachTime = 5;		
		transform.position=new Vector3(startPosition.x,startPosition.y,startPosition.z);
		transform.rotation=Quaternion.Euler(startRotation.x,startRotation.y,startRotation.z);
		isSpeedMax=false;
		speed=speedOriginal;
		// Recomputed from the restored values, which gives 12 again with the defaults.
		MAX_DIFFIUCULTY_LEVEL=(int)((followDistance-catchDistance)/catchMoveEachTime);
		isChaseFailed=false;
		distanceToPlayer=0;
	}


	private void log(string info){
	}

}
