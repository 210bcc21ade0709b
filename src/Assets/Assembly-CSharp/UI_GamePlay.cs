/*
 * Gameplay HUD that shows speed, distance, time, and weeds hit out of the current field's total on
 * each frame. While enabled it subscribes to CollisionDetector.onObjectCollided so the weeds label
 * gets a punch on each hit, and it shrinks itself on iPad models. Level mode shows the countdown,
 * and other modes show the elapsed timer.
 */
using UnityEngine;

public class UI_GamePlay : MonoBehaviour
{
    public UILabel lblSpeed;
    public UILabel lblDistance;
    public UILabel lblTime;
    public UILabel lblCollectedItems;

    public UILabel lblGear;

    public UILabel lblPassanger;
    public UILabel lblWeeds;
    public UILabel lblFields;

    public float ipadRatio = 0.65f;

    void OnEnable()
    {
        // The iPad scale is applied on each enable; at 0.65 the HUD is drawn at 65% size.
        if (isDeviceIpad())
            transform.localScale = new Vector3(ipadRatio, ipadRatio, ipadRatio);

        // Subscribing here and unsubscribing in OnDisable stops a hidden HUD from reacting and
        // avoids duplicate handlers across repeated enables.
        CollisionDetector.onObjectCollided += passangerCollected;
    }

    void OnDisable()
    {
        CollisionDetector.onObjectCollided -= passangerCollected;
    }

    public void passangerCollected(GameObject g1, GameObject g2, int count)
    {
        iTween.PunchScale(lblWeeds.gameObject, new Vector3(1.07f, 1.07f, 1.07f), 0.5f);
    }



    void Update()
    {
        lblSpeed.text = Managers.Instance.playerManager.speed.ToString("0");
        lblDistance.text = Managers.Instance.playerManager.distance.ToString("0.0");

        // With no current field, placeholder text is shown in place of reading through a null
        // field.
        if (Managers.Instance.arableFieldManager.currentField != null)
        {
            // Shows hits over the field's tracked level objects; for example, 4 hits in a
            // 10-object field shows "4/10".
            lblWeeds.text = "" + Managers.Instance.collisionDetector.collisonCounter + "/" + Managers.Instance.arableFieldManager.currentField.level.levelObjectList.Count;
            lblFields.text = "+" + GameDataManager.Instance.gameData.currentFieldCleared;
        }
        else
        {
            lblWeeds.text = "0/0";
            lblFields.text = "+0";
        }

        if (Managers.Instance.gameEndManager.gameMode == GameEndManager.GameMode.LEVEL_MODE)
        {
            // getGameTime already returns a string; a countdown of 65.2 s shows "01:05".
            lblTime.text = TimeManager.getGameTime(Managers.Instance.timeManager.countDown).ToString();
        }
        else
        {
            lblTime.text = TimeManager.getGameTime(Managers.Instance.timeManager.timer).ToString();
        }
    }

    void doNearMissUI(GameObject vehicle, GameObject nearMissedObject)
    {
    }

    /// <summary>
    /// Compares the reported generation against the listed iPad generations, and returns false for
    /// any generation not in the list.
    /// </summary>
    public static bool isDeviceIpad()
    {
        bool result = false;

        if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPad2Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPad3Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPad4Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPadAir1 ||
            iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPadMini2Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPadUnknown)
        {

            result = true;
        }

        return result;
    }

}
