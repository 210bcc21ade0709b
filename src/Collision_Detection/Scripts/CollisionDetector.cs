/*
 * Counts contacts with objects that match a tag, a layer mask or either, and raises the static
 * onObjectCollided event for each one. collisionType chooses whether solid collisions, trigger
 * entries or both are handled, and objects in ignoredObjects are skipped. Every counted hit writes
 * the running count into GameDataManager's gameData as currentItemsCollected. Trigger hits also
 * deactivate the touched object, so an item is counted once and cannot fire again while inactive.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {

	// Inspector settings
	public LayerMask detectionLayer;
	
	/// <summary>
	/// NONE matches no branch in either handler, so no hit is counted.
	/// </summary>
	public enum CollisionLevel {
		TAG,
		LAYER,
		ANY,
		NONE
	};
	
	/// <summary>
	/// NONE disables both handlers.
	/// </summary>
	public enum CollisionType {
		COLLISION_ENTER,
		TRIGGER_ENTER,
		ANY,
		NONE
	};
	
	public GameObject[] ignoredObjects;
	
	// Check variables
	public int collisonCounter;
	
	// Protected variables
	private string detectorName = "CollisionDetector";

	/* Public variables */
	public CollisionLevel collisionLevel = CollisionLevel.ANY;
	public CollisionType collisionType = CollisionType.ANY;
	public string tagCollisionObject = "CollidableObject";
	
	/* Collision Detection Script - OnCollisionEnter */
	private void OnCollisionEnter(Collision collision) {
		if (collisionType == CollisionType.COLLISION_ENTER || collisionType == CollisionType.ANY) {
			// Check ignored objects
			if (isObjectIgnored(collision.gameObject)) {
				// This gameObject is in the ignoring list - return;
				log("This object ignored - " + collision.gameObject.name);
				// An ignored object is neither counted nor broadcast.
				return;
			}
			
			if (collisionLevel == CollisionLevel.TAG) {
				// Check tags
				if (collision.gameObject.tag == tagCollisionObject) {
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By TAG)");
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			} else if (collisionLevel == CollisionLevel.LAYER) {
				// Check layers
				if (((1 << collision.gameObject.layer) & detectionLayer.value) != 0) {
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By LAYER)");
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			} else if (collisionLevel == CollisionLevel.ANY) {
				// Check tags and layers
				if (collision.gameObject.tag == tagCollisionObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0) {
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			}
		}
	}

	/* Collision Detection Script - OnTriggerEnter */
	private void OnTriggerEnter(Collider collision) {
		if (collisionType == CollisionType.TRIGGER_ENTER || collisionType == CollisionType.ANY) {
			// Check ignored objects
			if (isObjectIgnored(collision.gameObject)) {
				// This gameObject is in the ignoring list - return;
				log("This object ignored - " + collision.gameObject.name);
				return;
			}
			
			// The activeSelf check skips objects already deactivated by an earlier hit.
			if (collisionLevel == CollisionLevel.TAG && collision.gameObject.activeSelf) {
				// Check tags
				if (collision.gameObject.tag == tagCollisionObject) {
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By TAG)");
					// Deactivated before the counter and event, so handlers receive an inactive
					// object.
					collision.gameObject.SetActive(false);
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			} else if (collisionLevel == CollisionLevel.LAYER && collision.gameObject.activeSelf) {
				// Check layers
				if (((1 << collision.gameObject.layer) & detectionLayer.value) != 0) {
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By LAYER)");
					collision.gameObject.SetActive(false);
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			} else if (collisionLevel == CollisionLevel.ANY && collision.gameObject.activeSelf) {
				// Check tags and layers
				if (collision.gameObject.tag == tagCollisionObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0) {
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By TAG or LAYER)");					
					collision.gameObject.SetActive(false);
					collided();
					broadcast(this.gameObject, collision.gameObject);
				}
			}
		}
	}
	
	// Collided - Count collisions for example
	public void collided() {
		collisonCounter += 1; // How many times this object has collided
		// Overwrites rather than adds, so with several detectors the stored value is the last
		// one's own count.
		GameDataManager.Instance.gameData.currentItemsCollected = collisonCounter;
		log("Number of collisions: " + collisonCounter);
	}

	public delegate void CollisionDetectorEventHandler(GameObject thisObject, GameObject collidedObject, int collideCounter);
	public static event CollisionDetectorEventHandler onObjectCollided; 

	private void broadcast(GameObject thisObject, GameObject collidedObject) {
		if (onObjectCollided != null)  {
			// Subscribers get this detector, the hit object and the count after this hit; the
			// event is static, so they hear every detector.
			onObjectCollided(thisObject, collidedObject, collisonCounter);	
		} else {
			log("Target event is null! (No Subscribers)");	
		}
	}
	
	private bool isObjectIgnored(GameObject go) {
		bool ignored = false;
		
		// Returns true on the first match; an empty list ignores nothing.
		foreach(GameObject ignoredObject in ignoredObjects) {
			if (ignoredObject == go) {
				ignored = true;
				break;
			} else {				
				ignored = false;
			}
		}
		
		return ignored;
	}
	
	// Logging / Debugging
	private void log(string info) {
		Debug.Log(this.name + ": " + info);
	}
	
	public void reset() {
		// Clears only the count; the value already written to gameData is left as it is.
		collisonCounter = 0;
	}
}
