/*
 * Wraps the list of event parameters in a serializable object so it can be stored as one field.
 * The list starts empty, and the setter replaces the whole list, so references taken earlier keep
 * the old one.
 */
using System.Collections.Generic;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [System.Serializable]
        public class AnalyticsEventParamListContainer
        {
            [SerializeField] private List<AnalyticsEventParam> m_Parameters = new List<AnalyticsEventParam>();

            public AnalyticsEventParamListContainer()
            {
            }

            public List<AnalyticsEventParam> parameters
            {
                get { return m_Parameters; }
                set { m_Parameters = value; }
            }
        }
    }
}
