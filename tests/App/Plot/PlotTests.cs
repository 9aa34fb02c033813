using System;
using System.IO;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using OxyPlot.Series;
using Xunit;
using PlotView = OxyPlot.Xamarin.Android.PlotView;

namespace OBDNow.Tests.App.Plot
{
    // Drawer item 9, the live plot of two PIDs
    [Collection("Android host")]
    public class PlotTests
    {
        static readonly string Car = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "Plot", "plot.car"));

        static AppHarness Connected() => AppHarness.Connected(Car);

        // chooses in the spinner the item whose title is that text
        static void Choose(string spinnerId, string title)
        {
            for (int n = 0; Host.Run(() => ((Spinner)User.Find(spinnerId)).GetChildAt(0).FindViewById<TextView>(ResourceTable.Id("id", "textView_source")).Text) != title; n++)
            {
                User.Item(spinnerId, n);
            }
        }

        static double[] Values(string plotId, int series) =>
            ((LineSeries)((PlotView)User.Find(plotId)).Model.Series[series]).Points.Select(p => p.Y).Distinct().OrderBy(y => y).ToArray();

        [Fact]
        public void BothSeriesReceiveTheDecodedValuesOfTheTwoChosenPids()
        {
            using var app = Connected();
            app.Drawer(9);
            User.Menu("resetzoom");
            Choose("spinnerSourceUS", "0x0C");
            Choose("spinnerSourceThem", "0x11");
            User.Button("OK");
            int sent = app.Adapter.Commands.Count;
            User.Menu("plotframe");
            app.Until(() => Values("plotview", 0).SequenceEqual(new[] { 750.0, 775 }) && Values("plotview", 1).SequenceEqual(new[] { 20.0, 40 }), "both series plotted");
            Assert.Contains("[Engine RPM rpm: ", app.Screen);

            User.Menu("clearplot");
            app.Until(() => app.Modes.Last() == OBDMode.SET_HEADERS_OFFCOMPLETE, "the polling stopped");
            Assert.Equal(new[] { "010C1", "01111" }, app.Adapter.Commands.Skip(sent).Where(c => c.StartsWith("01")).Distinct());
        }

        [Fact]
        public void StartBeforeChoosingTwoPidsAsksForThem()
        {
            using var app = Connected();
            app.Drawer(9);
            int sent = app.Adapter.Commands.Count;
            User.Menu("plotframe");
            Assert.Contains("toast: \"Select two sensors to plot first.\"", app.Screen);
            Assert.Equal(sent, app.Adapter.Commands.Count);
        }

        [Fact]
        public void ChoosingPidsBeforeConnectingFindsNoData()
        {
            using var app = new AppHarness(Car);
            app.StartTrial();
            app.Launch();
            app.Drawer(9);
            User.Menu("resetzoom");
            Assert.Contains("toast: \"No data available.\"", app.Screen);
        }
    }
}
