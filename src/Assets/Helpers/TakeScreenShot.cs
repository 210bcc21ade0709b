/*
 * Saves a numbered PNG of the screen each time the r key is pressed, keeping the counter in
 * PlayerPrefs so numbering continues across runs.
 */
using UnityEngine;

public class TakeScreenShot : MonoBehaviour {

	// Input
	private const string inputKey_TakeScreenShot = "r";
	
	// Definitions
	private const string path = "ScreenShots/";
	
	// Counter
	private int counter = 1;
	
	// Constant database keys
	private const string databaseKeyFirstSet = "KeyTestScreenShotsFirstTime";
	private const string databaseKeyCounter = "KeyTestScreenShotsCounter"; 
	
	void Awake() {
		// Check for database keys (bool and int value)
		int result = PlayerPrefs.GetInt(databaseKeyFirstSet,0);
		// On the first run, creates the folder and stores the starting counter; later runs read
		// the stored counter instead.
		if (result == 0) {
			System.IO.Directory.CreateDirectory(path);
			PlayerPrefs.SetInt(databaseKeyFirstSet,1);
			PlayerPrefs.SetInt(databaseKeyCounter,counter);
		} else {
			counter = PlayerPrefs.GetInt(databaseKeyCounter,counter);
		}
	}
	
	void Update() {
		if (Input.GetKeyDown(inputKey_TakeScreenShot)) {
			Application.CaptureScreenshot(path + "Screenshot_" + getCounter() + ".png");
			Debug.Log("Taken ScreenShot: " + getCounter() + " (Press "+inputKey_TakeScreenShot.ToString()+" for more...)");
			counter += 1;
			PlayerPrefs.SetInt(databaseKeyCounter,counter);
		}
	}
	
	private string getCounter() {
		// Pads single digits, so counter 7 gives "07" and 12 gives "12".
		if (counter < 10) {
			return "0" + counter;
		} else {
			return string.Empty + counter;
		}
	}
	
}
