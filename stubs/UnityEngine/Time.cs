// Stand-in for the Unity 4 engine's Time: scaled and unscaled clocks advanced by the frame loop (Engine).
namespace UnityEngine {
	public static class Time {
		static float frameDelta;
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; }
		/// <summary>
		/// Moves only in BeginFrame, by the delta handed in, so it stays the same within a frame,
		/// whereas Unity reads the real clock on each call.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float unscaledDeltaTime { get; private set; }

		public static float timeScale {
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Reset() {
			deltaTime = 0f;
			time = 0f;
			fixedTime = 0f;
			fixedDeltaTime = 0.02f;
			realtimeSinceStartup = 0f;
			timeSinceLevelLoad = 0f;
			frameCount = 0;
			unscaledDeltaTime = 0f;
			scale = 1f;
		}

		internal static void BeginFrame(float realDelta) {
			frameCount++;
			unscaledDeltaTime = realDelta;
			realtimeSinceStartup += realDelta;
			frameDelta = realDelta * scale;
			deltaTime = frameDelta;
			time += frameDelta;
			timeSinceLevelLoad += frameDelta;
		}

		internal static void BeginFixed() {
			fixedTime += fixedDeltaTime;
			deltaTime = fixedDeltaTime;
		}

		internal static void EndFixed() {
			deltaTime = frameDelta;
		}

		internal static void LevelLoaded() {
			timeSinceLevelLoad = 0f;
		}
	}
}
