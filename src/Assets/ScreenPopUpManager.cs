/*
 * Keeps one persistent manager that shows and hides the scene's pop-up screens, picked by type
 * from an inspector list. Showing resets every pop-up to inactive, enables the background
 * collider, activates the matching pop-up and grows it to its original scale with an elastic
 * tween. Closing shrinks the pop-up to zero and, when that tween completes, resets all pop-ups
 * again. The bgColliderContainer and screenPopUpList fields must be assigned before Start runs,
 * since resetPopUps reads both.
 */
using UnityEngine;
using System.Collections;

public class ScreenPopUpManager : MonoBehaviour {
	
	/*
	Singleton implementation
	*/
	private static ScreenPopUpManager mInstance;
	// Static Members -----------------------------------------------------------
	public static ScreenPopUpManager Instance {
		get {
			// Instance required for the first time, we look for it
			if( mInstance == null ) {
				// Reuses a manager already in the scene before creating a new persistent one.
				mInstance = FindObjectOfType( typeof( ScreenPopUpManager ) ) as ScreenPopUpManager;
				
				// Object not found, we create a temporary one
				if( mInstance == null ) {
					GameObject obj = new GameObject( "Screen_Pop_Ups" );
					DontDestroyOnLoad( obj );
					
					mInstance = obj.AddComponent<ScreenPopUpManager>();
				}
			}
			
			return mInstance;
		}
	}	
	/*
	End of Singleton Implementation
	*/

	// Initializing instance
	private void Awake() {
		// No instance yet, keep this one
		if( mInstance == null ) {
			mInstance = this; /* Keep on screens! */
			notify("Instance Awake!");

			DontDestroyOnLoad( this.gameObject );
		} else {
			// A second manager, such as one from a reloaded scene, destroys its own GameObject so
			// the first stays the instance.
			notify("Destroying Duplicate!");
			Destroy( this.gameObject );
		}		
	}	

	public enum ScreenPopUps {
		NONE,
		HOME,
		LEVELS,
		SHOP,
		UPDATES,
		SETTINGS,
		CREDITS,
		GAME_PAUSE,
		GAME_END_WIN,
		GAME_END_FAIL
	}

	public GameObject bgColliderContainer;
	public ScreenPopUpManager.ScreenPopUps currentPopUp;
	public ScreenPopUp[] screenPopUpList;

	// Use this for initialization
	void Start () {
		resetPopUps();
	}

	private void resetPopUps() {
		Debug.Log("ScreenPopUpManager: Resetting Pop Ups");

		// Disable all pop ups
		setActiveAllPopUps(false);		
		
		// disable bg collider
		bgColliderContainer.collider.enabled = false;
		currentPopUp = ScreenPopUpManager.ScreenPopUps.NONE;
	}
	
	// called by buttons
	public void showPopUp(ScreenPopUpManager.ScreenPopUps spu) {
		// Hides any open pop-up first, so only one shows at a time.
		resetPopUps();
		
		// Enable bg collider
		bgColliderContainer.collider.enabled = true;
		
		// Find actual pop up
		GameObject go = null;
		if (getPopUp(spu) != null) {
			go = getPopUp(spu).gameObject;
			go.SetActive(true);
		}

		// An unknown type leaves every pop-up hidden but the background collider enabled, and
		// currentPopUp stays NONE.
		if (go != null) {
			enablePopUp(go);
			currentPopUp = spu;
			Debug.Log("ScreenPopUpManager: Showing pop up: " + spu);
		} else {
			Debug.Log("ScreenPopUpManager: Cannot found pop up: " + spu);
		}
	}
	
	public void closePopUp(ScreenPopUpManager.ScreenPopUps spu) {		
		// Find actual pop up
		GameObject go = null;
		if (getPopUp(spu) != null) {
			go = getPopUp(spu).gameObject;
		}

		if (go != null) {
			disablePopUp(go);
			Debug.Log("ScreenPopUpManager: Closing pop up: " + spu);
		} else {
			// If the type is not in the list, everything is reset at once without animation.
			resetPopUps();
			Debug.Log("ScreenPopUpManager: Cannot found pop up: " + spu);
		}
	}
	
	private void enablePopUp(GameObject go) {
		go.SetActive(true);

		// Open animation
		ScreenPopUp spu = go.GetComponent<ScreenPopUp>();	
		Hashtable ht = new Hashtable();
		ht.Add("x", spu.getOriginalScale().x);
		ht.Add("y", spu.getOriginalScale().y);
		ht.Add("z", spu.getOriginalScale().z);
		ht.Add("easetype", "easeOutElastic");
		ht.Add("time", 1.0f);
		ht.Add("islocal", true);
		// ignoretimescale lets the tween run while Time.timeScale is 0, as it is when the game is
		// paused.
		ht.Add("ignoretimescale", true);
		
		iTween.ScaleTo(go, ht);		
	}
	
	private void disablePopUp(GameObject go) {
		// The collider turns off at once; the pop-up itself is deactivated only when the shrink
		// tween calls onPopUpDisabled.
		bgColliderContainer.collider.enabled = false;
		
		Hashtable ht = new Hashtable();
		ht.Add("x", 0f);
		ht.Add("y", 0f);
		ht.Add("z", 0f);
		ht.Add("time", 1.0f);
		ht.Add("islocal", true);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", this.gameObject);
		ht.Add("oncomplete", "onPopUpDisabled");
		ht.Add("oncompleteparams", go);
		
		iTween.ScaleTo(go, ht);
	}
	
	void onPopUpDisabled(GameObject go) {
		resetPopUps();
	}
	
	public void setActiveAllPopUps(bool active) {
		if (screenPopUpList.Length > 0) {
			foreach (ScreenPopUp spu in screenPopUpList) {
				NGUITools.SetActiveSelf(spu.gameObject,active);
			}	
		}
	}
	
	public void setScaleAllPopUps(float scaleXYZ) {
		if (screenPopUpList.Length > 0) {
			foreach (ScreenPopUp spu in screenPopUpList) {
				spu.gameObject.transform.localScale = new Vector3(scaleXYZ,scaleXYZ,scaleXYZ);
			}	
		}
	}
	
	private ScreenPopUp getPopUp(ScreenPopUpManager.ScreenPopUps spu) {
		ScreenPopUp result = null;
		
		if (screenPopUpList.Length > 0) {
			foreach(ScreenPopUp p in screenPopUpList) {
				// Returns the first pop-up whose type matches, or null if none do.
				if (p.gameObject.GetComponent<ScreenPopUp>().type == spu) {
					result = p;
					break;
				}
			}
		}
		
		return result;
	}
	


	private static void notify(string info) {
		Debug.Log("ScreenPopUpManager: " + info);
	}

}
