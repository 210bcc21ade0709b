// Stand-in for the vehicle asset: CarMain.SendInputCustom hands the inputs to the CarControl, which turns them each
// frame into its rigidbody's velocity along its heading; CarWheel, CarTelemetry (km/h), CarSound and the camera's
// CamSmoothFollow. Written from the game's calls, with plain driving figures of its own.
using System;
using UnityEngine;

public static class CarMain
{
	// The two flags are passed false by every caller and not used here.
	public static void SendInputCustom(CarControl car, bool flag1, bool flag2, float throttle, float reverse, float handbrake, float steer)
	{
		car.throttleInput = throttle;
		car.reverseInput = reverse;
		car.handbrakeInput = handbrake;
		car.steerInput = steer;
	}
}

public class CarControl : MonoBehaviour
{
	public const float coastDeceleration = 3f;      // m/s2 with no input
	public const float brakeDeceleration = 12f;     // m/s2 at full handbrake
	public const float maxSteerAngle = 30f;         // degrees of the front wheels
	public const float turnRate = 45f;              // degrees a second at full steer

	// The engine's power: acceleration and top speed grow with it.
	public float motorPerformancePeak = 200f;
	public CarWheel WheelFL;
	public CarWheel WheelFR;

	public float throttleInput, reverseInput, handbrakeInput, steerInput;

	private float topSpeed { get { return motorPerformancePeak * 0.2f; } }      // m/s
	private float acceleration { get { return motorPerformancePeak * 0.02f; } } // m/s2

	void Update()
	{
		float dt = Time.deltaTime;
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
		float drive = throttleInput - reverseInput;
		if (drive > 0) speed = Math.Min(speed + drive * acceleration * dt, Math.Max(speed, topSpeed));
		else if (drive < 0) speed = Math.Max(speed + drive * acceleration * dt, Math.Min(speed, -topSpeed * 0.3f));
		float slowing = (drive == 0 ? coastDeceleration : 0) + handbrakeInput * brakeDeceleration;
		speed = speed > 0 ? Math.Max(0, speed - slowing * dt) : Math.Min(0, speed + slowing * dt);

		float steer = Math.Clamp(steerInput, -1f, 1f);
		WheelFL.getWheelCollider().steerAngle = steer * maxSteerAngle;
		WheelFR.getWheelCollider().steerAngle = steer * maxSteerAngle;
		transform.Rotate(new Vector3(0, steer * turnRate * dt * Math.Clamp(speed / 5f, -1f, 1f), 0));

		rigidbody.velocity = transform.forward * speed;
	}
}

public class CarWheel : MonoBehaviour
{
	public WheelCollider getWheelCollider() { return GetComponent<WheelCollider>(); }
}

public class CarTelemetry : MonoBehaviour
{
	// km/h of the rigidbody.
	public float speed { get { return rigidbody.velocity.magnitude * 3.6f; } }
}

public class CarSound : MonoBehaviour
{
}

// Follows its target at the offset it started with; resetAll puts it back where it started.
public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;

	private Vector3 startPosition, offset;

	void Awake()
	{
		startPosition = transform.position;
		offset = startPosition - target.position;
	}

	void Update()
	{
		transform.position = target.position + offset;
	}

	public void resetAll()
	{
		transform.position = startPosition;
	}
}
