/*
 * Decides how a round ends and what follows. Each trigger records a GameEndType and passes to
 * doCommonEnd, which, unless godMode is on, sets the game-over state and runs doFullEnd. doFullEnd
 * saves the best field score and opens the game-over or win menu for some end types, then always
 * resets detectors and managers. Fall and time-up arrive through static events subscribed in
 * OnEnable. startSlowMotionEnd instead lowers the time scale step by step and then ends the game
 * with whatever end type is already recorded.
 */
using UnityEngine;

public class GameEndManager : MonoBehaviour {
	/// <summary>
	/// Time.deltaTime is scaled, so as timeScale falls, each 0.004 s step takes longer in real
	/// time.
	/// </summary>
	private const float slowMotionTickTime=0.004f;
	private const float timeScaleDecraseNumber = 0.02f;
	public bool godMode;
	public GameEndType gameEndType;
	public GameMode gameMode;
	private bool isSlowMotionEnd;
	private float timer;
	


	public enum GameEndType{
		NONE,CRASH,FALL,BY_USER,COLLECTED_ITEMS,TIME_IS_UP,DROPPED_CARGO
	}

	public enum GameMode{
		FREE_MODE,LEVEL_MODE
	}

	void OnEnable(){
		FallDetector.onObjectFalled+=gameEndedByFall;
		TimeManager.onCountDownCompleted+=gameEndedByTimeIsUp;
	}
	
	void OnDisable(){
		FallDetector.onObjectFalled-=gameEndedByFall;
		TimeManager.onCountDownCompleted-=gameEndedByTimeIsUp;
	}

	
	void Update () {
		if(isSlowMotionEnd){
			timer+=Time.deltaTime;
			if(timer>slowMotionTickTime){
				Time.timeScale-=timeScaleDecraseNumber;
				timer = 0;
			}
			// Starting from 1, subtracting 0.02 per step takes 48 steps to reach 0.04, which is
			// below the 0.05 limit.
			if(Time.timeScale<0.05f){
				isSlowMotionEnd=false;
				timer=0;
				doCommonEnd(0);
			}
		}
	}

	/*
	**************************************** |STARTERS|***********************************
	*/
	public void startSlowMotionEnd(){
		// In god mode nothing happens here, not even hiding the gameplay UI.
		if(!godMode){
			Time.timeScale=1;
			UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, false);
			isSlowMotionEnd=true;
		}
	}

	/*
	**************************************** |TRIGGERS/EVENTS|***********************************
	*/

	public void gameEndedByCrash(GameObject crashingObject, GameObject crashedObject,int crashCounter){
	}
	
	public void gameEndedByFall(){
		log("Game ended by fall");
		gameEndType=GameEndType.FALL;
		doCommonEnd(0);
	}

	public void gameEndedByUser(){
		log("Game ended by user (User pressed HOME BUTTON)");
		gameEndType=GameEndType.BY_USER;
		doCommonEnd(0);
	}
	
	public void gameEndedByCollectedItems(GameObject c1, GameObject collecteObject,int numbeOfCollecteItems){
		log("Game ended by success on delivering items");
		gameEndType=GameEndType.COLLECTED_ITEMS;
		doCommonEnd(numbeOfCollecteItems);	
	}

	public void gameEndedByCargoDrop(GameObject player,GameObject cargo){
		// Cargo drops and time-up end the game only in level mode; in free mode they are ignored.
		if(gameMode==GameMode.LEVEL_MODE){
			log("Game ended by cargo drop");
			gameEndType=GameEndType.DROPPED_CARGO;
			doCommonEnd(0);
		}
	}

	public void gameEndedByTimeIsUp(){
		if(gameMode==GameMode.LEVEL_MODE){
			log("Game ended by time is up");
			gameEndType=GameEndType.TIME_IS_UP;
			doCommonEnd(0);
		}	
	}

	/*
	**************************************** |COMMON END METHODS|***********************************
	*/

	public void doCommonEnd(int numberOfCollectedItems){	
		// A user exit ends the game even in god mode. Any other end is cancelled in god mode, and
		// gameEndType goes back to NONE.
		if(!godMode || (gameEndType==GameEndType.BY_USER)){
			GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
			doFullEnd(numberOfCollectedItems);
		}else{
			gameEndType=GameEndType.NONE;
			log("!!! IN GOD MODE !!!");
		}
	}

	public void doFullEnd(int numberOfCollectedItems){
		log("------------------------------------| FULL END |------------");
		// CRASH, FALL and BY_USER ends skip saving and menus here and go straight to the reset
		// below.
		if(gameEndType==GameEndType.CRASH){

		}else if(gameEndType==GameEndType.TIME_IS_UP ||gameEndType==GameEndType.DROPPED_CARGO){
			calculateGameEndAndSaveTheGame();
			GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
			UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_GAME_OVER,true);
		}else if(gameEndType==GameEndType.COLLECTED_ITEMS){
			calculateGameEndAndSaveTheGame();
			GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
			UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_GAME_WIN,true);
		}else if(gameEndType==GameEndType.FALL){

		}else if(gameEndType==GameEndType.BY_USER){
						
		}
		
		resetGame ();
		
	}
	/*
	**************************************** |CALCULATIONS|***********************************
	*/
	public void calculateGameEndAndSaveTheGame(){
		// Keeps the larger of the current and best cleared-field values before saving. For
		// example, current 7 over best 5 stores 7, while current 3 keeps 5.
		if(GameDataManager.Instance.gameData.currentFieldCleared>GameDataManager.Instance.gameData.bestFieldCleated)
			GameDataManager.Instance.gameData.bestFieldCleated=GameDataManager.Instance.gameData.currentFieldCleared;

		DatabaseManager.Instance.saveGame();
	}

	/*
	**************************************** |RESETER|***********************************
	*/
	public void resetGame(){
		log("Resetting All Game!...");
		// Clears the end type first, then resets detectors before managers.
		gameEndType=GameEndType.NONE;
		Managers.Instance.resetDetecors();
		Managers.Instance.resetManagers();
	}

	private void log(string info){
		Debug.Log("GameEndManager: "+info);
	}
}
