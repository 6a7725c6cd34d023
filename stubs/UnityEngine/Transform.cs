// Stand-in for the Unity engine: position, rotation, scale and parent of a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		internal Transform() { }

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return p; } set { SetParent(value, true); } }

		internal void SetParent(Transform np, bool keepWorld)
		{
			if (ReferenceEquals(np, p)) return;
			for (Transform a = np; (object)a != null; a = a.p)
				if (ReferenceEquals(a, this))
				{
					// The hierarchy stays a tree: a parent under this transform would make a loop.
					Debug.LogError("Transform '" + go.name + "' cannot be parented under '" + np.go.name + "', which is itself or its child");
					return;
				}
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if ((object)p != null) p.children.RemoveAll(c => ReferenceEquals(c, this));
			p = np;
			if ((object)np != null) np.children.Add(this);
			if (keepWorld)
			{
				position = wp;
				rotation = wr;
				ls = (object)np == null ? ws : Div(ws, np.lossyScale);
			}
			Host.RefreshTree(go);
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)p == null ? lp : p.TransformPoint(lp); }
			set { lp = (object)p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)p == null ? lr : p.rotation * lr; }
			set { lr = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale { get { return (object)p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 v)
		{
			v = lp + lr * Vector3.Scale(ls, v);
			return (object)p == null ? v : p.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			if ((object)p != null) w = p.InverseTransformPoint(w);
			return Div(Quaternion.Inverse(lr) * (w - lp), ls);
		}

		// Divides by each scale component; a zero scale gives zero.
		static Vector3 Div(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : a.x / s.x, s.y == 0f ? 0f : a.y / s.y, s.z == 0f ? 0f : a.z / s.z);
		}

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Points forward at the target, with up as near worldUp as the direction allows.</summary>
		public void LookAt(Transform target, Vector3 worldUp)
		{
			Vector3 f = target.position - position;
			if (f.sqrMagnitude < 1e-12f) return;
			f = f.normalized;
			Quaternion q = Quaternion.LookRotation(f);
			Vector3 u = q * Vector3.up, want = worldUp - Vector3.Dot(worldUp, f) * f;
			if (want.sqrMagnitude > 1e-12f)
			{
				float angle = Vector3.Angle(u, want);
				if (Vector3.Dot(Vector3.Cross(u, want), f) < 0f) angle = -angle;
				q = Quaternion.AngleAxis(angle, f) * q;
			}
			rotation = q;
		}

		/// <summary>Turns by angle degrees about axis in local space.</summary>
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		/// <summary>Moves along the local axes (rotation only, as Unity's Space.Self).</summary>
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
	}
}
