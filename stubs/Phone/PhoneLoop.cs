// Stands in for the phone: the UI thread of a phone, one thread that runs posted work items
// and is its own SynchronizationContext, so `await` continuations come back to it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Calvavik.Tiltak.StandIn
{
    /// <summary>The phone's UI loop: a thread running posted work items in order.</summary>
    public sealed class PhoneLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Work, object State)> _queue =
            new BlockingCollection<(SendOrPostCallback, object)>();
        private readonly Thread _thread;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private long _lastActivityMs;
        private int _busy; // items queued or running

        /// <summary>Called with what a work item (e.g. an async void handler) threw.</summary>
        public Action<Exception> OnError { get; set; }

        public PhoneLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "phone UI" };
            _thread.Start();
        }

        public bool IsLoopThread => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref _busy);
            Touch();
            _queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsLoopThread) { d(state); return; }
            Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Post(Action action) => Post(_ => action(), null);

        /// <summary>Runs the action on the loop and waits for it; rethrows what it threw.</summary>
        public void Invoke(Action action)
        {
            if (IsLoopThread) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Invoke<T>(Func<T> func)
        {
            T result = default;
            Invoke(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Waits until no work is queued or running, none was posted for <paramref name="quietMs"/>,
        /// and no HTTP request is in flight; at most <paramref name="maxMs"/>.
        /// </summary>
        public void WaitIdle(int quietMs = 200, int maxMs = 30000)
        {
            var start = _clock.ElapsedMilliseconds;
            while (_clock.ElapsedMilliseconds - start < maxMs)
            {
                if (Volatile.Read(ref _busy) == 0
                    && HttpWatch.InFlight == 0
                    && _clock.ElapsedMilliseconds - Interlocked.Read(ref _lastActivityMs) >= quietMs
                    && Environment.TickCount64 - HttpWatch.LastStop >= quietMs)
                    return;
                Thread.Sleep(10);
            }
        }

        private void Touch() => Interlocked.Exchange(ref _lastActivityMs, _clock.ElapsedMilliseconds);

        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (var (work, state) in _queue.GetConsumingEnumerable())
            {
                try { work(state); }
                catch (Exception e)
                {
                    try { OnError?.Invoke(e); } catch { }
                }
                finally
                {
                    Touch();
                    Interlocked.Decrement(ref _busy);
                }
            }
        }
    }

    /// <summary>Counts HttpClient requests in flight (the HttpClient's own events, EventSource "System.Net.Http").</summary>
    internal static class HttpWatch
    {
        private static int _inFlight;
        private static long _lastStop;
        private static Telemetry _telemetry;
        public static int InFlight => Volatile.Read(ref _inFlight);
        /// <summary>When the last request ended (Environment.TickCount64): its continuation follows.</summary>
        public static long LastStop => Interlocked.Read(ref _lastStop);

        public static void Start()
        {
            if (_telemetry == null) _telemetry = new Telemetry();
        }

        private sealed class Telemetry : System.Diagnostics.Tracing.EventListener
        {
            protected override void OnEventSourceCreated(System.Diagnostics.Tracing.EventSource source)
            {
                if (source.Name == "System.Net.Http") EnableEvents(source, System.Diagnostics.Tracing.EventLevel.Informational);
            }

            protected override void OnEventWritten(System.Diagnostics.Tracing.EventWrittenEventArgs e)
            {
                if (e.EventName == "RequestStart") Interlocked.Increment(ref _inFlight);
                else if (e.EventName == "RequestStop")
                {
                    Interlocked.Exchange(ref _lastStop, Environment.TickCount64);
                    Interlocked.Decrement(ref _inFlight);
                }
            }
        }
    }
}
