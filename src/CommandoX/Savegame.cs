/*
 * Defines the save model. `PlayerData` is the flat record that `SavegameManager` serializes to
 * disk. `UserData` groups it with the runtime mission, weapon, skin and store data. Because
 * `playerData` is marked non-serialized inside `UserData`, only the `PlayerData` object itself is
 * written to and read from the file.
 */
using UnityEngine;

namespace CommandoX
{
	[System.Serializable]
	/// <summary>
	/// Sub-class for user save data.
	/// </summary>
	public class PlayerData
	{
		public int activeEnvironment;
		public int[] activeLevels;
		public int[] environmentLockStatus;
		/// <summary>
		/// Jagged, indexed as [environment][level].
		/// </summary>
		public int[][] levelLockStatus;
		/// <summary>
		/// Indexed as [environment][level][objective].
		/// </summary>
		public bool[][][] objectiveComplete;

		public bool[] weaponLocked;

		public bool[] skinLocked;
		public int activeSkin;

		public int slot1EquipedWeaponId;
		public int slot2EquipedWeaponId;

		public int salaryLevel;
		public bool PremiumMode
		{
			get
			{
				return _premiumMode;
			}
			set
			{
				_premiumMode = value;
			}
		}
		/// <summary>
		/// The stored field holds the salary plus a random offset, and the getter subtracts it. For
		/// example, an offset of 250 and a salary of 100 store 350 and read back 100.
		/// </summary>
		public float Salary
		{
			get
			{
				return _encodedSalary - _encodedSalaryOffset;
			}
			set
			{
				// The offset is drawn on the first set only, while it is still zero, and is then
				// kept and serialized with the record.
				if (_encodedSalaryOffset == 0f)
				{
					_encodedSalaryOffset = Random.Range(-1000f, 1000f);
				}
				_encodedSalary = value + _encodedSalaryOffset;
			}
		}
		public long storeNextWatchADTimeTicks;

		bool _premiumMode;
		float _encodedSalary;
		float _encodedSalaryOffset;

		/// <summary>
		/// Empty arrays rather than nulls let `GameData.OnGameLoad` loop over a fresh record
		/// without any copying.
		/// </summary>
		public PlayerData()
		{
			environmentLockStatus = new int[0];
			activeLevels = new int[0];
			levelLockStatus = new int[0][];
			objectiveComplete = new bool[0][][];
			weaponLocked = new bool[0];
			skinLocked = new bool[0];
		}
	}

	[System.Serializable]
	/// <summary>
	/// Top level class to contain all savedata subclasses.
	/// </summary>
	public class UserData
	{
		/// <summary>
		/// Excluded from serialization of `UserData`, since the save manager serializes this object
		/// on its own.
		/// </summary>
		[System.NonSerialized]
		public PlayerData playerData;
		public MissionSelectionData missionSelectionData;
		public WeaponData weaponData;
		public SkinsData skinsData;
		public StorePanelData storePanelData;

		public UserData()
		{
			playerData = new PlayerData();
		}
	}
}
