// Stand-in for the Unity engine's Transform: parent and children, world position as the parent's position plus
// the local offset (parents' rotation and scale ignored), rotation kept as Euler angles in degrees.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Keeps localPosition, so the world position moves with the new parent, unlike Unity,
		/// which keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
				Engine.refresh(gameObject);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		private static double radians(float degrees) { return degrees * Math.PI / 180; }

		public Vector3 forward {
			get {
				Vector3 e = rotation.eulerAngles;
				return new Vector3((float)(Math.Sin(radians(e.y)) * Math.Cos(radians(e.x))), (float)-Math.Sin(radians(e.x)),
					(float)(Math.Cos(radians(e.y)) * Math.Cos(radians(e.x))));
			}
		}

		/// <summary>
		/// Uses only the yaw, so this matches Unity's right only when the z angle is zero.
		/// </summary>
		public Vector3 right {
			get {
				float yaw = rotation.eulerAngles.y;
				return new Vector3((float)Math.Cos(radians(yaw)), 0, (float)-Math.Sin(radians(yaw)));
			}
		}

		public void Rotate(Vector3 eulers)
		{
			Vector3 e = rotation.eulerAngles + eulers;
			rotation = Quaternion.Euler(e.x, e.y, e.z);
		}

		// Moves along its own axes.
		public void Translate(Vector3 translation)
		{
			position = position + right * translation.x + Vector3.Cross(forward, right) * translation.y + forward * translation.z;
		}

		// Turns its forward axis toward the point.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
