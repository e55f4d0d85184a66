namespace DortaTix
{
	public static class FloatExtensions
	{
		/// <summary>
		/// "+" for zero and above, "-" below zero.
		/// </summary>
		public static string SignString(this float value)
		{
			return value < 0f ? "-" : "+";
		}

		public static float AbsValue(this float value)
		{
			return value < 0f ? -value : value;
		}
	}
}
