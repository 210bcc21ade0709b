/*
 * On-screen driving button that turns an NGUI press state into per-frame input on the shared
 * carControlInput. OnPress records whether the button is held. While it is held, each Update sets
 * the matching pressing flag and pushes a full-scale value of +1 or -1 to the motor, hand brake or
 * steering. On release, noAction clears only this button's flag; this script does not set the
 * motor, brake or steer values back.
 */
using UnityEngine;

public class BtnVehicle : MonoBehaviour 
{
    public enum Type
    {
        GAS,
        REVERSE,
        BREAK,
        LEFT,
        RIGHT
    }

    public Type type;

    /// <summary>
    /// Written by NGUI's OnPress message and read by Update on each frame.
    /// </summary>
    private bool isPressing = false;
    /// <summary>
    /// True until the first press, so noAction does not clear a flag this button has never set. It
    /// stays false afterwards, so after a release the flag is cleared again on every frame until
    /// reset.
    /// </summary>
    private bool isNoAction = true;

    void OnPress(bool isPressed)
    {
        isPressing = isPressed;
    }

    void Update()
    {
        // Input is reapplied on every frame while the button is held, not just once when it is
        // pressed.
        if (isPressing)
        {
            isNoAction = false;

            switch (type)
            {
                case Type.GAS: performGas();
                    break;
                case Type.REVERSE: performReverse();
                    break;
                case Type.BREAK: performBreak();
                    break;
                case Type.LEFT: performLeft();
                    break;
                case Type.RIGHT: performRight();
                    break;
                default:
                    break;
            }
        }
        else
        {
            noAction();
        }

    }

    /// <summary>
    /// Gas and reverse drive the motor with +1 and -1 from separate buttons, each with its own
    /// pressing flag.
    /// </summary>
    private void performGas()
    {
        Managers.Instance.carControlInput.isSteerButtonGasPressing = true;
        Managers.Instance.carControlInput.setMotorEngine(1.0f);
    }

    private void performReverse()
    {
        Managers.Instance.carControlInput.isSteerButtonReversePressing = true;
        Managers.Instance.carControlInput.setMotorEngine(-1.0f);
    }

    private void performBreak()
    {
        Managers.Instance.carControlInput.isBreakButtonPressing = true;
        Managers.Instance.carControlInput.setHandBrake(1.0f);
    }

    /// <summary>
    /// Steering is -1 for left and +1 for right, from separate buttons.
    /// </summary>
    private void performLeft()
    {
        Managers.Instance.carControlInput.isSteerButtonLeftPressing = true;
        Managers.Instance.carControlInput.setSteerWheel(-1.0f);
    }

    private void performRight()
    {
        Managers.Instance.carControlInput.isSteerButtonRightPressing = true;
        Managers.Instance.carControlInput.setSteerWheel(1.0f);
    }

    /// <summary>
    /// Clears only this button's flag, so other held buttons keep theirs. For example, releasing
    /// LEFT while GAS is held leaves isSteerButtonGasPressing true.
    /// </summary>
    private void noAction()
    {
        if (!isNoAction)
        {
            if (type == Type.LEFT) Managers.Instance.carControlInput.isSteerButtonLeftPressing = false;
            else if (type == Type.RIGHT) Managers.Instance.carControlInput.isSteerButtonRightPressing = false;
            else if (type == Type.GAS) Managers.Instance.carControlInput.isSteerButtonGasPressing = false;
            else if (type == Type.REVERSE) Managers.Instance.carControlInput.isSteerButtonReversePressing = false;
            else if (type == Type.BREAK) Managers.Instance.carControlInput.isBreakButtonPressing = false;
        }
    }

    /// <summary>
    /// Clears all five shared flags, not only this button's, so calling it on one button also
    /// resets the flags set by the others.
    /// </summary>
    public void reset()
    {
        isPressing = false;
        isNoAction = true;

        Managers.Instance.carControlInput.isSteerButtonLeftPressing = false;
        Managers.Instance.carControlInput.isSteerButtonRightPressing = false;
        Managers.Instance.carControlInput.isSteerButtonGasPressing = false;
        Managers.Instance.carControlInput.isSteerButtonReversePressing = false;
        Managers.Instance.carControlInput.isBreakButtonPressing = false;
    }
}
