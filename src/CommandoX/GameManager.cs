using UnityEngine;

namespace CommandoX
{
	/// <summary>
	/// Level scene manager that hands out the player's health.
	/// </summary>
	[AddComponentMenu("CommandoX/General/Game Manager")]
	public class GameManager : DortaTix.Singleton<GameManager>
	{
		[SerializeField]
		private CoverShooter.CharacterHealth _playerHealth;

		public CoverShooter.CharacterHealth PlayerHealth
		{
			get
			{
				return _playerHealth;
			}
		}
	}
}
