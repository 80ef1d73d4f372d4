// Stand-in for Unity's physics (Rigidbody, colliders, Collision, Physics, Ray): values only, no simulation.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	/// <summary>A body's velocity and settings (unit mass); forces change the velocity at once, nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public bool isKinematic { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force:
				case ForceMode.Acceleration:
					velocity += force * Time.deltaTime;
					break;
				default:
					velocity += force;
					break;
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * force, mode);
		}

		/// <summary>An impulse away from the centre, weaker with distance, none outside the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float dist = away.magnitude;
			if (dist <= explosionRadius && dist > 0f)
			{
				AddForce(away / dist * explosionForce * (1f - dist / explosionRadius), ForceMode.Impulse);
			}
		}
	}

	/// <summary>A collider: trigger flag and on/off.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }
	}

	/// <summary>A box collider.</summary>
	public class BoxCollider : Collider
	{
	}

	/// <summary>A sphere collider.</summary>
	public class SphereCollider : Collider
	{
	}

	/// <summary>One point where two colliders touch.</summary>
	public struct ContactPoint
	{
		public Vector3 point { get; set; }
	}

	/// <summary>What a collision message reports (the host fills it).</summary>
	public class Collision
	{
		private ContactPoint[] m_Contacts;

		public GameObject gameObject { get; set; }

		public Collider collider { get; set; }

		public Transform transform { get; set; }

		public Rigidbody rigidbody { get; set; }

		public Vector3 impulse { get; set; }

		/// <summary>Unless set: one contact at the other object's position.</summary>
		public ContactPoint[] contacts
		{
			get
			{
				if (m_Contacts == null)
				{
					ContactPoint c = new ContactPoint();
					c.point = transform != null ? transform.position : Vector3.zero;
					m_Contacts = new ContactPoint[] { c };
				}
				return m_Contacts;
			}
			set
			{
				m_Contacts = value;
			}
		}
	}

	/// <summary>A ray: origin and direction.</summary>
	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction { get; set; }
	}

	/// <summary>What a raycast hit.</summary>
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	/// <summary>Scene queries: with no physics scene they find nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return new Collider[0];
		}
	}
}
