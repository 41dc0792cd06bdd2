// Stand-in for Android's main looper: one UI thread that runs posted work in order, with its
// SynchronizationContext installed so awaits and ObserveOn come back to it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace AndroidHost
{
    internal sealed class Looper : SynchronizationContext, IDisposable
    {
        private const int QuietMilliseconds = 100;
        private const int MaxSettleMilliseconds = 3000;

        private static readonly PoolTaskListener PoolTasks = new PoolTaskListener();

        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly List<Exception> _errors = new List<Exception>();
        private readonly Thread _thread;
        private int _pending;
        private int _operations;
        private int _poolTasks;
        private long _lastWork = Environment.TickCount64;

        public Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        /// <summary>Runs the action on the UI thread, then settles the work it left behind.</summary>
        public void Run(Action action)
        {
            if (Thread.CurrentThread == _thread)
            {
                action();
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { action(); }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            Settle();
            ThrowErrors();
        }

        public T Run<T>(Func<T> func)
        {
            T result = default;
            Run(() => { result = func(); });
            return result;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            try
            {
                Interlocked.Increment(ref _pending);
                _queue.Add(() => d(state));
            }
            catch (InvalidOperationException)
            {
                // The device is off: late work from the thread pool is dropped.
                Interlocked.Decrement(ref _pending);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == _thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { d(state); }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
        }

        // Async void methods started on the UI thread count as pending work until they end. Rx's
        // ObserveOn reports its subscriptions as operations too, but they last as long as the
        // screen, so only the async method builder's reports count.
        public override void OperationStarted()
        {
            if (FromAsyncVoid()) { Interlocked.Increment(ref _operations); }
        }

        public override void OperationCompleted()
        {
            if (FromAsyncVoid()) { Interlocked.Decrement(ref _operations); }
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Dispose()
        {
            _queue.CompleteAdding();
            _thread.Join(MaxSettleMilliseconds);
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            PoolTasks.Owner.Value = this;
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    lock (_errors) { _errors.Add(e); }
                }
                finally
                {
                    Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
                    Interlocked.Decrement(ref _pending);
                }
            }
        }

        /// <summary>
        /// Waits until the queue has been empty, with no async operation or thread-pool task of the
        /// app's running, for a quiet period, so thread-pool work that posts back has its turn; gives
        /// up after a few seconds.
        /// </summary>
        private void Settle()
        {
            var start = Environment.TickCount64;
            while (Environment.TickCount64 - start < MaxSettleMilliseconds)
            {
                if (Volatile.Read(ref _pending) == 0 && Volatile.Read(ref _operations) <= 0 && Volatile.Read(ref _poolTasks) == 0
                    && Environment.TickCount64 - Interlocked.Read(ref _lastWork) >= QuietMilliseconds)
                {
                    return;
                }
                Thread.Sleep(5);
            }
        }

        private void PoolTaskCompleted()
        {
            Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
            Interlocked.Decrement(ref _poolTasks);
        }

        private static bool FromAsyncVoid() =>
            new StackTrace().GetFrames().Any(f => f.GetMethod()?.DeclaringType == typeof(AsyncVoidMethodBuilder));

        /// <summary>An exception on the UI thread would crash the app on a device; here it fails the command.</summary>
        private void ThrowErrors()
        {
            Exception error;
            lock (_errors)
            {
                if (_errors.Count == 0) { return; }
                error = _errors.Count == 1 ? _errors[0] : new AggregateException(_errors);
                _errors.Clear();
            }
            ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The app's file reads and writes run on the thread pool (Task.Run), and on a device they
        /// end before the next start. This follows them through the TPL's own events: a task
        /// scheduled by a looper's work, or by work that flowed from it, is that looper's pending
        /// work until it completes.
        /// </summary>
        private sealed class PoolTaskListener : EventListener
        {
            private const string TplEventSourceName = "System.Threading.Tasks.TplEventSource";
            // TplEventSource's keywords Tasks (2), for TaskScheduled, and TaskStops (0x40), for TaskCompleted.
            private const EventKeywords TasksAndTaskStops = (EventKeywords)0x42;

            private readonly ConcurrentDictionary<int, Looper> _owners = new ConcurrentDictionary<int, Looper>();

            /// <summary>The looper whose work runs here; it flows into the tasks and callbacks that work starts.</summary>
            public readonly AsyncLocal<Looper> Owner = new AsyncLocal<Looper>();

            protected override void OnEventSourceCreated(EventSource eventSource)
            {
                if (eventSource.Name == TplEventSourceName)
                {
                    EnableEvents(eventSource, EventLevel.Informational, TasksAndTaskStops);
                }
            }

            protected override void OnEventWritten(EventWrittenEventArgs eventData)
            {
                var index = eventData.PayloadNames?.IndexOf("TaskID") ?? -1;
                if (index < 0) { return; }
                var taskId = (int)eventData.Payload[index];
                if (eventData.EventName == "TaskScheduled" && Owner.Value is { } owner)
                {
                    Interlocked.Increment(ref owner._poolTasks);
                    _owners[taskId] = owner;
                }
                else if (eventData.EventName == "TaskCompleted" && _owners.TryRemove(taskId, out var completed))
                {
                    completed.PoolTaskCompleted();
                }
            }
        }
    }
}
