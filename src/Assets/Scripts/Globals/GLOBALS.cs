/*
 * Holds the string keys under which DatabaseManager saves and loads player, total and best
 * statistics, plus the score constant for near misses.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {
	
	/// <summary>
	/// The INT or FLOAT in each key's name matches the DB call type DatabaseManager uses with it.
	/// </summary>
	public const string KEY_INT_PLAYER_CRASH_ALLOWANCE = "KeyPlayerCrashAllowance";
	public const string KEY_INT_PLAYER_LAST_ACHEIVED_LEVEL = "KeyLastAchievedLevel";

	public const string KEY_INT_STAGE = "KeyStage"; 

	public const string KEY_INT_TOTAL_SCORE = "KeyTotalScore";
	public const string KEY_INT_TOTAL_MONEY = "KeyTotalMoney";
	public const string KEY_FLOAT_TOTAL_DISTANCE = "KeyTotalDistance";
	
	public const string KEY_INT_BEST_SPEED = "KeyBestSpeed";
	public const string KEY_FLOAT_BEST_DISTANCE = "KeyBestDistance";
	public const string KEY_INT_BEST_SCORE = "KeyBestScore";
	public const string KEY_INT_BEST_ITEMS_COLLECTED = "KeyBestItemsCollected";
	public const string KEY_INT_BEST_FIELD_CLEARED = "KeyBestFieldCleared";

	public const int NEAR_MISS_AWARD = 1000;

}
