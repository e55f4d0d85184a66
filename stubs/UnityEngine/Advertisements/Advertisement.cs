// Stand-in for the ad service's Advertisement (no ads are shown): a shown ad ends at once with Finished, or with the result named by the environment variable ADS_RESULT (Skipped or Failed, any case).
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// The environment variable that picks the result of every shown ad.
        /// </summary>
        public const string ResultVariable = "ADS_RESULT";

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = ConfiguredResult();
            Debug.Log("Ad shown (" + placementId + "): " + result);
            showOptions.resultCallback(result);
        }

        private static ShowResult ConfiguredResult()
        {
            string value = Environment.GetEnvironmentVariable(ResultVariable);
            if (value != null)
            {
                value = value.Trim();
                if (string.Equals(value, "Skipped", StringComparison.OrdinalIgnoreCase))
                    return ShowResult.Skipped;
                if (string.Equals(value, "Failed", StringComparison.OrdinalIgnoreCase))
                    return ShowResult.Failed;
            }
            return ShowResult.Finished;
        }
    }
}
