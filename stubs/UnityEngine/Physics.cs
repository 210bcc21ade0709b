// Stand-in for the Unity engine's physics: Rigidbody (moved by its velocity each frame, no gravity), Collider,
// WheelCollider, Collision and Physics.OverlapSphere. Contacts are made by the start's `touch` (Engine.touch).
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;

		// A force acting over one frame.
		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Engine.frameTime; }
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + torque / mass * Engine.frameTime; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Physics
	{
		// Enabled colliders active in the hierarchy, within reach of the point, whose layer bit is in the mask.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Engine.allObjects().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
				.Select(go => go.collider)
				.Where(c => c != null && c.enabled && Vector3.Distance(c.transform.position, position) <= radius + c.radius)
				.ToArray();
		}
	}
}
