/*
 * Scene singleton holding shared UI sprites assigned in the inspector. These are four medal
 * states, normal and selected sprites for level and weapon buttons, and normal and completed
 * objective icons. They are exposed through read-only properties, so other UI code can read them
 * from SpriteManager.Instance. Nothing in this class changes them at runtime.
 */
using UnityEngine;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/Sprite Manager")]
	public class SpriteManager : DortaTix.Singleton<SpriteManager>
	{
		/// <summary>
		/// Locked plus three medal tiers: bronze, silver and gold.
		/// </summary>
		[SerializeField]
		private Sprite _lockedMedal;

		[SerializeField]
		private Sprite _bronzeMedal;

		[SerializeField]
		private Sprite _silverMedal;

		[SerializeField]
		private Sprite _goldMedal;

		/// <summary>
		/// From here on the sprites come in pairs, a base state and a selected or completed state.
		/// </summary>
		[SerializeField]
		private Sprite _levelButtonNormal;

		[SerializeField]
		private Sprite _levelButtonSelected;

		[SerializeField]
		private Sprite _weaponButtonNormal;

		[SerializeField]
		private Sprite _weaponButtonSelected;

		[SerializeField]
		private Sprite _objectiveNormal;

		[SerializeField]
		private Sprite _objectiveCompleted;

		/// <summary>
		/// Each property returns its field as is, including null if nothing was assigned.
		/// </summary>
		public Sprite LockedMedal
		{
			get
			{
				return _lockedMedal;
			}
		}

		public Sprite BronzeMedal
		{
			get
			{
				return _bronzeMedal;
			}
		}

		public Sprite SilverMedal
		{
			get
			{
				return _silverMedal;
			}
		}

		public Sprite GoldMedal
		{
			get
			{
				return _goldMedal;
			}
		}

		public Sprite LevelButtonNormal
		{
			get
			{
				return _levelButtonNormal;
			}
		}

		public Sprite LevelButtonSelected
		{
			get
			{
				return _levelButtonSelected;
			}
		}

		public Sprite WeaponButtonNormal
		{
			get
			{
				return _weaponButtonNormal;
			}
		}

		public Sprite WeaponButtonSelected
		{
			get
			{
				return _weaponButtonSelected;
			}
		}

		public Sprite ObjectiveNormal
		{
			get
			{
				return _objectiveNormal;
			}
		}

		public Sprite ObjectiveCompleted
		{
			get
			{
				return _objectiveCompleted;
			}
		}
	}
}
