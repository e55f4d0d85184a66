/*
 * Base for serialized members that point at a Unity object and at a dotted member path under it;
 * TrackableField walks that path.
 */
using System;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [System.Serializable]
        public abstract class TrackableProperty
        {
            [SerializeField] protected UnityEngine.Object m_Target;
            [SerializeField] protected string m_Path;

            protected TrackableProperty ()
            {
            }

        }
    }
}
