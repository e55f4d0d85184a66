// Stand-in for the game engine's Random: Range over floats, max inclusive.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();

		public static float Range(float min, float max) { return min + (max - min) * (float)(_rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
	}
}
