// The live data screens: the PID chooser (drawer item 4, CodeSelectionFragment) and the live list (drawer
// item 6, SensorFragment), on the app connected over Wi-Fi to the ELM327 stand-in.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using OxyPlot.Series;
using Xunit;
using PlotView = OxyPlot.Xamarin.Android.PlotView;
using User = Android.StandIn.User;

namespace OBDNow.Tests.App.Live
{
    [Collection("Android host")]
    public partial class LiveDataTests
    {
        const int Chooser = 4, LiveList = 6;

        // The car's supported-PID bitmap names PIDs 0C and 0F, but its ECU has no data for 0F (it answers NO DATA)
        const string NoIntakeTemperature = "protocol 6\necu 7E8\npid 00 00 12 00 00\npid 0C 0B B8 | 0C 1C\n";

        [Fact]
        public void ChosenPidsShowTheirDecodedValues()
        {
            using var app = Connected();
            Choose(app, "0x0C", "0x0D");
            app.Drawer(LiveList);
            User.Menu("Start");
            app.WaitFor("rpm\"");
            app.WaitFor("km/h\"");
            string screen = app.Screen;
            Assert.Contains(Value(screen, "0x0C"), new[] { "750 rpm", "775 rpm", "1726 rpm" });
            Assert.Contains(Value(screen, "0x0D"), new[] { "0 km/h", "32 km/h", "50 km/h" });
            Assert.DoesNotContain("\"0x05\"", screen);
            Assert.Matches("PIDs per second: [0-9]", screen);
            Assert.Equal(new[] { "010C1", "010D1" }, Polled(app));
            Stop(app);
            Assert.Contains("No data found.", app.Screen);
        }

        [Fact]
        public void EgrTemperaturesOfEachSensorShow()
        {
            // EGR temperature sensors 1 and 2 of bank 1, 83 and 84 C
            using var app = Connected("protocol 6\necu 7E8\npid 0C 0B B8\npid 6B 03 7B 7C 00 00\n");
            Choose(app, "0x6B");
            app.Drawer(LiveList);
            User.Menu("Start");
            app.WaitFor("\"0x6B\"");
            Assert.Equal("83 °C / 84 °C", Value(app.Screen, "0x6B"));
            Assert.Contains("\"EGR temperature Bank 1 Sensor 1 /  Bank 1 Sensor 2\"", app.Screen);
            Stop(app);
        }

        [Fact]
        public void PidTheCarDoesNotAnswerKeepsAnEmptyRow()
        {
            using var app = Connected(NoIntakeTemperature, fullFormat: true);
            Choose(app, "0x0C", "0x0F");
            app.Drawer(LiveList);
            User.Menu("Start");
            app.WaitFor("Min: ");
            Assert.True(SpinWait.SpinUntil(() => app.Adapter.Commands.Count(c => c == "010F1") > 1, AppHarness.Timeout));
            string screen = app.Screen;
            Assert.Matches("rpm$", Value(screen, "0x0C"));
            Assert.Matches("\"0x0F Intake air temperature\"\\s+TextView #textView_pid_value \"\"\\s+TextView #textView_min_value \"\"", screen);
            User.Item("recyclerView", 1);
            Assert.Equal("MainActivity", Activities.Top.GetType().Name);
            Stop(app);
        }

        [Fact]
        public void LockedPidCannotBeChosen()
        {
            using var app = Connected();
            app.Drawer(Chooser);
            User.Menu("action_select_all");
            User.Item("listviewSupportedPids", Rows(app).IndexOf("0x13"));
            User.Menu("action_select_all");
            Assert.Matches("\"0x13\"\\s+TextView #text2 \"[^\"]*\"\\s+ImageView #padlockImageView\\s+CheckBox #pidSelectedCheckBox \\[ \\]", app.Screen);
            app.Drawer(LiveList);
            Assert.DoesNotContain("\"0x13\"", app.Screen);
            Assert.Contains("\"0x14\"", app.Screen);
        }

        [Fact]
        public void StartWithoutAChoiceReadsTheListedPids()
        {
            using var app = Connected();
            app.Drawer(LiveList);
            User.Menu("Start");
            app.WaitFor("rpm\"");
            Assert.Contains("010C1", Polled(app));
            Assert.DoesNotContain("01131", Polled(app));
            Stop(app);
        }

