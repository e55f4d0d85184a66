// Stand-in for the game engine's coroutine handle and yield instructions (waits run on the simulated clock).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>A running coroutine; yield it to wait until it finishes.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;   // what the routine yielded last
		internal double waitUntil; // for WaitForSeconds on the scaled clock, WaitForSecondsRealtime on the unscaled
		internal int frame;        // the frame it last ran in: it resumes in a later one

		internal Coroutine() { }
	}

	/// <summary>Waits this many seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits this many seconds of unscaled time (still runs when timeScale is 0).</summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
}
