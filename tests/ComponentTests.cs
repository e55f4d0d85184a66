/*
 * Drives the example's leftover components end to end: each test starts the game through GameTest,
 * runs typed commands with Do, then finds objects by name with Get and asserts on their
 * components. Pick chooses a gun through the pause panel, and Bar reads what an ammo bar shows
 * afterwards.
 */
using System.Collections.Generic;
using System.IO;
using CoverShooter;
using Example;
using UnityEngine;
using UnityEngine.Analytics.Experimental.Tracker;
using UnityEngine.UI;
using Xunit;
using PropertyType = UnityEngine.Analytics.Experimental.Tracker.ValueProperty.PropertyType;

namespace Tests
{
	/// <summary>
	/// The remaining components: gun picks, map capture, the click popup test and the analytics
	/// event parameters.
	/// </summary>
	public class ComponentTests : GameTest
	{
		static string Bar(string name)
		{
			// A bar with no Name label gives null instead of throwing, and the empty-slot check
			// relies on that.
			Text gun = Get<AmmoBar>(name).Name;
			return gun != null ? gun.text : null;
		}

		/// <summary>
		/// A gun picked in the pause panel; the HUD's bars show it once the game runs again.
		/// </summary>
		static void Pick(int gun)
		{
			Do("click PauseButton", "wait 0.5", "click Gun" + gun + "Button", "click ResumeButton", "wait 0.5");
		}

		[Fact]
		public void GunPicksFillTheTwoAmmoBarSlotsInTurn()
		{
			StartGame();
			Do("load City1", "wait 1");
			Pick(3);
			Assert.Equal("Shotgun", Bar("MainGunBar"));
			Assert.Null(Bar("SecondaryGunBar"));
			Pick(5);
			Assert.Equal("Shotgun", Bar("MainGunBar"));
			Assert.Equal("Minigun", Bar("SecondaryGunBar"));
			Assert.Same(Get<AmmoBar>("Gun5Button").Target, Get<AmmoBar>("SecondaryGunBar").Target);
			// With both slots full, the third pick goes back to the main slot, so picks fill the
			// slots in turn.
			Pick(2);
			Assert.Equal("Rifle", Bar("MainGunBar"));
			Assert.Equal("Minigun", Bar("SecondaryGunBar"));
		}

		[Fact]
		public void MapCaptureHidesCameraAndCanvasesForAFrameAndWritesTheMap()
		{
			StartGame();
			Do("load City1", "wait 1");
			GameObject camera = Camera.main.gameObject;
			// These are collected while all canvases are active, so the same objects can be
			// checked both hidden and shown again.
			Canvas[] canvases = Object.FindObjectsOfType<Canvas>();
			Assert.NotEmpty(canvases);
			// Within the key's own frame, the camera and canvases are already off and the map
			// image already sits in the test's data folder.
			Do("key M");
			Assert.False(camera.activeSelf);
			Assert.All(canvases, c => Assert.False(c.gameObject.activeSelf));
			Assert.True(File.Exists(Path.Combine(DataPath, "Map", "City1____X0_Z30_Size60.png")));
			// One more engine frame restores them.
			EngineHost.RunFrame(Commands.Frame);
			Assert.True(camera.activeSelf);
			Assert.All(canvases, c => Assert.True(c.gameObject.activeSelf));
		}

		[Fact]
		public void ClickTestShowsARisingPopupAtTheClickAndWipesPlayerPrefs()
		{
			StartGame();
			Assert.True(PlayerPrefs.HasKey("TutorialFirstRun"));
			Do("load ClickTest");
			Assert.False(PlayerPrefs.HasKey("TutorialFirstRun"));
			// The popup spawns at the tap, at x 400 within one unit and y between 300 and 320,
			// then rises more than 100 units.
			Do("tap 400 300");
			Text popup = Get<Text>("PopUpText(Clone)");
			Assert.Equal("5100", popup.text);
			Vector3 start = popup.transform.position;
			Assert.Equal(400f, start.x, 1);
			Assert.InRange(start.y, 300f, 320f);
			Do("wait 1");
			Assert.True(popup.transform.position.y > start.y + 100f);
		}

		[Fact]
		public void EventParamsReadTheStaticStringTrimmedOrTheTargetsMemberPath()
		{
			StartGame();
			Do("load EventParams", "wait 0.1");
			List<AnalyticsEventParam> p = Get<EventParamsView>("EventTracker").Parameters.parameters;
			Assert.Equal("level", p[0].name);
			Assert.Equal("City1", p[0].value);
			Assert.Equal("True", p[1].value);
			Assert.Equal("(-200.00, 100.00, 0.00)", p[2].value);
			Assert.True(p[2].valueProperty.IsValid());
			Assert.False(p[3].valueProperty.IsValid());
			// Parameter 1 reads its target live, so toggling sound turns its value from True to
			// False.
			Do("click SoundToggle");
			Assert.Equal("False", p[1].value);
		}

		[Fact]
		public void EventParamValidityFollowsItsKind()
		{
			StartGame();
			Text label = Kit.Text(null, "Label", " 5 ");
			ValueProperty typed = OtherScenes.Param("n", PropertyType.Static, "", null, null).valueProperty.Set("m_ValueType", "System.Int32");
			ValueProperty disabled = OtherScenes.Param("n", PropertyType.Disabled, "x", null, null).valueProperty;
			ValueProperty field = OtherScenes.Param("n", PropertyType.Dynamic, "", label, "transform.localScale.x").valueProperty;
			ValueProperty trimmed = OtherScenes.Param("n", PropertyType.Dynamic, "", label, "text").valueProperty;
			ValueProperty unset = OtherScenes.Param("n", PropertyType.Dynamic, "static", null, null).valueProperty;
			// Traced: a fresh label's localScale.x reads 1 and its text " 5 " reads 5 once
			// trimmed. A Dynamic param with no target is invalid and null despite its static
			// string, and a path through a null parent is invalid too.
			ValueProperty noParent = OtherScenes.Param("n", PropertyType.Dynamic, "", label, "transform.parent.name").valueProperty;
			Assert.True(typed.IsValid());
			Assert.False(disabled.IsValid());
			Assert.Equal("1", field.propertyValue);
			Assert.Equal("5", trimmed.propertyValue);
			Assert.False(unset.IsValid());
			Assert.Null(unset.propertyValue);
			Assert.False(noParent.IsValid());
			Assert.Null(noParent.propertyValue);
			Object.Destroy(label.gameObject);
			// Once the destroy takes effect, the param whose target is gone turns invalid and
			// null.
			Do("wait 0.1");
			Assert.False(trimmed.IsValid());
			Assert.Null(trimmed.propertyValue);
		}
	}
}
