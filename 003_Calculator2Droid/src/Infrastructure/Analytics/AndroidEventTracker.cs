/*
 * Forwards each tracked event name and its optional string properties straight to App Center
 * Analytics, with no filtering or buffering.
 */
using System.Collections.Generic;
using Calculator2.Infrastructure.Analytics;

namespace Calculator2.Droid.Infrastructure.Analytics {

internal class AndroidEventTracker : IEventTracker {

    public void TrackEvent(string eventName,
        IDictionary<string, string> eventProperties = null) {
        Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, eventProperties);
    }

}

}
