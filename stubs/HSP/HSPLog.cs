// Stand-in for the HSP SDK's NE.Hsp.HSPLog (not in the tree): the SDK's debug log. A line is
// written through the engine's Debug.Log when the level set by HSPCore.CreateInstance lets debug
// output through.
namespace NE.Hsp
{
	public static class HSPLog
	{
		public static string ComponentName { get; set; }

		public static LogLevelType LogLevel { get; set; } = LogLevelType.ERROR;

		public static void Debug(string message)
		{
			if (LogLevel == LogLevelType.DEBUG) {
				UnityEngine.Debug.Log("[" + ComponentName + "] " + message);
			}
		}
	}
}
