using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Inspector-assigned text colors for objectives, reached through the singleton instance.
	/// </summary>
	[AddComponentMenu("DortaTix/GUI/Color Manager")]
	public class ColorManager : Singleton<ColorManager>
	{
		[SerializeField]
		private Color _completeObjectiveColor = Color.green;

		[SerializeField]
		private Color _normalObjectiveColor = Color.white;

		public Color CompleteObjectiveColor
		{
			get
			{
				return _completeObjectiveColor;
			}
		}

		public Color NormalObjectiveColor
		{
			get
			{
				return _normalObjectiveColor;
			}
		}
	}
}
