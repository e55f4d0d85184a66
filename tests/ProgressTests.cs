/*
 * Tests that progress survives a restart. They change the salary, level medals and locks, a season
 * lock, weapons, skins, weapon slots and the store ad time, then Restart and read everything back
 * from the UI and from SavegameManager's userData. They also check that deleting the DirtySaveData
 * key wipes the save on the next start, that a save file cut in half is ignored, and that the kept
 * managers stay single across scene loads.
 */
using System.IO;
using CommandoX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ProgressTests : GameTest
	{
		const string Tile = "SeasonPanel/Scroll/LevelButtons/LevelButton(Clone)";

		/// <summary>
		/// Read through SavegameManager.Instance on each use, so after Restart it reaches the
		/// current instance's data.
		/// </summary>
		static UserData Data { get { return SavegameManager.Instance.userData; } }

		[Fact]
		public void ProgressIsSavedWhenTheGameLeavesTheScreenAndLoadedAtStart()
		{
			StartGame();
			Do("click RightButton", "wait 1", "click Downtown");
			MissionSelectionData.EnvironmentData[] seasons = Missions.environments;
			GameData.Instance.Salary = 4321;
			seasons[1].levels[0].lockStatus = LevelSelectButton.ButtonStatus.Gold;
			seasons[1].levels[0].objectivesCompleted = new bool[] { true, false, true };
			seasons[1].levels[1].lockStatus = LevelSelectButton.ButtonStatus.Unlocked;
			seasons[2].lockStatus = EnvironmentLock.LockStatus.Unlocked;
			Data.weaponData.weapons[3].locked = false;
			Data.skinsData.skins[1].locked = false;
			Data.skinsData.activeSkin = 1;
			WeaponSlots.slot1EquipedWeaponId = 3;
			WeaponSlots.slot2EquipedWeaponId = 0;
			Data.playerData.storeNextWatchADTimeTicks = 123456789L;

			Restart();
			// The environments array is read again after Restart so the checks see the reloaded
			// state, not the array set before it.
			seasons = Missions.environments;
			Assert.Equal("4,321", Text("SalaryText"));
			// Two stars, from the two completed objectives set on Downtown.
			Assert.Equal("2", Text("StarsText"));
			Assert.Equal("Season  1 :  Urban City", Text("SeasonTitle2"));
			Assert.Equal("MedalGold", Sprite(Tile + "/Medal"));
			// Downtown was clicked before the restart, so its button is still marked as selected.
			Assert.True(Find(Tile + "/Selected").activeSelf);
			Assert.True(Get<Button>(Tile + "#2").interactable);
			Assert.Equal(EnvironmentLock.LockStatus.Unlocked, seasons[2].lockStatus);
			Assert.False(Data.weaponData.weapons[3].locked);
			// Only weapon 3 was unlocked, so weapon 4 stays locked.
			Assert.True(Data.weaponData.weapons[4].locked);
			Assert.False(Data.skinsData.skins[1].locked);
			Assert.Equal(1, Data.skinsData.activeSkin);
			Assert.Equal(3, WeaponSlots.slot1EquipedWeaponId);
			Assert.Equal(0, WeaponSlots.slot2EquipedWeaponId);
			Assert.Equal(123456789L, Data.playerData.storeNextWatchADTimeTicks);
		}

		[Fact]
		public void TheFirstStartEverWipesAnOldSaveOnceAndADamagedSaveIsIgnored()
		{
			StartGame();
			GameData.Instance.Salary = 5000;
			Restart();
			Assert.Equal("5,000", Text("SalaryText"));

			// Without the DirtySaveData key the next start wipes the save, bringing the salary to
			// 0, and sets the key to 2.
			PlayerPrefs.DeleteKey("DirtySaveData");
			Restart();
			Assert.Equal("0", Text("SalaryText"));
			Assert.Equal(2, PlayerPrefs.GetInt("DirtySaveData"));

			GameData.Instance.Salary = 7000;
			// Losing focus saves the 7000 salary before the host is reset.
			EngineHost.SendApplicationFocus(false);
			EngineHost.Reset();
			string file = Path.Combine(DataPath, "Savegame0");
			byte[] save = File.ReadAllBytes(file);
			// The save is cut to half its length. The game still reaches Main, but shows a salary
			// of 0 instead of 7000.
			File.WriteAllBytes(file, save[..(save.Length / 2)]);
			Example.Game.Start();
			Do("wait 6");
			Assert.Equal("Main", Scene());
			Assert.Equal("0", Text("SalaryText"));
		}

		[Fact]
		public void KeptManagersOutliveSceneLoadsLaterDuplicatesGoAndSceneSingletonsGoWithTheirScene()
		{
			PlayerPrefs.SetInt("TutorialFirstRun", 1);
			Example.Game.Start();
			Do("wait 1");
			// The instance taken one second into the splash is the same one after Main loads, and
			// just one SavegameManager and one GameData exist.
			SavegameManager kept = SavegameManager.Instance;
			Do("wait 5");
			Assert.Equal("Main", Scene());
			Assert.Same(kept, SavegameManager.Instance);
			Assert.Single(Object.FindObjectsOfType<SavegameManager>());
			Assert.Single(Object.FindObjectsOfType<GameData>());
			Assert.True(MissionSelectPanel.Instance != null);

			Do("load ArmyDemo");
			// The mission panel's singleton is cleared once its scene is left, while the kept
			// manager stays the same.
			Assert.True(MissionSelectPanel.Instance == null);
			Assert.Same(kept, SavegameManager.Instance);
		}
	}
}
