// Stand-in for the game engine's Application paths: data lives under GAME_DATA_PATH, else ~/.local/share/commandox.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The environment variable GAME_DATA_PATH if set, else ~/.local/share/commandox (created).</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "commandox");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The game's data folder: "Assets" inside persistentDataPath (created).</summary>
		public static string dataPath
		{
			get
			{
				string path = Path.Combine(persistentDataPath, "Assets");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}
}
