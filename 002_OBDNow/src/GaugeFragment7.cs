/*
 * Shows one page of live OBD gauges, with six, four or two dials depending on the gauge count
 * chosen by the parent GaugeFragment. NewInstance records the shared theme. OnCreateView then
 * reads the parent's settings, inflates the matching row layout, binds that layout's dials and
 * configures each one through its Setup method. OnResume and OnPause attach and detach one
 * interpreter event per dial, and each handler pushes the incoming reading into its dial. A tap
 * asking for full screen launches FullScreenGaugeActivity with the dial's type and the current
 * display settings.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Lang;
using Android.Content;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Android.Support.V4.App;
using com.cynotec.OBDIIAndroid;


namespace com.cynotec.OBDNow
{
	/// <summary>
	/// Fragment whose fields are filled in lifecycle order: gaugeNumber and the display settings in
	/// OnCreateView, event subscriptions in OnResume, and disposal in OnDestroyView and OnDestroy.
	/// </summary>
	internal class GaugeFragment7 : Fragment
	{
		/// <summary>
		/// Tag for the Log.Verbose lifecycle messages below, resolved once per instance.
		/// </summary>
		readonly string logTag = ResourceStrings.Lookup(9212);

		/// <summary>
		/// Static, so every instance of this fragment shares one theme; it is written only by
		/// NewInstance, so a fragment built with the bare constructor sees whatever value the last
		/// NewInstance call left.
		/// </summary>
		private static BackgroundType backgroundType;

		/// <summary>
		/// Only the dials belonging to the inflated layout are bound; the rest stay null for the
		/// fragment's lifetime, which is why disposal uses null-conditional calls.
		/// </summary>
		private CircularGauge fuelPressureGauge;
		private CircularGauge fuelPressureRelativeGauge;
		private CircularGauge fuelRailPressureGauge;
		private CircularGauge fuelLevelGauge;
		private CircularGauge ambientAirTemperatureGauge;
		private CircularGauge barometricPressureGauge;
		private CircularGauge catalystTemperatureB2S1Gauge;
		private CircularGauge catalystTemperatureB2S2Gauge;
		private CircularGauge engineOilTemperatureGauge;
		private CircularGauge boostPressureGauge;
		private CircularGauge demandedTorqueGauge;
		private CircularGauge actualTorqueGauge;

		/// <summary>
		/// Derived from backgroundType in OnCreateView and copied into every dial's BackgroundColor
		/// during setup.
		/// </summary>
		private SKColor backgroundColour;
		private bool drawSighter;
		/// <summary>
		/// Chosen from the parent's GaugeCount in OnCreateView; it selects the layout, the dials
		/// that get bound and the events SubscribeToObd and UnsubscribeFromObd touch.
		/// </summary>
		private GaugeNumber gaugeNumber;
		private GaugeAnimationSpeed animationSpeed;
		/// <summary>
		/// Kept as the enum so it can be forwarded as an int to the full-screen activity, and
		/// turned into a bool for each dial.
		/// </summary>
		private CircularGaugeDisplayDigitalValue displayDigitalValue;
		
		/// <summary>
		/// Parameterless constructor, as fragment recreation expects; use NewInstance instead so
		/// the position argument and the static theme are set.
		/// </summary>
		public GaugeFragment7()
		{

		}

		/// <summary>
		/// Factory that stores position in the arguments bundle and captures the parent's current
		/// theme into the static backgroundType before returning the fragment.
		/// </summary>
		internal static GaugeFragment7 NewInstance(int position)
		{
			var fragment = new GaugeFragment7();

			var args = new Bundle();
			// The key is a looked-up resource string, so any reader of this argument must look up
			// the same id.
			args.PutInt(ResourceStrings.Lookup(15606), position);

			fragment.Arguments = args;

			// Because the field is static, creating one page with a new theme changes the theme
			// seen by every existing page of this type.
			backgroundType = GaugeFragment.ThemeType;

			return fragment;
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Builds the view from the parent's settings; ParentFragment must be a GaugeFragment or
		/// the casts below throw InvalidCastException.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = null;

			// The base call's return value is discarded; the view returned is the one inflated
			// below.
			base.OnCreateView(inflater, container, savedInstanceState);
			Log.Verbose(logTag, ResourceStrings.Lookup(8563));

			// All three settings are read on each view creation, so a page rebuilt after the
			// parent changes them picks up the new values.
			animationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
			displayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;
			gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;

			// Layout choice: Six inflates Gauge6Row, Four inflates Gauge4Row and Two inflates
			// Gauge2Row; any other count leaves view null, skips dial binding below and returns
			// null.
			if (gaugeNumber == GaugeNumber.Six)
			{
				view = inflater.Inflate(Resource.Layout.Gauge6Row, container, false);
			}
			else if (gaugeNumber == GaugeNumber.Four)
			{
				view = inflater.Inflate(Resource.Layout.Gauge4Row, container, false);
			}
			else if (gaugeNumber == GaugeNumber.Two)
			{
				view = inflater.Inflate(Resource.Layout.Gauge2Row, container, false);
			}

			// CarbonFibre uses a transparent colour so the background drawn behind the dials stays
			// visible; Dark parses a looked-up colour string and Light parses an Android string
			// resource, so both strings must be in a format SKColor.Parse accepts.
			if (backgroundType == BackgroundType.CarbonFibre)
			{
				backgroundColour = SKColors.Transparent;
			}
			else if (backgroundType == BackgroundType.Dark)
			{
				backgroundColour = SKColor.Parse(ResourceStrings.Lookup(13819));
			}
			else if (backgroundType == BackgroundType.Light)
			{
				backgroundColour = SKColor.Parse(Resources.GetString(Resource.String.LightBackgroundColour));
			}

			// Each setup call must follow its FindViewById call, because the Setup methods
			// dereference the bound field directly.
			if (gaugeNumber == GaugeNumber.Six)
			{
				// The same view ids are reused across the three layouts, so gauge1_11 is catalyst
				// B2S1 here, fuel pressure in the four-dial layout and ambient air temperature in
				// the two-dial layout.
				catalystTemperatureB2S1Gauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_11);
				catalystTemperatureB2S2Gauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_21);
				engineOilTemperatureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_12);
				boostPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_22);
				demandedTorqueGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_31);
				actualTorqueGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_32);

				SetupCatalystTemperatureB2S1Gauge();
				SetupCatalystTemperatureB2S2Gauge();
				SetupEngineOilTemperatureGauge();
				SetupBoostPressureGauge();
				SetupDemandedTorqueGauge();
				SetupActualTorqueGauge();
			}
			else if (gaugeNumber == GaugeNumber.Four)
			{
				// Four-dial layout: the fuel pressure, relative pressure, rail pressure and fuel
				// level dials.
				fuelPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_11);
				fuelPressureRelativeGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_21);
				fuelRailPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_12);
				fuelLevelGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_22);

				SetupFuelPressureGauge();
				SetupFuelPressureRelativeGauge();
				SetupFuelRailPressureGauge();
				SetupFuelLevelGauge();
			}
			else if (gaugeNumber == GaugeNumber.Two)
			{
				// Two-dial layout: only the two ids in the top row are bound.
				ambientAirTemperatureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_11);
				barometricPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1_21);

				SetupAmbientAirTemperatureGauge();
				SetupBarometricPressureGauge();
			}

			return view;
		}

		/// <summary>
		/// Subscribes every time the fragment becomes active, paired with the unsubscribe in
		/// OnPause so each resume leaves exactly one handler per event.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			Log.Verbose(logTag, 
				ResourceStrings.Lookup(8518));
			SubscribeToObd();
		}

		/// <summary>
		/// Detaches on pause so readings stop driving dials that are not on screen, and so a
		/// following resume does not attach a second copy of each handler.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			Log.Verbose(logTag, 
				ResourceStrings.Lookup(13108));
			UnsubscribeFromObd();
		}

		/// <summary>
		/// The null-conditional calls skip the dials that were never bound for the current layout.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			fuelPressureGauge?.Dispose();
			fuelPressureRelativeGauge?.Dispose();
			fuelRailPressureGauge?.Dispose();
			fuelLevelGauge?.Dispose();
			ambientAirTemperatureGauge?.Dispose();
			barometricPressureGauge?.Dispose();
			catalystTemperatureB2S1Gauge?.Dispose();
			catalystTemperatureB2S2Gauge?.Dispose();
			engineOilTemperatureGauge?.Dispose();
			boostPressureGauge?.Dispose();
			demandedTorqueGauge?.Dispose();
			actualTorqueGauge?.Dispose();
		}

		/// <summary>
		/// Repeats the same disposal sequence as OnDestroyView over the same fields.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			fuelPressureGauge?.Dispose();
			fuelPressureRelativeGauge?.Dispose();
			fuelRailPressureGauge?.Dispose();
			fuelLevelGauge?.Dispose();
			ambientAirTemperatureGauge?.Dispose();
			barometricPressureGauge?.Dispose();
			catalystTemperatureB2S1Gauge?.Dispose();
			catalystTemperatureB2S2Gauge?.Dispose();
			engineOilTemperatureGauge?.Dispose();
			boostPressureGauge?.Dispose();
			demandedTorqueGauge?.Dispose();
			actualTorqueGauge?.Dispose();
		}

		/// <summary>
		/// Setup methods share one shape: pick labels, units and number format by region, set the
		/// common display properties, then call Init last. Any new property should be set above
		/// Init.
		/// </summary>
		private void SetupFuelPressureGauge()
		{
			// The region is read at setup time, so a region change takes effect only when the view
			// is rebuilt.
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				// Metric scale runs from 0 to 700 in steps of 100 (eight labels); the non-metric
				// branch runs from 0 to 100 in steps of 10 (eleven labels).
				fuelPressureGauge.Labels = new List<int>()
				{
					0,
					100,
					200,
					300,
					400,
					500,
					600,
					700
				};

				fuelPressureGauge.Units = ResourceStrings.Lookup(9614);
				fuelPressureGauge.StringFormat = ResourceStrings.Lookup(13965);
			}
			else
			{
				fuelPressureGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70,
				    80, 90, 100
				};
				fuelPressureGauge.Units = ResourceStrings.Lookup(9699);
				fuelPressureGauge.StringFormat = ResourceStrings.Lookup(14951);
			}

			// The gauge type set here is the value OnFullScreenRequested later forwards to the
			// full-screen activity through the event arguments.
			fuelPressureGauge.CircularGaugeType = CircularGaugeType.FuelPressure;
			fuelPressureGauge.BackgroundType = backgroundType;
			fuelPressureGauge.DrawSighter = drawSighter;
			fuelPressureGauge.FullScreenRequestReceived +=
				OnFullScreenRequested;
			fuelPressureGauge.GaugeAnimationSpeed = animationSpeed;
			// Convert.ToBoolean on the enum gives true for any nonzero underlying value and false
			// for zero.
			fuelPressureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			fuelPressureGauge.MinorTickCount = 1;
			fuelPressureGauge.Description = ResourceStrings.Lookup(9735);
			fuelPressureGauge.BackgroundColor = backgroundColour;
			fuelPressureGauge.Init();
		}

		/// <summary>
		/// Metric labels run from 0 to 5000 in steps of 1000 (six labels), non-metric from 0 to 800
		/// in steps of 100 (nine labels); both branches use the same format string key.
		/// </summary>
		private void SetupFuelPressureRelativeGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				fuelPressureRelativeGauge.Labels = new List<int>()
				{
					0,
					1000,
					2000,
					3000,
					4000,
					5000
				};

				fuelPressureRelativeGauge.Units = ResourceStrings.Lookup(9614);
				fuelPressureRelativeGauge.StringFormat = ResourceStrings.Lookup(14951);
			}
			else
			{
				fuelPressureRelativeGauge.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600,
				    700, 800
				};
				fuelPressureRelativeGauge.Units = ResourceStrings.Lookup(9699);
				fuelPressureRelativeGauge.StringFormat = ResourceStrings.Lookup(14951);
			}

			fuelPressureRelativeGauge.CircularGaugeType = CircularGaugeType.FuelPressureRelative;
			fuelPressureRelativeGauge.BackgroundType = backgroundType;
			fuelPressureRelativeGauge.DrawSighter = drawSighter;
			fuelPressureRelativeGauge.FullScreenRequestReceived += OnFullScreenRequested;
			fuelPressureRelativeGauge.GaugeAnimationSpeed = animationSpeed;
			fuelPressureRelativeGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			fuelPressureRelativeGauge.MinorTickCount = 1;
			fuelPressureRelativeGauge.Description = ResourceStrings.Lookup(9748);
			fuelPressureRelativeGauge.BackgroundColor = backgroundColour;
			fuelPressureRelativeGauge.Init();
		}

		/// <summary>
		/// Same region scales as the fuel pressure dial, plus an extra description line and a
		/// multiplier of 1000.
		/// </summary>
		private void SetupFuelRailPressureGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				fuelRailPressureGauge.Labels = new List<int>()
				{
					0,
					100,
					200,
					300,
					400,
					500,
					600,
					700
				};

				fuelRailPressureGauge.Units = ResourceStrings.Lookup(9614);
				fuelRailPressureGauge.StringFormat = ResourceStrings.Lookup(13965);
			}
			else
			{
				fuelRailPressureGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70,
				    80, 90, 100
				};
				fuelRailPressureGauge.Units = ResourceStrings.Lookup(9699);
				fuelRailPressureGauge.StringFormat = ResourceStrings.Lookup(14951);
			}

			fuelRailPressureGauge.DescriptionExtra = ResourceStrings.Lookup(14888);
			fuelRailPressureGauge.CircularGaugeType = CircularGaugeType.FuelRailPressure;
			fuelRailPressureGauge.BackgroundType = backgroundType;
			fuelRailPressureGauge.DrawSighter = drawSighter;
			fuelRailPressureGauge.FullScreenRequestReceived += OnFullScreenRequested;
			fuelRailPressureGauge.GaugeAnimationSpeed = animationSpeed;
			fuelRailPressureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			fuelRailPressureGauge.MinorTickCount = 1;
			fuelRailPressureGauge.Description = ResourceStrings.Lookup(9848);
			// OnRailPressureValue divides each reading by 1000 before passing it in, and this dial
			// is given Multiplier 1000. For example, a reading of 250000 is passed to the dial as
			// 250.
			fuelRailPressureGauge.Multiplier = 1000;
			fuelRailPressureGauge.BackgroundColor = backgroundColour;
			fuelRailPressureGauge.Init();
		}

		/// <summary>
		/// Region-independent: a fixed 0 to 100 scale in steps of 10 with one units string and no
		/// StringFormat set here.
		/// </summary>
		private void SetupFuelLevelGauge()
		{
			fuelLevelGauge.Labels = new List<int>()
			{
				0,
				10,
				20,
				30,
				40,
				50,
				60,
				70,
				80,
				90,
				100,
			};

			fuelLevelGauge.Units = ResourceStrings.Lookup(14927);

			fuelLevelGauge.CircularGaugeType = CircularGaugeType.FuelLevel;
			fuelLevelGauge.BackgroundType = backgroundType;
			fuelLevelGauge.DrawSighter = drawSighter;
			fuelLevelGauge.FullScreenRequestReceived += OnFullScreenRequested;
			fuelLevelGauge.GaugeAnimationSpeed = animationSpeed;
			fuelLevelGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			fuelLevelGauge.MinorTickCount = 1;
			fuelLevelGauge.Description = ResourceStrings.Lookup(9813);
			fuelLevelGauge.BackgroundColor = backgroundColour;
			fuelLevelGauge.Init();
		}

		/// <summary>
		/// Metric labels span -40 to 60 and non-metric labels span -40 to 120, both in steps of 20.
		/// </summary>
		private void SetupAmbientAirTemperatureGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				ambientAirTemperatureGauge.Labels = new List<int>()
				{
					-40,
					-20,
					0,
					20,
					40,
					60
				};

				ambientAirTemperatureGauge.Units = ResourceStrings.Lookup(10050);
			}
			else
			{
				ambientAirTemperatureGauge.Labels = new List<int>() { -40, -20, 0, 20, 40, 60,
				    80, 100, 120
				};
				ambientAirTemperatureGauge.Units = ResourceStrings.Lookup(10078);
			}

			ambientAirTemperatureGauge.CircularGaugeType = CircularGaugeType.AmbientAirTemperature;
			ambientAirTemperatureGauge.BackgroundType = backgroundType;
			ambientAirTemperatureGauge.DrawSighter = drawSighter;
			ambientAirTemperatureGauge.FullScreenRequestReceived += OnFullScreenRequested;
			ambientAirTemperatureGauge.GaugeAnimationSpeed = animationSpeed;
			ambientAirTemperatureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			// Three minor ticks between labels, unlike the single minor tick the other dials use.
			ambientAirTemperatureGauge.MinorTickCount = 3;
			ambientAirTemperatureGauge.Description = ResourceStrings.Lookup(9886);
			ambientAirTemperatureGauge.BackgroundColor = backgroundColour;
			ambientAirTemperatureGauge.Init();
		}

		/// <summary>
		/// Metric labels run from 0 to 260 in steps of 20 (fourteen labels), non-metric from 0 to
		/// 80 in steps of 10 (nine labels), each with its own units key.
		/// </summary>
		private void SetupBarometricPressureGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				barometricPressureGauge.Labels = new List<int>()
				{
					0,
					20,
					40,
					60,
					80,
					100,
					120,
					140,
					160,
					180,
					200,
					220,
					240,
					260
				};

				barometricPressureGauge.Units = ResourceStrings.Lookup(9614);
				barometricPressureGauge.StringFormat = ResourceStrings.Lookup(13965);
			}
			else
			{
				barometricPressureGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70,
				    80
				};
				barometricPressureGauge.Units = ResourceStrings.Lookup(9610);
				barometricPressureGauge.StringFormat = ResourceStrings.Lookup(14951);
			}

			barometricPressureGauge.CircularGaugeType = CircularGaugeType.BarometricPressure;
			barometricPressureGauge.MinorTickCount = 1;
			barometricPressureGauge.BackgroundType = backgroundType;
			barometricPressureGauge.DrawSighter = drawSighter;
			barometricPressureGauge.FullScreenRequestReceived += OnFullScreenRequested;
			barometricPressureGauge.GaugeAnimationSpeed = animationSpeed;
			barometricPressureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			barometricPressureGauge.Description = ResourceStrings.Lookup(9665);
			barometricPressureGauge.BackgroundColor = backgroundColour;
			barometricPressureGauge.Init();
		}

		/// <summary>
		/// Metric scale 0 to 1000 in steps of 100, non-metric 0 to 1800 in steps of 200; the B2S2
		/// setup below uses the same scales with a different description and gauge type.
		/// </summary>
		private void SetupCatalystTemperatureB2S1Gauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				catalystTemperatureB2S1Gauge.Labels = new List<int>()
				{
						0,
						100,
						200,
						300,
						400,
						500,
						600,
						700,
						800,
						900,
						1000
				};

				catalystTemperatureB2S1Gauge.Units = ResourceStrings.Lookup(10050);
			}
			else
			{
				catalystTemperatureB2S1Gauge.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200,
				    1400, 1600, 1800
				};
				catalystTemperatureB2S1Gauge.Units = ResourceStrings.Lookup(10078);
			}

			catalystTemperatureB2S1Gauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S1;
			catalystTemperatureB2S1Gauge.BackgroundType = backgroundType;
			catalystTemperatureB2S1Gauge.DrawSighter = drawSighter;
			catalystTemperatureB2S1Gauge.FullScreenRequestReceived += OnFullScreenRequested;
			catalystTemperatureB2S1Gauge.GaugeAnimationSpeed = animationSpeed;
			catalystTemperatureB2S1Gauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			catalystTemperatureB2S1Gauge.MinorTickCount = 1;
			catalystTemperatureB2S1Gauge.Description = ResourceStrings.Lookup(8596);
			catalystTemperatureB2S1Gauge.BackgroundColor = backgroundColour;
			catalystTemperatureB2S1Gauge.Init();
		}

		private void SetupCatalystTemperatureB2S2Gauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				catalystTemperatureB2S2Gauge.Labels = new List<int>()
				{
						0,
						100,
						200,
						300,
						400,
						500,
						600,
						700,
						800,
						900,
						1000
				};

				catalystTemperatureB2S2Gauge.Units = ResourceStrings.Lookup(10050);
			}
			else
			{
				catalystTemperatureB2S2Gauge.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200,
				    1400, 1600, 1800
				};
				catalystTemperatureB2S2Gauge.Units = ResourceStrings.Lookup(10078);
			}

			catalystTemperatureB2S2Gauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S2;
			catalystTemperatureB2S2Gauge.BackgroundType = backgroundType;
			catalystTemperatureB2S2Gauge.DrawSighter = drawSighter;
			catalystTemperatureB2S2Gauge.FullScreenRequestReceived += OnFullScreenRequested;
			catalystTemperatureB2S2Gauge.GaugeAnimationSpeed = animationSpeed;
			catalystTemperatureB2S2Gauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			catalystTemperatureB2S2Gauge.MinorTickCount = 1;
			catalystTemperatureB2S2Gauge.Description = ResourceStrings.Lookup(8700);
			catalystTemperatureB2S2Gauge.BackgroundColor = backgroundColour;
			catalystTemperatureB2S2Gauge.Init();
		}

		/// <summary>
		/// Metric labels step by 40 from -40 to 240; non-metric labels step by 50 from -50 to 450.
		/// </summary>
		private void SetupEngineOilTemperatureGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				engineOilTemperatureGauge.Labels = new List<int>()
				{
					-40,
					0,
					40,
					80,
					120,
					160,
					200,
					240
				};

				engineOilTemperatureGauge.Units = ResourceStrings.Lookup(10050);
			}
			else
			{
				engineOilTemperatureGauge.Labels = new List<int>() { -50, 0, 50, 100, 150, 200, 250,
				    300, 350, 400, 450
				};
				engineOilTemperatureGauge.Units = ResourceStrings.Lookup(10078);
			}

			engineOilTemperatureGauge.CircularGaugeType = CircularGaugeType.EngineOilTemperature;
			engineOilTemperatureGauge.BackgroundType = backgroundType;
			engineOilTemperatureGauge.DrawSighter = drawSighter;
			engineOilTemperatureGauge.FullScreenRequestReceived += OnFullScreenRequested;
			engineOilTemperatureGauge.GaugeAnimationSpeed = animationSpeed;
			engineOilTemperatureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			engineOilTemperatureGauge.MinorTickCount = 1;
			engineOilTemperatureGauge.Description = ResourceStrings.Lookup(8644);
			engineOilTemperatureGauge.BackgroundColor = backgroundColour;
			engineOilTemperatureGauge.Init();
		}

		/// <summary>
		/// Metric labels run 0 to 200 in steps of 40 with an extra description; non-metric labels
		/// run 0 to 300 in steps of 50 with an empty extra description, so the text is cleared
		/// rather than left unset.
		/// </summary>
		private void SetupBoostPressureGauge()
		{
			bool isMetric = RegionInfo.CurrentRegion.IsMetric;
			if(isMetric)
			{
				boostPressureGauge.Labels = new List<int>()
				{
					0,
					40,
					80,
					120,
					160,
					200
				};

				boostPressureGauge.Units = ResourceStrings.Lookup(9614);
				boostPressureGauge.DescriptionExtra = ResourceStrings.Lookup(9703);
				boostPressureGauge.StringFormat = ResourceStrings.Lookup(14931);
			}
			else
			{
				boostPressureGauge.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300
				};
				boostPressureGauge.Units = ResourceStrings.Lookup(9699);
				boostPressureGauge.DescriptionExtra = string.Empty;
				boostPressureGauge.StringFormat = ResourceStrings.Lookup(14931);
			}

			boostPressureGauge.CircularGaugeType = CircularGaugeType.BoostPressure;
			boostPressureGauge.BackgroundType = backgroundType;
			boostPressureGauge.DrawSighter = drawSighter;
			boostPressureGauge.FullScreenRequestReceived += OnFullScreenRequested;
			boostPressureGauge.GaugeAnimationSpeed = animationSpeed;
			boostPressureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			// Region-dependent multiplier that matches OnBoostValue, which divides metric readings
			// by 10 and passes non-metric readings unchanged.
			boostPressureGauge.Multiplier = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? 10 : 1;
			boostPressureGauge.MinorTickCount = 1;
			boostPressureGauge.Description = ResourceStrings.Lookup(8488);
			boostPressureGauge.BackgroundColor = backgroundColour;
			boostPressureGauge.Init();
		}

		/// <summary>
		/// Uses the same fixed 0 to 100 percentage scale as the actual torque dial below, with a
		/// looked-up format string.
		/// </summary>
		private void SetupDemandedTorqueGauge()
		{
			demandedTorqueGauge.Labels = new List<int>()
			{
				0,
				10,
				20,
				30,
				40,
				50,
				60,
				70,
				80,
				90,
				100,
			};

			demandedTorqueGauge.Units = ResourceStrings.Lookup(14927);
			demandedTorqueGauge.StringFormat = ResourceStrings.Lookup(14951);

			demandedTorqueGauge.CircularGaugeType = CircularGaugeType.DemandedTorque;
			demandedTorqueGauge.BackgroundType = backgroundType;
			demandedTorqueGauge.DrawSighter = drawSighter;
			demandedTorqueGauge.FullScreenRequestReceived += OnFullScreenRequested;
			demandedTorqueGauge.GaugeAnimationSpeed = animationSpeed;
			demandedTorqueGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			demandedTorqueGauge.MinorTickCount = 1;
			demandedTorqueGauge.Description = ResourceStrings.Lookup(8500);
			demandedTorqueGauge.BackgroundColor = backgroundColour;
			demandedTorqueGauge.Init();
		}

		private void SetupActualTorqueGauge()
		{
			actualTorqueGauge.Labels = new List<int>()
			{
				0,
				10,
				20,
				30,
				40,
				50,
				60,
				70,
				80,
				90,
				100,
			};

			actualTorqueGauge.Units = ResourceStrings.Lookup(14927);
			actualTorqueGauge.StringFormat = ResourceStrings.Lookup(14951);

			actualTorqueGauge.CircularGaugeType = CircularGaugeType.ActualTorque;
			actualTorqueGauge.BackgroundType = backgroundType;
			actualTorqueGauge.DrawSighter = drawSighter;
			actualTorqueGauge.FullScreenRequestReceived += OnFullScreenRequested;
			actualTorqueGauge.GaugeAnimationSpeed = animationSpeed;
			actualTorqueGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			actualTorqueGauge.MinorTickCount = 1;
			actualTorqueGauge.Description = ResourceStrings.Lookup(8479);
			actualTorqueGauge.BackgroundColor = backgroundColour;
			actualTorqueGauge.Init();
		}

		/// <summary>
		/// Opens the full-screen activity for whichever dial raised the request; the dial's
		/// identity travels only as e.CircularGaugeType.
		/// </summary>
		private void OnFullScreenRequested(object sender,
			FullScreenRequestEventArgs e)
		{
			var intent = new Intent(Activity,
				typeof(FullScreenGaugeActivity));
			// The three extras are sent as ints under looked-up keys; the receiving activity must
			// read them with the same keys and cast them back to the same enums.
			intent.PutExtra(ResourceStrings.Lookup(13631), (int)displayDigitalValue);
			intent.PutExtra(ResourceStrings.Lookup(13781), (int)backgroundType);
			intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
			StartActivity(intent);
		}

		/// <summary>
		/// Attaches handlers only for the dials in the current layout. gaugeNumber must not change
		/// between this call and UnsubscribeFromObd, or the matching handlers would not be removed.
		/// </summary>
		internal void SubscribeToObd()
		{
			if (gaugeNumber == GaugeNumber.Six)
			{
				// This one event feeds both catalyst dials; OnCatalystTemperatureValue routes each
				// reading by its sensor value.
				App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 +=
					OnCatalystTemperatureValue;
				App.Current.OBDService.OBDInterpreter.ProtocolChanged3 +=
					OnEngineOilTemperatureValue;
				App.Current.OBDService.OBDInterpreter.TimeoutRaised +=
					OnBoostValue;
				App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 +=
					OnDemandedTorqueValue;
				App.Current.OBDService.OBDInterpreter.SensorValueUpdated +=
					OnActualTorqueValue;
			}
			else if (gaugeNumber == GaugeNumber.Four)
			{
				App.Current.OBDService.OBDInterpreter.SessionStarted +=
					OnFuelPressureValue;
				App.Current.OBDService.OBDInterpreter.ResponseReceived3 +=
					OnFuelPressureRelativeValue;
				App.Current.OBDService.OBDInterpreter.ProgressChanged3 +=
					OnRailPressureValue;
				App.Current.OBDService.OBDInterpreter.DataReceived4 +=
					OnFuelLevelValue;
			}
			else if (gaugeNumber == GaugeNumber.Two)
			{
				App.Current.OBDService.OBDInterpreter.ReadingUpdated2 +=
					OnBarometricPressureValue;
				App.Current.OBDService.OBDInterpreter.ConnectionChanged3 +=
					OnAmbientAirTemperatureValue;
			}
		}

		/// <summary>
		/// Mirror of SubscribeToObd. Removing a handler that was never attached is a no-op for C#
		/// events, so an unmatched pause does not throw here.
		/// </summary>
		internal void UnsubscribeFromObd()
		{
			if (gaugeNumber == GaugeNumber.Six)
			{
				App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -=
				    OnCatalystTemperatureValue;
				App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -=
				    OnEngineOilTemperatureValue;
				App.Current.OBDService.OBDInterpreter.TimeoutRaised -=
				    OnBoostValue;
				App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -=
				    OnDemandedTorqueValue;
				App.Current.OBDService.OBDInterpreter.SensorValueUpdated -=
				    OnActualTorqueValue;
			}
			else if (gaugeNumber == GaugeNumber.Four)
			{
				App.Current.OBDService.OBDInterpreter.SessionStarted -=
				    OnFuelPressureValue;
				App.Current.OBDService.OBDInterpreter.ResponseReceived3 -=
				    OnFuelPressureRelativeValue;
				App.Current.OBDService.OBDInterpreter.ProgressChanged3 -=
				    OnRailPressureValue;
				App.Current.OBDService.OBDInterpreter.DataReceived4 -=
				    OnFuelLevelValue;
			}
			else if (gaugeNumber == GaugeNumber.Two)
			{
				App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -=
				    OnBarometricPressureValue;
				App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -=
				    OnAmbientAirTemperatureValue;
			}
		}

		/// <summary>
		/// Handlers share one pattern: with Default animation the value is assigned straight to
		/// GaugeValue, otherwise UpdateValue is called with it.
		/// </summary>
		private void OnFuelPressureValue(object sender, 
            DiagnosticArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				fuelPressureGauge.GaugeValue = (float)e.LocalizedPressure;
			}
			else
			{
				fuelPressureGauge.UpdateValue((float)e.LocalizedPressure);
			}
		}

		private void OnFuelPressureRelativeValue(object sender, 
            ErrorArgs2 e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				fuelPressureRelativeGauge.GaugeValue = (float)e.PressureValue;
			}
			else
			{
				fuelPressureRelativeGauge.UpdateValue((float)e.PressureValue);
			}
		}

		/// <summary>
		/// Public, unlike the other handlers, but it uses the same pattern plus the division by
		/// 1000 described in the fuel rail setup.
		/// </summary>
		public void OnRailPressureValue(object sender,
			FuelRailPressureData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				// The float cast happens before the division, so the result keeps its fraction;
				// for example, 1500 becomes 1.5.
				fuelRailPressureGauge.GaugeValue = (float)e.PressureForRegion / 1000f;
			}
			else
			{
				fuelRailPressureGauge.UpdateValue((float)e.PressureForRegion / 1000f);
			}

		}

		private void OnFuelLevelValue(object sender, 
            FuelLevelData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				fuelLevelGauge.GaugeValue = (float)e.Percent;
			}
			else
			{
				fuelLevelGauge.UpdateValue((float)e.Percent);
			}
		}

		private void OnAmbientAirTemperatureValue(object sender, 
            AmbientAirTemperatureArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				ambientAirTemperatureGauge.GaugeValue = (float)e.DisplayValue;
			}
			else
			{
				ambientAirTemperatureGauge.UpdateValue((float)e.DisplayValue);
			}
		}

		private void OnBarometricPressureValue(object sender, 
            AlertArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				barometricPressureGauge.GaugeValue = (float)e.Value;
			}
			else
			{
				barometricPressureGauge.UpdateValue((float)e.Value);
			}
		}

		/// <summary>
		/// One handler serves both catalyst dials and rewrites the chosen dial's description on
		/// every reading; readings for any other sensor value are ignored.
		/// </summary>
		private void OnCatalystTemperatureValue(object sender, 
            SensorEventArgs e)
		{
			// x3C readings go to the B2S1 dial and x3E readings to the B2S2 dial.
			if (e.Sensor == Sensor.x3C)
			{ 
				catalystTemperatureB2S1Gauge.Description = ResourceStrings.Lookup(9156);

				if (animationSpeed == GaugeAnimationSpeed.Default)
				{
					catalystTemperatureB2S1Gauge.GaugeValue = (float)e.LocalTemperature;
				}
				else
				{
					catalystTemperatureB2S1Gauge.UpdateValue((float)e.LocalTemperature);
				}
			}
			else if (e.Sensor == Sensor.x3E)
			{
				catalystTemperatureB2S2Gauge.Description = ResourceStrings.Lookup(8997);

				if (animationSpeed == GaugeAnimationSpeed.Default)
				{
					catalystTemperatureB2S2Gauge.GaugeValue = (float)e.LocalTemperature;
				}
				else
				{
					catalystTemperatureB2S2Gauge.UpdateValue((float)e.LocalTemperature);
				}
			}
		}

		/// <summary>
		/// Feeds the oil temperature dial from the event's TemperatureValue.
		/// </summary>
		private void OnEngineOilTemperatureValue(object sender, 
            EngineOilTemperatureData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				engineOilTemperatureGauge.GaugeValue = (float)e.TemperatureValue;
			}
			else
			{
				engineOilTemperatureGauge.UpdateValue((float)e.TemperatureValue);
			}
		}

		/// <summary>
		/// The region is checked again on every reading, keeping the value in step with the
		/// multiplier chosen in SetupBoostPressureGauge.
		/// </summary>
		private void OnBoostValue(object sender, 
            BoostEventArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				// Metric example: a PrimaryValueA of 1500 is shown as 150 on the 0 to 200 scale;
				// non-metric values pass through unchanged.
				boostPressureGauge.GaugeValue = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? (float)e.PrimaryValueA / 10f : (float)e.PrimaryValueA;
			}
			else
			{
				boostPressureGauge.UpdateValue(System.Globalization.RegionInfo.CurrentRegion.IsMetric ?
					(float)e.PrimaryValueA / 10f : (float)e.PrimaryValueA);
			}
		}

		/// <summary>
		/// Feeds the demanded torque dial from the event's TemperatureValue, using the same
		/// direct-or-animated choice.
		/// </summary>
		private void OnDemandedTorqueValue(object sender, 
            CoolantKeys e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				demandedTorqueGauge.GaugeValue = (float)e.TemperatureValue;
			}
			else
			{
				demandedTorqueGauge.UpdateValue((float)e.TemperatureValue);
			}
		}

		/// <summary>
		/// Feeds the actual torque dial from the event's IntakeTemperatureValue, following the same
		/// pattern.
		/// </summary>
		private void OnActualTorqueValue(object sender, 
            ActualTorqueData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.Default)
			{
				actualTorqueGauge.GaugeValue = (float)e.IntakeTemperatureValue;
			}
			else
			{
				actualTorqueGauge.UpdateValue((float)e.IntakeTemperatureValue);
			}
		}
	}
}
