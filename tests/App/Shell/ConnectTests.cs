using System.Linq;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.App.Shell
{
    // Connect on the connection screen: the licence gate, the transport from the settings, the engine's start-up,
    // the adapter's replies in the connection screen's lists, the dialogs of success and failure, disconnect
    [Collection("Android host")]
    public class ConnectTests
    {
        [Fact]
        public void ConnectingOverWifiFillsTheConnectionScreen()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            app.Connect();
            Assert.True(app.Engine.IsConnected);
            string screen = app.Screen;
            Assert.Contains("\"Adapter ELM327 v1.5\"", screen);
            Assert.Contains("\"Device Description OBDII to RS232 Interpreter (ELM327 v1.5)\"", screen);
            Assert.Contains("\"Battery Voltage 12.6V\"", screen);
            Assert.Contains("\"Protocol ISO 15765-4 (CAN 11/500)\"", screen);
            Assert.Contains("\"Connected 41 00 BE 3F B8 13\"", screen);
            // ready: the ECUs read with headers on (their replies with spaces), then spaces off
            var sent = app.Adapter.Commands.ToList();
            Assert.InRange(sent.IndexOf("ATS0"), sent.IndexOf("ATH0", sent.IndexOf("ATH1")) + 1, sent.Count - 1);
        }

        [Theory]
        [InlineData(ConnectionType.Bluetooth)]
        [InlineData(ConnectionType.BluetoothLe)]
        public void ConnectingOverBluetoothFillsTheConnectionScreen(ConnectionType transport)
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Bluetooth);
            if (transport == ConnectionType.BluetoothLe)
            {
                User.Menu("menu_settings");
                User.Tap("Bluetooth type");
                User.Tap("Bluetooth LE");
                User.Tap("Bluetooth scan tool");
                User.Tap("OBDBLE");
                User.Menu("home");
            }
            app.Connect();
            string screen = app.Screen;
            Assert.Contains("\"Adapter ELM327 v1.5\"", screen);
            Assert.Contains("\"Battery Voltage 12.6V\"", screen);
            Assert.Contains("\"Connected 41 01 82 07 65 04\"", screen);
            // the summary names the scan tool the settings chose, and what the LE adapter's device information told
            app.Drawer(3);
            Assert.Contains("#subtext \"" + (transport == ConnectionType.Bluetooth ? "OBDII" : "OBDBLE") + "\"", app.Screen);
            Assert.Equal(transport == ConnectionType.BluetoothLe, app.Screen.Contains("#subtext \"BLE UART\""));
        }

        [Fact]
        public void SuccessDialogIsNotShownAgainOnceDeclined()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch();
            app.Connect(untilReady: false);
            app.WaitFor("-- dialog \"Connected\" --");
            User.Tap("checkBox_showAgain");
            User.Button("OK");
            Assert.True(SharedPreferences.Default.GetBoolean("pref_session_active", false));
            User.Menu("mode_flash");
            app.Connect();
            Assert.DoesNotContain("-- dialog", app.Screen);
        }

        [Fact]
        public void GateRefusesAConnectWithoutSubscriptionOrTrial()
        {
            using var app = new AppHarness();
            app.Launch();
            User.Menu("action_exit");
            Assert.Contains("toast: \"Start the free trial or subscribe to connect to a scan tool.\"", app.Screen);
            Assert.Empty(app.Adapter.Commands);
            Assert.Null(app.Engine.Transport);
        }

        [Fact]
        public void GateRefusesAConnectOnceTheTrialHasRunOut()
        {
            using var app = new AppHarness();
            app.StartTrial(daysAgo: 3);
            app.Launch();
            User.Menu("action_exit");
            Assert.Contains("-- dialog \"Evaluation expired\" --", app.Screen);
            Assert.Empty(app.Adapter.Commands);
            Assert.Null(app.Engine.Transport);
        }

        [Fact]
        public void ConnectWithoutAConnectionTypeChosenAsksForIt()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch();
            app.SetPreference("pref_communication_type", "-1");
            User.Menu("action_exit");
            Assert.Contains("toast: \"Choose the connection type of the scan tool in the settings first.\"", app.Screen);
            Assert.Null(app.Engine.Transport);
        }

        [Fact]
        public void ConnectWithoutABluetoothScanToolChosenAsksForIt()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Bluetooth);
            app.SetPreference("pref_bluetooth_device", "");
            User.Menu("menu_settings");
            User.Back();
            User.Menu("action_exit");
            Assert.Contains("toast: \"No Bluetooth scan tool chosen: choose one in the settings.\"", app.Screen);
            Assert.Null(app.Engine.Transport);
        }

        [Fact]
        public void WifiConnectOnANetworkWithInternetAsksToJoinTheScanToolsNetwork()
        {
            using var app = new AppHarness();
            using var web = new WebSiteStandIn();
            Host.HttpHost = "127.0.0.1:" + web.Start();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            User.Menu("action_exit");
            Host.HttpHost = "127.0.0.1";
            Assert.Contains("-- dialog \"Wi-Fi scan tool setup\" --", app.Screen);
            Assert.Empty(app.Adapter.Commands);
        }

        [Theory]
        [InlineData(ConnectionType.Wifi, "The Wi-Fi scan tool could not be reached. Connect failed: ConnectionRefused")]
        [InlineData(ConnectionType.Bluetooth, AppHarness.ClassicAddress)]
        public void AdapterThatDoesNotAnswerEndsInTheFailureDialog(ConnectionType transport, string shown)
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Adapter.Stop();
            app.Launch(transport);
            app.Connect(untilReady: false);
            app.WaitFor("-- dialog \"Connection failed\" --");
            Assert.Contains(shown, app.Screen);
            Assert.False(app.Engine.IsConnected);
            Assert.Null(app.Engine.Transport);
        }

        [Fact]
        public void DisconnectClosesTheConnection()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Bluetooth);
            app.Connect();
            var engine = app.Engine;
            User.Menu("mode_flash");
            Assert.False(engine.IsConnected);
            Assert.NotSame(engine, app.Engine);
            Assert.Contains("toast: \"The Bluetooth scan tool is not connected.\"", app.Screen);
        }
    }
}
