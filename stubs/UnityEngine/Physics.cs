// Stand-in for Unity's rigid-body physics types: Rigidbody, colliders, PhysicMaterial, Collision.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		PhysicMaterial _material;
		// Reading material gives this collider its own copy, as in Unity.
		public PhysicMaterial material { get { return _material ?? (_material = new PhysicMaterial()); } set { _material = value; } }
		public PhysicMaterial sharedMaterial { get { return _material; } set { _material = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}
	public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public float sleepThreshold = 0.005f;
		bool _kinematic;
		internal bool sleeping;
		public bool isKinematic { get { return _kinematic; } set { _kinematic = value; if (value) sleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (_kinematic) return;
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force) { AddRelativeForce(force, ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (_kinematic) return;
			sleeping = false;
			angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime;
		}
	}
}
