// The app started as Android starts it, on the stand-in host, beside an ELM327 stand-in: the shared harness of the app tests.
//
//   [Collection("Android host")]                 // every app test: the host is one per process
//   using var app = new AppHarness();             // fresh data folder, ELM327 stand-in on a loopback port (car text, default
//                                                 // tests/App/example.car), adapters "OBDII" (classic) and "OBDBLE" (LE) paired
//   app.StartTrial();                             // the test's own setup: what the trial screen stores (else the gate refuses)
//   app.SetPreference("pref_...", value);         // string, bool or int, before or after Launch
//   app.Launch(ConnectionType.Wifi);              // settings for that transport, the app started, its service bound
//                                                 // (the network has no internet unless the test points Host.HttpHost at a
//                                                 // WebSiteStandIn: a Wi-Fi scan tool is reached on a network without it)
//   app.Connect();                                // the connection screen's Connect, until the engine is ready
//   AppHarness.Connected(car, ("pref_...", v))    // all of the above at once, over Wi-Fi
//   app.Drawer(6);                                // open drawer item 6 (from 0)
//   Assert.Contains("...", app.Screen);           // the screen as text (Android.StandIn.Screen.Text)
//   app.WaitFor("Connection failed");             // until the screen shows a text
//   app.Engine / app.Modes / app.Adapter          // the service's engine, the modes it went through since Connect, the stand-in
//
// The user's other touches are Android.StandIn.User's (Menu, Tap, Item, Type, Button, Back); Dispose stops the app,
// the adapter and the pairings and deletes the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Elm327;
using Xunit;
using StandInBluetooth = Android.StandIn.Bluetooth;
using AppResource = com.cynotec.OBDNow.Resource;
using ObdApp = com.cynotec.OBDNow.App;

namespace OBDNow.Tests.App
{
    [CollectionDefinition("Android host", DisableParallelization = true)]
    public class AndroidHostCollection { }

    public sealed class AppHarness : IDisposable
    {
        public const string ClassicAddress = "00:1D:A5:00:00:01";
        public const string LeAddress = "00:1D:A5:00:00:02";
        public const int Timeout = 20000;

