using UnityEngine;

public class ControllerSettings : MonoBehaviour {
	
	// Database keys
	public const string KEY_FLOAT_CONTROLLER_SIZE_01 = "KeyControllerSize01";
	public const string KEY_FLOAT_CONTROLLER_SIZE_02 = "KeyControllerSize02";
	public const string KEY_FLOAT_CONTROLLER_TRANSPARENCY_01 = "KeyControllerTransparency01";

	/*
	Singleton implementation
	*/
	
	/* Event handler defining */
	public delegate void ControllerEventHandler();
	public static event ControllerEventHandler onControllerSettingsChanged;
	
	/* Instance define */
	private static ControllerSettings mInstance;
	public static bool isActive {
		get { return mInstance != null; }
	}
	public static ControllerSettings Instance {
		get {
			// Instance required for the first time, we look for it
			if( mInstance == null ) {
				mInstance = FindObjectOfType( typeof( ControllerSettings ) ) as ControllerSettings;
				
				// Object not found, we create a temporary one
				if( mInstance == null ) {
					GameObject obj = new GameObject( "ControllerSettings" );
					DontDestroyOnLoad( obj );
					
					mInstance = obj.AddComponent<ControllerSettings>();
				}
			}
			
			return mInstance;
		}
	}	
	/*
	End of Singleton Implementation
	*/
	
	// Initializing instance and launches function "setUp" (if instance is null)
	private void Awake() {
		// No instance yet, keep this one
		if( mInstance == null ) {
			mInstance = this; /* Keep on screens! */
			DontDestroyOnLoad( this.gameObject );
			
			// Setup controller settings from the game DB
			setUp();
		} else {
			Destroy( this.gameObject );
		}		
	}
	
	// Container variables
	public float controllerSize01 = 0.5f;
	public float controllerSize02 = 0.5f;
	public float controllerTransparency01 = 1.0f;
	
	public void setUp() {		
		controllerSize01 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_SIZE_01,0.5f,true);
		controllerSize02 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_SIZE_02,0.5f,true);
		controllerTransparency01 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_TRANSPARENCY_01,1.0f,true);
		
		saveData();
	}
	
	public void saveData() {
		DB.saveDataFloat(KEY_FLOAT_CONTROLLER_SIZE_01,controllerSize01);
		DB.saveDataFloat(KEY_FLOAT_CONTROLLER_SIZE_02,controllerSize02);
		DB.saveDataFloat(KEY_FLOAT_CONTROLLER_TRANSPARENCY_01,controllerTransparency01);
	}
	
	public void broadcast() {
		if (onControllerSettingsChanged != null)  {
			onControllerSettingsChanged();
		} else {
			log("Target event is null!");	
		}
	}
	
	// Controller Getters 
	public float getControllerSize01() {
		return controllerSize01;
	}
	public float getControllerSize02() {
		return controllerSize02;
	}
	public float getControllerTransparency01() {
		return controllerTransparency01;
	}
	
	// Controller Setters
	public void setControllerSize01(float amount) {
		controllerSize01 = amount;
		log("Size 01 changed: " + amount);
		broadcast();
		saveData();
	}
	public void setControllerSize02(float amount) {
		controllerSize02 = amount;
		log("Size 02 changed: " + amount);
		broadcast();
		saveData();
	}
	public void setControllerTransparency01(float amount) {
		controllerTransparency01 = amount;
		log("Transparency 01 changed: " + amount);
		broadcast();
		saveData();
	}
	
	public void log(string info) {
		Debug.Log("ControllerSettings: " + info);
	}
	
	public static float calculateValue(float sliderValue, float sliderMaxValue, float divider) {		/* Convert slider value to -1 +1 -1.5 +1.5 value and etc. */
		return sliderMaxValue + (sliderValue / divider);
	}
	
	public static bool isDeviceIpad() {
		bool isThatDeviceIpad = false;
		
		if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen) {
			isThatDeviceIpad = true;	
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPad2Gen) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPad3Gen) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPad4Gen) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPadAir1) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPadMini2Gen) {
			isThatDeviceIpad = true;
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPadUnknown) {
			isThatDeviceIpad = true;
		}
		
		return isThatDeviceIpad;
	}
}
