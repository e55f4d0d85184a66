/*
 * Connects the flat save record `PlayerData`, held in `SavegameManager.userData`, to the live
 * mission, weapon-slot, weapon and skin data the game runs on. In `Awake` it subscribes to the
 * save manager's load and save events. On load, `OnGameLoad` copies saved values into the runtime
 * objects. On save, `OnGameSave` rebuilds every `PlayerData` array from those objects. Premium
 * mode, salary and salary level are not copied: their properties forward straight to the current
 * `PlayerData`. Setting the salary and every load raise `event_OnSalaryChange`.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Savegame/Game Data")]
	/// <summary>
	/// Misc data that can't be grouped in any other classes.
	/// </summary>
	public class GameData : DortaTix.Singleton<GameData>
	{
		/// <summary>
		/// Forwards straight to the save record with no notification, unlike `Salary`.
		/// </summary>
		public bool PremiumMode
		{
			get
			{
				return PlayerData.PremiumMode;
			}
			set
			{
				PlayerData.PremiumMode = value;
			}
		}
		/// <summary>
		/// The setter writes first and then raises `event_OnSalaryChange`, so listeners read the
		/// new value; the encoding of the stored value happens inside `PlayerData.Salary`.
		/// </summary>
		public float Salary
		{
			get
			{
				return PlayerData.Salary;
			}
			set
			{
				PlayerData.Salary = value;
				event_OnSalaryChange.Invoke();
			}
		}
		/// <summary>
		/// Comes from the runtime mission selection data rather than from `PlayerData`, so it
		/// reflects whatever `OnGameLoad` last copied in.
		/// </summary>
		public int TotalStarsCollected { get { return DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalObjectivesCompleted; } }
		public int SalaryLevel
		{
			get
			{
				return PlayerData.salaryLevel;
			}
			set
			{
				PlayerData.salaryLevel = value;
			}
		}
		/// <summary>
		/// Resolved again on every access, so after `LoadData` replaces `userData.playerData` with
		/// a deserialized object, all the properties here use the new one.
		/// </summary>
		PlayerData PlayerData
		{
			get
			{
				return DortaTix.Singleton<SavegameManager>.Instance.userData.playerData;
			}
			set
			{
				DortaTix.Singleton<SavegameManager>.Instance.userData.playerData = value;
			}
		}
		/// <summary>
		/// Invokes when the salary is updated.
		/// </summary>
		public UnityEvent event_OnSalaryChange = new UnityEvent();

		/// <summary>
		/// Subscribes during `Awake`. Unity runs every `Awake` in a loaded scene before any
		/// `Start`, so these listeners are in place when `SavegameManager.Start` calls `LoadData`
		/// and raises `event_OnLoad`. This needs the `SavegameManager` instance to be reachable at
		/// this point.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			DortaTix.Singleton<SavegameManager>.Instance.event_OnLoad.AddListener(OnGameLoad);
			DortaTix.Singleton<SavegameManager>.Instance.event_OnSave.AddListener(OnGameSave);
		}

		/// <summary>
		/// Removes both listeners so the save manager does not call back into a destroyed
		/// component.
		/// </summary>
		void OnDestroy()
		{
			DortaTix.Singleton<SavegameManager>.Instance.event_OnLoad.RemoveListener(OnGameLoad);
			DortaTix.Singleton<SavegameManager>.Instance.event_OnSave.RemoveListener(OnGameSave);
		}

		/// <summary>
		/// Update game data structure from save file.
		/// </summary>
		void OnGameLoad()
		{
			// Each loop below runs over the saved array's length. A fresh `PlayerData` has only
			// empty arrays, so on a first run nothing is copied and the runtime defaults stay.
			DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = PlayerData.activeEnvironment;
			for (int i = 0; i < PlayerData.activeLevels.Length; i++)
			{
				DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].activeLevel = PlayerData.activeLevels[i];
			}
			for (int i = 0; i < PlayerData.environmentLockStatus.Length; i++)
			{
				// Lock states are stored as ints and cast back to the enum here; `OnGameSave` does
				// the reverse cast.
				DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].lockStatus = (EnvironmentLock.LockStatus) PlayerData.environmentLockStatus[i];
			}
			for (int i = 0; i < PlayerData.levelLockStatus.Length; i++)
			{
				for (int j = 0; j < PlayerData.levelLockStatus[i].Length; j++)
				{
					// The saved data is jagged, indexed as [environment][level].
					DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels[j].lockStatus = (LevelSelectButton.ButtonStatus)PlayerData.levelLockStatus[i][j];
				}
			}
			for (int i = 0; i < PlayerData.objectiveComplete.Length; i++)
			{
				for (int j = 0; j < PlayerData.objectiveComplete[i].Length; j++)
				{
					for (int k = 0; k < PlayerData.objectiveComplete[i][j].Length; k++)
					{
						// Indexed as [environment][level][objective], matching the three-entry
						// shape that `OnGameSave` writes.
						DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels[j].objectivesCompleted[k] = PlayerData.objectiveComplete[i][j][k];
					}
				}
			}
			// The equipped weapon ids are kept in static fields on `WeaponSlots` rather than in
			// `userData`.
			WeaponSlots.slot1EquipedWeaponId = PlayerData.slot1EquipedWeaponId;
			WeaponSlots.slot2EquipedWeaponId = PlayerData.slot2EquipedWeaponId;
			for (int i = 0; i < PlayerData.weaponLocked.Length; i++)
			{
				DortaTix.Singleton<SavegameManager>.Instance.userData.weaponData.weapons[i].locked = PlayerData.weaponLocked[i];
			}
			for (int i = 0; i < PlayerData.skinLocked.Length; i++)
			{
				DortaTix.Singleton<SavegameManager>.Instance.userData.skinsData.skins[i].locked = PlayerData.skinLocked[i];
			}
			DortaTix.Singleton<SavegameManager>.Instance.userData.skinsData.activeSkin = PlayerData.activeSkin;
			// Salary itself is read through `PlayerData` and needs no copying; raising the event
			// lets salary displays refresh from the newly loaded record.
			event_OnSalaryChange.Invoke();
		}

		/// <summary>
		/// Update save file structure from game data.
		/// </summary>
		void OnGameSave()
		{
			// Every array is reallocated to the current runtime sizes, so the save always matches
			// the present content, whatever the shape of the previously loaded data.
			PlayerData.activeEnvironment = DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment;
			PlayerData.activeLevels = new int[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements];
			for (int i = 0; i < PlayerData.activeLevels.Length; i++)
			{
				PlayerData.activeLevels[i] = DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].activeLevel;
			}
			PlayerData.environmentLockStatus = new int[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements];
			for (int i = 0; i < PlayerData.environmentLockStatus.Length; i++)
			{
				// Enum values are stored as plain ints so the save record holds only primitive
				// types.
				PlayerData.environmentLockStatus[i] = (int) DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].lockStatus;
			}
			PlayerData.levelLockStatus = new int[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements][];
			for (int i = 0; i < PlayerData.levelLockStatus.Length; i++)
			{
				PlayerData.levelLockStatus[i] = new int[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels.Length];
				for (int j = 0; j < PlayerData.levelLockStatus[i].Length; j++)
				{
					PlayerData.levelLockStatus[i][j] = (int) DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels[j].lockStatus;
				}
			}
			// For example, two environments with 5 and 4 levels produce `objectiveComplete` shaped
			// [2][5 or 4][3].
			PlayerData.objectiveComplete = new bool[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements][][];
			for (int i = 0; i < PlayerData.objectiveComplete.Length; i++)
			{
				PlayerData.objectiveComplete[i] = new bool[DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels.Length][];
				for (int j = 0; j < PlayerData.objectiveComplete[i].Length; j++)
				{
					// Exactly three objective flags are written per level, so each level's
					// `objectivesCompleted` must hold at least three entries.
					PlayerData.objectiveComplete[i][j] = new bool[3];
					for (int k = 0; k < PlayerData.objectiveComplete[i][j].Length; k++)
					{
						PlayerData.objectiveComplete[i][j][k] = DortaTix.Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[i].levels[j].objectivesCompleted[k];
					}
				}
			}
			PlayerData.slot1EquipedWeaponId = WeaponSlots.slot1EquipedWeaponId;
			PlayerData.slot2EquipedWeaponId = WeaponSlots.slot2EquipedWeaponId;
			PlayerData.weaponLocked = new bool[DortaTix.Singleton<SavegameManager>.Instance.userData.weaponData.weapons.Length];
			for (int i = 0; i < PlayerData.weaponLocked.Length; i++)
			{
				PlayerData.weaponLocked[i] = DortaTix.Singleton<SavegameManager>.Instance.userData.weaponData.weapons[i].locked;
			}
			PlayerData.skinLocked = new bool[DortaTix.Singleton<SavegameManager>.Instance.userData.skinsData.skins.Length];
			for (int i = 0; i < PlayerData.skinLocked.Length; i++)
			{
				PlayerData.skinLocked[i] = DortaTix.Singleton<SavegameManager>.Instance.userData.skinsData.skins[i].locked;
			}
			PlayerData.activeSkin = DortaTix.Singleton<SavegameManager>.Instance.userData.skinsData.activeSkin;
		}
	}
}
