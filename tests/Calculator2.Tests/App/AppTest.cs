using System;
using System.IO;
using AndroidHost;
using Plugin.InAppBilling;
using Xunit;

// The stand-in device is one per process, so the app's tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calculator2.Tests.App
{
    /// <summary>
    /// Starts the app through MainActivity on the device host, on its own data folder, as a first
    /// run; Restart stops it and starts it again on the same folder.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "calculator2-app-" + Guid.NewGuid().ToString("N"));

        protected AppTest()
        {
            Driver = new Driver(_data);
        }

        protected Driver Driver { get; private set; }

        protected void Restart()
        {
            Driver.Dispose();
            Driver = new Driver(_data);
        }

        public virtual void Dispose()
        {
            Driver.Dispose();
            CrossInAppBilling.TestClearPurchases();
            Directory.Delete(_data, true);
        }
    }
}
