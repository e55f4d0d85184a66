namespace CommandoX
{
	/// <summary>
	/// How a rewarded ad ended. Only Finished earns the reward.
	/// </summary>
	public enum ADShowResult
	{
		Finished,
		Skipped,
		Failed
	}
}
