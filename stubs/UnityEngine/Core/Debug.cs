// Stand-in for the game engine's Debug log: writes to the console; errors are prefixed and kept in EngineHost.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message != null ? message.ToString() : "Null"; }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }

		public static void LogError(object message)
		{
			EngineHost.Errors.Add(Text(message));
			Console.WriteLine("Error: " + Text(message));
		}

		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception exception)
		{
			EngineHost.Errors.Add(exception.ToString());
			Console.WriteLine("Exception: " + exception);
		}
	}
}
