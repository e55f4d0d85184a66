using DortaTix;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace CommandoX
{
	/// <summary>
	/// One per level scene: counts the level time, passes the mission and handles the player's
	/// death (ad revive or mission failed).
	/// </summary>
	[AddComponentMenu("CommandoX/Mission/Level")]
	public class Level : MonoBehaviour
	{
		public static Level ActiveLevel { get; private set; }

		[SerializeField, Inject]
		CoverShooter.CharacterHealth _playerHealth;

		/// <summary>
		/// The environment and level selected when this scene was loaded.
		/// </summary>
		public int EnvironmentId { get; private set; }
		public int LevelId { get; private set; }
		/// <summary>
		/// Scaled seconds since the level started; it stops once the mission ends.
		/// </summary>
		public float TimePassed { get; private set; }

		/// <summary>
		/// Raised with true just before the mission is passed and with false when it fails, so
		/// objectives checked at the end can complete first.
		/// </summary>
		public UnityEvent<bool> event_BeforeMissionComplete = new UnityEvent<bool>();

		bool _missionEnded;

		MissionSelectionData SelectionData
		{
			get { return Singleton<SavegameManager>.Instance.userData.missionSelectionData; }
		}

		void Awake()
		{
			ActiveLevel = this;
			EnvironmentId = SelectionData.activeEnvironment;
			LevelId = SelectionData.ActiveEnvironementData.activeLevel;
		}

		void Start()
		{
			_playerHealth.event_OnDead.AddListener(OnPlayerDead);
		}

		void OnDestroy()
		{
			if (_playerHealth)
				_playerHealth.event_OnDead.RemoveListener(OnPlayerDead);
			if (ActiveLevel == this)
				ActiveLevel = null;
		}

		void Update()
		{
			if (!_missionEnded)
				TimePassed += Time.deltaTime;
		}

		/// <summary>
		/// Stores the objectives and medal, unlocks and selects the next level, pays the reward,
		/// saves and shows the mission-completed dialog. Only the first end of a mission counts.
		/// </summary>
		public void PassMission()
		{
			if (_missionEnded)
				return;
			_missionEnded = true;

			event_BeforeMissionComplete.Invoke(true);

			MissionSelectionData.EnvironmentData environment = SelectionData.environments[EnvironmentId];
			MissionSelectionData.EnvironmentData.Level level = environment.levels[LevelId];
			// An objective completed in an earlier run stays completed.
			for (int i = 0; i < 3; i++)
			{
				level.objectivesCompleted[i] = level.objectivesCompleted[i] || Singleton<HUDObjectivePanel>.Instance.GetObjectiveStatus(i);
			}
			// 1 objective gives Bronze, 2 Silver, 3 Gold.
			if (level.TotalObjectivesCompleted > 0)
				level.lockStatus = LevelSelectButton.ButtonStatus.Bronze + (level.TotalObjectivesCompleted - 1);
			else
				UnlockLevel(level);

			// Select the next level so that "continue" plays it: the next one here, else the first
			// level of the next environment unless that one is coming soon. The last level stays
			// selected.
			SelectionData.activeEnvironment = EnvironmentId;
			environment.activeLevel = LevelId;
			if (LevelId + 1 < environment.levels.Length)
			{
				UnlockLevel(environment.levels[LevelId + 1]);
				environment.activeLevel = LevelId + 1;
			}
			else if (EnvironmentId + 1 < SelectionData.TotalEnvironements)
			{
				MissionSelectionData.EnvironmentData nextEnvironment = SelectionData.environments[EnvironmentId + 1];
				if (nextEnvironment.lockStatus != EnvironmentLock.LockStatus.ComingSoon && nextEnvironment.levels.Length > 0)
				{
					nextEnvironment.lockStatus = EnvironmentLock.LockStatus.Unlocked;
					UnlockLevel(nextEnvironment.levels[0]);
					nextEnvironment.activeLevel = 0;
					SelectionData.activeEnvironment = EnvironmentId + 1;
				}
			}

			Singleton<GameData>.Instance.Salary += level.rewardSalary;
			Singleton<SavegameManager>.Instance.SaveData();

			Singleton<HUDGeneralFunctions>.Instance.ShowGameoverDialog(true, level.objectives, level.objectivesCompleted);
		}

		void UnlockLevel(MissionSelectionData.EnvironmentData.Level level)
		{
			if (level.lockStatus == LevelSelectButton.ButtonStatus.Locked)
				level.lockStatus = LevelSelectButton.ButtonStatus.Unlocked;
		}

		void OnPlayerDead()
		{
			if (_missionEnded)
				return;
			Singleton<HUDGeneralFunctions>.Instance.ShowGameoverADDialog(OnGameoverADDialogClose);
		}

		/// <summary>
		/// true revives the player at full health; false fails the mission.
		/// </summary>
		void OnGameoverADDialogClose(bool revive)
		{
			if (revive)
			{
				_playerHealth.Health = _playerHealth.MaxHealth;
				return;
			}

			_missionEnded = true;
			event_BeforeMissionComplete.Invoke(false);

			MissionSelectionData.EnvironmentData.Level level = SelectionData.environments[EnvironmentId].levels[LevelId];
			bool[] objectivesStatus = new bool[3];
			for (int i = 0; i < 3; i++)
			{
				objectivesStatus[i] = Singleton<HUDObjectivePanel>.Instance.GetObjectiveStatus(i);
			}
			Singleton<HUDGeneralFunctions>.Instance.ShowGameoverDialog(false, level.objectives, objectivesStatus);
		}
	}
}
