using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;
using OBDService = com.cynotec.OBDNow.OBDService;
using StandInBluetooth = Android.StandIn.Bluetooth;

namespace OBDNow.Tests.App.Shell
{
    // Bluetooth turned on at the app's request, and the exit: double tap on back, the service shut down, Bluetooth off
    // again when the app turned it on
    [Collection("Android host")]
    public class ExitTests
    {
        [Fact]
        public void BluetoothTurnedOnByTheAppIsTurnedOffAtTheDoubleTapExit()
        {
            using var app = new AppHarness();
            app.StartTrial();
            StandInBluetooth.RadioOn = false;
            app.Launch(ConnectionType.Bluetooth);
            User.Button("Allow");
            Assert.Contains("\"Bluetooth has been turned on.\"", app.Screen);
            User.Button("OK");
            app.Connect();
            var engine = app.Engine;
            User.Back();
            Assert.Contains("toast: \"Press back again to exit\"", app.Screen);
            Assert.NotNull(Activities.Top);
            User.Back();
            Assert.Null(Activities.Top);
            Assert.Null(Android.StandIn.Services.Find(typeof(OBDService)));
            Assert.False(engine.IsConnected);
            Assert.False(StandInBluetooth.RadioOn);
        }

        [Fact]
        public void BluetoothRefusedIsSaid()
        {
            using var app = new AppHarness();
            StandInBluetooth.RadioOn = false;
            app.Launch(ConnectionType.Bluetooth);
            User.Button("Deny");
            Assert.Contains("\"Bluetooth is off: OBD Now needs it to reach the scan tool.\"", app.Screen);
            Assert.False(StandInBluetooth.RadioOn);
        }

        [Fact]
        public void WithoutDoubleTapOneBackExitsAndLeavesBluetoothOn()
        {
            using var app = new AppHarness();
            app.SetPreference("pref_exit_double_tap", false);
            app.Launch(ConnectionType.Bluetooth);
            User.Back();
            Assert.Null(Activities.Top);
            Assert.Null(Android.StandIn.Services.Find(typeof(OBDService)));
            Assert.True(StandInBluetooth.RadioOn);
        }
    }
}
