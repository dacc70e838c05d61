// Stand-in for the Unity engine: Time, on a clock that the player advances a fixed step per frame.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The fixed step of the stand-in clock, in seconds.</summary>
		public const float Step = 1f / 30f;
		static float s_levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += Step;
		}
		internal static void OnLevelLoaded() { s_levelLoadTime = time; }
		// A fresh run in the same process: the clock goes on (times the game keeps in static fields stay in the past).
		internal static void Reset() { timeScale = 1f; s_levelLoadTime = time; }
	}
}
