/*
 * Quality toggles where toggle i stands for Settings quality level i + 2; SetQualityLevel stores
 * the level it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/Quality Level Option")]
	public class QualityLevelOption : MonoBehaviour
	{
		#region Properties
		[SerializeField]
		private Toggle[] _qualityLevelToggle;
		#endregion

		private void Start()
		{
			// Example: QualityLevel 3 turns on toggle 1. Levels outside the range pick the first
			// or last toggle.
			this._qualityLevelToggle[Mathf.Clamp(Singleton<Settings>.Instance.QualityLevel - 2, 0, this._qualityLevelToggle.Length - 1)].isOn = true;
		}

		public void SetQualityLevel(int level)
		{
			Singleton<Settings>.Instance.QualityLevel = level;
		}
	}
}
