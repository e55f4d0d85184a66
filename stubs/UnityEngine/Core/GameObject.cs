// Stand-in for the game engine's GameObject (no rendering): a hierarchy node holding components.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		/// <summary>Components in order; the first is always the Transform (or RectTransform).</summary>
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal SceneData sceneData; // meaningful on root objects; children belong to their root's scene
		string m_Tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			sceneData = EngineHost.CurrentScene;
			components.Add(EngineHost.NewComponent(this, typeof(Transform)));
			EngineHost.objects.Add(this);
		}

		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public int layer { get; set; }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Scene scene { get { return new Scene(transform.root.go.sceneData); } }

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
					if (!t.go.m_Active) return false;
				return true;
			}
		}

		/// <summary>Wakes/enables or disables the components of this object and its children.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			EngineHost.RefreshTree(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds [RequireComponent] types first (a Collider as a BoxCollider); wakes the component at
		/// once if the object is active.</summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform.ReplaceWith(type);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0 == typeof(Collider) ? typeof(BoxCollider) : rc.m_Type0);
			Component c = EngineHost.NewComponent(this, type);
			components.Add(c);
			EngineHost.Added(c, true);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
				if (c is T) result.Add((T)(object)c);
			return result.ToArray();
		}

		/// <summary>This object first, then its children depth first; only active objects unless asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> result = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(transform, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !t.go.m_Active) return;
			foreach (Component c in t.go.components)
				if (c is T) result.Add((T)(object)c);
			foreach (Transform child in t.children) Collect(child, includeInactive, result);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentT)
			{
				if (!t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method (any visibility) on every script of this object, enabled or not.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			int received = EngineHost.SendToScripts(this, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- tags ----

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in EngineHost.objects)
				if (go.m_Tag == tag && go.activeInHierarchy) result.Add(go);
			return result.ToArray();
		}
	}
}
