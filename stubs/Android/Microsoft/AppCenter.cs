// Stand-in for Microsoft.AppCenter (AppCenter, Analytics, Crashes): sends nothing; tracked events stay in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>Stand-in only: the services passed to Start.</summary>
        public static List<Type> StartedServices { get; } = new List<Type>();

        public static void Start(string appSecret, params Type[] services) => StartedServices.AddRange(services);
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>Stand-in only: every tracked event, kept in memory instead of being sent.</summary>
        public static List<(string Name, IDictionary<string, string> Properties)> TrackedEvents { get; } =
            new List<(string, IDictionary<string, string>)>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (TrackedEvents)
            {
                TrackedEvents.Add((name, properties));
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>Crash reports are not collected: nothing is sent from here.</summary>
    public static class Crashes
    {
    }
}
