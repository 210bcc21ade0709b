/*
 * Turns physics collisions into crash events. OnCollisionEnter drops objects on the ignore list,
 * then checks the tag, the layer or either one, depending on detectionType. Each match goes
 * through crashed, which raises a per-instance counter, flags any Crashable component on the hit
 * object and raises the static onObjectCrashed event with the running count. The event is static,
 * so every subscriber hears crashes from all CrashDetector instances.
 */
using UnityEngine;

public class CrashDetector : MonoBehaviour{

	public delegate void CrashDetectorEventHandler(GameObject crasher, GameObject crashedObject, int crashCounter);
	
	public enum CrashDetection{
		/// <summary>
		/// NONE matches no branch in OnCollisionEnter, so with it no collision counts as a crash.
		/// </summary>
		TAG, LAYER, ANY, NONE
	}
	public CrashDetection detectionType = CrashDetection.ANY;
	public string tagCrashableObject = "CrashableObject";
	public LayerMask detectionLayer;
	public GameObject[] ignoredObjects;

	public int crashCounter = 0;

	public static event CrashDetectorEventHandler onObjectCrashed;

	void OnCollisionEnter(Collision collision) {
		if(isObjectIgnored(collision.gameObject)){
			log("This object ignored - " + collision.gameObject.name);
			return;
		}
		if(detectionType == CrashDetection.TAG){
			if(collision.gameObject.tag == tagCrashableObject){
				log("Crashed to an object - " + collision.gameObject.name + " (By TAG)");
				crashed(collision.gameObject);
			}
		}else if (detectionType == CrashDetection.LAYER){
			// Shifting 1 by the layer index gives that layer's bit. For example, layer 8 gives
			// 256, which counts only if bit 8 is set in detectionLayer.
			if(((1 << collision.gameObject.layer) & detectionLayer.value) != 0){
				log("Crashed to an object - " + collision.gameObject.name + " (By LAYER)");
				crashed(collision.gameObject);
			}
			
		}else if (detectionType == CrashDetection.ANY){
			if(collision.gameObject.tag == tagCrashableObject || 
			   ((1 << collision.gameObject.layer) & detectionLayer) != 0){
				log("Crashed to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
				crashed(collision.gameObject);
			}
		}



	}

	public void crashed(GameObject crashedObject){
		crashCounter++;
		log("Number of crashes: " + crashCounter);
		Crashable c = crashedObject.GetComponent<Crashable>();
		if(c != null){
			c.isCrashed = true;
		}
		broadcast(gameObject, crashedObject);
	}



	private void broadcast(GameObject crasher, GameObject crashedObject){
		if(onObjectCrashed != null ){
			// Subscribers get this detector's GameObject, the object it hit and the count
			// including this crash.
			onObjectCrashed(crasher, crashedObject, crashCounter);
		}else{
			log("Target event is null!");
		}
	}

	bool isObjectIgnored(GameObject go){
		bool result = false;
		// Each entry is compared by reference with Unity's ==. The first match stops the loop;
		// otherwise the result stays false, which includes an empty list.
		foreach(GameObject g in ignoredObjects){
			if(g == go){
				result = true;
				break;
			}
			result = false;
		}
		return result;
	}

	private void log(string info){
		Debug.Log("CrashDectector " + info);
	}

	public void reset(){
		crashCounter = 0;
	}
}
