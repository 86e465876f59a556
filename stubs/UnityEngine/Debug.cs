// Stand-in for UnityEngine.Debug: prints what the game logs to stdout.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine("ERROR: " + message);
		}

		public static void LogException(System.Exception exception)
		{
			System.Console.WriteLine("EXCEPTION: " + exception);
		}
	}
}