        static readonly string DefaultCar = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "example.car"));

        readonly List<OBDMode> modes = new List<OBDMode>();

        /// <summary>The ELM327 stand-in (its Port, the Commands it received).</summary>
        public Elm327Server Adapter { get; }

        public string DataFolder { get; }

        public AppHarness(string car = null)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "obdnow-test-" + Guid.NewGuid().ToString("N"));
            Host.DataFolder = DataFolder;
            Host.NetworkAvailable = true;
            Host.HttpHost = "127.0.0.1";
            Host.PackageName = typeof(AppResource).Namespace;
            Host.StartUiThread();
            Adapter = new Elm327Server(car ?? DefaultCar);
            Adapter.Start();
            StandInBluetooth.RadioOn = true;
            StandInBluetooth.Pair("OBDII", ClassicAddress, BluetoothKind.Classic, Adapter.Port);
            StandInBluetooth.Pair("OBDBLE", LeAddress, BluetoothKind.Le, Adapter.Port);
        }

        /// <summary>Stores a preference in the app's default shared preferences.</summary>
        public void SetPreference(string key, object value)
        {
            var editor = SharedPreferences.Default.Edit();
            switch (value)
            {
                case bool b:
                    editor.PutBoolean(key, b);
                    break;
                case int i:
                    editor.PutInt(key, i);
                    break;
                default:
                    editor.PutString(key, (string)value);
                    break;
            }
            editor.Commit();
        }

        /// <summary>The test's own setup behind the licence gate: stores what the trial screen stores when the time servers
        /// answer (the evaluation's start, encrypted with the app's cipher), started that many days ago.</summary>
        public void StartTrial(int daysAgo = 0)
        {
            var cipher = Activator.CreateInstance(typeof(AppResource).Assembly.GetType("com.cynotec.OBDNow.AesCipher"), true);
            string key = (string)typeof(AppResource).Assembly.GetType("com.cynotec.OBDNow.ConnectivityChecker")
                .GetMethod("GetDefaultProbeUrl", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            string start = DateTime.UtcNow.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            SetPreference("pref_evaluation_start", (string)cipher.GetType().GetMethod("Encrypt").Invoke(cipher, new object[] { start, key }));
        }

        /// <summary>The app started behind a trial with these settings, over Wi-Fi, connected to the car and ready (stopped
        /// again if that fails).</summary>
        public static AppHarness Connected(string car, params (string Key, object Value)[] settings)
        {
            var app = new AppHarness(car);
            try
            {
                app.StartTrial();
                foreach (var (key, value) in settings)
                {
                    app.SetPreference(key, value);
                }
                app.Launch();
                app.Connect();
                return app;
            }
            catch
            {
                app.Dispose();
                throw;
            }
        }

        /// <summary>Chooses the transport in the settings with its adapter (the paired "OBDII" / "OBDBLE", or the stand-in's
        /// Wi-Fi address), starts the app and waits until its service is bound with an engine.</summary>
        public void Launch(ConnectionType transport = ConnectionType.Wifi)
        {
            SetPreference("pref_communication_type", transport == ConnectionType.Wifi ? "2" : "1");
            SetPreference("pref_bluetooth_type", transport == ConnectionType.BluetoothLe ? "BluetoothLE" : "Bluetooth");
            SetPreference("pref_bluetooth_device", transport == ConnectionType.BluetoothLe ? LeAddress : ClassicAddress);
            SetPreference("pref_wifi_address", "127.0.0.1: " + Adapter.Port);
            Host.Launch(typeof(AppResource).Assembly);
            Until(() => ObdApp.Current.OBDServiceConnection?.Binder?.IsBound == true && Engine != null, "the service bound with an engine");
        }

        /// <summary>The service's engine (null before the service is bound).</summary>
        public ObdEventHub Engine => Host.Run(() => ObdApp.Current.OBDServiceConnection?.Binder?.OBDService.OBDInterpreter);

        /// <summary>The modes the engine went through since the last Connect.</summary>
        public OBDMode[] Modes { get { lock (modes) return modes.ToArray(); } }

        /// <summary>Opens the navigation drawer and taps its item n (from 0).</summary>
        public void Drawer(int n) => User.Drawer(n);

        /// <summary>The screen as text: title, menu, views, dialogs, new toasts.</summary>
        public string Screen => Android.StandIn.Screen.Text();

        /// <summary>Chooses Connect on the connection screen; with <paramref name="untilReady"/>, waits until the engine
        /// has read the adapter and the ECUs (and closes the "successful connection" dialog).</summary>
        public void Connect(bool untilReady = true)
        {
            var engine = Engine;
            lock (modes)
            {
                modes.Clear();
            }
            Host.Run(() => engine.ConnectionOpened += (s, e) => { lock (modes) modes.Add(e.Mode); });
            User.Menu("action_exit");
            if (untilReady)
            {
                Until(() => Modes.Contains(OBDMode.SET_ELMSPACES_OFF_COMPLETED), "the engine ready");
                if (Host.Run(() => Dialogs().Any()))
                {
                    User.Button("OK");
                }
            }
        }

        /// <summary>Waits until the screen shows the text.</summary>
        public void WaitFor(string text, int timeout = Timeout)
        {
            string last = null;
            if (!SpinWait.SpinUntil(() => (last = Screen).Contains(text), timeout))
            {
                throw new TimeoutException("the screen never showed \"" + text + "\":\n" + last);
            }
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public void Until(Func<bool> condition, string what, int timeout = Timeout)
        {
            if (!SpinWait.SpinUntil(() => Host.Run(condition), timeout))
            {
                throw new TimeoutException("never " + what + "; modes " + string.Join(" ", Modes) + "\n" + Screen);
            }
        }

        static IEnumerable<Android.App.Dialog> Dialogs() => Android.App.Dialog.Shown;

        public void Dispose()
        {
            try
            {
                Host.Stop();
            }
            finally
            {
                Adapter.Dispose();
                StandInBluetooth.Unpair(ClassicAddress);
                StandInBluetooth.Unpair(LeAddress);
                StandInBluetooth.RadioOn = true;
                try
                {
                    Directory.Delete(DataFolder, true);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
