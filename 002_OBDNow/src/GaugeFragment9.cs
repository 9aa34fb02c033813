/*
 * Builds one page of circular dashboard gauges fed by live OBD readings. The parent fragment's
 * gauge count picks one of two pages: a four-gauge page (oil temperature, boost, demanded torque,
 * actual torque) or a two-gauge page (mass air flow, ignition timing). Create stores an index in
 * the arguments and captures the current theme into a static field, which OnCreateView turns into
 * a background colour. OnCreateView then reads the animation speed and digital-value mode from the
 * parent and configures each gauge through its Init method. OnResume attaches handlers to OBD
 * interpreter events and OnPause detaches the same set, and each handler pushes its reading into
 * its gauge.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using SkiaSharp;

namespace com.cynotec.OBDNow
{
	internal class GaugeFragment9 : Fragment
	{
		readonly string logTag = ResourceStrings.Lookup( 9074);
		/// <summary>
		/// Static, so it is shared by every instance: each fragment uses the theme captured by the
		/// most recent Create call, not necessarily the one current when it was created.
		/// </summary>
		static BackgroundType backgroundType;

		CircularGauge engineOilTemperatureGauge;
		CircularGauge boostGauge;
		CircularGauge demandedTorqueGauge;
		CircularGauge actualTorqueGauge;
		CircularGauge massAirFlowGauge;
		CircularGauge ignitionTimingGauge;
		SKColor backgroundColor;
		bool drawSighter;
		/// <summary>
		/// Decides both which layout is inflated and which interpreter events Subscribe and
		/// Unsubscribe touch, so the two calls stay matched only while this value is unchanged
		/// between them.
		/// </summary>
		GaugeNumber gaugeNumber;
		GaugeAnimationSpeed animationSpeed;
		CircularGaugeDisplayDigitalValue displayDigitalValue;

		public GaugeFragment9()
		{
		}

		/// <summary>
		/// Factory used instead of the constructor so the index travels in the arguments Bundle and
		/// is restored when the system recreates the fragment.
		/// </summary>
		internal static GaugeFragment9 Create(int index)
		{
			var fragment = new GaugeFragment9();
			var arguments = new Bundle();
			arguments.PutInt(ResourceStrings.Lookup(15606), index);
			fragment.Arguments = arguments;

			// Written to the static field here, then read later in OnCreateView, so Create must
			// run before the view is built.
			backgroundType = GaugeFragment.ThemeType;
			
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = null;

			base.OnCreateView(inflater, container, savedInstanceState);

			Log.Verbose(logTag, ResourceStrings.Lookup(8563));

			// These casts throw InvalidCastException unless this fragment is hosted inside a
			// GaugeFragment.
			gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
			animationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
			displayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;

			// Carbon fibre gets a transparent colour, presumably so the themed backdrop shows
			// through; Dark parses a colour string and Light reads a colour resource.
			if (backgroundType == BackgroundType.CarbonFibre)
				backgroundColor = SKColors.Transparent;
			else if (backgroundType == BackgroundType.Dark)
				backgroundColor = SKColor.Parse(ResourceStrings.Lookup( 13819));
			else if (backgroundType == BackgroundType.Light)
				backgroundColor = SKColor.Parse(Resources.GetString(Resource.Color.BackgroundLight));

			// GaugeNumber.One inflates gauges2, the two-gauge layout, and Four inflates gauges4.
			if (gaugeNumber == GaugeNumber.One) 
				view = inflater.Inflate(Resource.Layout.gauges2, container, false);

			if (gaugeNumber == GaugeNumber.Four)
				view = inflater.Inflate(Resource.Layout.gauges4, container, false);

			// The layout ids gauge1 and gauge2 hold different gauges in the two layouts, so the
			// field each id is bound to depends on this branch.
			switch (gaugeNumber)
			{
				case GaugeNumber.Four:
					engineOilTemperatureGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1);
					boostGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge2);
					demandedTorqueGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge3);
					actualTorqueGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge4);
					InitEngineOilTemperatureGauge();
					InitBoostGauge();
					InitDemandedTorqueGauge();
					InitActualTorqueGauge();
					break;
				case GaugeNumber.One:
					massAirFlowGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge1);
					ignitionTimingGauge = view.FindViewById<CircularGauge>(Resource.Id.gauge2);
					InitMassAirFlowGauge();
					InitIgnitionTimingGauge();
					break;
			}

			return view;
		}

		/// <summary>
		/// Subscribing on resume and unsubscribing on pause means the handlers run only while the
		/// fragment is visible.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();

			Log.Verbose(logTag, ResourceStrings.Lookup(8518));
			SubscribeToObdEvents();
		}

		public override void OnPause()
		{
			base.OnPause();

			Log.Verbose(logTag, ResourceStrings.Lookup(13108));
			UnsubscribeFromObdEvents();
		}

		/// <summary>
		/// The null-conditional calls are needed because only the gauges of the chosen layout were
		/// found; the fields for the other layout stay null.
		/// </summary>
		public override void OnDestroyView()
		{
			engineOilTemperatureGauge?.Dispose();
			boostGauge?.Dispose();
			demandedTorqueGauge?.Dispose();
			actualTorqueGauge?.Dispose();
			massAirFlowGauge?.Dispose();
			ignitionTimingGauge?.Dispose();

			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			engineOilTemperatureGauge?.Dispose();
			boostGauge?.Dispose();
			demandedTorqueGauge?.Dispose();
			actualTorqueGauge?.Dispose();
			massAirFlowGauge?.Dispose();
			ignitionTimingGauge?.Dispose();
			base.OnDestroy();
		}

		private void InitEngineOilTemperatureGauge()
		{
			// Labels follow the device region: for example, a metric region gets eight labels from
			// -40 to 240 in steps of 40, and a non-metric one gets eleven labels from -50 to 450
			// in steps of 50.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				engineOilTemperatureGauge.Labels = new List<int> {-40, 0, 40, 80, 120, 160, 200, 240};
				engineOilTemperatureGauge.Units =  ResourceStrings.Lookup( 10050);
			}
			else
			{
				engineOilTemperatureGauge.Labels = new List<int> { -50, 0, 50, 100, 150, 200, 250, 300, 350, 400, 450 };
				engineOilTemperatureGauge.Units = ResourceStrings.Lookup(10078);
			}

			engineOilTemperatureGauge.MinorTickCount = 1;

			engineOilTemperatureGauge.CircularGaugeType = CircularGaugeType.EngineOilTemperature;
			engineOilTemperatureGauge.BackgroundColor = backgroundColor;
			engineOilTemperatureGauge.BackgroundType = backgroundType;
			engineOilTemperatureGauge.Description =  ResourceStrings.Lookup( 8644);

			// Convert.ToBoolean on an enum converts its underlying value, so the mode counts as on
			// for any member whose value is not zero.
			engineOilTemperatureGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			engineOilTemperatureGauge.DrawSighter = drawSighter;
			// Every gauge on this page sends its full-screen request to the same handler, which
			// reads the gauge type from the event arguments.
			engineOilTemperatureGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			engineOilTemperatureGauge.GaugeAnimationSpeed = animationSpeed;

			// Init is called last, after every property has been set.
			engineOilTemperatureGauge.Init();
		}

		private void InitBoostGauge()
		{
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				// In a metric region DescriptionExtra gets a looked-up text; otherwise it is set
				// to empty so nothing extra is shown.
				boostGauge.Labels = new List<int> {0, 40, 80, 120, 160, 200};
				boostGauge.Units =  ResourceStrings.Lookup( 9614);
				boostGauge.DescriptionExtra =  ResourceStrings.Lookup( 9703);
			}
			else
			{
				boostGauge.Labels = new List<int> { 0, 50, 100, 150, 200, 250, 300 };
				boostGauge.Units =  ResourceStrings.Lookup( 9699);
				boostGauge.DescriptionExtra = string.Empty;
			}

			boostGauge.StringFormat =  ResourceStrings.Lookup( 14931);
			boostGauge.MinorTickCount = 1;
			boostGauge.CircularGaugeType = CircularGaugeType.BoostPressure;
			boostGauge.BackgroundColor = backgroundColor;
			boostGauge.BackgroundType = backgroundType;
			boostGauge.Description =  ResourceStrings.Lookup( 8488);
			boostGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			// Paired with the division by 10 in OnBoost for metric regions.
			boostGauge.Multiplier = RegionInfo.CurrentRegion.IsMetric ? 10 : 1;
			boostGauge.DrawSighter = drawSighter;
			boostGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			boostGauge.GaugeAnimationSpeed = animationSpeed;

			boostGauge.Init();
		}

		private void InitDemandedTorqueGauge()
		{
			demandedTorqueGauge.CircularGaugeType = CircularGaugeType.DemandedTorque;
			// Fixed 0 to 100 scale in steps of 10 with no region switch, the same as the actual
			// torque gauge, and both use the same units string.
			demandedTorqueGauge.Labels = new List<int> {0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100};
			demandedTorqueGauge.Units =  ResourceStrings.Lookup( 14927);
			demandedTorqueGauge.MinorTickCount = 1;
			demandedTorqueGauge.BackgroundColor = backgroundColor;
			demandedTorqueGauge.BackgroundType = backgroundType;
			demandedTorqueGauge.Description =  ResourceStrings.Lookup( 8500);
			demandedTorqueGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			demandedTorqueGauge.StringFormat =  ResourceStrings.Lookup( 14951);
			demandedTorqueGauge.DrawSighter = drawSighter;
			demandedTorqueGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			demandedTorqueGauge.GaugeAnimationSpeed = animationSpeed;
			demandedTorqueGauge.Init();
		}

		private void InitActualTorqueGauge()
		{
			actualTorqueGauge.CircularGaugeType = CircularGaugeType.ActualTorque;
			actualTorqueGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
			actualTorqueGauge.Units =  ResourceStrings.Lookup( 14927);
			actualTorqueGauge.MinorTickCount = 1;
			actualTorqueGauge.BackgroundColor = backgroundColor;
			actualTorqueGauge.BackgroundType = backgroundType;
			actualTorqueGauge.Description =  ResourceStrings.Lookup( 8479);
			actualTorqueGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			actualTorqueGauge.StringFormat = ResourceStrings.Lookup( 14951);
			actualTorqueGauge.DrawSighter = drawSighter;
			actualTorqueGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			actualTorqueGauge.GaugeAnimationSpeed = animationSpeed;
			actualTorqueGauge.Init();
		}

		private void InitMassAirFlowGauge()
		{
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				// The scale, minor ticks and number format all change with the region: the metric
				// scale runs 0 to 300 in steps of 50 with one minor tick, and the non-metric scale
				// runs 0 to 40 in steps of 5 with none.
				massAirFlowGauge.Labels = new List<int> { 0, 50, 100, 150, 200, 250, 300 };
				massAirFlowGauge.Units =  ResourceStrings.Lookup( 9644);
				massAirFlowGauge.MinorTickCount = 1;
				massAirFlowGauge.StringFormat = ResourceStrings.Lookup(14931);
			}
			else
			{
				massAirFlowGauge.Labels = new List<int> { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
				massAirFlowGauge.MinorTickCount = 0;
				massAirFlowGauge.Units =  ResourceStrings.Lookup( 9640);
				massAirFlowGauge.StringFormat = ResourceStrings.Lookup(14951);
			}

			massAirFlowGauge.CircularGaugeType = CircularGaugeType.MassAirFlow;
			massAirFlowGauge.Description =  ResourceStrings.Lookup( 9633);
			massAirFlowGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			massAirFlowGauge.BackgroundColor = backgroundColor;

			massAirFlowGauge.DrawSighter = drawSighter;
			massAirFlowGauge.BackgroundType = backgroundType;
			massAirFlowGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			massAirFlowGauge.GaugeAnimationSpeed = animationSpeed;

			massAirFlowGauge.Init();
		}

		private void InitIgnitionTimingGauge()
		{
			ignitionTimingGauge.CircularGaugeType = CircularGaugeType.IgnitionTiming;
			ignitionTimingGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
			ignitionTimingGauge.GaugeAnimationSpeed = animationSpeed;
			ignitionTimingGauge.Description =  ResourceStrings.Lookup( 9788);
			ignitionTimingGauge.BackgroundType = backgroundType;
			ignitionTimingGauge.Units =  ResourceStrings.Lookup( 9791);
			ignitionTimingGauge.DrawSighter = drawSighter;
			ignitionTimingGauge.BackgroundColor = backgroundColor;
			// Symmetric scale from -60 to 60, so the needle can show negative readings; it uses
			// three minor ticks, more than any other gauge here.
			ignitionTimingGauge.MinorTickCount = 3;
			ignitionTimingGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
			ignitionTimingGauge.Labels = new List<int> { -60, -40, -20, 0, 20, 40, 60 };
			ignitionTimingGauge.Init();
		}

		/// <summary>
		/// Passes the theme, the requesting gauge's type and the digital mode to
		/// FullScreenGaugeActivity as int extras, so the receiving side must read them back as ints
		/// under the same keys.
		/// </summary>
		void OnFullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
		{
			var intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
			intent.PutExtra( ResourceStrings.Lookup( 13781), (int) backgroundType);
			intent.PutExtra( ResourceStrings.Lookup( 13797), (int) e.CircularGaugeType);
			intent.PutExtra( ResourceStrings.Lookup( 13631), (int) displayDigitalValue);
			StartActivity(intent);
		}

		/// <summary>
		/// Each case attaches one handler per gauge of the current layout; UnsubscribeFromObdEvents
		/// must detach exactly the same pairs, or the interpreter keeps a reference to this
		/// fragment.
		/// </summary>
		internal void SubscribeToObdEvents()
		{
			switch (gaugeNumber)
			{
				case GaugeNumber.Four:
					App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += OnEngineOilTemperature;
					App.Current.OBDService.OBDInterpreter.TimeoutRaised += OnBoost;
					App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += OnDemandedTorque;
					App.Current.OBDService.OBDInterpreter.SensorValueUpdated += OnActualTorque;
					break;
				case GaugeNumber.One:
					App.Current.OBDService.OBDInterpreter.Connected += OnAirFlow;
					App.Current.OBDService.OBDInterpreter.ErrorOccurred += OnIgnitionTiming;
					break;
			}
		}

		internal void UnsubscribeFromObdEvents()
		{
			switch (gaugeNumber)
			{
				case GaugeNumber.Four:
					App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= OnEngineOilTemperature;
					App.Current.OBDService.OBDInterpreter.TimeoutRaised -= OnBoost;
					App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= OnDemandedTorque;
					App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= OnActualTorque;
					break;
				case GaugeNumber.One:
					App.Current.OBDService.OBDInterpreter.Connected -= OnAirFlow;
					App.Current.OBDService.OBDInterpreter.ErrorOccurred -= OnIgnitionTiming;
					break;
			}
		}

		/// <summary>
		/// With animation off the value is assigned directly; otherwise UpdateValue receives it,
		/// and the handlers below follow the same pattern.
		/// </summary>
		private void OnEngineOilTemperature(object sender, EngineOilTemperatureData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.None)
				engineOilTemperatureGauge.GaugeValue = (float)e.TemperatureValue;
			else
				engineOilTemperatureGauge.UpdateValue((float)e.TemperatureValue);
		}

		private void OnBoost(object sender, BoostEventArgs e)
		{
			// The metric reading is divided by 10 before display: for example, PrimaryValueA 1200
			// shows as 120 on a scale that runs to 200, and a non-metric 1200 is passed through
			// unchanged.
			if (animationSpeed == GaugeAnimationSpeed.None)
				boostGauge.GaugeValue = RegionInfo.CurrentRegion.IsMetric ? (float) e.PrimaryValueA/10 : (float) e.PrimaryValueA;
			else
				boostGauge.UpdateValue(RegionInfo.CurrentRegion.IsMetric ? (float)e.PrimaryValueA / 10 : (float)e.PrimaryValueA);
		}

		private void OnDemandedTorque(object sender, CoolantKeys e)
		{
			if (animationSpeed == GaugeAnimationSpeed.None)
				demandedTorqueGauge.GaugeValue = (float)e.TemperatureValue;
			else
				demandedTorqueGauge.UpdateValue((float)e.TemperatureValue);
		}

		/// <summary>
		/// The gauge value comes from the IntakeTemperatureValue field of the event data.
		/// </summary>
		private void OnActualTorque(object sender, ActualTorqueData e)
		{
			if (animationSpeed == GaugeAnimationSpeed.None)
				actualTorqueGauge.GaugeValue = (float)e.IntakeTemperatureValue;
			else
				actualTorqueGauge.UpdateValue((float)e.IntakeTemperatureValue);
		}

		/// <summary>
		/// The value comes from PreferredPressure, cast to float like every other reading.
		/// </summary>
		private void OnAirFlow(object sender, AirFlowEventArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.None)
				massAirFlowGauge.GaugeValue = (float)e.PreferredPressure;
			else
				massAirFlowGauge.UpdateValue((float)e.PreferredPressure);
		}

		/// <summary>
		/// The degree value is shown as is and can be negative, matching the -60 to 60 labels set
		/// in InitIgnitionTimingGauge.
		/// </summary>
		private void OnIgnitionTiming(object sender, IgnitionTimingArgs e)
		{
			if (animationSpeed == GaugeAnimationSpeed.None)
				ignitionTimingGauge.GaugeValue = (float)e.AdvanceDegrees;
			else
				ignitionTimingGauge.UpdateValue((float)e.AdvanceDegrees);
		}
	}
}
