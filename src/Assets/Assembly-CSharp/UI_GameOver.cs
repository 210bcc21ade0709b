/*
 * Game-over panel that refreshes the fields-cleared labels on each frame with the current run's
 * value and the best value from GameDataManager; no other label is written by this script.
 */
using UnityEngine;

public class UI_GameOver : MonoBehaviour 
{
    public UILabel lblCurrentBestSpeed;
    public UILabel lblCurrentDistance;
    public UILabel lblCurrentMoney;
    public UILabel lblCurrentScore;
    public UILabel lblCurrentCollectedItems;
    public UILabel lblBestSpeed;
    public UILabel lblBestDistane;
    public UILabel lblBestCollectedItems;

    void Update()
    {
        lblCurrentCollectedItems.text = "Now: " + GameDataManager.Instance.gameData.currentFieldCleared;

        lblBestCollectedItems.text = "Best: " + GameDataManager.Instance.gameData.bestFieldCleated;
    }
}
