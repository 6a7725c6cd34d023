// Stand-in for the Unity engine: an object in the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live, dontDestroy, self = true; // live: in the scene (not a prefab); self: activeSelf
		readonly Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (Host.prefab == 0) Host.MakeLive(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && ((object)tr.p == null || tr.p.go.activeInHierarchy); } }
		/// <summary>Unity 4: reads activeInHierarchy, writes SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Host.RefreshTree(this);
		}

		/// <summary>Sets this object's and every descendant's own active flag.</summary>
		public void SetActiveRecursively(bool state)
		{
			SetAll(this, state);
			Host.RefreshTree(this);
		}

		static void SetAll(GameObject g, bool state)
		{
			g.self = state;
			foreach (Transform c in g.tr.children) SetAll(c.go, state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (live) Host.Register(c);
			if (Host.defer == 0) Host.Refresh(c);
			return c;
		}

		/// <summary>The first component that is a T (its class, a base class or an interface), or null.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>Clips carry no motion here, so sampling changes nothing.</summary>
		public void SampleAnimation(AnimationClip animation, float time) { }
	}
}
