namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        /// <summary>
        /// Base of the event payloads; it has no members yet.
        /// </summary>
        [System.Serializable]
        public class StandardEventPayload
        {
        }
    }
}
