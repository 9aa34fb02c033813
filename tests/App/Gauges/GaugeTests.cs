// The gauges: the dashboard (drawer item 7, GaugeFragment and its pages of dials), the fuel gauges (drawer
// item 8, GaugeSettingsFragment) and their full-screen gauges, on the app connected over Wi-Fi to the ELM327 stand-in
// with a car whose sensors hold one value each and that answers at a car's pace (gauges.car): the needles are read while
// the app polls.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.StandIn;
using Android.Support.V4.View;
using com.cynotec.OBDIIAndroid;
using com.cynotec.OBDNow;
using SkiaSharp;
using Xunit;
using User = Android.StandIn.User;

namespace OBDNow.Tests.App.Gauges
{
    [Collection("Android host")]
    public class GaugeTests
    {
        const int Connection = 2, Dashboard = 7, FuelGauges = 8;

        static readonly string Car = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "Gauges", "gauges.car"));

        // MAF 10 g/s of petrol air (air-fuel ratio 14.64, 737 g/l) at 60 km/h
        static readonly double MafLitresPer100Km = 100 / (60 / (10 / 14.64 / 737 * 3600));

        [Fact]
        public void DashboardDialsTakeTheValuesOfTheirPids()
        {
            using var app = Connected(("pref_numberofgauges", "2"));
            app.Drawer(Dashboard);
            Assert.Contains("Tap the middle of a gauge to see it full screen", app.Screen);
            User.Button("OK");
            var tacho = Gauge("left_mid_gauge");
            app.Until(() => Reads(tacho, 2) && Reads(Gauge("left_gauge"), 60) && Reads(Gauge("middle_gauge"), 50.2)
                && Reads(Gauge("right_mid_gauge"), 40), "the dials at 2000 rpm, 60 km/h, 50.2 % and 40 kPa");
            using (var picture = tacho.Snapshot(1080, 1920))
            {
                // the needle (white) points at 2 on a dial from 0 (135 degrees left of the top) to 8 over 270 degrees, not at 6
                Assert.True(IsNeedle(picture.GetPixel(540 - (int)(0.924 * 190), 960 - (int)(0.383 * 190))));
                Assert.False(IsNeedle(picture.GetPixel(540 + (int)(0.924 * 190), 960 - (int)(0.383 * 190))));
            }
            Stop(app);
        }

        [Fact]
        public void TappingADialOpensItFullScreenWithTheDashboardSettings()
        {
            using var app = Connected(("pref_gaugedigitalvalue", true), ("pref_gauge_background", "2"));
            app.Drawer(Dashboard);
            User.Button("OK");
            User.Tap("left_mid_gauge");
            Assert.Contains("== FullScreenGaugeActivity", app.Screen);
            var gauge = Gauge("circularGauge");
            Assert.Equal(CircularGaugeType.Tacho, gauge.CircularGaugeType);
            Assert.True(gauge.DisplayDigitalValue);
            app.Until(() => Reads(gauge, 2), "the full-screen tacho at 2000 rpm");
            using (var picture = gauge.Snapshot())
            {
                // the square behind the dial is the carbon background's (transparent)
                Assert.Equal(0, picture.GetPixel(5, 425).Alpha);
            }
            User.Back();
            User.Button("OK");
            Stop(app);
        }

        [Fact]
        public void TheFullScreenCatalystGaugeReadsItsOwnSensor()
        {
            // catalyst temperatures: bank 1 sensor 1 960 C, bank 1 sensor 2 160 C
            using var app = AppHarness.Connected(Car + "pid 3C 27 10\npid 3E 07 D0\n", ("pref_numberofgauges", "1"));
            app.Drawer(Dashboard);
            User.Button("OK");
            Swipe("viewPager", 8);
            User.Tap("second");
            var gauge = Gauge("circularGauge");
            Assert.Equal(CircularGaugeType.CatalystTemperatrueB1S2, gauge.CircularGaugeType);
            app.Until(() => Reads(gauge, 160), "the full-screen gauge at sensor 2's 160 C");
            // each round of the poll brings sensor 1's 960 C too: the needle of sensor 2 doesn't set off toward it
            Assert.False(SpinWait.SpinUntil(() => !Reads(gauge, 160), 3000));
            User.Back();
            User.Button("OK");
            Stop(app);
        }

        [Fact]
        public void SwipingTheSixGaugeDashboardShowsTheNextPageOfDials()
        {
            using var app = Connected(("pref_numberofgauges", "3"));
            app.Drawer(Dashboard);
            User.Button("OK");
            Swipe("viewPager", 1);
            // its dials: throttle 20 %, control module voltage 14 V, mass air flow 10 g/s
            app.Until(() => Reads(Gauge("CollantTemperatureCircularGauge"), 20) && Reads(Gauge("manifoldPressureCircularGauge"), 14)
                && Reads(Gauge("intakeAirTemperatureCircularGauge"), 10), "the dials at 20 %, 14 V and 10 g/s");
            Stop(app);
        }

        [Fact]
        public void TappingTheEconomyGaugeShowsItFullScreen()
        {
            using var app = Connected(("pref_fuel_consumption_calculation_method", "4"));
            app.Drawer(FuelGauges);
            User.Button("OK");
            User.Tap("gauge3");
            Assert.Contains("== FullScreenFuelGaugeActivity", app.Screen);
            var gauge = FuelGauge("SingleGauge");
            // fuel rate 5 l/h at 60 km/h
            app.Until(() => Reads(gauge, 5 / 60.0 * 100), "the economy of the fuel rate full screen");
        }

        [Fact]
        public void TappingTheOxygenSensorGaugeShowsTheNextSensor()
        {
            using var app = Connected(("pref_fuel_consumption_calculation_method", "4"));
            app.Drawer(FuelGauges);
            User.Button("OK");
            Swipe("interpretedViews", 1);
            var gauge = FuelGauge("semicircularvertgauge4");
            User.Tap("semicircularvertgauge4");
            Assert.Equal(SemiCircularGaugeType.O2SensorVoltsB1S2, Host.Run(() => gauge.GaugeType));
            // its readings now come from bank 1 sensor 2 (the gauge drops to 0 at each reading of another sensor, so its value swings)
            app.Until(() => gauge.Description == "0x15 O2 Sensor Voltage B1S2", "the gauge reading sensor 2");
        }

        [Fact]
        public void FuelGaugesShowTheEconomyTheMafMethodComputes()
        {
            using var app = Connected(("pref_fuel_consumption_calculation_method", "2"));
            app.Drawer(FuelGauges);
            string screen = app.Screen;
            Assert.Contains("The fuel gauges work out the consumption", screen);
            Assert.Contains("the fuel rate method is more accurate than the MAF method", screen);
            User.Button("OK");
            User.Button("OK");
            app.Until(() => Reads(FuelGauge("gauge3"), MafLitresPer100Km) && Reads(FuelGauge("gauge5"), 10), "the economy of the MAF method");
        }

        [Theory]
        [InlineData("41", 25)]
        [InlineData("1E", -10)]
        public void TheMapMethodUsesTheEngineCapacityAndEfficiencyOfTheSettings(string intakeAirByte, int intakeAirCelsius)
        {
            using var app = AppHarness.Connected(Car.Replace("pid 0F 41", "pid 0F " + intakeAirByte),
                ("pref_fuel_consumption_calculation_method", "3"), ("pref_map_method", "1.6,85"));
            app.Drawer(FuelGauges);
            User.Button("OK");
            // 2000 rpm, 40 kPa, 25 C: 1.6 l at 85 % draws 10.6 g/s of air (in winter air, below 0 C, more)
            double airGramsPerSecond = 2000 * 40 / (intakeAirCelsius + 273.15) / 2 / 60 * 0.85 * 1.6 * 28.97 / 8.314;
            double litresPer100Km = 100 / (60 / (airGramsPerSecond / 14.64 / 737 * 3600));
            app.Until(() => Reads(FuelGauge("gauge3"), litresPer100Km), "the economy of the MAP method");
        }

        [Fact]
        public void TheMapMethodWithoutEngineCapacityWarnsAndReadsNothing()
        {
            using var app = Connected(("pref_fuel_consumption_calculation_method", "3"));
            app.Drawer(FuelGauges);
            Assert.Contains("Enter the engine capacity and the volumetric efficiency", app.Screen);
            Assert.NotEqual(OBDMode.READ_SENSORS, app.Engine.Mode);
        }

        /// <summary>The app connected to the gauges car, with these settings (the dials' animation as the app sets it).</summary>
        static AppHarness Connected(params (string Key, object Value)[] settings) =>
            AppHarness.Connected(Car, settings);

        /// <summary>Leaves the gauges for the connection screen, until the engine has stopped reading.</summary>
        static void Stop(AppHarness app)
        {
            app.Drawer(Connection);
            app.Until(() => app.Modes.Last() == OBDMode.SET_HEADERS_OFFCOMPLETE, "the reading stopped");
        }

        /// <summary>The user's swipe to that page of the pager.</summary>
        static void Swipe(string pager, int page)
        {
            var view = (ViewPager)User.Find(pager);
            Host.Run(() => view.CurrentItem = page);
        }

        static CircularGauge Gauge(string id) => (CircularGauge)User.Find(id);

        static SemiCircularGauge FuelGauge(string id) => (SemiCircularGauge)User.Find(id);

        /// <summary>Whether the needle stands at the value, within 1 % (each reading restarts its animation from where it stands).</summary>
        static bool Reads(CircularGauge gauge, double value) => Math.Abs(gauge.GaugeValue - value) < value / 100;

        static bool Reads(SemiCircularGauge gauge, double value) => Math.Abs(gauge.GaugeValue - value) < value / 100;

        static bool IsNeedle(SKColor pixel) => pixel.Red > 245 && pixel.Green > 245 && pixel.Blue > 245;
    }
}
