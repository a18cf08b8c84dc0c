// Stand-in for Unity's engine (UnityEngine): Time, the game clock (1/60 s a frame, scaled by timeScale). Not Unity's code.
namespace UnityEngine {
	public static class Time {
		public const float frameTime = 1f / 60f;
		static float scale = 1f;
		static double clock, unscaledClock;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		internal static void Advance(){
			// Every frame lasts exactly 1/60 s here, unlike Unity, whose deltaTime measures real
			// frame time.
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * scale;
			clock += 1.0 / 60.0 * scale;
			unscaledClock += 1.0 / 60.0;
			time = (float)clock;
			unscaledTime = (float)unscaledClock;
		}
		internal static void Reset(){
			scale = 1f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0f;
			clock = unscaledClock = 0.0;
		}
	}
}
