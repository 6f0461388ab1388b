// Stand-in for the Android main thread and its looper (not Android): one thread that runs posted work in order and
// counts what is still going on (queued work, async void operations) so the console screen knows when it has settled.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class UiLoop : SynchronizationContext, IDisposable
    {
        readonly BlockingCollection<(SendOrPostCallback Work, object State, bool Quiet)> queue = new BlockingCollection<(SendOrPostCallback, object, bool)>();
        readonly Thread thread;
        int pending, operations;
        long lastWork = Stopwatch.GetTimestamp();

        public UiLoop(Action<Exception> crashed)
        {
            thread = new Thread(() => Run(crashed)) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsUiThread => Thread.CurrentThread == thread;
        public bool QueueEmpty => Volatile.Read(ref pending) == 0;
        public int Operations => Volatile.Read(ref operations);
        public TimeSpan SinceWork => Stopwatch.GetElapsedTime(Interlocked.Read(ref lastWork));

        public override void Post(SendOrPostCallback d, object state) => Post(d, state, false);

        // Quiet work (animation frames) does not keep the screen from settling.
        public void Post(SendOrPostCallback d, object state, bool quiet)
        {
            if (!quiet)
                Interlocked.Increment(ref pending);
            try
            {
                queue.Add((d, state, quiet));
            }
            catch (InvalidOperationException)
            {
                if (!quiet)
                    Interlocked.Decrement(ref pending);
            }
        }

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

        // Runs f on the UI thread and waits for it; its exception comes back to the caller.
        public T Invoke<T>(Func<T> f)
        {
            if (IsUiThread)
                return f();
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Post(_ =>
            {
                try { result = f(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            }, null);
            if (!done.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("the UI thread is blocked");
            error?.Throw();
            return result;
        }

        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public override SynchronizationContext CreateCopy() => this;
        public void Dispose() => queue.CompleteAdding();

        void Run(Action<Exception> crashed)
        {
            SetSynchronizationContext(this);
            foreach (var (work, state, quiet) in queue.GetConsumingEnumerable())
            {
                try { work(state); }
                catch (Exception e) { crashed(e); }
                if (!quiet)
                {
                    Interlocked.Exchange(ref lastWork, Stopwatch.GetTimestamp());
                    Interlocked.Decrement(ref pending);
                }
            }
        }
    }
}
