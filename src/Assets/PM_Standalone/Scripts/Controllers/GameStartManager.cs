/*
 * Starts every manager, then resets game data for a fresh round, when restartGame is called.
 */
using UnityEngine;

public class GameStartManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	public void restartGame(){
		Managers.Instance.startManagers();
		GameDataManager.Instance.resetForNewGame();


	}

	private void testSomething(){
		Managers.Instance.levelManager.startLevel(1);
		Managers.Instance.timeManager.startCountDown(30);
	}
}
