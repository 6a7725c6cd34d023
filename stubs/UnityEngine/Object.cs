// Stand-in for the Unity engine: base of every engine object (name, fake null, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Treats a destroyed object as equal to null, and clones by reflection: Instantiate copies a
	/// GameObject tree, then fills each copied component from the original's serialized fields,
	/// pointing references inside the tree at their copies.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's fake null: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroyed at the end of the frame (a GameObject with its children, or one component).</summary>
		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }

		/// <summary>
		/// Unity warns about and ignores objects that are not at the root; this sets the flag on
		/// any GameObject, even a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).go : null);
			if ((object)go != null) go.dontDestroy = true;
		}

		/// <summary>A live copy: a GameObject with its hierarchy, a component's GameObject (returning the copy's component), or an asset.</summary>
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.go : original as GameObject;
			if ((object)src == null)
			{
				// An asset is only shallow-cloned, so arrays, lists and other reference fields
				// stay shared with the original, whereas Unity copies the asset's serialized data.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Host.prefab++;
			try
			{
				root = CopyTree(src, null, map);
				foreach (Component c in new List<Component>(ComponentsOf(src)))
					if (!(c is Transform)) CopyFields(c, map[c], map);
			}
			finally { Host.prefab--; }
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			Host.MakeLive(root);
			Host.Wake(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static IEnumerable<Component> ComponentsOf(GameObject go)
		{
			foreach (Component c in go.components) yield return c;
			foreach (Transform t in go.transform.children)
				foreach (Component c in ComponentsOf(t.go)) yield return c;
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			var d = new GameObject(s.name);
			d.layer = s.layer;
			d.self = s.self;
			map[s] = d;
			map[s.transform] = d.transform;
			d.transform.localPosition = s.transform.localPosition;
			d.transform.localRotation = s.transform.localRotation;
			d.transform.localScale = s.transform.localScale;
			if (parent != null) d.transform.SetParent(parent, false);
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = d;
				d.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in s.transform.children) CopyTree(t.go, d.transform, map);
			return d;
		}

		// Game classes: public and [SerializeField] fields, as Unity serializes them. Engine classes: all their state.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (engine || Serialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map, engine));
			}
			if (src is Behaviour) ((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(false))
				if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		static object CloneValue(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array)
			{
				var a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = r;
				for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map, engine), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var r = (IList)Activator.CreateInstance(t);
				map[v] = r;
				foreach (object x in (IList)v) r.Add(CloneValue(x, map, engine));
				return r;
			}
			if (engine && v is IDictionary)
			{
				var r = (IDictionary)Activator.CreateInstance(t);
				map[v] = r;
				foreach (DictionaryEntry e in (IDictionary)v) r.Add(CloneValue(e.Key, map, engine), CloneValue(e.Value, map, engine));
				return r;
			}
			bool own = t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !IsSystem(t.Assembly);
			if (own || engine && t.Assembly == typeof(Object).Assembly)
			{
				object r = NewPlain(t);
				map[v] = r;
				CopyFields(v, r, map);
				return r;
			}
			// A serialized field of a type Unity cannot serialize, such as a Dictionary in a game
			// class, keeps the original's very instance in the copy, whereas in Unity the copy
			// keeps its own initial value.
			return v;
		}

		internal static object NewPlain(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static bool IsSystem(Assembly a)
		{
			string n = a.GetName().Name;
			return a == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";
		}
	}
}
