// Stand-in for Plugin.CurrentActivity: the activity in front is the one the device runs.
using Android.App;
using Android.Runtime;

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    public interface ICurrentActivity
    {
        Activity Activity { get; }
    }

    internal sealed class CurrentActivityImplementation : ICurrentActivity
    {
        public Activity Activity => Device.CurrentActivity;
    }
}
