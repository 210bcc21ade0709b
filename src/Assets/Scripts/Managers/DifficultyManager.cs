using UnityEngine;

public class DifficultyManager : MonoBehaviour {


	public float increaseTime = 5f;
	float timer = 0f;

	private bool isManagerActive = true;
	
	void Update () {
		if(isManagerActive){
			updateTimers();
		}
	}

	/// <summary>
	/// When the timer reaches increaseTime it resets to zero, so any overshoot within the frame is
	/// dropped rather than carried over.
	/// </summary>
	void updateTimers () {
		timer += Time.deltaTime;
		if(timer >= increaseTime){
			timer = 0;
			increaseManagerDifficulties();
		}

	}

	private void increaseManagerDifficulties(){		
	}

	
	public void startManager(){
		isManagerActive = true;
	}
	
	public void stopManager(){
		isManagerActive = false;
	}
	public void stopAndResetManager(){
		isManagerActive = false;
		timer = 0;
	}

}
