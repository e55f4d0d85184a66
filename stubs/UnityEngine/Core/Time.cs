// Stand-in for the game engine's Time: a simulated clock advanced by EngineHost frames (no real-time waiting).
namespace UnityEngine
{
	public static class Time
	{
		internal static double scaled, unscaled, fixedClock;
		internal static float delta, unscaledDelta;
		internal static bool inFixedStep;

		/// <summary>Scaled seconds since start (the fixed clock inside FixedUpdate).</summary>
		public static float time { get { return (float)(inFixedStep ? fixedClock : scaled); } }
		/// <summary>Scaled length of this frame (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		internal static int frameCount;

		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDelta = seconds;
			delta = seconds * timeScale;
			unscaled += seconds;
			scaled += delta;
		}

		internal static void Reset()
		{
			scaled = unscaled = fixedClock = 0;
			delta = unscaledDelta = 0f;
			inFixedStep = false;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
