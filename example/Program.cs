using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	/// <summary>
	/// The game's start: every scene registered, "Splash" loaded at the end of the next frame.
	/// Tests call it after EngineHost.Reset(), which forgets the scenes.
	/// </summary>
	public static class Game
	{
		public static void Start()
		{
			Commands.QuitRequested = false;
			SceneManager.sceneLoaded += delegate (Scene scene, LoadSceneMode mode)
			{
				Console.WriteLine("Scene loaded: " + scene.name + (mode == LoadSceneMode.Additive ? " (additive)" : ""));
			};
			MenuScenes.Register();
			LevelScenes.Register();
			OtherScenes.Register();
			SceneManager.LoadScene("Splash");
		}
	}

	/// <summary>
	/// The game as a player runs it: starts, then reads one command a line from standard input
	/// (see Commands) until quit or the end of input, when the game loses focus.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Game.Start();
			EngineHost.RunFrame(Commands.Frame);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Commands.Execute(line);
				if (Commands.QuitRequested)
					return 0;
			}
			EngineHost.SendApplicationFocus(false);
			return 0;
		}
	}
}
