using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// One instance per type, reached through Instance. The first instance to wake is registered;
	/// a later duplicate destroys its own GameObject. With _dontDestroyOnLoad set the registered
	/// instance survives scene loads, otherwise it goes with its scene.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		[SerializeField]
		private bool _dontDestroyOnLoad = false;

		/// <summary>
		/// The registered instance, else the first one found in the scene (so it can be reached
		/// before its own Awake). A destroyed instance compares equal to null, so callers may poll
		/// it until it is gone.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					T found = FindObjectOfType<T>();
					if (found != null)
						_instance = found;
				}
				return _instance;
			}
		}

		protected virtual void Awake()
		{
			if (_instance != null && _instance != this)
			{
				// A kept instance already exists, e.g. when its first scene is loaded again.
				Destroy(gameObject);
				return;
			}

			_instance = this as T;
			if (_dontDestroyOnLoad)
				DontDestroyOnLoad(gameObject);
		}
	}
}
