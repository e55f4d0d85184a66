using System;
using System.Linq.Expressions;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        /// <summary>
        /// Pairs a scene object with a method path; both are set only through serialization.
        /// </summary>
        [System.Serializable]
        public class TrackableTrigger
        {
            [SerializeField]
            private GameObject m_Target;

            [SerializeField]
            private string m_MethodPath;

            public TrackableTrigger()
            {
            }
        }

        /// <summary>
        /// Has no members yet.
        /// </summary>
        public class TriggerMethod
        {
            public TriggerMethod()
            {
                
            }            
        }

        /// <summary>
        /// One rule of a trigger's rule list; it has no members yet.
        /// </summary>
        [System.Serializable]
        public class TriggerRule
        {
        }
    }
}
