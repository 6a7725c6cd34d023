// Stand-in for the Unity engine: the log, written to Host.log (standard output by default).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }

		static void Write(string prefix, object message)
		{
			if (Host.log != null) Host.log(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
