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
		internal double waitUntil; // for WaitForSeconds, on the scaled clock
		internal int frame;        // the frame it last ran in: it resumes in a later one

		internal Coroutine() { }
	}

	/// <summary>Waits this many seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// <summary>Waits this many seconds of unscaled time (still runs when timeScale is 0).</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double until = -1;
		public float waitTime { get; set; }

		public WaitForSecondsRealtime(float time) { waitTime = time; }

		public override bool keepWaiting
		{
			get
			{
				if (until < 0) until = Time.unscaled + waitTime;
				if (Time.unscaled + 1e-6 < until) return true;
				until = -1;
				return false;
			}
		}

		public override void Reset() { until = -1; }
	}
}
