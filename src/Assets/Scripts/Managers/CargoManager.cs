/*
 * Records each cargo object's starting position and rotation in Awake and can put them all back,
 * which stopAndResetManager does. setCargoMode switches all cargo objects at once, hiding them
 * when passed true and showing them when passed false.
 */
using UnityEngine;
using System.Collections;

public class CargoManager : MonoBehaviour {

	public GameObject[] cargoObjects;
	/// <summary>
	/// Holds CargoObject records built in Awake, in the order of cargoObjects. Objects added to
	/// that array later are not tracked.
	/// </summary>
	private ArrayList cargoObjectsList;
	
	public int cargoCount = 0;

	private bool isManagerActive = true;

	void Awake(){
		setCargoObjects();
	}

	private void setCargoObjects(){
		cargoObjectsList = new ArrayList();

		foreach(GameObject cargoGameObj in cargoObjects){
			CargoObject co = new CargoObject();
			co.gameObject = cargoGameObj;
			co.orgPosition = new Vector3(cargoGameObj.transform.position.x, cargoGameObj.transform.position.y, cargoGameObj.transform.position.z);
		    co.orgRotation = new Vector3(cargoGameObj.transform.rotation.eulerAngles.x, cargoGameObj.transform.rotation.eulerAngles.y, cargoGameObj.transform.rotation.eulerAngles.z);
			cargoObjectsList.Add(co);
		}
		// Set once here from the list size.
		cargoCount = cargoObjectsList.Count;
	}

	public void setCargoMode(bool active){
		if(active){
			foreach(CargoObject co in cargoObjectsList){
				co.gameObject.SetActive(false);
			}
		}else{
			foreach(CargoObject co in cargoObjectsList){
				co.gameObject.SetActive(true);
			}
		}
	}

	public void resetCargoObjects(){
		foreach(CargoObject co in cargoObjectsList){
			co.reset();
		} 
	}

	/// <summary>
	/// A snapshot of one object's start pose, with rotation stored as Euler angles, used to restore
	/// that object.
	/// </summary>
	public class CargoObject{
		public GameObject gameObject;
		public Vector3 orgPosition;
		public Vector3 orgRotation;
		public bool isCargoBeingCarried = true;

		public void reset(){
			gameObject.SetActive(true);
			isCargoBeingCarried = true;
			// Velocity and spin are zeroed both before and after moving the object, so it restarts
			// at rest in its original pose.
			if(gameObject.rigidbody != null){
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
			}
			gameObject.gameObject.transform.position = new Vector3(orgPosition.x, orgPosition.y, orgPosition.z);
			gameObject.transform.rotation = Quaternion.Euler(orgRotation.x, orgRotation.y, orgRotation.z);
			if(gameObject.rigidbody != null){
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
			}
		} 
	}

	public void startManager(){
		isManagerActive = true;
	}
	
	public void stopManager(){
		isManagerActive = false;
	}

	public void stopAndResetManager(){
		isManagerActive = false;
		resetCargoObjects();
	}

	void log(string info){
	}
}
