/*
 * Tests for play inside a level. Each one enters a level with Play, by season and level, or
 * through the menu with PlayDowntown, and sends "key K" before moving. It then moves with Walk and
 * the held Vertical axis, and fires with Shoot. Sound and music events are checked in the log
 * captured by Printed, and world results through object positions, health, image fills and which
 * objects are active or gone.
 */
using System;
using System.Linq;
using CommandoX;
using CoverShooter;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Playing a level: doors, cash, barrels, health, enemies, map and laser sight. City levels lie
	/// along +Z: barrel 14, enemies 24 and 50 (58), door trigger 28..35, gate 36, cash box 44.
	/// </summary>
	public class WorldTests : GameTest
	{
		/// <summary>
		/// Downtown through the menu, with (ad watched) or without a health pack.
		/// </summary>
		static void PlayDowntown(bool healthPack)
		{
			// The first click skips the wait the menu tests use after RightButton. Watching the ad
			// leaves the health pack filled, while the next button leaves it empty.
			Do("click RightButton", "click Downtown", "click PlayButton", "wait 1",
				healthPack ? "click LoadingWatchADButton" : "click LoadingNextButton", "wait 4", "key K");
		}

		static float Health(string name)
		{
			// Health of the CharacterHealth on the named object.
			return Get<CharacterHealth>(name).Health;
		}

		static float Fill(string name)
		{
			// Fill amount of the Image on the named object.
			return Get<Image>(name).fillAmount;
		}

		[Fact]
		public void StandingInTheDoorTriggerDrainsTheFillThenOpensTheDoorsAndLeavingClosesThem()
		{
			Play(1, 0);
			Do("key K");
			// Eight seconds of holding forward bring the player into the door trigger and start
			// the timer sound. The fill has drained to 0.2–0.45 by then.
			string timer = Printed("hold axis Vertical 1", "wait 8", "release axis Vertical", "wait 1");
			Assert.Contains("[sound] Play_Timer (DoorTrigger)", timer);
			Assert.InRange(Fill("DoorFill/Fill"), 0.2f, 0.45f);
			string opened = Printed("wait 2.5");
			Assert.Contains("Stop_Timer", opened);
			Assert.Contains("Play_WarehouseDoor", opened);
			Assert.False(Find("DoorFill").activeSelf);
			// Once open, the sliding door has moved from x -1.5 to -4.5 and the rotating door has
			// turned to 90 degrees; stepping back out of the trigger reverses both.
			Assert.Equal(-4.5f, Find("SlidingDoor").transform.localPosition.x, 2);
			Assert.Equal(90f, Find("RotatingDoor").transform.localEulerAngles.y, 1);
			Assert.True(Get<DoorTrigger>("DoorTrigger").IsDoorOpen);
			Walk(2f, -1);
			Do("wait 2");
			Assert.Equal(-1.5f, Find("SlidingDoor").transform.localPosition.x, 2);
			Assert.Equal(0f, Find("RotatingDoor").transform.localRotation.eulerAngles.y, 1);
			Assert.False(Get<DoorTrigger>("DoorTrigger").IsDoorOpen);
		}

		[Fact]
		public void ADoorWithoutAutoCloseStaysOpenAndAnUnfinishedCountdownStartsAgain()
		{
			Play(1, 0);
			Do("key K");
			// Sets the trigger's _autoCloseOnTriggerExit field to false, so the doors should stay
			// open when the player leaves.
			Get<DoorTrigger>("DoorTrigger").Set("_autoCloseOnTriggerExit", false);
			Walk(7.5f);
			// Leaving before the countdown ends hides the fill. On return it reads 0.6–0.9, so the
			// countdown has started again.
			Walk(1f, -1);
			Assert.False(Find("DoorFill").activeSelf);
			Walk(1.25f);
			Assert.InRange(Fill("DoorFill/Fill"), 0.6f, 0.9f);
			Do("wait 3.5");
			Walk(2f, -1);
			Do("wait 2");
			Assert.True(Get<DoorTrigger>("DoorTrigger").IsDoorOpen);
			// With the doors already open, entering the trigger again plays no timer and shows no
			// fill.
			Assert.DoesNotContain("Play_Timer", Printed("hold axis Vertical 1", "wait 2", "release axis Vertical", "wait 1"));
			Assert.False(Find("DoorFill").activeSelf);
		}

		[Fact]
		public void AnEnemysCashBoxShowsWhenItDiesAndWalkingIntoItPaysAndShowsThePopup()
		{
			StartGame();
			PlayDowntown(false);
			float salary = GameData.Instance.Salary;
			Assert.False(Find("Enemy1Cash").activeSelf);
			Shoot(1.5f);
			// Killing Enemy1 shows its cash box, and walking forward for 6.25 s reaches it.
			Assert.True(Find("Enemy1Cash").activeSelf);
			string sound = Printed("hold axis Vertical 1", "wait 6.25", "release axis Vertical");
			Assert.Contains("[sound] Play_CashBox (Enemy1Cash)", sound);
			Assert.Equal(salary + 50f, GameData.Instance.Salary, 1);
			// The salary text uses the "#,0" format, the same separators as the menu bar.
			Assert.Equal((salary + 50f).ToString("#,0"), Text("SalaryText"));
			Text popup = Get<Text>("PopUpText(Clone)");
			Assert.Equal("Cash: +50", popup.text);
			Assert.Equal(640f, popup.transform.position.x, 1);
			// After the box is collected it is no longer found, so Find throws.
			Assert.ThrowsAny<Exception>(() => Find("Enemy1Cash"));
		}

		[Fact]
		public void AShotBarrelLeavesItsWreckAndHurtsThePlayerByDistance()
		{
			Play(1, 0);
			Do("key K");
			Walk(1.75f);
			Shoot(0.2f);
			// The barrel at z 14 goes off near the player, who is left at 25. Enemy1 keeps 100,
			// and a wreck takes the barrel's place at (0, 0, 14).
			Assert.Equal(25f, Health("Player"), 1);
			Assert.Equal(100f, Health("Enemy1"));
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<Barrel>());
			Assert.Equal(new Vector3(0f, 0f, 14f), Find("BarrelWreck(Clone)").transform.position);
		}

		[Fact]
		public void TheHealthBarFollowsThePlayerAndAFilledPackHealsOnce()
		{
			StartGame();
			PlayDowntown(true);
			Walk(1.75f);
			Shoot(0.2f);
			Do("wait 1");
			// The bar's fill matches the player's 25 health, the low-health overlay is fully
			// opaque and the filled pack glows.
			Assert.Equal(0.25f, Fill("HealthFill"), 2);
			Assert.Equal(1f, Get<Image>("LowHealthOverlay").color.a);
			Assert.True(Find("HealthPackGlow").activeSelf);
			Do("click HealthPackButton", "wait 1");
			Assert.Equal(100f, Health("Player"));
			Assert.Equal(1f, Fill("HealthFill"));
			Assert.Equal(0f, Get<Image>("LowHealthOverlay").color.a);
			Assert.False(Find("HealthPackFilled").activeSelf);
			// The pack has been used, so a second click at 40 health heals nothing and the fill
			// stays at 0.4.
			Get<CharacterHealth>("Player").Health = 40f;
			Do("click HealthPackButton", "wait 0.1");
			Assert.Equal(40f, Health("Player"));
			Assert.Equal(0.4f, Fill("HealthFill"), 2);
		}

		[Fact]
		public void AnEmptyHealthPackHealsOnlyAfterAFinishedAd()
		{
			StartGame();
			PlayDowntown(false);
			Get<CharacterHealth>("Player").Health = 30f;
			string[] results = { "Skipped", "Failed" };
			string[] messages = { "AD was skipped", "AD failed to load" };
			// Each failed ad result shows its own popup and heals nothing. After the variable is
			// cleared, the next ad succeeds and heals to 100.
			for (int i = 0; i < 2; i++)
			{
				Environment.SetEnvironmentVariable("ADS_RESULT", results[i]);
				Do("click HealthPackButton", "wait 0.5");
				Assert.Equal(messages[i], Text("PopupContent"));
				Assert.Equal(30f, Health("Player"));
				Do("click PopupOKButton");
			}
			Environment.SetEnvironmentVariable("ADS_RESULT", null);
			Do("click HealthPackButton", "wait 0.5");
			Assert.Equal(100f, Health("Player"));
			Assert.False(Find("HealthPackEmpty").activeSelf);
		}

		[Fact]
		public void MusicFollowsTheAlertedEnemiesAndEachEnemyHasAHealthBar()
		{
			Assert.Contains("State_Stealth", Play(2, 0));
			Do("key K", "click PauseButton", "wait 1", "click ResumeButton", "wait 2");
			// One health bar for each of the three enemies.
			Assert.Equal(3, Find("EnemyHealthBars").GetComponentsInChildren<HUDFilledImage>().Length);
			string music = Printed("hold axis Vertical 1", "wait 10.25", "release axis Vertical");
			// CombatLight must appear in the log, and at or before CombatHeavy. If CombatHeavy
			// were missing its index would be -1 and the range check would fail.
			Assert.InRange(music.IndexOf("State_CombatLight"), 0, music.IndexOf("State_CombatHeavy"));
			Shoot(0.2f);
			Assert.Equal(50f, Health("Enemy2"));
			HUDFilledImage[] bars = Find("EnemyHealthBars").GetComponentsInChildren<HUDFilledImage>();
			// Bars are in enemy order, so only Enemy2's bar is at half after the 0.2 s burst.
			Assert.Equal(new[] { 1f, 0.5f, 1f }, bars.Select(b => b.transform.GetChild(0).GetComponent<Image>().fillAmount));
			for (int i = 0; i < 3; i++)
				Assert.Equal(Camera.main.WorldToScreenPoint(Find("Enemy" + (i + 1)).transform.position), bars[i].transform.position);
			music = Printed("hold mouse", "hold axis Vertical2 1", "wait 0.3", "release mouse", "release axis Vertical2");
			Assert.Contains("State_CombatLight", music);
			// Firing while aiming kills one enemy: the music drops back to CombatLight and one bar
			// goes away.
			Assert.Equal(2, Find("EnemyHealthBars").GetComponentsInChildren<HUDFilledImage>().Length);
			Assert.Equal(1, EnemyHolder.Instance.DeadEnemyCount);
		}

		[Fact]
		public void TheMapTurnsWithThePlayerShowsLivingEnemiesAndPointsAtTheNextCheckpoint()
		{
			Play(1, 0);
			Do("key K");
			Transform map = Find("MapImage").transform;
			Func<Transform[]> blips = () => map.GetComponentsInChildren<Transform>().Where(t => t.name == "EnemyBlip(Clone)").ToArray();
			// The map uses 5 units per world unit from the player at z 0, so enemies at z 24 and
			// 50 show at 120 and 250.
			Assert.Equal(new[] { 120f, 250f }, blips().Select(b => b.localPosition.y));
			Assert.Equal(new Vector3(0f, 70f, 0f), Find("CheckpointPointer").transform.localPosition);
			Walk(4f);
			float z = Find("Player").transform.position.z;
			// After the walk, the pointer's distance is the gap to z 24 times 5.
			Assert.Equal((24f - z) * 5f, Find("CheckpointPointer").transform.localPosition.y, 3);
			Shoot(0.5f);
			z = Find("Player").transform.position.z;
			Assert.Single(blips());
			// Only Enemy2's blip is left, placed the same way from z 50. The markers are placed at
			// a height of 50 over the objects they follow.
			Assert.Equal((50f - z) * 5f, blips()[0].localPosition.y, 3);
			Assert.Equal(new Vector3(0f, 50f, z), Find("PlayerMarker").transform.position);
			Assert.Equal(new Vector3(0f, 50f, 50f), Find("Enemy2Marker").transform.position);
			Assert.ThrowsAny<Exception>(() => Find("Enemy1Marker"));
			// Turned to face +X, the map turns with the player: the checkpoint ahead (+Z) shows on the left.
			Do("hold axis Horizontal2 1", "wait 0.2");
			float heading = Find("Player").transform.eulerAngles.y;
			Assert.InRange(heading, 45f, 135f);
			Assert.Equal(heading, map.localEulerAngles.z, 1);
			Vector3 seen = Find("Map").transform.InverseTransformPoint(Find("CheckpointPointer").transform.position);
			// Turning the map by the heading moves the point ahead to (-d·sin, d·cos). At a
			// heading of 90 degrees that gives x = -d and y = 0, to the left.
			float d = (24f - z) * 5f, turn = heading * Mathf.Deg2Rad;
			Assert.Equal(-d * Math.Sin(turn), seen.x, 1);
			Assert.Equal(d * Math.Cos(turn), seen.y, 1);
		}

		[Fact]
		public void TheLaserSightShowsWhileAimingAndEndsAtWhatItHits()
		{
			Play(1, 0);
			Do("key K");
			LineRenderer laser = Get<LineRenderer>("Lazer");
			Assert.False(laser.enabled);
			Do("hold axis Vertical2 1", "wait 0.1");
			// The sight appears only while the aim axis is held.
			Assert.True(laser.enabled);
			// The barrel's near face (z 13.25) from the gun (z 0.4); nothing behind: the gun's range.
			Assert.Equal(12.85f, laser.GetPosition(1).z, 2);
			Do("release axis Vertical2", "hold axis Vertical2 -1", "wait 0.1");
			// Aimed the other way, nothing is hit and the line ends at z 40.
			Assert.Equal(new Vector3(0f, 0f, 40f), laser.GetPosition(1));
			Do("release axis Vertical2", "wait 0.1");
			Assert.False(laser.enabled);
			// With no gun on the player, aiming no longer turns the sight on.
			Get<CharacterMotor>("Player").Gun = null;
			Do("hold axis Vertical2 1", "wait 0.1");
			Assert.False(laser.enabled);
		}
	}
}
