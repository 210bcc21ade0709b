/*
 * Pause panel that copies the lifetime totals and bests from GameDataManager into its labels on
 * each frame. Money and score are shown as whole numbers, distances in km to one decimal, and
 * speed rounded in kph.
 */
using UnityEngine;

public class UI_Pause : MonoBehaviour 
{
    public UILabel lblTotalMoney;
    public UILabel lblTotalScore;
    public UILabel lblTotalDistance;
    public UILabel lblBestSpeed;
    public UILabel lblBestDistane;

    void Update()
    {
        lblTotalMoney.text = GameDataManager.Instance.gameData.totalMoney.ToString();
        lblTotalScore.text = GameDataManager.Instance.gameData.totalScore.ToString();
        lblTotalDistance.text = GameDataManager.Instance.gameData.totalDistance.ToString("0.0") + " km";
        lblBestSpeed.text = GameDataManager.Instance.gameData.bestSpeed.ToString("0") + " kph";
        lblBestDistane.text = GameDataManager.Instance.gameData.bestDistance.ToString("0.0") + " km";
    }
}
