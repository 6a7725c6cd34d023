// Stand-in for the Unity engine: plain physics. Bodies integrate velocity and gravity; colliders that start
// to overlap raise OnTriggerEnter / OnCollisionEnter once on both sides. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves each live rigidbody by explicit Euler steps and reports only the start of each
	/// overlap: no Stay or Exit messages are sent, and drag is never applied.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>One physics step, run by the frame loop after each FixedUpdate round.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody body in new List<Rigidbody>(Host.Live<Rigidbody>()))
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.position += body.velocity * dt;
				Vector3 w = body.angularVelocity;
				float m = w.magnitude;
				if (m > 0f) body.rotation = Quaternion.AngleAxis(m * dt * Mathf.Rad2Deg, w / m) * body.rotation;
			}

			List<Collider> cs = new List<Collider>();
			List<Collider.Shape> shapes = new List<Collider.Shape>();
			foreach (Collider c in Host.Live<Collider>())
			{
				Collider.Shape s;
				if (c.enabled && c.GetShape(out s)) { cs.Add(c); shapes.Add(s); }
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider, Vector3)> starts = new List<(Collider, Collider, Vector3)>();
			for (int i = 0; i < cs.Count; i++)
			{
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ReferenceEquals(ra, rb) || a.gameObject == b.gameObject) continue;
					Vector3 point;
					if (!Overlap(shapes[i], shapes[j], out point)) continue;
					now.Add((a, b));
					now.Add((b, a));
					if (!touching.Contains((a, b))) starts.Add((a, b, point));
				}
			}
			touching = now;

			foreach ((Collider a, Collider b, Vector3 point) in starts)
			{
				if (a.isTrigger || b.isTrigger)
				{
					// Only the collider's own object gets the trigger message here, whereas Unity
					// also sends it to the object of the attached rigidbody.
					Host.Send(a.gameObject, "OnTriggerEnter", b);
					Host.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					// Both Collision objects share one contact, set midway between the nearest
					// surface points, with only its point filled in; Unity reports the real
					// contact set.
					ContactPoint[] contacts = { new ContactPoint { point = point } };
					Collide(a, new Collision { collider = b, contacts = contacts });
					Collide(b, new Collision { collider = a, contacts = contacts });
				}
			}
		}

		/// <summary>A collision reaches the collider's object and, as in Unity, the object of the rigidbody it is attached to.</summary>
		static void Collide(Collider c, Collision collision)
		{
			Host.Send(c.gameObject, "OnCollisionEnter", collision);
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) Host.Send(body.gameObject, "OnCollisionEnter", collision);
		}

		/// <summary>Whether two world shapes overlap, and the point midway between their nearest surface points.</summary>
		static bool Overlap(Collider.Shape s, Collider.Shape t, out Vector3 point)
		{
			if (s.box && t.box)
			{
				Vector3 lo = Max(s.a, t.a), hi = Min(s.b, t.b);
				point = (lo + hi) * 0.5f;
				return lo.x <= hi.x && lo.y <= hi.y && lo.z <= hi.z;
			}
			Vector3 p, q;
			float r;
			if (s.box || t.box)
			{
				Collider.Shape box = s.box ? s : t, seg = s.box ? t : s;
				q = ClosestOnSegment((box.a + box.b) * 0.5f, seg.a, seg.b);
				p = Max(box.a, Min(box.b, q));
				for (int k = 0; k < 4; k++)
				{
					q = ClosestOnSegment(p, seg.a, seg.b);
					p = Max(box.a, Min(box.b, q));
				}
				r = seg.r;
				point = (p + q + (p - q).normalized * r) * 0.5f;
				return (p - q).magnitude <= r;
			}
			ClosestOnSegments(s.a, s.b, t.a, t.b, out p, out q);
			Vector3 d = (q - p).normalized;
			point = (p + d * s.r + q - d * t.r) * 0.5f;
			return (q - p).magnitude <= s.r + t.r;
		}

		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float l = Vector3.Dot(ab, ab);
			return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
		}

		/// <summary>The nearest points p on segment a0-a1 and q on segment b0-b1.</summary>
		static void ClosestOnSegments(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, out Vector3 p, out Vector3 q)
		{
			Vector3 d1 = a1 - a0, d2 = b1 - b0, r = a0 - b0;
			float aa = Vector3.Dot(d1, d1), ee = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s = 0f, t = 0f;
			if (aa < 1e-12f) t = ee < 1e-12f ? 0f : Mathf.Clamp01(f / ee);
			else
			{
				float c = Vector3.Dot(d1, r);
				if (ee < 1e-12f) s = Mathf.Clamp01(-c / aa);
				else
				{
					float b = Vector3.Dot(d1, d2), den = aa * ee - b * b;
					s = den > 1e-12f ? Mathf.Clamp01((b * f - c * ee) / den) : 0f;
					t = (b * s + f) / ee;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / aa); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / aa); }
				}
			}
			p = a0 + d1 * s;
			q = b0 + d2 * t;
		}
	}
}
