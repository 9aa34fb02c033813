using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using com.cynotec.OBDIIAndroid;
using Elm327;
using Xunit;

namespace OBDNow.Tests.Services
{
    // The engine as the app drives it: made and called on one UI thread, connected over Wi-Fi to the ELM327 stand-in
    // on a loopback port, with the replies coming back on that thread; the modes it goes through are recorded.
    [CollectionDefinition("Adapter", DisableParallelization = true)]
    public class AdapterCollection { }

    public sealed class Bench : IDisposable
    {
        readonly UiThread ui = new UiThread();
        readonly List<OBDMode> modes = new List<OBDMode>();

        public Elm327Server Server { get; }
        public ObdEventHub Engine { get; private set; }

        public Bench(string car)
        {
            Server = new Elm327Server(car);
            Server.Start();
            var connected = new ManualResetEventSlim();
            Run(() =>
            {
                Engine = new ObdEventHub();
                Engine.ConnectionOpened += (s, e) => { lock (modes) modes.Add(e.Mode); };
                Engine.OperationCompleted += (s, e) => connected.Set();
                Engine.CreateTransport(ConnectionType.Wifi);
                Engine.RemoteAddress = IPAddress.Loopback;
                Engine.RemotePort = Server.Port;
                _ = Engine.ConnectAsync();
            });
            Check(connected.Wait(5000), "no connection");
            Run(() => Engine.StartInitialization());
            WaitFor(OBDMode.PIDS_HAVEBEENREAD);
            // ready to query, as the app goes on: the ECU addresses (read from replies with spaces), then spaces off
            Run(() => Engine.InitializeAdapter());
            WaitFor(OBDMode.READ_ECUINFORMATION_COMPLETED);
            Run(() => Engine.DisableSpaces());
            WaitFor(OBDMode.SET_ELMSPACES_OFF_COMPLETED);
            Mark();
        }

        /// <summary>A vehicle file with these lines on an adapter that needs no protocol search.</summary>
        public static Bench For(string protocol, params string[] lines)
        {
            return new Bench("protocol " + protocol + "\nsearch off\n" + string.Join("\n", lines));
        }

        /// <summary>Calls the engine on its UI thread, as the app's handlers do.</summary>
        public void Run(Action action) => ui.Send(action);

        /// <summary>The modes the engine went through since the last Mark.</summary>
        public OBDMode[] Modes { get { lock (modes) return modes.ToArray(); } }

        public void Mark() { lock (modes) modes.Clear(); }

        /// <summary>Waits until the engine reaches the mode (a job's last state).</summary>
        public void WaitFor(OBDMode mode, int timeout = 5000)
        {
            Check(SpinWait.SpinUntil(() => Modes.Contains(mode), timeout), "never reached " + mode + " after " + string.Join(" ", Modes));
            ui.Send(() => { });
        }

        /// <summary>Starts a job on the UI thread and waits for its last state.</summary>
        public void Do(Action job, OBDMode end)
        {
            Mark();
            Run(job);
            WaitFor(end);
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public void Until(Func<bool> condition, int timeout = 5000)
        {
            bool met = false;
            Check(SpinWait.SpinUntil(() => { Run(() => met = condition()); return met; }, timeout), "condition not met after " + string.Join(" ", Modes));
        }

        /// <summary>The requests sent since the given count of commands.</summary>
        public string[] CommandsSince(int count) => Server.Commands.Skip(count).ToArray();

        public void Dispose()
        {
            if (Engine != null)
            {
                Run(() => Engine.CloseConnection());
            }
            Server.Dispose();
            ui.Dispose();
        }

        static void Check(bool condition, string message)
        {
            if (!condition)
            {
                throw new TimeoutException(message);
            }
        }

        // A thread that runs what is posted to it in order, as Android's UI looper does.
        sealed class UiThread : SynchronizationContext, IDisposable
        {
            readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            readonly Thread thread;
            Exception failure;

            public UiThread()
            {
                thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (var action in queue.GetConsumingEnumerable())
                    {
                        try { action(); } catch (Exception e) { failure ??= e; }
                    }
                }) { IsBackground = true, Name = "UI" };
                thread.Start();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    queue.Add(() => d(state));
                }
                catch (InvalidOperationException)
                {
                    // the bench is closed: nothing runs any more
                }
            }

            public void Send(Action action)
            {
                using var done = new ManualResetEventSlim();
                Exception error = null;
                queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
                if (error != null || failure != null)
                {
                    throw new InvalidOperationException("failed on the UI thread", error ?? failure);
                }
            }

            public override SynchronizationContext CreateCopy() => this;

            public void Dispose() => queue.CompleteAdding();
        }
    }
}
