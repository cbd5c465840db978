// Stand-in for Unity's rigid-body physics types: Rigidbody, colliders, PhysicMaterial, Collision.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		internal static List<Collider> all = new List<Collider>();
		public Collider() { all.Add(this); }
		public bool enabled = true;
		public bool isTrigger;
		PhysicMaterial _material;
		// Reading material gives this collider its own copy, as in Unity.
		public PhysicMaterial material { get { return _material ?? (_material = new PhysicMaterial()); } set { _material = value; } }
	}
	public class SphereCollider : Collider { public float radius = 0.5f; public Vector3 center; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		internal static List<Rigidbody> all = new List<Rigidbody>();
		public Rigidbody() { all.Add(this); }
		internal HashSet<Collider> contacts = new HashSet<Collider>();
		internal int slowSteps;
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public float sleepThreshold = 0.005f;
		bool _kinematic;
		internal bool sleeping;
		public bool isKinematic { get { return _kinematic; } set { _kinematic = value; if (value) sleeping = false; } }
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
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
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (_kinematic) return;
			sleeping = false;
			// Unlike Unity, no mode here divides by mass or the inertia tensor, so Force acts like
			// Acceleration and Impulse like VelocityChange.
			angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime;
		}
	}
}

namespace UnityEngine
{
	// The plain physics of the stand-in: gravity and drag on rigid bodies with a SphereCollider,
	// contacts against axis-aligned BoxColliders with bounce (averaged bounciness, none below 2 m/s)
	// and sliding friction (averaged) while in contact, OnCollisionEnter/Stay/Exit sent to the body's components, and sleep once the
	// body's energy stays below its sleepThreshold.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const float bounceThreshold = 2f;
		internal static void Simulate()
		{
			// Each call advances one step of Time.deltaTime, whereas Unity steps physics at fixed
			// intervals of Time.fixedDeltaTime.
			float dt = Time.deltaTime;
			if (dt <= 0) return;
			Rigidbody.all.RemoveAll(b => b.destroyed);
			Collider.all.RemoveAll(c => c.destroyed);
			foreach (Rigidbody body in Rigidbody.all.ToArray())
			{
				SphereCollider sphere = body.GetComponent<SphereCollider>();
				// A body without a SphereCollider never moves here, not even under gravity, unlike
				// Unity, where any non-kinematic Rigidbody falls.
				if (body.isKinematic || sphere == null || !body.gameObject.activeInHierarchy) continue;
				if (body.sleeping) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
				body.angularVelocity *= Mathf.Max(0, 1 - body.angularDrag * dt);
				body.transform.position += body.velocity * dt;
				Contacts(body, sphere, dt);
				float energy = 0.5f * (body.velocity.sqrMagnitude + body.angularVelocity.sqrMagnitude * 0.1f);
				body.slowSteps = energy < body.sleepThreshold ? body.slowSteps + 1 : 0;
				if (body.slowSteps >= 10) body.Sleep();
			}
		}

		static void Contacts(Rigidbody body, SphereCollider sphere, float dt)
		{
			Vector3 scale = body.transform.lossyScale;
			float radius = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			Vector3 center = body.transform.TransformPoint(sphere.center);
			HashSet<Collider> now = new HashSet<Collider>();
			foreach (Collider c in Collider.all.ToArray())
			{
				BoxCollider box = c as BoxCollider;
				// Only BoxColliders are tested, so two sphere bodies pass through each other here,
				// unlike in Unity.
				if (box == null || !box.enabled || box.isTrigger || !box.gameObject.activeInHierarchy || box.gameObject == body.gameObject) continue;
				Vector3 boxCenter = box.transform.TransformPoint(box.center);
				Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
				Vector3 d = center - boxCenter;
				Vector3 closest = new Vector3(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y), Mathf.Clamp(d.z, -half.z, half.z));
				Vector3 away = d - closest;
				float dist = away.magnitude;
				if (dist > radius + 0.01f) continue;
				now.Add(box);
				Vector3 normal;
				float depth;
				if (dist > 1e-4f) { normal = away / dist; depth = radius - dist; }
				else
				{
					// The centre is inside the box: out through the nearest face.
					Vector3 gap = half - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
					int axis = gap.x < gap.y ? (gap.x < gap.z ? 0 : 2) : (gap.y < gap.z ? 1 : 2);
					normal = Vector3.zero;
					normal[axis] = d[axis] < 0 ? -1 : 1;
					depth = gap[axis] + radius;
				}
				if (depth > 0) { body.transform.position += normal * depth; center += normal * depth; }
				float vn = Vector3.Dot(body.velocity, normal);
				if (vn >= 0) continue;
				float bounce = (sphere.material.bounciness + box.material.bounciness) / 2;
				if (-vn < bounceThreshold) bounce = 0;
				Vector3 tangent = body.velocity - normal * vn;
				float friction = (sphere.material.dynamicFriction + box.material.dynamicFriction) / 2;
				float slow = friction * gravity.magnitude * dt;
				float speed = tangent.magnitude;
				tangent = speed > slow ? tangent * ((speed - slow) / speed) : Vector3.zero;
				body.velocity = tangent - normal * (vn * bounce);
			}
			// The messages go only to the moving body's components, while Unity also sends them to
			// the object that was hit.
			foreach (Collider c in now)
				Send(body, body.contacts.Contains(c) ? "OnCollisionStay" : "OnCollisionEnter", c);
			foreach (Collider c in body.contacts)
				if (!now.Contains(c)) Send(body, "OnCollisionExit", c);
			body.contacts = now;
		}

		static void Send(Rigidbody body, string message, Collider other)
		{
			Collision collision = new Collision { collider = other };
			foreach (Component c in body.gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour) || !((MonoBehaviour)c).isActiveAndEnabled) continue;
				MethodInfo m = Behaviour.FindMethod(c.GetType(), message, collision);
				if (m != null) Behaviour.Call(c, m, collision);
			}
		}
	}
}
