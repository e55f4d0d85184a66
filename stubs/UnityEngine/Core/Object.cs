// Stand-in for the game engine's Object base class: names, destroyed-compares-as-null, Instantiate, Destroy, Find.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool destroyed;

		/// <summary>A component's name is its GameObject's name.</summary>
		public string name
		{
			get { Component c = this as Component; return c != null ? c.go.name : m_Name; }
			set { Component c = this as Component; if (c != null) c.go.name = value; else m_Name = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aDead = !a, bDead = !b;
			if (aDead || bDead) return aDead && bDead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o)
		{
			if (o == null) return !this;
			Object other = o as Object;
			return other != null && this == other;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- destruction ----

		/// <summary>Destroyed at the end of the frame (a GameObject with its children and components).</summary>
		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target) { EngineHost.KeepOnLoad((GameObject)target); }

		// ---- cloning ----

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		/// <summary>Under a parent the clone keeps the original's local pose; without one, its world pose.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, default(Vector3), default(Quaternion)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }

		// ---- finding (objects of loaded scenes, active ones unless asked) ----

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			List<T> result = new List<T>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (go is T) result.Add((T)(Object)go);
				foreach (Component c in go.components)
					if (c is T) result.Add((T)(Object)c);
			}
			return result.ToArray();
		}
	}
}
