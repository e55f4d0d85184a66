using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Build-wide switches set in the inspector.
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Extra Build Settings")]
	public class ExtraBuildSettings : Singleton<ExtraBuildSettings>
	{
		/// <summary>
		/// Shows a rewarded ad while a level's second scene loads.
		/// </summary>
		public bool showLoadingAD = false;
	}
}
