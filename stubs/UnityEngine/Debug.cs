// Stand-in for UnityEngine's Debug: messages go to Player.LogWriter (Log only when Player.LogMessages is set).
namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			if (Player.LogWriter != null)
				Player.LogWriter.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message)
		{
			if (Player.LogMessages)
				Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}
	}
}
