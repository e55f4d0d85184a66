using CommandoX;
using CoverShooter;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The training level's tutorial, played as a new player plays it.
	/// </summary>
	public class TutorialTests : GameTest
	{
		static readonly string[] ToMovement =
		{
			// Path 1, two welcome popups, path 2, HUD, objectives under the mask, the move popup;
			// K takes the sticks from the gamepad axes.
			"wait 5", "click BottomPopupButton", "wait 1", "click BottomPopupButton", "wait 4", "click BottomPopupButton",
			"wait 1.5", "click BottomPopupButton", "wait 0.5", "key K",
		};

		[Fact]
		public void TrainingTutorialPlaysFromTheFirstStartToTheMissionPassOnce()
		{
			StartGame(firstRun: true);
			Do(ToMovement);
			// To the target, then the shooting popup and three targets.
			Walk(2f);
			Do("wait 1", "click BottomPopupButton", "wait 1");
			Shoot(0.5f, "Horizontal2 -1");
			Shoot(0.5f, "Horizontal2 1");
			Shoot(0.5f, "Vertical2 -1");
			// The gate: its popup, then 3 s in its trigger; the enemy's popup; crouch.
			Do("wait 1", "click BottomPopupButton", "wait 1.5");
			Walk(4.5f);
			Do("wait 4.5", "click BottomPopupButton", "wait 2", "click BottomPopupButton", "wait 0.5", "click CrouchButton", "wait 1");
			// Within the enemy's reach: hit at 20 a shot until below half, then no more.
			Walk(2f);
			Do("wait 2");
			Assert.Equal(40f, Get<CharacterHealth>("Player").Health);
			Shoot(1f, "Vertical2 1");
			// The barrel behind, then the cash box ahead.
			Do("wait 1", "click BottomPopupButton", "wait 1");
			Shoot(1f, "Vertical2 -1");
			Do("wait 1", "click BottomPopupButton", "wait 1");
			Walk(2f);
			Assert.Equal(0, PlayerPrefs.GetInt("TutorialFirstRun"));
			Do("click BottomPopupButton", "wait 5");

			Assert.Equal(1, PlayerPrefs.GetInt("TutorialFirstRun"));
			Assert.Equal(new[] { true, true, true }, Missions.environments[0].levels[0].objectivesCompleted);
			Assert.Equal("MISSION   COMPLETED", Text("GameoverTitle"));
			Do("click MenuButton", "wait 3");
			Restart();
			Do("wait 3");
			Assert.Equal("Main", Scene());
		}

		[Fact]
		public void TutorialStepsWaitForAHalfPushedStickAndKeepTheBarrelWholeUntilItsTurn()
		{
			StartGame(firstRun: true);
			Do(ToMovement);
			// A stick under half way walks the player to the target, but the step waits.
			Do("hold axis Vertical 0.3", "wait 6", "release axis Vertical", "wait 1");
			Assert.True(Get<HUDObjectivePanel>("ObjectivePanel").GetObjectiveStatus(0));
			Assert.False(Find("BottomPopupText").activeInHierarchy);
			Do("hold axis Vertical 1", "wait 0.2", "release axis Vertical", "wait 0.5");
			Assert.True(Find("BottomPopupText").activeInHierarchy);
			Assert.StartsWith("Next task is target practice.", Text("BottomPopupMessage"));
			// Shot during target practice, the barrel ahead takes no damage.
			Do("click BottomPopupButton", "wait 1");
			Shoot(1f, "Vertical2 1");
			Assert.Equal(30f, Get<CharacterHealth>("Barrel").Health);
			Assert.Equal(100f, Get<CharacterHealth>("Player").Health);
		}

		[Fact]
		public void ABottomPopupShownFromAHideCallbackRunsItsOwnCallback()
		{
			Play(1, 0);
			bool secondHidden = false;
			HUDGeneralFunctions.Instance.ShowBottomPopupText("First", hideCallback: () =>
				HUDGeneralFunctions.Instance.ShowBottomPopupText("Second", hideCallback: () => secondHidden = true));
			Do("click BottomPopupButton", "wait 0.1");
			Assert.Equal("Second", Text("BottomPopupMessage"));
			Do("click BottomPopupButton", "wait 0.1");
			Assert.True(secondHidden);
			Assert.False(Find("BottomPopupText").activeInHierarchy);
		}
	}
}
