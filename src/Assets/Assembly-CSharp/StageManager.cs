/*
 * Tracks the current chase stage, capped at NUMBER_OF_STAGES. On each stage change it writes a
 * maximum speed and a fail distance into the follow manager. nextStage advances and applies the
 * stage, and repeatStage applies the current stage again. The start and stop methods only toggle
 * isManagerActive.
 */
using UnityEngine;

//------------------------------------------------------------------
public class StageManager  : MonoBehaviour
{
    public const int NUMBER_OF_STAGES = 16;

    private bool isManagerActive = true;

    public int stage = 1;
    //------------------------------------------------------------------
    public void nextStage()
    {
        // At stage 16 this does nothing, so the stage and the follow settings stay unchanged.
        if (stage + 1 <= NUMBER_OF_STAGES)
        {
            stage++;
            setUpStage(stage);
        }
    }
    //------------------------------------------------------------------
    public void repeatStage()
    {
        setUpStage(stage);
    }
    //------------------------------------------------------------------
    private void setUpStage(int stageNumber)
    {
        // Stages 1 to 7 add 3 to the speed per stage (stage 7: 30 + 21 = 51) with a fixed fail
        // distance of 200. From stage 8 the speed grows by 1 per stage (stage 8: 52, stage 16: 60)
        // and the distance by 2 per stage (stage 8: 216, stage 16: 232).
        if (stageNumber <= 7)
        {
            Managers.Instance.followManager.speedMax = 30f + (stageNumber * 3);
            Managers.Instance.followManager.distanceToFail = 200f;
        }
        else
        {
            Managers.Instance.followManager.speedMax = 44f + (stageNumber);
            Managers.Instance.followManager.distanceToFail = 200f + (stageNumber * 2);
        }

        // Logs the field rather than the parameter; the two hold the same value for both callers.
        log("Next stage: " + stage);
    }
    //------------------------------------------------------------------
    public void startManager()
    {
        isManagerActive = true;
    }
    //------------------------------------------------------------------
    public void stopManager()
    {
        isManagerActive = false;
    }
    //------------------------------------------------------------------
    public void stopAndResetManager()
    {
        isManagerActive = false;
    }
    //------------------------------------------------------------------
    private void log(string info)
    {
        Debug.Log("StageManager " + info);
    }
}
