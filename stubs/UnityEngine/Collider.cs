// Stand-in for the Unity engine: collider shapes that Physics.Simulate tests for overlap. A plain Collider has no shape.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>The world shape: a box (a = min, b = max corner) or a segment a-b with radius r.</summary>
		internal struct Shape { public bool box; public Vector3 a, b; public float r; }

		internal virtual bool GetShape(out Shape s) { s = new Shape(); return false; }

		internal Vector3 WorldPoint(Vector3 local)
		{
			return transform.position + transform.rotation * Vector3.Scale(local, LossyScale(transform));
		}

		internal static Vector3 LossyScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}

		internal static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		/// <summary>The Rigidbody on this object or the nearest parent holding one.</summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override bool GetShape(out Shape s)
		{
			Vector3 k = LossyScale(transform);
			s = new Shape { a = WorldPoint(center), r = radius * Math.Max(k.x, Math.Max(k.y, k.z)) };
			s.b = s.a;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		/// <summary>The axis-aligned world box around the rotated box.</summary>
		internal override bool GetShape(out Shape s)
		{
			Vector3 h = Vector3.Scale(size, LossyScale(transform)) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
			Vector3 e = new Vector3(
				Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
				Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
				Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
			Vector3 c = WorldPoint(center);
			s = new Shape { box = true, a = c - e, b = c + e };
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>The axis of the height: 0 = X, 1 = Y, 2 = Z.</summary>
		public int direction { get; set; } = 1;

		internal override bool GetShape(out Shape s)
		{
			Vector3 k = LossyScale(transform);
			float r = radius * Math.Max(Axis(k, (direction + 1) % 3), Axis(k, (direction + 2) % 3));
			float half = Math.Max(height * Axis(k, direction) * 0.5f - r, 0f);
			Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
			Vector3 c = WorldPoint(center), d = transform.rotation * axis * half;
			s = new Shape { a = c - d, b = c + d, r = r };
			return true;
		}
	}
}
