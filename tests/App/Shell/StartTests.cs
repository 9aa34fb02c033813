using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.App.Shell
{
    // The app started as Android starts it: application, main activity, its service bound with an engine
    [Collection("Android host")]
    public class StartTests
    {
        static readonly string[] DrawerTitles =
        {
            "Connection", "System Information", "Select PIDs", "Live Data", "Sensor Readings", "Dashboard", "Custom Gauges",
            "Live Graphs", "Diagnostics", "Monitor Status", "Freeze Frame", "Trouble Codes", "O2 Sensor Tests", "On-Board Monitoring",
            "Pending Codes", "Vehicle Information", "Permanent Codes", "Recordings", "Play Back a Recording",
        };

        [Fact]
        public void StartShowsToolbarDrawerAndConnectionScreenWithTheServiceBound()
        {
            using var app = new AppHarness();
            app.Launch();
            string screen = app.Screen;
            Assert.Contains("Toolbar #toolbar [home] \"Connection\"", screen);
            Assert.Contains("ListView #gauges_list", screen);
            Assert.Contains("Connect #action_exit", screen);
            Assert.NotNull(app.Engine);
            Assert.False(app.Engine.IsConnected);

            User.Menu("home");
            screen = app.Screen;
            Assert.Contains("(drawer open)", screen);
            foreach (string title in DrawerTitles)
            {
                Assert.Contains("\"" + title + "\"", screen);
            }
        }

        [Fact]
        public void DrawerItemOpensItsScreen()
        {
            using var app = new AppHarness();
            app.Launch();
            app.Drawer(3);
            string screen = app.Screen;
            Assert.Contains("Toolbar #toolbar [home] \"System Information\"", screen);
            Assert.Contains("ListView #list_soo", screen);
            Assert.Contains("(drawer closed)", screen);
        }
    }
}
