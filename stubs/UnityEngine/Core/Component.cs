// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (scripts attached to GameObjects).
using System.Collections;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		internal long serial;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		/// <summary>
		/// Any string is stored as the tag here, and null becomes "Untagged", unlike Unity, which
		/// throws when a tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Disabling calls OnDisable (coroutines keep running); enabling calls OnEnable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) EngineHost.Refresh(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		/// <summary>Runs the routine to its first yield at once; refused on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartRoutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { routine.done = true; }

		public void StopAllCoroutines() { EngineHost.StopRoutines(this); }
	}
}
