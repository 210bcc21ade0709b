/*
 * Each frame while time runs, counts the colliders on the chosen layers within a sphere around
 * this object. The first count becomes the starting cargo count. When none remain, it latches the
 * dropped state and raises the static onCargoDropped event, after which checks stop until reset
 * clears every flag.
 */
using UnityEngine;

public class CargoDetector : MonoBehaviour {

	// Inspector settings
	public LayerMask detectionLayer;	
	
	// Check variables
	public bool isCarryingCargo;
	public bool isCargoDropped;
	
	public int cargoCountBeginning;
	public int cargoCountCurrent;
	
	// Protected variables
	private string detectorName = "CargoDetector";
	
	// Public variables
	public float detecionRadius = 10f;
	public bool cargoCountDetectionInTheBeginning;
	
	void Update() {
		if (!isCargoDropped) {					
			// Skips the check while time is stopped, as in the HOME, PAUSED, NEW_GAME and
			// GAME_OVER states, which set timeScale to 0.
			if (Time.timeScale > 0.1f) {							
				Collider[] cargoColliders = Physics.OverlapSphere(transform.position, detecionRadius, detectionLayer);
				if (cargoColliders.Length > 0) {
					cargoCountCurrent = cargoColliders.Length;
					isCarryingCargo = true;
					isCargoDropped = false;
				} else {
					cargoCountCurrent = 0;
					isCarryingCargo = false;
					isCargoDropped = true;
					// Sent once per drop: isCargoDropped now stops further checks, so this runs
					// again only after reset, and the cargo argument is null.
					broadcast(this.gameObject,null);
				}
				
				// Count cargo elements (When the game is started)
				if (!cargoCountDetectionInTheBeginning) {
					cargoCountBeginning = cargoCountCurrent;
					cargoCountDetectionInTheBeginning = true;
				}
			}
		}
	}

	public delegate void CargoDetectorEventHandler(GameObject thisObject, GameObject cargoObject);
	public static event CargoDetectorEventHandler onCargoDropped; 

	private void broadcast(GameObject thisObject, GameObject cargoObject) {
		if (onCargoDropped != null)  {
			onCargoDropped(thisObject, cargoObject);	
		} else {
			log("Target event is null! (No Subscribers)");	
		}
	}
	
	// Logging / Debugging
	private void log(string info) {
		Debug.Log(this.name + ": " + info);
	}
	
	public void reset() {
		isCarryingCargo = false;
		isCargoDropped = false;
		cargoCountBeginning = 0;
		cargoCountCurrent = 0;
		cargoCountDetectionInTheBeginning = false;
	}
}
