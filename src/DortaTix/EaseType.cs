namespace DortaTix
{
	/// <summary>
	/// Chosen in the inspector; EasingEquations.GetEasingFunction turns it into a curve.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeOutQuad
	}
}
