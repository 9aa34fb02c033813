// Stand-in for Mono.Android: Android.OS.Looper, the message loop of the UI thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed partial class Looper : Java.Lang.Object
    {
        [ThreadStatic] static Looper current;

        /// <summary>The looper of the UI thread (the one the host runs).</summary>
        public static Looper MainLooper { get; internal set; }

        public static Looper MyLooper() => current;

        readonly object gate = new object();
        readonly List<(long Due, long Seq, Action Action)> queue = new List<(long, long, Action)>();
        long seq;
        bool running, quit;
        internal Thread Thread { get; private set; }

        internal bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        static long Now => System.Environment.TickCount64;

        internal void Post(Action action, long delayMillis = 0)
        {
            lock (gate)
            {
                queue.Add((Now + Math.Max(0, delayMillis), seq++, action));
                queue.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Seq.CompareTo(b.Seq));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the messages on the calling thread until <see cref="Quit"/>.</summary>
        internal void Loop(Action<Exception> crash)
        {
            Thread = System.Threading.Thread.CurrentThread;
            current = this;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        if (quit)
                        {
                            return;
                        }
                        if (queue.Count > 0 && queue[0].Due <= Now)
                        {
                            next = queue[0].Action;
                            queue.RemoveAt(0);
                            running = true;
                        }
                        else
                        {
                            Monitor.PulseAll(gate);
                            Monitor.Wait(gate, queue.Count > 0 ? (int)Math.Max(1, queue[0].Due - Now) : Timeout.Infinite);
                        }
                    }
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    crash(e);
                }
                finally
                {
                    lock (gate)
                    {
                        running = false;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        /// <summary>Waits until no message is due and none runs (messages due later don't count).</summary>
        internal bool WaitIdle(int timeoutMillis)
        {
            long end = Now + timeoutMillis;
            lock (gate)
            {
                while (running || (queue.Count > 0 && queue[0].Due <= Now))
                {
                    if (quit || Now >= end)
                    {
                        return quit;
                    }
                    Monitor.Wait(gate, 20);
                }
                return true;
            }
        }

        internal void Quit()
        {
            lock (gate)
            {
                quit = true;
                Monitor.PulseAll(gate);
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperSynchronizationContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    looper.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
