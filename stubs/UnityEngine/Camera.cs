// Stand-in for the Unity engine: a perspective camera. WorldToScreenPoint projects from its transform, and
// Camera.UpdateVisibility tells renderers when any corner of their box (a skinned mesh's localBounds, else their
// position) comes into or leaves every camera's view.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Pixels from the bottom-left corner; z is the distance in front of the camera along its forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = pixelHeight * 0.5f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f) / v.z;
			return new Vector3(pixelWidth * 0.5f + v.x * f, pixelHeight * 0.5f + v.y * f, v.z);
		}

		static HashSet<Renderer> visible = new HashSet<Renderer>(ReferenceEqualityComparer.Instance);

		/// <summary>Run by the frame loop each frame: sends OnBecameVisible / OnBecameInvisible on a change.</summary>
		internal static void UpdateVisibility()
		{
			List<Camera> cameras = new List<Camera>();
			foreach (Camera c in Host.Live<Camera>()) if (c.enabled) cameras.Add(c);
			HashSet<Renderer> now = new HashSet<Renderer>(ReferenceEqualityComparer.Instance);
			foreach (Renderer r in Host.Live<Renderer>())
			{
				if (!r.enabled) continue;
				foreach (Camera c in cameras)
				{
					if (c.Sees(r)) { now.Add(r); break; }
				}
			}
			HashSet<Renderer> before = visible;
			visible = now;
			foreach (Renderer r in before)
				if (!now.Contains(r) && r != null) Host.Send(r.gameObject, "OnBecameInvisible", null);
			foreach (Renderer r in now)
				if (!before.Contains(r)) Host.Send(r.gameObject, "OnBecameVisible", null);
		}

		bool Sees(Renderer r)
		{
			Bounds b = r is SkinnedMeshRenderer ? ((SkinnedMeshRenderer)r).localBounds : new Bounds();
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = Vector3.Scale(b.size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				if (Sees(r.transform.position + r.transform.rotation * (b.center + corner))) return true;
			}
			return false;
		}

		bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			float mx = pixelWidth * 0.1f, my = pixelHeight * 0.1f;
			return p.z > 0.3f && p.x >= -mx && p.x <= pixelWidth + mx && p.y >= -my && p.y <= pixelHeight + my;
		}
	}
}
