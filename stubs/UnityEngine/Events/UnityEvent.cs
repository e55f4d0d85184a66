// Stand-in for the game engine's UnityEvent and UnityAction: listener lists that clone with their owner.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Common part: the listeners, kept in a serialized list so that a cloned owner gets a list of its own.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<Delegate> _listeners = new List<Delegate>();

		protected void Add(Delegate call) { if (call != null) _listeners.Add(call); }
		protected void Remove(Delegate call) { _listeners.RemoveAll(d => d.Equals(call)); }
		// Listeners added or removed during an invoke take effect from the next one.
		protected Delegate[] Calls() { return _listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}
}
