// Part of the stand-in for the game engine's scripting API: log lines, written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception exception) { Log(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
	}
}
