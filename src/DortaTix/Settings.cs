using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Player options kept in PlayerPrefs. The saved quality level is applied when this wakes, so
	/// a new run restores it.
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Settings")]
	public class Settings : Singleton<Settings>
	{
		private const string QualityLevelKey = "QualityLevel";

		public int QualityLevel
		{
			get
			{
				return QualitySettings.GetQualityLevel();
			}
			set
			{
				QualitySettings.SetQualityLevel(value);
				PlayerPrefs.SetInt(QualityLevelKey, value);
				PlayerPrefs.Save();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (PlayerPrefs.HasKey(QualityLevelKey))
				QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(QualityLevelKey));
		}
	}
}
