namespace DortaTix
{
	/// <summary>
	/// Easing curves from start to end for a value running from 0 to 1.
	/// </summary>
	public static class EasingEquations
	{
		public delegate float EasingFunction(float start, float end, float value);

		public static float linear(float start, float end, float value)
		{
			return start + (end - start) * value;
		}

		public static float easeOutQuad(float start, float end, float value)
		{
			end -= start;
			return -end * value * (value - 2) + start;
		}

		public static EasingFunction GetEasingFunction(EaseType easeType)
		{
			switch (easeType)
			{
				case EaseType.easeOutQuad:
					return easeOutQuad;
				default:
					return linear;
			}
		}
	}
}
