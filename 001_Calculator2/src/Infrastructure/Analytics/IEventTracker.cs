/*
 * Contract for recording a named analytics event, with optional string key-value properties.
 */
using System.Collections.Generic;

namespace Calculator2.Infrastructure.Analytics
{
    public interface IEventTracker
    {
        void TrackEvent(
            string eventName,
            IDictionary<string, string> eventProperties = null);
    }
}
