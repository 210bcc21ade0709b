/*
 * Raises the static onObjectFalled event once, when this object's Y position drops below
 * fallAxisY. isFallen latches after the first report, so later frames stay quiet until reset
 * clears it.
 */
using UnityEngine;

public class FallDetector : MonoBehaviour {

	public delegate void FallDetectorEventHandler();

	public bool isFallen = false;
	public float fallAxisY = -100f;
	
	public static event FallDetectorEventHandler onObjectFalled;
	

	void Update(){

			if(!isFallen){
				if(this.gameObject.transform.position.y < fallAxisY){
					log("Game object fallen more than " + fallAxisY);
					broadcast();
					isFallen = true;
				}
			}
		


	}

	
	private void broadcast(){
		if(onObjectFalled != null ){
			onObjectFalled();
		}else{
			log("Target event is null!");
		}
	}

	private void log(string info){
		Debug.Log("FallDetector " + info);
	}

	public void reset(){
		isFallen = false;
	}

}
