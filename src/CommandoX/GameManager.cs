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

		/// <summary>
		/// The serialized player, else the CharacterHealth of the object tagged "Player".
		/// </summary>
		public CoverShooter.CharacterHealth PlayerHealth
		{
			get
			{
				if (!_playerHealth)
				{
					GameObject player = GameObject.FindWithTag("Player");
					if (player)
						_playerHealth = player.GetComponent<CoverShooter.CharacterHealth>();
				}
				return _playerHealth;
			}
		}
	}
}
