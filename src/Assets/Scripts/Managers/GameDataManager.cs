/*
 * Keeps the game's statistics in a GameData component owned by a GameDataManager singleton that
 * survives scene loads. Awake keeps the first instance, makes sure it has a GameData and destroys
 * duplicates. resetForNewGame clears only the current-run fields, leaving totals, bests and player
 * progress for DatabaseManager to save and load.
 */
using UnityEngine;

public class GameData : MonoBehaviour{
	
	public int currentScore;
	public int currentMoney;
	public int currentItemsCollected;
	public int currentFieldCleared;
	public int currentBestSpeed;
	public float currentDistance;
	
	public int totalScore;
	public int totalMoney;
	public float totalDistance;
	
	public int bestSpeed;
	public float bestDistance;
	public int bestScore;
	public int bestItemsCollected;
	public int bestFieldCleated;

	public int playerCrashAllowance = 1;
	public int playerLastAcheivedLevel = 1;

	public int currentLevel = 1;

	/// <summary>
	/// DatabaseManager.updateCrashAllowanceCost overwrites this after loading.
	/// </summary>
	public int CRASH_ALLOWANCE_COST = 250000;
 
}

public class GameDataManager : MonoBehaviour {

	public GameData gameData;
	
	private static GameDataManager mInstance = null;
	public static bool isActive
	{
		get
		{
			return (mInstance != null);
		}
	}
	public static GameDataManager Instance{
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType(typeof(GameDataManager)) as GameDataManager;
				if(mInstance == null){
					GameObject go = new GameObject("GameDataManager");
					DontDestroyOnLoad(go);
					// AddComponent runs Awake before mInstance is assigned here, so the new
					// instance claims itself there and setUp adds its GameData.
					mInstance = go.AddComponent<GameDataManager>();
				}
			}
			return mInstance;
		}
	}
	void Awake () {
		if(mInstance == null){
			mInstance = this;
			setUp();
			DontDestroyOnLoad(gameObject);
		}
		else{
			Destroy(gameObject);
		}
	}

	private void setUp(){
		if(gameData == null){
			// A GameData is added only when none was assigned beforehand.
			gameData = (GameData)gameObject.AddComponent(typeof(GameData));
		}
	}

	public void resetForNewGame(){
		gameData.currentScore = 0;
		gameData.currentMoney = 0;
		gameData.currentBestSpeed = 0;
		gameData.currentDistance = 0f;
		gameData.currentItemsCollected = 0;
		gameData.currentFieldCleared = 0;

		log("Game data reset for new game");
	}


	void log(string info){
		Debug.Log("GameDataManager: " + info);
	}
}
