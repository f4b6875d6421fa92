// Stand-in for the Unity engine: Time and Debug.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)timeD; } }
		internal static double timeD;
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			// deltaTime is not capped here; Unity limits it to Time.maximumDeltaTime.
			deltaTime = dt * timeScale; timeD += deltaTime;
		}
		internal static void Reset() { timeD = deltaTime = unscaledDeltaTime = 0f; timeScale = 1f; frameCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { System.Console.Error.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { System.Console.Error.WriteLine(message ?? "Null"); }
		public static void LogException(System.Exception exception) { System.Console.Error.WriteLine(exception); }
	}
}
