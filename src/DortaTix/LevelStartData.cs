using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// What the loading screen hands to the level it loads. It must outlive the load, so the
	/// scene sets its keep flag (_dontDestroyOnLoad).
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Level Start Data")]
	public class LevelStartData : Singleton<LevelStartData>
	{
		/// <summary>
		/// Set when a rewarded ad was finished on the loading screen; the level's health pack then
		/// starts filled.
		/// </summary>
		public bool hasHealthPack;
	}
}
