// Stand-in for the game engine's ScriptableObject: a data asset object made with CreateInstance.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		/// <summary>A new instance (field initialisers run), then its Awake and OnEnable if it has them.</summary>
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			EngineHost.Call(so, "Awake");
			EngineHost.Call(so, "OnEnable");
			return so;
		}
	}
}
