// Stand-in for Unity's engine: Time, a virtual clock advanced by EngineHost.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}
}
