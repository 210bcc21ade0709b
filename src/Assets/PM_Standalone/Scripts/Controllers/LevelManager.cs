/*
 * Shows one level object at a time and starts a countdown for it. Levels are numbered from 1, and
 * level n is levels[n-1]; isLevelExist guards every lookup. startLevel hides all levels, turns on
 * the requested one, resets its objects, and records its number and object count.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	
	public bool isPlayingLevelMode;
	public Level[] levels;
	public int currentLevel;
	public int currentLevelObjects;
	public int numberOfLevels;
	private bool isManagerActive = true;

	void Awake () {
		numberOfLevels=levels.Length;
		setActiveAllLevels(false);
	}
	
	
	public void startLevel(int levelNumber){
		log("TRYING TO START LEVEL... "+levelNumber);
		setActiveAllLevels(false);

		// Set after setActiveAllLevels, which clears this flag. It stays true even when the
		// requested level turns out to be invalid.
		isPlayingLevelMode=true;
		setActiveLevel(currentLevel,false);
		numberOfLevels=levels.Length;
		if(setActiveLevel(levelNumber,true)){
			log("LEVEL NUMBER: "+levelNumber+" SUCCESSFULLY STARTED");
			// The countdown grows with the level number; level 3 gets 36.
			Managers.Instance.timeManager.startCountDown(levelNumber*12);
			log("Count Down: "+Managers.Instance.timeManager.countDown);
		}else{
			log("SOME ERROR OCCURED IN THE LEVEL START PROCESS PLEASE CHECK");
		}
	}
	/*
	 * SET OR RESET ALL LEVELS
	 * The purpose is when you start the game, initilize all, unless active all before start current level
	 * ELSE PROCESS
	 */
	public void setActiveAllLevels(bool active){
		log("TRYING TO RESET ALL LEVELS...");
		isPlayingLevelMode=false;
		foreach(Level l in levels){
			if(l==null)
				log("NULL LEVEL IN SERIES MANAGER LEVEL ARRAY, PLEASE CHECK AND ASSIGN LEVEL");
			else
				l.gameObject.SetActive(active);
		}
	}
	/*
	 * SET OR RESET LEVEL BY LEVEL NUMBER
	 * LEVEL NUMBER>=1
	 */
	private bool setActiveLevel(int levelNumber,bool active){
		log("TRYING TO ACTIVATE LEVEL..."+levelNumber);
		if(isLevelExist(levelNumber)){
			Level l=levels[levelNumber-1];
			l.gameObject.SetActive(active);

			if(active){
				l.resetLevelObjects(true);
				currentLevel=levelNumber;
				currentLevelObjects=l.levelObjectsCount;
			}
			return true;
		}else{
			return false;
		}
	}

	public void resetLevel(){
		log("TRYING TO RESET LEVEL..."+currentLevel);
		// With no level started, currentLevel is 0, so nothing is reset.
		if(isLevelExist(currentLevel)){
			Level l=levels[currentLevel-1];
			l.gameObject.SetActive(true);
			l.resetLevelObjects(true);
		}
	}

	private bool isLevelExist(int levelNumber){
		bool isExist=false;
		// Accepts 1 through levels.Length. With 5 levels, 0 and 6 are rejected, and a null slot
		// also counts as missing.
		if(levelNumber<levels.Length+1 && levelNumber>0){
			Level l=levels[levelNumber-1];
			if(l!=null){
				isExist=true;
			}else{
				log("Level NOT found: Level Number: "+levelNumber+" - Indexed array should be: "+(levelNumber-1));
				isExist=false;
			}
		}else{
			log("OUT OF INDEX LEVEL: Requested Level: "+levelNumber+" - Range should be "+"[1-"+(levels.Length)+"] INCLUSIVE");
		}
		return isExist;
	}

	public void startManager(){
		isManagerActive=true;
	}

	public void stopManager(){
		// stopManager clears the level bookkeeping, while stopAndResetManager only clears the
		// active flag.
		isManagerActive=false;
		isPlayingLevelMode=false;
		currentLevel=0;
		currentLevelObjects=0;
		numberOfLevels=levels.Length;
	}
	
	public void stopAndResetManager(){
		isManagerActive=false;
	}

	private void log(string info){
		Debug.Log("LevelManager: "+info);
	}
}
