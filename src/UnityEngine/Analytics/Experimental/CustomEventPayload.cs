/*
 * Declares a payload type whose body adds only a parameterless constructor to
 * StandardEventPayload.
 */
namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        public class CustomEventPayload : StandardEventPayload
        {
            public CustomEventPayload()
            {
            }
        }
    }
}
