/*
 * Tests that drive the game through command strings passed to Do, such as click, wait, load, tap,
 * key and call, then read the scene name, UI text, sprites and component state to check the menu.
 * They cover the splash timing, the tutorial redirect, the menu bar, season and level selection,
 * the loading screen's ad, the options and tabs, the quality setting, the cheats canvas, the call
 * command and the army demo. Each test starts the game with StartGame or Example.Game.Start. Some
 * set PlayerPrefs keys or the ADS_RESULT environment variable first, because the game reads them
 * as it runs.
 */
using System;
using CommandoX;
using CoverShooter;
using DortaTix;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Path to the first level button in the cloned season panel. The tests add "#2" to reach
		/// the button for levels[1], which stays locked here and becomes interactable once unlocked
		/// in the progress tests.
		/// </summary>
		const string Tile = "SeasonPanel(Clone)/Scroll/LevelButtons/LevelButton(Clone)";

		[Fact]
		public void SplashGoesToTheMenuAfterFiveSeconds()
		{
			// With TutorialFirstRun set to 1 the menu stays put; without the key the game goes to
			// the training level on its own, as the next test shows.
			PlayerPrefs.SetInt("TutorialFirstRun", 1);
			Example.Game.Start();
			// The 4.5 s and 1 s waits bracket the switch: the splash is still up at 4.5 s and the
			// menu is loaded at 5.5 s.
			Do("wait 4.5");
			Assert.Equal("Splash", Scene());
			Do("wait 1");
			Assert.Equal("Main", Scene());
		}

		[Fact]
		public void UntilTheTutorialIsDoneTheMenuPlaysTheTrainingLevelWithoutATap()
		{
			StartGame();
			Do("click RightButton", "wait 1", "click Downtown");
			// Deleting the key makes the next start count as a first run, so Training is forced
			// even though Downtown was the selected level.
			PlayerPrefs.DeleteKey("TutorialFirstRun");
			Restart();
			Do("wait 3");
			Assert.Equal("Training", Scene());
			Assert.Equal(0, Missions.activeEnvironment);
			Assert.Equal(0, Missions.ActiveEnvironementData.activeLevel);
		}

		[Fact]
		public void MenuBarShowsTheSalaryWithSeparatorsAndTheTotalOfStars()
		{
			StartGame();
			// The salary text updates without a reload and gets thousands separators, so 1234567
			// shows as "1,234,567".
			GameData.Instance.Salary = 1234567;
			Assert.Equal("1,234,567", Text("SalaryText"));
			// Stars count completed objectives across every level: two in levels[0] of season 0
			// plus one in levels[1] of season 1 give 3. The Main scene is reloaded so the count is
			// read again.
			Missions.environments[0].levels[0].objectivesCompleted = new bool[] { true, true, false };
			Missions.environments[1].levels[1].objectivesCompleted[2] = true;
			Do("load Main", "wait 1");
			Assert.Equal("3", Text("StarsText"));
		}

		[Fact]
		public void MissionSelectSlidesSeasonsShowsLocksMedalsObjectivesAndSelectsALevel()
		{
			StartGame();
			MissionSelectionData.EnvironmentData.Level downtown = Missions.environments[1].levels[0];
			// Silver status should give the silver medal sprite, and completing objective 1
			// colours only that line with the complete colour.
			downtown.lockStatus = LevelSelectButton.ButtonStatus.Silver;
			downtown.objectivesCompleted[1] = true;
			Assert.Equal("Season  0 :  Training Camp", Text("SeasonTitle2"));
			// The first season has nothing to its left, so the left button is disabled.
			Assert.False(Get<Button>("LeftButton").interactable);

			Do("click RightButton", "wait 1");
			Assert.Equal("Season  1 :  Urban City", Text("SeasonTitle2"));
			Assert.Equal("Downtown", Text(Tile + "/LevelName"));
			Assert.Equal("LevelCity1", Sprite(Tile + "/LevelImage"));
			Assert.Equal("MedalSilver", Sprite(Tile + "/Medal"));
			Assert.Equal("FIND THE CASH BOX", Text(Tile + "/Objective1"));
			Assert.Equal(ColorManager.Instance.CompleteObjectiveColor, Get<Text>(Tile + "/Objective1").color);
			Assert.Equal(ColorManager.Instance.NormalObjectiveColor, Get<Text>(Tile + "/Objective0").color);
			Assert.False(Get<Button>(Tile + "#2").interactable);

			Do("click Downtown");
			Assert.True(Find(Tile + "/Selected").activeSelf);
			Assert.Equal(1, Missions.activeEnvironment);
			Assert.Equal(0, Missions.environments[1].activeLevel);

			// Season 2 shows its lock panel and season 3 the coming-soon panel, where the right
			// button ends the slide.
			Do("click RightButton", "wait 1");
			Assert.True(Find("SeasonPanel/EnvironmentLock/LockPanel").activeInHierarchy);
			Do("click RightButton", "wait 1");
			Assert.True(Find("ComingSoonPanel").activeInHierarchy);
			Assert.Equal("ArcticComingSoon", Sprite("ComingSoonImage"));
			Assert.False(Get<Button>("RightButton").interactable);
		}

		[Fact]
		public void PlayShowsTheObjectivesAndAFinishedAdGivesTheHealthPack()
		{
			StartGame();
			Do("click RightButton", "wait 1", "click Downtown", "click PlayButton");
			Assert.Equal("Kill all enemies", Text("LoadingScreen(Clone)/LoadingObjectives/ObjectiveText0"));
			Assert.True(Find("PreloadPanel").activeInHierarchy);

			// Printed captures the log of these steps. The number of "Ad shown" entries is the
			// split count minus one, and two are expected.
			string printed = Printed("click LoadingWatchADButton", "wait 1");
			Assert.Equal(2, printed.Split("Ad shown").Length - 1);
			Assert.Equal("City1", Scene());
			Assert.True(Find("City1bContent").activeInHierarchy);
			// The loading bar is full once the level is in; two seconds later the loading screen
			// has gone and the watched ad has left the health pack filled.
			Assert.Equal(1f, Get<Image>("LoadingBar").fillAmount);
			Do("wait 2");
			Assert.True(LoadingScreen.Instance == null);
			Assert.True(Find("HealthPackFilled").activeInHierarchy);
		}

		[Fact]
		public void AnUnfinishedAdShowsAPopupAndTheLevelLoadsWhenItCloses()
		{
			// The ad result comes from this environment variable, so it is set before the game
			// starts and the ad is reported as skipped.
			Environment.SetEnvironmentVariable("ADS_RESULT", "Skipped");
			StartGame();
			Do("click RightButton", "wait 1", "click Downtown", "click PlayButton", "click LoadingWatchADButton", "wait 1");
			Assert.Equal("AD was skipped", Text("PopupContent"));
			Assert.Equal("Main", Scene());
			Do("click PopupOKButton", "wait 3");
			Assert.Equal("City1", Scene());
			Assert.True(Find("HealthPackEmpty").activeInHierarchy);
		}

		[Fact]
		public void OptionsDropdownTopMenuTabsAndTheLevelLabel()
		{
			StartGame();
			RectTransform dropdown = Get<RectTransform>("OptionsDropdown");
			Do("click OptionsButton", "wait 1");
			// An open dropdown sits at y 299–300 and a closed one at 0–1. A tap near the screen
			// corner at 10,10 closes it.
			Assert.InRange(dropdown.anchoredPosition.y, 299f, 300f);
			Do("tap 10 10", "wait 1");
			Assert.InRange(dropdown.anchoredPosition.y, 0f, 1f);

			RectTransform label = Get<RectTransform>("LevelLabel");
			Do("click RightButton", "wait 1", "click Downtown", "click StoreTab", "wait 1");
			Assert.True(Find("StorePanel").activeSelf);
			// While a tab panel is open the level label sits at y 0–1. Clicking the open tab again
			// closes it and the label returns to 49–50.
			Assert.InRange(label.anchoredPosition.y, 0f, 1f);
			Do("click GearsTab", "wait 1");
			Assert.False(Find("StorePanel").activeSelf);
			Assert.True(Find("GearsPanel").activeSelf);
			Do("click GearsTab", "wait 1");
			Assert.False(Find("GearsPanel").activeSelf);
			Assert.InRange(label.anchoredPosition.y, 49f, 50f);
			Assert.Equal("Season 1: Downtown", Text("LevelLabelText"));
		}

		[Fact]
		public void QualityChoiceIsAppliedAndKeptForTheNextStart()
		{
			StartGame();
			Do("click QualityHigh");
			// The High toggle sets quality level 4, and after Restart both the level and the
			// toggle state are restored.
			Assert.Equal(4, QualitySettings.GetQualityLevel());
			Restart();
			Assert.Equal(4, QualitySettings.GetQualityLevel());
			Assert.True(Get<Toggle>("QualityHigh").isOn);
			Assert.False(Get<Toggle>("QualityMedium").isOn);
		}

		[Fact]
		public void CheatCodesDoTheirActionsAndClosingRestoresTheTimeScale()
		{
			StartGame();
			// The call command runs ApplyCheat on the active cloned canvas; the cash code pays
			// 10,000.
			Do("click OptionsButton", "wait 1", "click CheatsButton", "call CheatsCanvas(Clone) ApplyCheat cash");
			Assert.Equal("10,000", Text("SalaryText"));
			Assert.Contains("Unknown cheat code: nocode", Printed("call CheatsCanvas(Clone) ApplyCheat nocode"));
			// The time scale is forced to 0 so the check shows that closing from the menu sets it
			// back to 1.
			Time.timeScale = 0f;
			Do("click CloseCheatsButton");
			Assert.Equal(1f, Time.timeScale);

			// In a level, the pause panel opens the same canvas; Close keeps the game paused.
			Do("click RightButton", "wait 1", "click Downtown", "click PlayButton", "click LoadingNextButton", "wait 3", "key K",
				"click PauseButton", "click CheatsButton", "call CheatsCanvas(Clone) ApplyCheat god",
				"call CheatsCanvas(Clone) ApplyCheat enemygod", "click CloseCheatsButton");
			// Closed from the pause panel, the canvas leaves the time scale at 0 until Resume.
			Assert.Equal(0f, Time.timeScale);
			Do("click ResumeButton");
			// The barrel's blast from this near kills a mortal player.
			Walk(2.5f);
			Shoot(0.2f);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<Barrel>());
			// The god code keeps the player at 100 after the barrel goes off, and the enemygod
			// code keeps Enemy1 at 100 under fire.
			Assert.Equal(100f, Get<CharacterHealth>("Player").Health);
			Shoot(1.5f);
			Assert.Equal(100f, Get<CharacterHealth>("Enemy1").Health);
		}

		[Fact]
		public void CallReachesPublicMethodsOfActiveObjectsOnlyAndRefusesABadArgument()
		{
			StartGame();
			// A property setter, and the closed cheats canvas's template, are refused.
			Assert.False(Commands.Execute("call GameData set_PremiumMode true"));
			Assert.False(Commands.Execute("call CheatsCanvas ApplyCheat cash"));
			Assert.False(GameData.Instance.PremiumMode);
			// Neither refused call changed anything: premium mode is off and the salary is still
			// 0.
			Assert.Equal(0f, GameData.Instance.Salary);
			// An argument that does not convert is refused, and the game goes on.
			Do("click StoreTab");
			Assert.False(Commands.Execute("call StorePanel SalaryBonusButtonClick abc"));
			Do("click SalaryBonus0", "wait 0.5");
			// After the refused call the real button still works and shows the failed-purchase
			// popup.
			Assert.Equal("Purchase Failed: ", Popup());
		}

		[Fact]
		public void ArmyDemoPlaysTheLastLevelWithItsTwoWeapons()
		{
			StartGame();
			// The demo's start button loads Arctic1 as season 3 with weapons 3 and 2 equipped, and
			// no loading screen stays behind.
			Do("load ArmyDemo", "click StartDemoButton", "wait 3");
			Assert.Equal("Arctic1", Scene());
			Assert.Equal(3, Missions.activeEnvironment);
			Assert.Equal(3, WeaponSlots.slot1EquipedWeaponId);
			Assert.Equal(2, WeaponSlots.slot2EquipedWeaponId);
			Assert.True(LoadingScreen.Instance == null);
		}
	}
}
