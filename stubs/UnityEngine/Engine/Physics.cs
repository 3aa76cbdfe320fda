// Stand-in for UnityEngine.Physics, Collider, SphereCollider, BoxCollider, Rigidbody,
// HingeJoint and Collision (Unity 4 engine API): state only, no simulation; rays and
// sphere casts are tested against the colliders of active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Physics
	{
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray, radius, out hitInfo, distance, layerMask); }

		// Nearest collider on an active object (enabled, layer in the mask) that the ray, widened by
		// radius, meets within distance.
		static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float best = float.PositiveInfinity;
			foreach (Object o in Runtime.LiveObjects(typeof(Collider)))
			{
				var c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Intersect(ray, radius, out float d, out Vector3 normal) && d <= distance && d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d, normal = normal };
				}
			}
			return best < float.PositiveInfinity;
		}

		// Distance along a unit ray to a sphere (0 when the origin is inside).
		internal static bool HitSphere(Ray ray, Vector3 centre, float r, out float d)
		{
			Vector3 oc = ray.origin - centre;
			float b = Dot(oc, ray.direction), c = Dot(oc, oc) - r * r, disc = b * b - c;
			d = 0f;
			// A sphere cast whose start overlaps the collider reports a hit at distance 0 here,
			// unlike Unity, whose SphereCast does not detect colliders the sphere already
			// overlaps.
			if (c <= 0f) return true;
			if (disc < 0f || b > 0f) return false;
			d = -b - (float)Math.Sqrt(disc);
			return true;
		}
		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			if (!Intersect(ray, 0f, out float d, out Vector3 n) || d > distance) return false;
			Vector3 point = ray.origin + ray.direction * d;
			// BoxCollider gives a face coordinate here, unlike Unity, where textureCoord is only
			// filled for a MeshCollider and is zero otherwise.
			hitInfo = new RaycastHit { collider = this, distance = d, point = point, normal = n, textureCoord = TextureCoord(point, n) };
			return true;
		}
		internal virtual Vector2 TextureCoord(Vector3 point, Vector3 normal) { return new Vector2(0f, 0f); }
		/// <summary>
		/// A collider type without its own test is hit as a sphere of half its largest scale around
		/// its position, with a fixed normal, unlike Unity, which tests the collider's real shape.
		/// </summary>
		internal virtual bool Intersect(Ray ray, float radius, out float d, out Vector3 normal)
		{
			normal = new Vector3(0f, 0f, -1f);
			return Physics.HitSphere(ray, transform.position, radius + 0.5f * MaxScale(), out d);
		}
		internal float MaxScale() { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Intersect(Ray ray, float r, out float d, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center);
			bool hit = Physics.HitSphere(ray, c, r + radius * MaxScale(), out d);
			Vector3 n = ray.origin + ray.direction * d - c;
			normal = n.normalized;
			return hit;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		// Slab test in the box's own space; a sphere cast widens the box by the radius.
		internal override bool Intersect(Ray ray, float r, out float d, out Vector3 normal)
		{
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin), dir = t.InverseTransformDirection(ray.direction);
			Vector3 s = t.lossyScale;
			float[] lo = new float[3], hi = new float[3], oo = { o.x, o.y, o.z }, dd = { dir.x, dir.y, dir.z };
			float[] sc = { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) }, cc = { center.x, center.y, center.z }, sz = { size.x, size.y, size.z };
			float tmin = 0f, tmax = float.PositiveInfinity;
			int axis = 2;
			normal = -ray.direction;
			d = 0f;
			for (int i = 0; i < 3; i++)
			{
				float half = sz[i] * 0.5f + (sc[i] > 0f ? r / sc[i] : 0f);
				lo[i] = cc[i] - half; hi[i] = cc[i] + half;
				dd[i] *= sc[i];
				if (Math.Abs(dd[i]) < 1e-9f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return false; continue; }
				float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
				if (a > b) { float x = a; a = b; b = x; }
				if (a > tmin) { tmin = a; axis = i; }
				tmax = Math.Min(tmax, b);
				if (tmin > tmax) return false;
			}
			float len = dir.magnitude;
			d = tmin * (len > 0f ? 1f / len : 1f);
			Vector3 ax = axis == 0 ? t.right : axis == 1 ? t.up : t.forward;
			normal = Physics.Dot(ax, ray.direction) > 0f ? -ax : ax;
			return true;
		}
		// Where on the face that was hit: 0 to 1 across the box's size along the face's two axes.
		internal override Vector2 TextureCoord(Vector3 point, Vector3 normal)
		{
			Vector3 p = transform.InverseTransformPoint(point), n = transform.InverseTransformDirection(normal);
			float u = (p.x - center.x) / size.x + 0.5f, v = (p.y - center.y) / size.y + 0.5f, w = (p.z - center.z) / size.z + 0.5f;
			float nx = Math.Abs(n.x), ny = Math.Abs(n.y), nz = Math.Abs(n.z);
			return nz >= nx && nz >= ny ? new Vector2(u, v) : nx >= ny ? new Vector2(w, v) : new Vector2(u, w);
		}
	}

	[Flags] public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public float mass = 1f;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float k = mode == ForceMode.VelocityChange ? 1f : mode == ForceMode.Impulse ? 1f / mass
				: mode == ForceMode.Acceleration ? Time.fixedDeltaTime : Time.fixedDeltaTime / mass;
			// The velocity changes at once here, unlike Unity, which applies added force during
			// the next physics step.
			velocity = velocity + force * k;
		}
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity = angularVelocity + torque * (mode == ForceMode.Force ? Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? 1f / mass : 1f);
		}
		public void WakeUp() { }
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}
}
