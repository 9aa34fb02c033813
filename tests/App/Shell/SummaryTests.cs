using System;
using System.IO;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.App.Shell
{
    // The adapter summary (drawer item 3) and the refusal of adapters older than v1.3
    [Collection("Android host")]
    public class SummaryTests
    {
        [Fact]
        public void SummaryShowsWhatTheAdapterAndTheCarAnswered()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            app.Connect();
            app.Drawer(3);
            string screen = app.Screen;
            foreach (string row in new[]
            {
                "Wi-Fi IP Address\"\n      TextView #subtext \"127.0.0.1\"",
                "Wi-Fi Port Number\"\n      TextView #subtext \"" + app.Adapter.Port + "\"",
                "Device Description\"\n      TextView #subtext \"OBDII to RS232 Interpreter\"",
                "Version\"\n      TextView #subtext \"ELM327 v1.5\"",
                "Battery Voltage\"\n      TextView #subtext \"12.6V\"",
                "Protocol\"\n      TextView #subtext \"ISO 15765-4 CAN (11 bit ID, 500 Kbaud)\"",
                "Number of ECUs\"\n      TextView #subtext \"1\"",
                "MIL Status\"\n      TextView #subtext \"On\"",
                "DTC Count\"\n      TextView #subtext \"2\"",
                "Supported PIDs\"\n      TextView #subtext \"29\"",
                "Engine Type\"\n      TextView #subtext \"Petrol\"",
                "On-Board System Tests (Mode 08)\"\n      TextView #subtext \"Not Supported\"",
                "CAN Protocol\"\n      TextView #subtext \"Supported\"",
            })
            {
                Assert.Contains(row.Replace("\n", Environment.NewLine), screen);
            }
        }

        // older protocols: the ECUs are told apart by the source address in their replies' headers
        [Fact]
        public void SummaryCountsTheEcusOfAnIsoCar()
        {
            using var app = new AppHarness("protocol 3\necu 10\npid 01 00 07 65 04\npid 0C 1A F8\npid 1C 01\necu 18\npid 0D 20\n");
            app.StartTrial();
            app.Launch(ConnectionType.Wifi);
            app.Connect();
            app.Drawer(3);
            Assert.Contains("Number of ECUs\"\n      TextView #subtext \"2\"".Replace("\n", Environment.NewLine), app.Screen);
        }

        [Fact]
        public void AdapterOlderThanVersion13IsRefusedItsJobs()
        {
            using var app = new AppHarness(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "example.car")) + "\nbanner ELM327 v1.2\n");
            app.StartTrial();
            app.Launch(ConnectionType.Bluetooth);
            app.Connect();
            app.Drawer(6);
            int sent = app.Adapter.Commands.Count;
            User.Menu("Start");
            Assert.Contains("toast: \"OBD Now only works with ELM327 v1.3 scan tools or later.\"", app.Screen);
            Assert.Equal(sent, app.Adapter.Commands.Count);
        }
    }
}
