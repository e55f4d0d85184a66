/*
 * Wraps the trigger rule list in a serializable object. The list starts empty and is reachable
 * only within the assembly, through the internal rules property.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [System.Serializable]
        public class TriggerListContainer
        {
            [SerializeField]
            private List<TriggerRule> m_Rules = new List<TriggerRule>();

            public TriggerListContainer()
            {
            }

            internal List<TriggerRule> rules
            {
                get { return m_Rules; }
                set { m_Rules = value; }
            }
        }
    }
}
