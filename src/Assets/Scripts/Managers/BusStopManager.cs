/*
 * Moves the single passenger object to a random bus stop's spawn point each time the static
 * CollisionDetector event fires, and once on startManager. Each move restarts a 39-second
 * countdown and points the GPS at the passenger. The subscription follows OnEnable and OnDisable,
 * so a disabled manager stops respawning.
 */
using UnityEngine;

public class BusStopManager : MonoBehaviour {

	public GameObject[] busStops;
	public GameObject passanger;

	public GameObject lastBusStopPassangerCollected;

	private bool isManagerActive = true;

	void OnEnable(){
		CollisionDetector.onObjectCollided += passangerCollected;
	}
	void OnDisable(){
		CollisionDetector.onObjectCollided -= passangerCollected;
	}

	public void passangerCollected(GameObject g1, GameObject g2, int count){
		spawnPassanger();
	}

	private void spawnPassanger(){
		int randomIndex = Random.Range(0, busStops.Length);

		GameObject selectedBusStop = busStops[randomIndex];
		// A stop equal to the last one is rejected and spawnPassanger calls itself to draw again,
		// unless it is the only stop. Each draw is an independent random pick.
		if(lastBusStopPassangerCollected != selectedBusStop || busStops.Length == 1){
			lastBusStopPassangerCollected = selectedBusStop;
			BusStop busStop = selectedBusStop.gameObject.GetComponent<BusStop>();
			passanger.SetActive(true);
			passanger.gameObject.transform.position = new Vector3(busStop.spawnPoint.position.x, 
			                                                      busStop.spawnPoint.position.y,
			                                                      busStop.spawnPoint.position.z);
			
			Managers.Instance.timeManager.startCountDown(39);
			
			Managers.Instance.gpsManager.setGpsTarget(passanger);
		}else{
			spawnPassanger();
		}
	}
	
	public void startManager(){
		isManagerActive = true;
		spawnPassanger();
	}
	
	public void stopManager(){
		isManagerActive = false;
	}
	public void stopAndResetManager(){
		isManagerActive = false;
	}
	
	void log(string info){
		Debug.Log("BusStopManager " + info);
	}
}
