using System;
using System.Reflection;
using CommandoX;
using CoverShooter;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Playing a level: HUD, objectives, pass and fail, the pause menu, input and camera.
	/// Downtown (City1) and Harbor (City2) lie along +Z: barrels z 14 (and 18), enemies z 24 and
	/// 50, cash box z 44, extraction zone z 63..69; the player runs 4 m/s.
	/// </summary>
	public class LevelTests : GameTest
	{
		static MissionSelectionData.EnvironmentData.Level LevelData(int environment, int level)
		{
			return Missions.environments[environment].levels[level];
		}

		static string Icons(string prefix)
		{
			return Sprite(prefix + "0") + " " + Sprite(prefix + "1") + " " + Sprite(prefix + "2");
		}

		static bool Shown(string name)
		{
			return Find(name).activeInHierarchy;
		}

		static Vector3 Player
		{
			get { return Find("Player").transform.position; }
		}

		static void Near(Vector3 expected, Vector3 direction)
		{
			Assert.InRange(Vector3.Angle(expected, direction), 0f, 15f);
		}

		/// <summary>
		/// The camera's facing on the ground.
		/// </summary>
		static Vector3 Heading
		{
			get { Vector3 f = Camera.main.transform.forward; return new Vector3(f.x, 0f, f.z).normalized; }
		}

		[Fact]
		public void HudCountsLevelTimeAndShowsObjectivesPanelForTenSeconds()
		{
			StartGame();
			LevelData(1, 0).objectivesCompleted[1] = true;
			Do("click RightButton", "click Downtown", "click PlayButton", "wait 1", "click LoadingNextButton", "wait 0.5");
			Assert.Equal("City1", Scene());
			Assert.Equal("Kill all enemies|Find the cash box|Finish in 5 minutes",
				Text("ObjectivePanel/ObjectiveText0") + "|" + Text("ObjectivePanel/ObjectiveText1") + "|" + Text("ObjectivePanel/ObjectiveText2"));
			Assert.Equal("ObjectiveNormal ObjectiveCompleted ObjectiveNormal", Icons("ObjectivePanel/ObjectiveIcon"));
			// 19 characters: 19 * 15 + 100 wide, an 80 wide strip left when closed.
			RectTransform panel = Get<RectTransform>("ObjectivePanel");
			Assert.Equal(385f, panel.sizeDelta.x);
			float start = Level.ActiveLevel.TimePassed;
			Do(Wait(1.5f - start));
			Assert.Equal(0f, panel.anchoredPosition.x, 0);
			Do("wait 9");
			Assert.Equal(0f, panel.anchoredPosition.x, 0);
			Do("wait 2");
			Assert.Equal(-305f, panel.anchoredPosition.x, 0);
			Assert.Equal("00:12", Text("LevelTime"));
			Do("wait 53");
			Assert.Equal("01:05", Text("LevelTime"));
		}

		[Fact]
		public void ObjectivesCompleteByTriggersKillsFillAndTimeAndTickTheHud()
		{
			Play(1, 1);
			Assert.Equal("03:59", Text("Timer"));
			Do("key K");
			Shoot(1f);
			Assert.Equal("ObjectiveNormal ObjectiveCompleted ObjectiveNormal", Icons("ObjectivePanel/ObjectiveIcon"));
			// An objective that starts inactive keeps the count when it is activated.
			Kit.Add<TriggerBasedObjective>("LateObjective", null, false).gameObject.SetActive(true);
			Assert.Equal(1, MissionObjective.ObjectivesCompleted);
			// Reach point 1 (z 20) counts on entry, reach point 2 (z 38..42) after 0.5 s inside.
			Walk(5.5f);
			Assert.False(Shown("ReachPoint1"));
			Walk(4.2f);
			Assert.True(Shown("ReachPoint2"));
			Do("wait 0.6");
			Assert.Equal("ObjectiveCompleted ObjectiveCompleted ObjectiveNormal", Icons("ObjectivePanel/ObjectiveIcon"));
			// The extraction zone's fill drains over 3 s inside it, then the mission passes.
			Walk(6.25f);
			Do("wait 0.85");
			Assert.True(Shown("MissionFill"));
			Assert.InRange(Get<Image>("MissionFill/Fill").fillAmount, 0.62f, 0.72f);
			Do("wait 2.5");
			Assert.False(Shown("MissionFill"));
			Assert.Equal("MISSION   COMPLETED", Text("GameoverTitle"));
			Assert.Equal("ObjectiveCompleted ObjectiveCompleted ObjectiveCompleted", Icons("ObjectivePanel/ObjectiveIcon"));
		}

		[Fact]
		public void TimerTurnsRedWithAlarmAtATenthLeftHidesAtZeroAndALatePassMissesIt()
		{
			Play(1, 1);
			Text timer = Get<Text>("Timer");
			Do("wait 215.5");
			Assert.Equal(Color.white, timer.color);
			Assert.Contains("[sound] Play_Timer (Timer)", Printed("wait 1"));
			Assert.Equal(Color.red, timer.color);
			Assert.Equal("00:23", timer.text);
			Do("wait 23.5");
			Assert.False(Shown("Timer"));
			Do("call Level PassMission");
			Assert.Equal("ObjectiveNormal ObjectiveNormal ObjectiveNormal", Icons("GameoverObjectiveIcon"));
			Assert.Equal("MedalLocked", Sprite("Badge"));
			Assert.Equal(LevelSelectButton.ButtonStatus.Unlocked, LevelData(1, 1).lockStatus);
		}

		[Fact]
		public void PassKeepsObjectivesAndGoldUnlocksAndSelectsNextPaysRewardAndSaves()
		{
			Play(1, 0);
			Do("key K");
			Shoot(1.5f);
			Walk(8f);
			Shoot(1f);
			Walk(8.5f);
			Do("wait 3.5");
			Assert.Equal("MISSION   COMPLETED", Text("GameoverTitle"));
			Assert.Equal("MedalGold", Sprite("Badge"));
			Assert.Equal("ObjectiveCompleted ObjectiveCompleted ObjectiveCompleted", Icons("GameoverObjectiveIcon"));
			// Without the save on focus loss: what the pass saved comes back.
			EngineHost.Reset();
			Game.Start();
			Do("wait 6");
			Assert.Equal(new[] { true, true, true }, LevelData(1, 0).objectivesCompleted);
			Assert.Equal(LevelSelectButton.ButtonStatus.Gold, LevelData(1, 0).lockStatus);
			Assert.Equal(LevelSelectButton.ButtonStatus.Unlocked, LevelData(1, 1).lockStatus);
			Assert.Equal(1, Missions.activeEnvironment);
			Assert.Equal(1, Missions.ActiveEnvironementData.activeLevel);
			// The reward on top of the cash picked up on the way (two enemies' 50 and the box's 100).
			Salary(1200f);
		}

		/// <summary>
		/// Harbor: from z = 9 the barrel 5 m ahead kills the player, from z = 13 the second one.
		/// </summary>
		[Fact]
		public void DeathOffersAdReviveAndAFailedAdFailsTheMissionThenTheScreenFadesAndPauses()
		{
			Play(1, 1);
			CharacterHealth player = Get<CharacterHealth>("Player");
			Do("key K");
			Walk(2.25f);
			Shoot(0.5f);
			Assert.True(Shown("GameoverADPanel"));
			Assert.Equal(0f, Time.timeScale);
			Do("click WatchADButton");
			Assert.Equal(player.MaxHealth, player.Health);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Shown("HUDPanel"));
			Assert.False(Shown("GameoverADPanel"));

			Walk(1f);
			Shoot(0.5f);
			Environment.SetEnvironmentVariable("ADS_RESULT", "Failed");
			Do("click WatchADButton", "wait 0.5");
			Assert.Equal("AD failed to show", Text("PopupContent"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Shown("GameoverPanel"));
			Do("click PopupOKButton", "wait 0.25");
			Assert.Equal("MISSION   FAILED", Text("GameoverTitle"));
			Assert.Equal("MissionFailed", Sprite("GameoverBackground"));
			Assert.False(Find("Badge").activeSelf);
			// Black in over 2 s, the background over 1 s, 0.2 s more: then the content and the pause.
			Do("wait 2.8");
			Assert.False(Shown("GameoverContent"));
			Assert.Equal(1f, Time.timeScale);
			Do("wait 0.5");
			Assert.True(Shown("GameoverContent"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, player.Health);
		}

		[Fact]
		public void PauseResumeRestartNextLevelAndMenu()
		{
			Play(1, 0);
			Do("wait 1", "click PauseButton");
			Assert.True(Shown("PausePanel"));
			Assert.False(Shown("RunningPanel"));
			float time = Level.ActiveLevel.TimePassed;
			Do("wait 1");
			Assert.Equal(time, Level.ActiveLevel.TimePassed);
			Do("click ResumeButton", "wait 1");
			Assert.True(Shown("RunningPanel"));
			Assert.False(Shown("PausePanel"));
			Assert.True(Level.ActiveLevel.TimePassed > time + 0.9f);

			Level first = Level.ActiveLevel;
			Do("click PauseButton", "click RestartButton", "wait 1", "click LoadingNextButton", "wait 1");
			Assert.Equal("City1", Scene());
			Assert.NotSame(first, Level.ActiveLevel);
			Assert.Equal(1f, Time.timeScale);
			Do("call Level PassMission", "wait 4", "click NextButton", "wait 1");
			Assert.Equal("City2", Scene());
			Assert.Equal(1f, Time.timeScale);
			Do("click PauseButton", "click MenuButton", "wait 0.5");
			Assert.Equal("Main", Scene());
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void InputSwitchesSticksMovesFiresCrouchesSprintsAndResetsCamera()
		{
			Play(1, 0);
			MobileController player = Get<MobileController>("Player");
			CharacterHealth barrel = Get<CharacterHealth>("Barrel");
			Walk(0.5f);
			Assert.Equal(Vector3.zero, Player);
			Do("key K");
			Assert.False(Shown("MovementAxesPanel"));
			Assert.False(Shown("AimAxesPanel"));
			Do("hold mouse", "wait 0.3");
			Assert.Equal(30f, barrel.Health);
			Do("hold axis Vertical2 1", "wait 0.3", "release mouse", "release axis Vertical2");
			Assert.Equal(0f, barrel.Health);
			Walk(1f);
			Assert.Equal(4f, Player.z, 0);
			Assert.Contains("[sound] Player_Crouch (InputController)", Printed("key C"));
			Assert.True(player.IsCrouching);
			Assert.Contains("[sound] Reset_Player_Crouch (InputController)", Printed("click CrouchButton"));
			Assert.False(player.IsCrouching);
			Assert.Equal("Crouch", Sprite("CrouchButton"));
			Do("click CrouchButton");
			Assert.Equal("CrouchSelected", Sprite("CrouchButton"));
			Do("key LeftShift");
			Walk(1f);
			Assert.Equal(11f, Player.z, 0);
			Do("click SprintButton");
			Assert.Equal("Sprint", Sprite("SprintButton"));
			Do("click SprintButton");
			Assert.Equal("SprintSelected", Sprite("SprintButton"));

			// The camera keeps its heading while the player turns; V (or the camera button) puts
			// it behind the player again.
			Transform body = Find("Player").transform;
			Do("hold axis Horizontal2 1", "wait 0.3", "release axis Horizontal2", "wait 1");
			Assert.InRange(Vector3.Angle(body.forward, Heading), 45f, 180f);
			Do("key V", "wait 2");
			Near(body.forward, Heading);
			Do("hold axis Horizontal2 -1", "wait 0.3", "release axis Horizontal2", "wait 1");
			Assert.InRange(Vector3.Angle(body.forward, Heading), 45f, 180f);
			Do("click CameraButton", "wait 2");
			Near(body.forward, Heading);

			Do("key JoystickButton2", "hold axis LJ_Horizontal 1", "hold axis RJ_Horizontal -1", "wait 0.1");
			Assert.True(Shown("MovementAxesPanel"));
			Assert.Equal(new Vector2(100f, 0f), Get<RectTransform>("MovementJoystick/Knob").anchoredPosition);
			Assert.Equal(new Vector2(-100f, 0f), Get<RectTransform>("AimJoystick/Knob").anchoredPosition);
		}

		/// <summary>
		/// Touch mode's controls, dragged with the pointer: the movement stick (centre 200, 200),
		/// the aim stick (1080, 200) and the swipe area (640, 460).
		/// </summary>
		[Fact]
		public void TouchSticksWalkAimAndFireASwipeTurnsTheCameraAndKHidesThem()
		{
			Play(1, 0);
			CharacterHealth barrel = Get<CharacterHealth>("Barrel");
			Do("hold mouse 200 200", "wait 0.1", "hold mouse 200 300", "wait 1", "release mouse", "wait 0.5");
			Assert.Equal(4f, Player.z, 0);
			Do("hold mouse 1080 200", "wait 0.1", "hold mouse 1080 300", "wait 0.3", "release mouse");
			Assert.Equal(0f, barrel.Health);
			Vector3 heading = Heading;
			Do("hold mouse 640 460", "wait 0.1", "hold mouse 650 460", "wait 1", "release mouse");
			Assert.InRange(Vector3.Angle(heading, Heading), 30f, 90f);

			Vector3 at = Player;
			Do("key K", "hold mouse 200 200", "wait 0.1", "hold mouse 200 300", "wait 1", "release mouse");
			Assert.Equal(at, Player);
			Walk(1f);
			Assert.Equal(4f, (Player - at).magnitude, 0);
		}

		static string Style()
		{
			return typeof(CameraController).GetField("_characterCameraType", BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(Camera.main.GetComponent<CameraController>()).ToString();
		}

		[Fact]
		public void CameraFollowsCyclesAndPicksStylesLooksAtAPointAndFliesFree()
		{
			Play(1, 0);
			Transform camera = Camera.main.transform;
			Vector3 start = camera.position;
			Do("key K");
			Walk(2f);
			Do("wait 2");
			Assert.Equal(start.z + 8f, camera.position.z, 0);
			string styles = Style();
			for (int i = 0; i < 4; i++)
			{
				Do("key Alpha2");
				styles += " " + Style();
			}
			Assert.Equal("Default Follow2 Follow3 Follow Default", styles);
			string[] buttons = { "CameraTopDownButton", "CameraFollowButton", "CameraFollow2Button", "CameraDefaultButton", "CameraToggleFar", "CameraToggleNear" };
			styles = "";
			foreach (string button in buttons)
			{
				Do("click " + button);
				styles += Style() + " ";
			}
			Assert.Equal("Follow3 Follow Follow2 Default Follow2 Default ", styles);

			Vector3 point = new Vector3(20f, 0f, 8f);
			Get<CameraManager>("CameraManager").SetCameraLookAt(point, 30f, 10f);
			Do("wait 3");
			Near(point - camera.position, camera.forward);
			Assert.Equal(30f, Camera.main.fieldOfView, 0);

			// Free flight: the device stand-in gives no motion, so the camera stays as the player walks.
			Do("click CameraDefaultButton", "key Alpha1");
			Vector3 free = camera.position;
			Walk(1f);
			Do("wait 1");
			Assert.Equal(free, camera.position);
			Do("key Alpha1", "wait 2");
			Assert.Equal(Player.z - 6.7f, camera.position.z, 0);
		}

		/// <summary>
		/// The training's first path: from (20, 20, 50), after 0.5 s, 40 m to (-20, 20, 50) in 2 s.
		/// </summary>
		[Fact]
		public void CutScenePathMovesTheCameraThroughItsNodesThenCompletes()
		{
			Play(0, 0);
			Transform camera = Camera.main.transform;
			CameraManager manager = Get<CameraManager>("CameraManager");
			Assert.Equal(new Vector3(20f, 20f, 50f), camera.position);
			Assert.True(manager.IsMovingVia);
			Do("wait 1.5");
			Assert.InRange(camera.position.x, -19f, 19f);
			Do("wait 1.2");
			Assert.Equal(new Vector3(-20f, 20f, 50f), camera.position);
			Assert.False(manager.IsMovingVia);
			Do("wait 0.5");
			Assert.StartsWith("Welcome back Ace.", Text("BottomPopupMessage"));

			// A path started from the first one's onComplete is still moving, and then completes.
			CutSceneNode[] nodes = Find("CutScenePath1").GetComponentsInChildren<CutSceneNode>();
			manager.MoveCameraVia(nodes, false, () => manager.MoveCameraVia(nodes, false));
			Do("wait 2.7");
			Assert.True(manager.IsMovingVia);
			Do("wait 2.7");
			Assert.False(manager.IsMovingVia);
		}

		/// <summary>
		/// Harbor, the last level of its season, with objective 0 done in an earlier run (passed
		/// twice), then Outpost, whose next season is coming soon. Passing at once completes the
		/// time objective.
		/// </summary>
		[Fact]
		public void PassMedalCountsKeptObjectivesAndNextLevelCrossesSeasonsUntilComingSoon()
		{
			Play(1, 1, 0);
			Do("call Level PassMission");
			Assert.Equal(new[] { true, false, true }, LevelData(1, 1).objectivesCompleted);
			Assert.Equal(LevelSelectButton.ButtonStatus.Silver, LevelData(1, 1).lockStatus);
			Assert.Equal(EnvironmentLock.LockStatus.Unlocked, Missions.environments[2].lockStatus);
			Assert.Equal(LevelSelectButton.ButtonStatus.Unlocked, LevelData(2, 0).lockStatus);
			Assert.Equal(2, Missions.activeEnvironment);
			Salary(1500f);

			// Restart plays Harbor again although the pass selected the next season.
			Do("wait 4", "click RestartButton", "wait 1");
			Assert.Equal("City2", Scene());
			Do("call Level PassMission", "wait 4", "click NextButton", "wait 1");
			Assert.Equal("Desert1", Scene());
			Do("call Level PassMission");
			Assert.Equal("MedalBronze", Sprite("Badge"));
			Assert.Equal(LevelSelectButton.ButtonStatus.Bronze, LevelData(2, 0).lockStatus);
			Assert.Equal(EnvironmentLock.LockStatus.ComingSoon, Missions.environments[3].lockStatus);
			Assert.Equal(LevelSelectButton.ButtonStatus.Locked, LevelData(3, 0).lockStatus);
			Assert.Equal(2, Missions.activeEnvironment);
			Assert.Equal(0, Missions.ActiveEnvironementData.activeLevel);
			Salary(5000f);
		}

		/// <summary>
		/// Downtown: from z = 9 the barrel 5 m ahead kills the player.
		/// </summary>
		[Fact]
		public void DecliningTheReviveFailsTheMissionAndKeepsNothing()
		{
			Play(1, 0);
			Do("key K");
			Walk(2.25f);
			Shoot(0.5f);
			Do("click NoThanksButton");
			Assert.Equal("MISSION   FAILED", Text("GameoverTitle"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("ObjectiveNormal ObjectiveNormal ObjectiveNormal", Icons("GameoverObjectiveIcon"));
			Assert.Equal(new bool[3], LevelData(1, 0).objectivesCompleted);
			Assert.Equal(LevelSelectButton.ButtonStatus.Unlocked, LevelData(1, 0).lockStatus);
			Assert.Equal(LevelSelectButton.ButtonStatus.Locked, LevelData(1, 1).lockStatus);
			Assert.Equal(0, Missions.ActiveEnvironementData.activeLevel);
			Assert.Equal(0f, GameData.Instance.Salary);
		}
	}
}
