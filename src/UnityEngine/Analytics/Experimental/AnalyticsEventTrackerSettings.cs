/*
 * Holds the shared, read-only upper limits on parameters per event and on trigger rules.
 */
using UnityEngine.Analytics;
using UnityEngine.Analytics.Experimental.Tracker;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        public static class AnalyticsEventTrackerSettings
        {
            public static readonly int paramCountMax = 10;
            public static readonly int triggerRuleCountMax = 5;
        }
    }
}