        [Fact]
        public void StartWithEveryPidDeselectedPollsNothing()
        {
            using var app = Connected();
            Choose(app);
            app.Drawer(LiveList);
            User.Menu("Start");
            Assert.Contains("toast: \"Connect to the vehicle and choose the PIDs to read the live data.\"", app.Screen);
            Assert.Empty(Polled(app));
        }

        [Fact]
        public void StartBeforeConnectingSaysThereIsNoData()
        {
            using var app = new AppHarness();
            app.Launch();
            app.Drawer(LiveList);
            User.Menu("Start");
            Assert.Contains("No data available.", app.Screen);
        }

        [Fact]
        public void TappingARowOpensTheGraphOfItsPid()
        {
            using var app = Connected();
            Choose(app, "0x03", "0x0C");
            app.Drawer(LiveList);
            User.Menu("Start");
            app.WaitFor("rpm\"");
            User.Item("recyclerView", 0);
            Assert.Contains("The PID 0x03 Fuel system status can't be shown as a graph.", app.Screen);
            User.Item("recyclerView", 1);
            Assert.Equal("PidGraphActivity", Activities.Top.GetType().Name);
            Assert.Equal("0x0C", Activities.Top.Intent.GetStringExtra("pid"));
            app.Until(() => ((LineSeries)((PlotView)User.Find("plotView")).Model.Series[0]).Points.Any(p => p.Y == 750), "the graph plotted");
            Assert.Contains("\"PID x0C - Engine RPM - rpm\"", app.Screen);
            int tapped = app.Adapter.Commands.Count;
            Assert.True(SpinWait.SpinUntil(() => app.Adapter.Commands.Skip(tapped).Count(c => c == "010C1") > 1, AppHarness.Timeout));
            Assert.DoesNotContain("01031", app.Adapter.Commands.Skip(tapped));
            User.Back();
            Stop(app);
        }

        [Fact]
        public void PidRateLineHidesWhenItsSettingIsOff()
        {
            using var app = new AppHarness();
            app.SetPreference("pref_show_hints", false);
            app.Launch();
            app.Drawer(LiveList);
            Assert.Contains("#recyclerView", app.Screen);
            Assert.DoesNotContain("PIDs per second", app.Screen);
        }

        static AppHarness Connected(string car = null, bool fullFormat = false) =>
            AppHarness.Connected(car, ("pref_continuous_read_format", fullFormat ? "2" : "1"));

        /// <summary>Stops the live list from its menu, until the engine has turned the headers off again.</summary>
        static void Stop(AppHarness app)
        {
            User.Menu("Stop");
            app.Until(() => app.Modes.Last() == OBDMode.SET_HEADERS_OFFCOMPLETE, "the reading stopped");
        }

        /// <summary>On the chooser: deselects every row, then taps the rows of these PIDs.</summary>
        static void Choose(AppHarness app, params string[] pids)
        {
            app.Drawer(Chooser);
            User.Menu("action_select_all");
            List<string> rows = Rows(app);
            foreach (string pid in pids)
            {
                User.Item("listviewSupportedPids", rows.IndexOf(pid));
            }
        }

        static List<string> Rows(AppHarness app) => Regex.Matches(app.Screen, "#text1 \"(0x..)\"").Select(m => m.Groups[1].Value).ToList();

        /// <summary>The value shown in the live list's row of the PID (compact: "0x0C", name, value; full: "0x0C name", value).</summary>
        static string Value(string screen, string pid) =>
            Regex.Match(screen, "\"" + pid + "( [^\"]*)?\"\\s+(TextView #textview_pid_description \"[^\"]*\"\\s+)?TextView #textView_pid_value \"([^\"]*)\"").Groups[3].Value;

        /// <summary>The PID requests the adapter got while reading live data.</summary>
        static string[] Polled(AppHarness app) => app.Adapter.Commands.Where(c => Regex.IsMatch(c, "^01[0-9A-F]{2}1$")).Distinct().OrderBy(c => c).ToArray();
    }
}
