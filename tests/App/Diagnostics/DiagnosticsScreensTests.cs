using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.App.Diagnostics
{
    // The diagnostics drawer items, connected over Wi-Fi to the ELM327 stand-in: each screen's Read/Refresh runs one of the
    // engine's services and lists what the car's file holds
    [Collection("Android host")]
    public class DiagnosticsScreensTests
    {
        /// <summary>The app started behind a trial, connected to a car of this folder and ready.</summary>
        static AppHarness Connected(string car)
        {
            // each launch stands for a new app process: the trouble-code database's connection (a static) starts unset
            typeof(com.cynotec.OBDNow.OBDRepository).GetField("db", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return AppHarness.Connected(car.EndsWith(".car") ? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "Diagnostics", car)) : car);
        }

        /// <summary>The screen's lines without their indentation, so that a view and the views below it read as one text.</summary>
        static string Rows(AppHarness app) => string.Join("\n", app.Screen.Split('\n').Select(line => line.Trim()));

        static string WaitForRows(AppHarness app, string rows)
        {
            string last = null;
            Assert.True(SpinWait.SpinUntil(() => (last = Rows(app)).Contains(rows), AppHarness.Timeout), "the screen never showed " + rows + ":\n" + last);
            return last;
        }

        [Fact]
        public void ReadinessShowsTheMilAndEachMonitorsFlags()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(11);
            User.Menu("action_refresh");
            app.WaitFor("\"DTC Count\"");
            Assert.Contains("\"MIL\"\nTextView #textViewSummary \"On\"", Rows(app));
            User.Tap("Non-Continuous Monitors");
            WaitForRows(app, "\"Catalyst\"\nTextView #textViewCaption \"Yes\"\nTextView #textViewDetail \"Completed\"");
            Assert.Contains("\"Evaporative System\"\nTextView #textViewCaption \"Yes\"\nTextView #textViewDetail \"Not Completed\"", Rows(app));
            Assert.Contains("\"EGR System\"\nTextView #textViewCaption \"No\"", Rows(app));
        }

        [Fact]
        public void FreezeFrameShowsTheValuesStoredWithTheCode()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(12);
            User.Menu("action_share");
            app.WaitFor("\"775 rpm\"");
            string screen = Rows(app);
            Assert.Contains("\"P0133\"", screen);
            Assert.Contains("\"Engine Coolant Temperature\"\nTextView #pidValue_TextView \"83 °C\"", screen);
            Assert.Contains("\"50 km/h\"", screen);
        }

        [Fact]
        public void StoredAndPendingCodesShowWithTheirDescriptions()
        {
            using var app = Connected("protocol 6\nsearch off\npid 01 82 07 00 00\npid 0C 1A F8\nstored P0700 C1234\npending P0441");
            app.Drawer(13);
            User.Menu("miRefreshSummary");
            app.WaitFor("\"P0441\"");
            string screen = Rows(app);
            Assert.Contains("\"P0700\"\nTextView #PIDUnit_RecyclerViewRow \"Transmission Control System (MIL Request)\"", screen);
            Assert.Contains("\"C1234\"\nTextView #PIDUnit_RecyclerViewRow \"Left Rear Wheel Speed Circuit Open or Shorted\"", screen);
            Assert.Contains("#lvwReadyTests\nTextView #info_text \"P0441\"\nTextView #info_value \"Evaporative Emission Control System Incorrect Purge Flow\"", screen);
        }

        [Fact]
        public void ConfirmedClearLeavesNoCodes()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(13);
            User.Menu("miRefreshSummary");
            app.WaitFor("\"P0171\"");
            app.Until(() => app.Modes.SkipWhile(m => m != OBDMode.READ_TROUBLESCODES07).Contains(OBDMode.SET_HEADERS_OFFCOMPLETE), "the codes read");
            User.Menu("LoadClearCodes");
            User.Button("Clear");
            app.WaitFor("-- dialog \"Trouble codes cleared\"");
            Assert.DoesNotContain("P0133", app.Screen);
            Assert.Contains("04", app.Adapter.Commands);
            User.Button("OK");
            app.Until(() => !app.Engine.IsConnected, "disconnected");

            app.Drawer(2);
            app.Connect();
            app.Drawer(13);
            User.Menu("miRefreshSummary");
            app.WaitFor("\"No stored trouble codes\"");
            Assert.Contains("\"No current trouble codes\"", app.Screen);
        }

        [Fact]
        public void PermanentCodesShowWithTheirDescriptions()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(18);
            User.Menu("action_read");
            WaitForRows(app, "\"P0133\"\nTextView #PIDUnit_RecyclerViewRow \"O2 Sensor Circuit Slow Response (Bank 1 Sensor 1)\"");
            Assert.Contains("0A", app.Adapter.Commands);
        }

        [Fact]
        public void OxygenSensorTestsOfTheChosenSensorListTheirResults()
        {
            using var app = Connected("petrol-iso.car");
            app.Drawer(14);
            Assert.Contains("TextView #textViewReflashName \"Bank 1 Sensor 1\"", app.Screen);
            User.Menu("Menu_Requery_Item");
            app.WaitFor("\"0.450V\"");
            Assert.Contains("\"Rich to lean sensor threshold voltage (constant)\"\nTextView #textViewValue \"0.575V\"", Rows(app));
            User.Item("ListViewOBDIISupportedPIDs", 0);
            app.WaitFor("-- dialog \"Oxygen sensor test\"");
        }

        [Fact]
        public void MonitoringResultsOnCanListEachTestWithItsLimits()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(15);
            User.Menu("action_read");
            app.WaitFor("\"MID: 21\"");
            Assert.Contains("\"TID: 01\"\nTextView #textViewSource \"Rich to lean sensor threshold voltage (constant)\"\nTextView #textViewValue \"423.462 mV\"\nTextView #textViewLabel \"353.8 mV\"\nTextView #textViewNote \"488 mV\"\nTextView #textViewReading \"Passed\"", Rows(app));
            User.Item("listviewOnBoardMonitoringCan", 1);
            app.WaitFor("\"73 counts\"");
        }

        [Fact]
        public void VehicleInformationShowsTheVin()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(17);
            User.Menu("action_read");
            WaitForRows(app, "\"Vehicle Identification Number\"\nTextView #data_TextView \"1GNEK13ZX3R298984\"");
            Assert.Contains("\"OBDNOW-CAL-0001\"", app.Screen);
        }
    
        [Fact]
        public void DieselReadinessListsTheCompressionIgnitionMonitors()
        {
            using var app = Connected("protocol 6\nsearch off\npid 01 00 0F 63 02\npid 0C 1A F8");
            app.Drawer(11);
            User.Menu("action_refresh");
            app.WaitFor("\"DTC Count\"");
            User.Tap("Non-Continuous Monitors");
            WaitForRows(app, "\"NMHC Catalyst\"\nTextView #textViewCaption \"Yes\"\nTextView #textViewDetail \"Completed\"");
            Assert.Contains("\"NOx/SCR Aftertreatment\"\nTextView #textViewCaption \"Yes\"\nTextView #textViewDetail \"Not Completed\"", Rows(app));
            Assert.DoesNotContain("\"Catalyst\"", app.Screen);
        }

        [Fact]
        public void ACodeTheDatabaseDoesNotKnowIsListedAsNotSupported()
        {
            using var app = Connected("protocol 6\nsearch off\npid 01 81 07 00 00\npid 0C 1A F8\nstored P1234");
            app.Drawer(13);
            User.Menu("miRefreshSummary");
            WaitForRows(app, "\"P1234\"\nTextView #PIDUnit_RecyclerViewRow \"Not Supported\"");
        }

        [Fact]
        public void CancelledClearKeepsTheCodes()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(13);
            User.Menu("miRefreshSummary");
            app.WaitFor("\"P0133\"");
            User.Menu("LoadClearCodes");
            User.Button("Cancel");
            Host.WaitIdle();
            Assert.Contains("\"P0133\"", app.Screen);
            Assert.DoesNotContain("04", app.Adapter.Commands);
            Assert.True(app.Engine.IsConnected);
        }

        [Fact]
        public void OxygenSensorTestsAreRefusedOnCan()
        {
            using var app = Connected("petrol-can.car");
            app.Drawer(14);
            User.Menu("Menu_Requery_Item");
            app.WaitFor("toast: \"Vehicle does not support requerying PIDs!\"");
            Assert.DoesNotContain(app.Adapter.Commands, c => c.StartsWith("05"));
        }

        [Fact]
        public void MonitoringResultsOnOlderProtocolsListEachTestAndComponent()
        {
            using var app = Connected("petrol-iso.car");
            app.Drawer(15);
            User.Menu("action_read");
            WaitForRows(app, "#listviewOnBoardMonitoring\nTextView #textViewCode \"TID: 01\"\nTextView #textViewModel \"Rich to lean sensor threshold voltage (constant)\"\nTextView #textViewYear \"CID: 10\"\nTextView #textViewEngine \"400\"");
            User.Item("listviewOnBoardMonitoring", 0);
            WaitForRows(app, "#maximumValue_TextView \"512\"");
        }

        [Fact]
        public void ScreensSaySoWhenNoEcuHasBeenRead()
        {
            using var app = new AppHarness();
            app.StartTrial();
            app.Launch();
            app.Drawer(18);
            User.Menu("action_read");
            app.WaitFor("toast: \"No DTCs Present\"");
            Assert.DoesNotContain("0A", app.Adapter.Commands);
        }
    
        [Fact]
        public void ReadinessShowsTheEcuChosenInTheSpinner()
        {
            using var app = Connected("protocol 6\nsearch off\necu 7E8\npid 01 82 07 65 04\npid 0C 1A F8\necu 7E9\npid 01 00 07 00 00");
            app.Drawer(11);
            User.Item("iransdevicesspinner", 1);
            User.Menu("action_refresh");
            WaitForRows(app, "\"MIL\"\nTextView #textViewSummary \"Off\"");
            Assert.DoesNotContain("\"On\"", app.Screen);
        }

        [Fact]
        public void VehicleInformationOnOlderProtocolsJoinsTheVinAndListsEachCounter()
        {
            using var app = Connected("petrol-iso.car");
            app.Drawer(17);
            User.Menu("action_read");
            WaitForRows(app, "\"Ignition Counter\"\nTextView #data_TextView \"58\"");
            string rows = Rows(app);
            Assert.Contains("\"Vehicle Identification Number\"\nTextView #data_TextView \"1GNEK13ZX3R298984\"", rows);
            Assert.Contains("\"OBD Monitoring Condition Encountered Count\"\nTextView #data_TextView \"44\"", rows);
            Assert.Contains("\"Calibration Verification Numbers\"\nTextView #data_TextView \"DEADBEEF\"", rows);
        }
    }
}
