using CommandoX;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The game data a scene serializes on SavegameManager: seasons with their levels, weapons,
	/// skins and the store's salary bonuses.
	/// </summary>
	public static class GameContent
	{
		/// <summary>
		/// Builds a new UserData on every call, so nothing is shared between two callers. Managers
		/// hands each call's result to the SavegameManager it has just created.
		/// </summary>
		public static UserData Create()
		{
			UserData data = new UserData();
			data.missionSelectionData = Missions();
			data.weaponData = Weapons();
			data.skinsData = Skins();
			data.storePanelData = Store();
			return data;
		}

		static MissionSelectionData Missions()
		{
			MissionSelectionData missions = new MissionSelectionData();
			missions.environments = new MissionSelectionData.EnvironmentData[]
			{
				Season("Training Camp", EnvironmentLock.LockStatus.Unlocked,
					Level("Training", "Training", "", LevelSelectButton.ButtonStatus.Unlocked, 500,
						"Reach the shooting range", "Shoot the targets", "Kill the enemy")),
				Season("Urban City", EnvironmentLock.LockStatus.Unlocked,
					Level("Downtown", "City1", "City1b", LevelSelectButton.ButtonStatus.Unlocked, 1000,
						"Kill all enemies", "Find the cash box", "Finish in 5 minutes"),
					Level("Harbor", "City2", "", LevelSelectButton.ButtonStatus.Locked, 1500,
						"Reach the docks", "Destroy the barrels", "Finish in 4 minutes")),
				Season("Desert Storm", EnvironmentLock.LockStatus.Locked,
					Level("Outpost", "Desert1", "", LevelSelectButton.ButtonStatus.Locked, 2000,
						"Take the outpost", "Kill all enemies", "Finish in 6 minutes")),
				Season("Arctic", EnvironmentLock.LockStatus.ComingSoon,
					Level("Ice Base", "Arctic1", "", LevelSelectButton.ButtonStatus.Locked, 2500,
						"Enter the base", "Kill all enemies", "Finish in 6 minutes")),
			};
			// Index 3 is "Arctic", the only ComingSoon season. If the array above is reordered,
			// this image lands on a different season.
			missions.environments[3].comingSoonImage = Kit.Sprite("ArcticComingSoon");
			return missions;
		}

		static MissionSelectionData.EnvironmentData Season(string name, EnvironmentLock.LockStatus lockStatus, params MissionSelectionData.EnvironmentData.Level[] levels)
		{
			MissionSelectionData.EnvironmentData season = new MissionSelectionData.EnvironmentData();
			season.name = name;
			// The sprite key is the season name with its spaces removed, e.g. "Urban City" gives
			// "UrbanCity".
			season.image = Kit.Sprite(name.Replace(" ", ""));
			season.lockStatus = lockStatus;
			season.levels = levels;
			return season;
		}

		static MissionSelectionData.EnvironmentData.Level Level(string name, string sceneName, string sceneName2, LevelSelectButton.ButtonStatus lockStatus, float reward, params string[] objectives)
		{
			MissionSelectionData.EnvironmentData.Level level = new MissionSelectionData.EnvironmentData.Level();
			level.name = name;
			level.sceneName = sceneName;
			level.sceneName2 = sceneName2;
			level.lockStatus = lockStatus;
			// Keyed by the first scene name, not the level name, e.g. "City1" gives "LevelCity1".
			level.image = Kit.Sprite("Level" + sceneName);
			// The first objective doubles as the brief, so a level needs at least one objective or
			// this throws IndexOutOfRangeException.
			level.missionBrief = objectives[0];
			level.rewardSalary = reward;
			level.objectives = objectives;
			// There are always three flags, whatever the objective count. Every level above passes
			// exactly three objectives, matching the three objective slots in the HUD and the
			// loading screen.
			level.objectivesCompleted = new bool[3];
			return level;
		}

		static WeaponData Weapons()
		{
			WeaponData weapons = new WeaponData();
			weapons.weapons = new WeaponData.Weapon[]
			{
				Weapon("Pistol", "Handgun", 0, false),
				Weapon("Rifle", "Assault", 0, false),
				Weapon("Shotgun", "Close range", 1500, true),
				Weapon("Sniper", "Long range", 4000, true),
				Weapon("Minigun", "Heavy", 12000, true),
			};
			return weapons;
		}

		static WeaponData.Weapon Weapon(string name, string type, float cost, bool locked)
		{
			WeaponData.Weapon weapon = new WeaponData.Weapon();
			weapon.name = name;
			weapon.sprite = Kit.Sprite("Weapon" + name);
			weapon.type = type;
			weapon.cost = cost;
			weapon.locked = locked;
			return weapon;
		}

		static SkinsData Skins()
		{
			SkinsData skins = new SkinsData();
			skins.skins = new SkinsData.Skin[]
			{
				Skin("Commando", 0, 0, false),
				Skin("Desert Fox", 2, 2000, true),
				Skin("Ghost", 6, 8000, true),
			};
			// Index 0 is "Commando", the only skin that is free and unlocked.
			skins.activeSkin = 0;
			return skins;
		}

		static SkinsData.Skin Skin(string name, int stars, float cost, bool locked)
		{
			SkinsData.Skin skin = new SkinsData.Skin();
			skin.name = name;
			// Spaces are dropped from both keys, e.g. "Desert Fox" gives "SkinDesertFox" and
			// "CharacterDesertFox".
			skin.sprite = Kit.Sprite("Skin" + name.Replace(" ", ""));
			skin.characterSprite = Kit.Sprite("Character" + name.Replace(" ", ""));
			skin.starsRequired = stars;
			skin.cost = cost;
			skin.locked = locked;
			return skin;
		}

		static StorePanelData Store()
		{
			StorePanelData store = new StorePanelData();
			store.salaryBonus = new StorePanelData.SalaryBonus[]
			{
				Bonus("CashSmall", 5000),
				Bonus("CashMedium", 20000),
				Bonus("CashLarge", 60000),
			};
			store.watchADBonus = 500;
			store.watchADTimeReset = 3600 * 3;
			return store;
		}

		static StorePanelData.SalaryBonus Bonus(string sprite, float amount)
		{
			StorePanelData.SalaryBonus bonus = new StorePanelData.SalaryBonus();
			bonus.sprite = Kit.Sprite(sprite);
			bonus.bonus = amount;
			return bonus;
		}
	}
}
