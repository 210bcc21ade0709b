/*
 * Smooths button-driven throttle into a value between -1 and 1. Each frame it forwards that value,
 * together with the brake and the steering wheel's scaled angle, to CarMain.SendInputCustom for
 * the player's car. Buttons set motorInput and brakeInput through the setters, along with the
 * pressing flags. When neither the gas nor the reverse flag is held, the raw input is dropped and
 * the smoothed value decays toward zero at twice the ramp rate.
 */
using UnityEngine;

public class CarControlInput : MonoBehaviour {
	
	public float steerInput = 0f;
	public float steerInputFinal = 0f;
	public float steerSpeed = 3f;

	public bool isSteerButtonLeftPressing = false;
	public bool isSteerButtonRightPressing = false;
	
	
	public float motorInput = 0f;
	public float motorInputFinal = 0f;
	public float motorSpeed = 3f;
	public bool isSteerButtonGasPressing = false;
	public bool isSteerButtonReversePressing = false;
	
	
	public float brakeInput = 0f;
	public bool isBreakButtonPressing = false;

	void Update () {
		if(!isSteerButtonGasPressing && !isSteerButtonReversePressing){
			motorInput = 0f;
		}

		if(motorInput != 0){
			// Ramps by motorSpeed per second. With motorSpeed 3 at 60 fps, each frame adds 0.05,
			// so full throttle takes about a third of a second.
			motorInputFinal += motorSpeed * Time.deltaTime * motorInput;
			if(motorInputFinal >= 1f){
				motorInputFinal = 1f;
			}
			if(motorInputFinal <= -1f){
				motorInputFinal = -1f;
			}
		} else {
			if(motorInputFinal != 0){
				if(motorInputFinal > 0){
					motorInputFinal -= (motorSpeed * 2 * Time.deltaTime);
					// Snaps to zero once below 0.1, so the decay stops at zero instead of stepping
					// into reverse.
					if(motorInputFinal < 0.1f){
						motorInputFinal = 0f;
					}
				}else{
					motorInputFinal += (motorSpeed * 2 * Time.deltaTime);
					if(motorInputFinal > -0.1f){
						motorInputFinal = 0f;
					}

				}

			}

		}

		if(!isBreakButtonPressing){
			brakeInput = 0f;
		}

		// Positive values go out as throttle and negative ones as reverse with the sign flipped,
		// so both amounts passed here are non-negative.
		if(motorInputFinal > 0)
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, motorInputFinal, 0f,
			                        brakeInput, Managers.Instance.carSteeringWheel.wheelAngleScaledToOne);
		else if(motorInputFinal < 0)
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, 0f, (motorInputFinal * -1),
			                        brakeInput, Managers.Instance.carSteeringWheel.wheelAngleScaledToOne);
		else
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, 0f, 0,
			                        brakeInput, Managers.Instance.carSteeringWheel.wheelAngleScaledToOne);

	}
	
	public void setMotorEngine(float value){
		motorInput = value;
	}
	
	public void setSteerWheel(float value){
		steerInput = value;
	}
	
	public void setHandBrake(float value){
		brakeInput = value;
	}

	/// <summary>
	/// Leaves brakeInput and its flag alone; Update clears brakeInput on the next frame only if the
	/// brake flag is false.
	/// </summary>
	public void reset(){
		steerInput = 0f;
		steerInputFinal = 0f;
		
		isSteerButtonLeftPressing = false;
		isSteerButtonRightPressing = false;
		
		motorInput = 0f;
		motorInputFinal = 0f;
		isSteerButtonGasPressing = false;
		isSteerButtonReversePressing = false;
	}
	
}
