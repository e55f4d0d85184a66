using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace CommandoX
{
	/// <summary>
	/// Shows rewarded video ads through the ad service and reports how each one ended.
	/// </summary>
	[AddComponentMenu("CommandoX/General/ADs Manager")]
	public class ADsManager : DortaTix.Singleton<ADsManager>
	{
		[SerializeField]
		private string _rewardedVideoPlacementId = "rewardedVideo";

		/// <summary>
		/// The callback gets the result once the ad has closed; it may run before this returns.
		/// </summary>
		public void ShowRewardedVideo(Action<ADShowResult> callback)
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = (ShowResult result) => callback(ToADShowResult(result));
			Advertisement.Show(_rewardedVideoPlacementId, options);
		}

		private static ADShowResult ToADShowResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Finished:
					return ADShowResult.Finished;
				case ShowResult.Skipped:
					return ADShowResult.Skipped;
				default:
					return ADShowResult.Failed;
			}
		}
	}
}
