/*
 * Detects near misses through trigger contacts. Each valid one gets a brief slow motion, an engine
 * recovery on the player and the static onNearMiss event. A contact counts only if the object is
 * not ignored, matches the tag or layer rule, and carries an uncrashed Crashable; the engine must
 * also be below its original peak and the 3-second cooldown must have passed. Update runs the
 * cooldown and eases time back to normal speed.
 */
using UnityEngine;

public class NearMissManager : MonoBehaviour {
    private const float slowMotionTickTime = 0.001f;

    /// <summary>
    /// NONE matches nothing, so trigger contacts are ignored in that mode.
    /// </summary>
    public enum NearMissDetection{
		TAG,
		LAYER,
		ANY,
		NONE
	}

	public delegate void NearMissEventHandler(GameObject thisObject,GameObject nearMissedObject);
    public static  event NearMissEventHandler onNearMiss;

	public LayerMask detectionLayer;
	public NearMissDetection detectionType=NearMissDetection.ANY;
	public string tagObject="NearMissObject";
	public GameObject player;
	public GameObject[] ignoredObjects;
	public int nearMissCounter;
	private bool startSlowMotion;
	private float timer;
	private float timeScaleNumber;
	private float timerAvaliability=0;
	private bool isNearMissAvailable=true;
	private float timerAvaliabilityRange=3;
	private bool isManagerActive = true;



	void OnTriggerEnter(Collider collision){
		if(isObjectIgnored(collision.gameObject)){
			log("This object ignored - "+collision.gameObject.name);
			return;
		}

		if(detectionType==NearMissDetection.TAG){
			if(collision.gameObject.tag==tagObject){
				log("Near miss  to an object - "+collision.gameObject.name+" (By TAG)");
				nearMiss(collision.gameObject);
			}
		}else if(detectionType==NearMissDetection.LAYER){
			// Shifts 1 by the object's layer to get its mask bit; layer 8 gives 256, which must
			// also be set in detectionLayer.
			if(((1<<collision.gameObject.layer)&detectionLayer.value)!=0){
				log("Near miss  to an object - "+collision.gameObject.name+" (By LAYER)");
				nearMiss(collision.gameObject);
			}
		}else if(detectionType==NearMissDetection.ANY){
			if(collision.gameObject.tag==tagObject || ((1<<collision.gameObject.layer)&detectionLayer)!=0){
				log("Near miss to an object - "+collision.gameObject.name+" (By TAG or LAYER)");
				nearMiss(collision.gameObject);
			}
		}
	}

	void Update() {
		if(isManagerActive){
			timerAvaliability+=Time.deltaTime;
			// The cooldown counts scaled time, so it runs slower during slow motion. It also turns
			// availability back on every 3 seconds whether or not a near miss happened.
			if(timerAvaliability>timerAvaliabilityRange){
				isNearMissAvailable=true;
				timerAvaliability=0;
			}
	
			if(startSlowMotion){
				timer+=Time.deltaTime;
				if(timer>slowMotionTickTime){
					Time.timeScale+=timeScaleNumber;
					// Each step adds a growing amount, 0.0025 then 0.002625 and so on. From 0.1 it
					// takes about 60 steps to pass 0.95, after which the scale snaps to exactly 1.
					timeScaleNumber*=1.05f;
					timer=0;
				}
				if(Time.timeScale>0.95f){
					Time.timeScale=1;
					timer=0;
					startSlowMotion=false;
				}
			}
		}
	}

	public void nearMiss(GameObject nearMissedObject){
		// The engine check ties in with PlayerManager, where each crash cuts the peak by 12% and
		// recoverEngine restores it.
		if(isNearMissAvailable && (Managers.Instance.playerManager.carControl.motorPerformancePeak<Managers.Instance.playerManager.motorPeakPerformanceOriginal)){ //engine boost check
			Crashable crashable=nearMissedObject.GetComponent<Crashable>();
			if(crashable!=null && !crashable.isCrashed){
				timeScaleNumber=0.0025f;
				nearMissCounter++;
				startSlowMotion=true;
				Time.timeScale=0.1f;
				Managers.Instance.playerManager.recoverEngine();
				isNearMissAvailable=false;
				timerAvaliability=0;
				broadcast(nearMissedObject);
			}
		}
	}
	
    // Broadcasting
    private void broadcast(GameObject nearMissedObject)
    {
        if (onNearMiss != null)
            onNearMiss(this.gameObject,nearMissedObject);
        else
            log("No subscribers");
    }

	private bool isObjectIgnored(GameObject go){
		bool isIgnored=false;
		// Breaks on the first match, so the result is true if any entry equals the object; an
		// empty list ignores nothing.
		foreach(GameObject x in ignoredObjects){
			if(x==go){
				isIgnored=true;
				break;
			}else{
				isIgnored=false;
			}
		}	
		return isIgnored;
	}

	public void startManager(){
		isManagerActive=true;
	}

	public void stopManager(){
		isManagerActive=false;
	}
	
	public void stopAndResetManager(){
		isManagerActive=false;	
		nearMissCounter=0;
		startSlowMotion=false;
		timer=0;
		isNearMissAvailable=true;
		timerAvaliability=0;
	}
	
	private void log(string info){
		Debug.Log("NearMissManager "+info);
	}
}
