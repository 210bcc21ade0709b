/*
 * Persists game statistics through DB by copying fields of GameDataManager's GameData to and from
 * storage under GlobalData keys. It is a singleton that survives scene loads: Instance finds an
 * existing component or creates one on a new GameObject, and Awake keeps the first instance and
 * destroys later ones. setUp loads every stored field, passing 2 for crash allowance, 1 for level
 * and 0 elsewhere alongside each key, then recomputes the crash allowance cost. saveGame writes
 * the player, total and best groups back; current-run fields are never stored.
 */
using UnityEngine;

public class DatabaseManager : MonoBehaviour {

	private static DatabaseManager mInstance = null;
	/// <summary>
	/// True once an instance has been assigned, without creating one the way Instance would.
	/// </summary>
	public static bool isActive
	{
		get
		{
			return (mInstance != null);
		}
	}
	public static DatabaseManager Instance{
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType(typeof(DatabaseManager)) as DatabaseManager;
				if(mInstance == null){
					GameObject go = new GameObject("DatabaseManager");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<DatabaseManager>();
				}
			}
			return mInstance;
		}
	}
	void Awake () {
		if(mInstance == null){
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else{
			// A second copy destroys its whole GameObject, not just this component.
			Destroy(gameObject);
		}
	}

	public void setUp(){
		loadGameData();
	}
	
	public void saveGame(){
		savePlayerData();
		saveTotalData();
		saveBestData();
		
		log("Saved Game!");
	}
	
	public void savePlayerData(){
		DB.saveDataInt(GlobalData.KEY_INT_PLAYER_CRASH_ALLOWANCE, GameDataManager.Instance.gameData.playerCrashAllowance);
		DB.saveDataInt(GlobalData.KEY_INT_PLAYER_LAST_ACHEIVED_LEVEL, GameDataManager.Instance.gameData.playerLastAcheivedLevel);
	}

	public void saveTotalData(){
		DB.saveDataInt(GlobalData.KEY_INT_TOTAL_SCORE, GameDataManager.Instance.gameData.totalScore);
		DB.saveDataInt(GlobalData.KEY_INT_TOTAL_MONEY, GameDataManager.Instance.gameData.totalMoney);
		DB.saveDataFloat(GlobalData.KEY_FLOAT_TOTAL_DISTANCE, GameDataManager.Instance.gameData.totalDistance);
	}
	
	public void saveBestData(){
		DB.saveDataInt(GlobalData.KEY_INT_BEST_SPEED, GameDataManager.Instance.gameData.bestSpeed);
		DB.saveDataFloat(GlobalData.KEY_FLOAT_BEST_DISTANCE, GameDataManager.Instance.gameData.bestDistance);
		DB.saveDataInt(GlobalData.KEY_INT_BEST_SCORE, GameDataManager.Instance.gameData.bestScore);
		DB.saveDataInt(GlobalData.KEY_INT_BEST_ITEMS_COLLECTED, GameDataManager.Instance.gameData.bestItemsCollected);
		DB.saveDataInt(GlobalData.KEY_INT_BEST_FIELD_CLEARED, GameDataManager.Instance.gameData.bestFieldCleated);
	}
	
	public void loadGameData(){
		GameDataManager.Instance.gameData.playerCrashAllowance = 
			DB.loadDataInt(GlobalData.KEY_INT_PLAYER_CRASH_ALLOWANCE, 2, true);
		GameDataManager.Instance.gameData.playerLastAcheivedLevel = 
			DB.loadDataInt(GlobalData.KEY_INT_PLAYER_LAST_ACHEIVED_LEVEL, 1, true);
		
		GameDataManager.Instance.gameData.totalScore = 
			DB.loadDataInt(GlobalData.KEY_INT_TOTAL_SCORE, 0, true); 
		GameDataManager.Instance.gameData.totalMoney = 
			DB.loadDataInt(GlobalData.KEY_INT_TOTAL_MONEY, 0, true);
		GameDataManager.Instance.gameData.totalDistance = 
			DB.loadDataFloat(GlobalData.KEY_FLOAT_TOTAL_DISTANCE, 0f, true);
		
		GameDataManager.Instance.gameData.bestSpeed = 
			DB.loadDataInt(GlobalData.KEY_INT_BEST_SPEED, 0, true);
		 GameDataManager.Instance.gameData.bestDistance = 
			DB.loadDataFloat(GlobalData.KEY_FLOAT_BEST_DISTANCE, 0f, true);
		GameDataManager.Instance.gameData.bestScore = 
			DB.loadDataInt(GlobalData.KEY_INT_BEST_SCORE, 0, true); 
		GameDataManager.Instance.gameData.bestItemsCollected = 
			DB.loadDataInt(GlobalData.KEY_INT_BEST_ITEMS_COLLECTED, 0, true); 
		GameDataManager.Instance.gameData.bestFieldCleated = 
			DB.loadDataInt(GlobalData.KEY_INT_BEST_FIELD_CLEARED, 0, true);

		// Must come after the crash allowance load, because the cost is derived from it.
		updateCrashAllowanceCost();
		
		log("Loaded Game!");
	}

	public void updateCrashAllowanceCost(){
		// The cost grows by 100000 per allowance from a 200000 base. For example, an allowance of
		// 2 gives 400000, replacing GameData's initial 250000.
		GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST = 
			(200000 + (GameDataManager.Instance.gameData.playerCrashAllowance * 100000));
	}
	
	void log(string info){
		Debug.Log("DatabaseManager: " + info);
	}
}
