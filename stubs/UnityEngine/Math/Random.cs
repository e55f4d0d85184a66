// Stand-in for the game engine's Random: a seeded generator; Range with int max exclusive, float max inclusive.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float)(_rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
	}
}
