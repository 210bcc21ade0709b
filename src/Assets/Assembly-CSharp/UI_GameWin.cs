/*
 * Win panel that shows the current run's best speed in kph and distance in km on each frame,
 * rounded to whole units and to one decimal.
 */
using UnityEngine;

public class UI_GameWin : MonoBehaviour 
{
    public UILabel lblCurrentBestSpeed;
    public UILabel lblCurrentDistance;

    void Update()
    {
        lblCurrentBestSpeed.text = GameDataManager.Instance.gameData.currentBestSpeed.ToString("0") + " kph";
        lblCurrentDistance.text = GameDataManager.Instance.gameData.currentDistance.ToString("0.0") + " km";
    }
}
