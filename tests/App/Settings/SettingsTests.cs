using System.Linq;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Elm327;
using Xunit;
using User = Android.StandIn.User;

namespace OBDNow.Tests.App.Settings
{
    [Collection("Android host")]
    public class SettingsTests
    {
        const string Storage = "android.permission.WRITE_EXTERNAL_STORAGE";

        [Fact]
        public void TheNextConnectUsesTheTransportAdapterAndTimeoutChosenInTheSettings()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            User.Menu("menu_settings");
            User.Tap("Connection type");
            User.Tap("PreferenceBTLe");
            User.Tap("Bluetooth scan tool");
            Assert.DoesNotContain("OBDBLE", app.Screen);
            User.Tap("OBDII");
            User.Tap("Scan tool timeout");
            User.Tap("200");
            User.Menu("home");

            app.Connect();

            Assert.IsType<ObdBluetoothConnection>(app.Engine.Transport);
            Assert.Contains("ATST32", app.Adapter.Commands);
        }

        [Fact]
        public void TheNextConnectGoesToTheWifiAddressTypedInTheSettings()
        {
            using var app = new AppHarness();
            using var other = new Elm327Server(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "App", "example.car")));
            other.Start();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            User.Menu("menu_settings");
            User.Tap("Wi-Fi scan tool address");
            User.Type("wifi_preference_port", other.Port.ToString());
            User.Button("OK");
            Assert.Contains("127.0.0.1: " + other.Port, app.Screen);
            User.Menu("home");

            app.Connect();

            Assert.IsType<ObdWifiReceiver>(app.Engine.Transport);
            Assert.Contains("ATZ", other.Commands);
            Assert.Empty(app.Adapter.Commands);
        }

        [Fact]
        public void AMalformedWifiAddressIsRefusedAndTheStoredOneKept()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            string stored = "127.0.0.1: " + app.Adapter.Port;
            User.Menu("menu_settings");
            User.Tap("Wi-Fi scan tool address");
            Assert.Equal("127.0.0.1", Host.Run(() => ((Android.Widget.TextView)User.Find("wifi_preference_ipaddress")).Text));
            User.Type("wifi_preference_ipaddress", "127.0.0");
            User.Button("OK");

            app.WaitFor("Enter a valid IP address");
            User.Button("Cancel");
            Assert.Equal(stored, SharedPreferences.Default.GetString("pref_wifi_address", null));
        }

        [Fact]
        public void TheEngineCapacityAndEfficiencyAreShownAgainWhenTheSettingsReopen()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            User.Menu("menu_settings");
            User.Tap("Fuel consumption calculation");
            User.Tap("MAP sensor (speed density)");
            User.Tap("Engine capacity and volumetric efficiency");
            User.Type("txtEngineCapacityFactor", "1600");
            User.Type("txtVolumetricEfficiency", "85");
            User.Button("OK");
            User.Menu("home");

            User.Menu("menu_settings");

            Assert.Contains("Engine Capacity: 1600 CC, Volumetric: 85%", app.Screen);
        }

        [Fact]
        public void RefusingTheStoragePermissionLeavesTheSettingsAndSaysTheAppWillClose()
        {
            using var app = new AppHarness();
            app.Launch(ConnectionType.Wifi);
            Permissions.Deny(Storage);
            try
            {
                User.Menu("menu_settings");
                app.WaitFor("Permission required");
                User.Button("Not now");

                app.WaitFor("Without access to the storage");
                Assert.Equal("MainActivity", Host.Run(() => Activities.Top.GetType().Name));
            }
            finally
            {
                Permissions.Deny(Storage, false);
            }
        }
    }
}
