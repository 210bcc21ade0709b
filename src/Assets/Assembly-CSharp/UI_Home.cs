/*
 * Home panel in which only the best fields-cleared label is written by this script, refreshed on
 * each frame from GameDataManager.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour 
{
    public UILabel lblTotalMoney;
    public UILabel lblTotalScore;
    public UILabel lblTotalDistance;
    public UILabel lblBestSpeed;
    public UILabel lblBestDistane;
    public UILabel lblBestItemsCollected;

    public UILabel lblPlayerCrashAllowance;
    public UILabel lblPlayerCrashAllowanceCost;
    public UILabel lblChaseStage;


    void Update()
    {
        lblBestItemsCollected.text = "BEST: " + GameDataManager.Instance.gameData.bestFieldCleated.ToString();
    }
}
