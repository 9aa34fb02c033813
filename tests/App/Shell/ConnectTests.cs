using System.Linq;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.App.Shell
{
    // Connect on the connection screen: the licence gate, the transport from the settings, the engine's start-up,
    // the adapter's replies in the connection screen's lists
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
            Assert.Equal(ConnectionType.Wifi, app.Engine.Logger);
            string screen = app.Screen;
            Assert.Contains("\"Adapter ELM327 v1.5\"", screen);
            Assert.Contains("\"Device Description OBDII to RS232 Interpreter (ELM327 v1.5)\"", screen);
            Assert.Contains("\"Battery Voltage 12.6V\"", screen);
            Assert.Contains("\"Connected 41 00 BE 3F B8 13\"", screen);
            Assert.Contains("ATS0", app.Adapter.Commands);
        }
    }
}
