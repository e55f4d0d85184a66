using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Shared weapon rules for the level.
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Weapon Manager")]
	public class WeaponManager : Singleton<WeaponManager>
	{
		/// <summary>
		/// Distance at which explosion damage has fallen to zero.
		/// </summary>
		[SerializeField]
		private float _explosionDamageRange = 10f;

		/// <summary>
		/// Full damage at distance 0, falling linearly to 0 at _explosionDamageRange and beyond.
		/// </summary>
		public float GetDistanceBasedExplosionDamge(float damage, float distance)
		{
			return damage * Mathf.Clamp01(1f - distance / _explosionDamageRange);
		}
	}
}
