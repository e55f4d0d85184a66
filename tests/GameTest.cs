using System;
using System.IO;
using Example;
using UnityEngine;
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

		protected static void Do(params string[] commands)
		{
			foreach (string command in commands)
				Assert.True(Commands.Execute(command), command);
		}

		protected static GameObject Find(string name)
		{
			return Commands.FindObject(name);
		}

		protected static T Get<T>(string name) where T : Component
		{
			return Find(name).GetComponent<T>();
		}

		public void Dispose()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("ADS_RESULT", null);
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}
}
