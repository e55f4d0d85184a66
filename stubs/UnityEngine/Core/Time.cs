// Stand-in for the game engine's Time: a simulated clock advanced by EngineHost frames (no real-time waiting).
namespace UnityEngine
{
	public static class Time
	{
		internal static double scaled, unscaled, fixedClock;
		internal static float delta, unscaledDelta;
		internal static bool inFixedStep;
		static float m_TimeScale = 1f;

		/// <summary>Scaled seconds since start (the fixed clock inside FixedUpdate).</summary>
		public static float time { get { return (float)(inFixedStep ? fixedClock : scaled); } }
		/// <summary>Scaled length of this frame (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static int frameCount;

		public static float timeScale
		{
			get { return m_TimeScale; }
			set
			{
				if (value < 0f) { Debug.LogError("Time.timeScale must be positive or zero"); value = 0f; }
				m_TimeScale = value;
			}
		}

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDelta = seconds;
			delta = seconds * m_TimeScale;
			unscaled += seconds;
			scaled += delta;
		}

		internal static void Reset()
		{
			scaled = unscaled = fixedClock = 0;
			delta = unscaledDelta = 0f;
			inFixedStep = false;
			m_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
