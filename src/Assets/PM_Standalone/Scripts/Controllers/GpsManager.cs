/*
 * Turns this object each frame to face a target set by setGpsTarget, and shows or hides the arrow
 * separately.
 */
using UnityEngine;

public class GpsManager : MonoBehaviour {

	private GameObject target;
	public  GameObject arrow;
	private bool isManagerActive = true;

	void Start () {
		target=null;
	}


	
	// Update is called once per frame
	void Update () {
		// Turning continues while a target is set; stopAndResetManager clears the target to stop
		// it.
		if(target!=null)
			transform.LookAt(target.transform.position);
	}



	public void setActiveArrow(bool active){
		arrow.SetActive(active);
	}

	public void setGpsTarget(GameObject target){
		this.target=target;
	}


	public void startManager(){
		isManagerActive=true;
	}

	public void stopManager(){
		isManagerActive=false;
	}
	
	public void stopAndResetManager(){
		isManagerActive=false;
		target=null;
	}

}
