using System;
using System.Globalization;
using System.IO;
using CommandoX;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test gets a fresh engine and its own data folder (progress and PlayerPrefs), and plays
	/// the example's scenes with the player's typed commands.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataPath;

		protected GameTest()
		{
			DataPath = Path.Combine(Path.GetTempPath(), "commandox-tests", Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
			Environment.SetEnvironmentVariable("ADS_RESULT", null);
			EngineHost.Reset();
		}

		/// <summary>
		/// Starts the game as the program does and waits past the splash; unless firstRun, the
		/// tutorial counts as done so the menu stays.
		/// </summary>
		protected void StartGame(bool firstRun = false)
		{
			if (!firstRun)
				PlayerPrefs.SetInt("TutorialFirstRun", 1);
			Game.Start();
			Do("wait 6");
		}

		/// <summary>
		/// A restart of the program: the game leaves the screen, then everything is built anew
		/// from the files on disk.
		/// </summary>
		protected void Restart()
		{
			EngineHost.SendApplicationFocus(false);
			EngineHost.Reset();
			Game.Start();
			Do("wait 6");
		}

		/// <summary>
		/// Starts the game, selects the level in the mission data as the menu does (with objectives
		/// done in earlier runs) and loads its scene; returns what the load printed.
		/// </summary>
		protected string Play(int environment, int level, params int[] done)
		{
			StartGame();
			Missions.activeEnvironment = environment;
			Missions.ActiveEnvironementData.activeLevel = level;
			foreach (int i in done)
				Missions.ActiveEnvironementData.ActiveLevel.objectivesCompleted[i] = true;
			return Printed("load " + Missions.ActiveEnvironementData.ActiveLevel.sceneName, "wait 0.1");
		}

		protected static MissionSelectionData Missions
		{
			get { return SavegameManager.Instance.userData.missionSelectionData; }
		}

		protected static void Do(params string[] commands)
		{
			foreach (string command in commands)
			{
				Assert.True(Commands.Execute(command), command);
				// A script that throws, or logs an error, fails the job.
				Assert.Empty(EngineHost.Errors);
			}
		}

		protected static GameObject Find(string name)
		{
			return Commands.FindObject(name);
		}

		protected static T Get<T>(string name) where T : Component
		{
			return Find(name).GetComponent<T>();
		}

		/// <summary>
		/// What the commands printed (logs, ads, sounds).
		/// </summary>
		protected static string Printed(params string[] commands)
		{
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try { Do(commands); }
			finally { Console.SetOut(console); }
			return printed.ToString();
		}

		protected static string Text(string name)
		{
			return Get<Text>(name).text;
		}

		protected static string Sprite(string name)
		{
			return Get<Image>(name).sprite.name;
		}

		/// <summary>
		/// The open popup's title and content, or null when none is open.
		/// </summary>
		protected static string Popup()
		{
			return Find("PopupDialog").activeInHierarchy ? Text("PopupTitle") + ": " + Text("PopupContent") : null;
		}

		/// <summary>
		/// The salary is stored with a random float offset, so it comes back within rounding.
		/// </summary>
		protected static void Salary(float expected)
		{
			Assert.Equal(expected, GameData.Instance.Salary, 0.05);
		}

		protected static string Scene()
		{
			return SceneManager.GetActiveScene().name;
		}

		protected static string Wait(float seconds)
		{
			return "wait " + seconds.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Holds the left stick forward (or back) for a while.
		/// </summary>
		protected static void Walk(float seconds, int direction = 1)
		{
			Do("hold axis Vertical " + direction, Wait(seconds), "release axis Vertical");
		}

		/// <summary>
		/// Holds the aim stick (straight ahead unless told) with fire down.
		/// </summary>
		protected static void Shoot(float seconds, string aim = "Vertical2 1")
		{
			Do("hold axis " + aim, "hold mouse", Wait(seconds), "release mouse", "release axis " + aim.Split(' ')[0]);
		}

		public void Dispose()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("ADS_RESULT", null);
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}
}
