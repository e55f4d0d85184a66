// Stand-in for the game engine's Debug log: writes to the console; errors are prefixed and kept in EngineHost.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message != null ? message.ToString() : "Null"; }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }

		public static void LogError(object message)
		{
			string text = Text(message);
			EngineHost.Errors.Add(text);
			Console.WriteLine("Error: " + text);
		}

		public static void LogException(Exception exception)
		{
			EngineHost.Errors.Add(exception.ToString());
			Console.WriteLine("Exception: " + exception);
		}
	}
}
