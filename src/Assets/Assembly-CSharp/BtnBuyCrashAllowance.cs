/*
 * On click, spends CRASH_ALLOWANCE_COST from the player's total money for one extra crash
 * allowance, then asks DatabaseManager to update the cost and save the game.
 */
using UnityEngine;

public class BtnBuyCrashAllowance : MonoBehaviour
{

    void OnClick()
    {
        int crashAllowanceCost = GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST;
        int tmp = GameDataManager.Instance.gameData.totalMoney;

        // The purchase is allowed when it leaves zero or more. With 100 money and a cost of 100 it
        // goes through and leaves 0. At a cost of 101 it is refused and only logged.
        if (tmp - crashAllowanceCost >= 0)
        { 
            GameDataManager.Instance.gameData.totalMoney -= GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST;
            GameDataManager.Instance.gameData.playerCrashAllowance += 1;

            DatabaseManager.Instance.updateCrashAllowanceCost();
            DatabaseManager.Instance.saveGame();
        }
        else
        {
            Debug.Log("Not enough money!");
        }
    }
}
