// Stand-in for the game engine's ScriptableObject: a data asset object made with CreateInstance.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		/// <summary>A new instance (field initialisers run), then its Awake and OnEnable if it has them.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T so = (T)Activator.CreateInstance(typeof(T), true);
			so.name = "";
			EngineHost.Call(so, "Awake");
			EngineHost.Call(so, "OnEnable");
			return so;
		}
	}
}
