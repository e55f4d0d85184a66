using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Pauses and resumes the game by its time scale; unscaled time keeps running while paused.
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Time Manager")]
	public class TimeManager : Singleton<TimeManager>
	{
		public void PauseGame()
		{
			Time.timeScale = 0f;
		}

		public void ResumeGame()
		{
			Time.timeScale = 1f;
		}
	}
}
