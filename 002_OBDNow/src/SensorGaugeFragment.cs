/*
 * Shows live fuel and oxygen-sensor readings from the OBD interpreter on five semicircular gauges
 * hosted inside a GaugeSettingsFragment parent. OnCreateView copies the animation speed and fuel
 * calculation method from the parent, finds the gauges in the inflated layout and sets each one's
 * scale, units, position and format, choosing a diesel or petrol air-fuel scale from the
 * connection state. While the fragment is resumed it listens to interpreter events, and each fuel
 * handler acts only when the parent's calculation method matches its data source, picking units by
 * region. An update request from the oxygen gauge steps it through bank and sensor positions, and
 * the O2 handler shows only readings from the sensor that matches the current position.
 */
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using SkiaSharp;
using com.cynotec.OBDIIAndroid;
using System.Globalization;

namespace com.cynotec.OBDNow
{
	/// <summary>
	/// OnCreateView casts ParentFragment to GaugeSettingsFragment and dereferences the result
	/// directly, so this fragment must be hosted under that parent type.
	/// </summary>
	internal class SensorGaugeFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// The trim gauge is fed only when the interpreter reports this PID as supported.
		/// </summary>
		const int ShortTermFuelTrimBank1Pid = 0x06;
		/// <summary>
		/// When this PID is supported, the O2 code uses the two-bank numbering (banks 1–2, sensors
		/// 1–4); otherwise it uses the four-bank numbering (banks 1–4, sensors 1–2).
		/// </summary>
		const int OxygenSensorsPresentPid = 0x13;

		/// <summary>
		/// Static, so it is shared by every instance and overwritten by each call to Create.
		/// </summary>
		static BackgroundType background;

		/// <summary>
		/// The gauge views come from the inflated layout in OnCreateView and stay null until then,
		/// which is why the teardown methods null-check each one.
		/// </summary>
		SemiCircularGauge fuelFlowGauge;
		SemiCircularGauge fuelEconomyGauge;
		SemiCircularGauge fuelTrimGauge;
		SemiCircularGauge airFuelRatioGauge;
		SemiCircularGauge oxygenSensorGauge;
		SKColor gaugeColour;
		/// <summary>
		/// Captured in OnCreateView before the Configure methods run, because they choose each
		/// gauge's position from it.
		/// </summary>
		Orientation orientation;
		GaugeAnimationSpeed animationSpeed;
		/// <summary>
		/// Copied from the parent once per view creation. It decides which of the three fuel
		/// handlers acts, so a change in the parent takes effect only at the next OnCreateView.
		/// </summary>
		FuelConsumptionCalculationMethod calculationMethod;

		/// <summary>
		/// Android recreates fragments through the public parameterless constructor and then
		/// restores Arguments, so values passed through Create survive recreation.
		/// </summary>
		public SensorGaugeFragment() : base() { }

		/// <summary>
		/// Stores gf in the arguments bundle under a key taken from the resource strings, then
		/// copies the parent's current background setting into the static field.
		/// </summary>
		internal static SensorGaugeFragment Create(int gf)
		{
			SensorGaugeFragment fragment = new SensorGaugeFragment();
			Bundle arguments = new Bundle();
			arguments.PutInt(ResourceStrings.Lookup(15606), gf);
			fragment.Arguments = arguments;
			background = GaugeSettingsFragment.Background;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// Both settings are read once here, not on each event.
			animationSpeed = (base.ParentFragment as GaugeSettingsFragment).AnimationSpeed;
			calculationMethod = (base.ParentFragment as GaugeSettingsFragment).FuelCalculationMethod;
			// Passing false keeps the view detached, because the fragment manager adds it to the
			// container itself.
			View view = inflater.Inflate(Resource.Layout.FragmentPerformance, container, false);
			gaugeColour = SKColor.Parse(ResourceStrings.Lookup(13819));
			// Must be set before the Configure calls below, which read it to place the gauges.
			orientation = Resources.Configuration.Orientation;
			fuelFlowGauge = view.FindViewById<SemiCircularGauge>(Resource.Id.semicircularvertgauge1);
			fuelEconomyGauge = view.FindViewById<SemiCircularGauge>(Resource.Id.semicircularvertgauge2);
			fuelTrimGauge = view.FindViewById<SemiCircularGauge>(Resource.Id.semicircularvertgauge3);
			oxygenSensorGauge = view.FindViewById<SemiCircularGauge>(Resource.Id.semicircularvertgauge4);
			// Four gauges use fixed layout ids. The fifth, for air-fuel ratio, is looked up after
			// the connection check.
			ConfigureOxygenSensorGauge(oxygenSensorGauge);
			ConfigureFuelFlowGauge(fuelFlowGauge);
			ConfigureFuelEconomyGauge(fuelEconomyGauge);
			ConfigureFuelTrimGauge(fuelTrimGauge);

			bool connected = ScanToolConnectionMonitor.CheckConnection();
			airFuelRatioGauge = view.FindViewById<SemiCircularGauge>(Resource.Id.semicircularvertgauge5);
			// The diesel scale is used only when a scan tool is connected and one of the two
			// interpreter checks passes. Because || short-circuits, ApplyLinkSettings runs only
			// when IsFirstFrameMatching returns false. In every other case the petrol scale is
			// used.
			if (connected && (App.Current.OBDService.OBDInterpreter.IsFirstFrameMatching() || App.Current.OBDService.OBDInterpreter.ApplyLinkSettings()))
			{
				ConfigureDieselAirFuelRatioGauge(airFuelRatioGauge);
			}
			else
			{
				ConfigurePetrolAirFuelRatioGauge(airFuelRatioGauge);
			}
			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			// Subscribing here and removing the same handlers in OnPause keeps the pairs balanced.
			// Handlers therefore never stack up across pause/resume cycles, and the gauges update
			// only while the fragment is resumed.
			SubscribeToInterpreter();
		}

		public override void OnPause()
		{
			base.OnPause();
			UnsubscribeFromInterpreter();
		}

		/// <summary>
		/// Each gauge is null-checked before Dispose because the fields are assigned only in
		/// OnCreateView.
		/// </summary>
		public override void OnDestroy()
		{
			SemiCircularGauge flowGauge = fuelFlowGauge;
			if (flowGauge != null)
			{
				fuelFlowGauge.Dispose();
			}
			SemiCircularGauge economyGauge = fuelEconomyGauge;
			if (economyGauge != null)
			{
				fuelEconomyGauge.Dispose();
			}
			if (fuelTrimGauge != null)
			{
				fuelTrimGauge.Dispose();
			}
			if (airFuelRatioGauge != null)
			{
				airFuelRatioGauge.Dispose();
			}
			if (oxygenSensorGauge != null)
			{
				oxygenSensorGauge.Dispose();
			}
			base.OnDestroy();
		}

		/// <summary>
		/// Releases the gauges together with the view hierarchy. The next OnCreateView looks up and
		/// configures new ones.
		/// </summary>
		public override void OnDestroyView()
		{
			SemiCircularGauge flowGauge = fuelFlowGauge;
			if (flowGauge != null)
			{
				fuelFlowGauge.Dispose();
			}
			SemiCircularGauge economyGauge = fuelEconomyGauge;
			if (economyGauge != null)
			{
				fuelEconomyGauge.Dispose();
			}
			if (fuelTrimGauge != null)
			{
				fuelTrimGauge.Dispose();
			}
			if (airFuelRatioGauge != null)
			{
				airFuelRatioGauge.Dispose();
			}
			if (oxygenSensorGauge != null)
			{
				oxygenSensorGauge.Dispose();
			}
			base.OnDestroyView();
		}

		/// <summary>
		/// Petrol scale with labels from 12 to 18 and a minor tick count of 4. The unit,
		/// description and format strings are the same resources the diesel version uses.
		/// </summary>
		void ConfigurePetrolAirFuelRatioGauge(SemiCircularGauge gauge)
		{
			gauge.GaugeType = SemiCircularGaugeType.AirFuelRatioPetrol;
			gauge.Labels = new System.Collections.Generic.List<int>() { 12, 13, 14, 15, 16, 17, 18 };
			gauge.MinorTickCount = 4;
			gauge.Units = ResourceStrings.Lookup(9486);
			gauge.Description = ResourceStrings.Lookup(9480);
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(14931);
			gauge.DrawSighter = false;
			gauge.ReplaceGaugeRequestReceived += OnReplaceGaugeRequest;
			// Placed bottom-middle in portrait and middle-right in landscape.
			gauge.GaugePosition = ((orientation == Orientation.Portrait) ? SemiCircularGaugePosition.BottomMiddle : SemiCircularGaugePosition.MiddleRight);
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		/// <summary>
		/// Identical to the petrol setup except for the gauge type, the wider labels (0 to 35 in
		/// steps of 5) and a minor tick count of 1.
		/// </summary>
		void ConfigureDieselAirFuelRatioGauge(SemiCircularGauge gauge)
		{
			gauge.GaugeType = SemiCircularGaugeType.AirFuelRatioDiesel;
			gauge.Labels = new System.Collections.Generic.List<int>() { 0, 5, 10, 15, 20, 25, 30, 35 };
			gauge.MinorTickCount = 1;
			gauge.Units = ResourceStrings.Lookup(9486);
			gauge.Description = ResourceStrings.Lookup(9480);
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(14931);
			gauge.DrawSighter = false;
			gauge.ReplaceGaugeRequestReceived += OnReplaceGaugeRequest;
			gauge.GaugePosition = ((orientation == Orientation.Portrait) ? SemiCircularGaugePosition.BottomMiddle : SemiCircularGaugePosition.MiddleRight);
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		void ConfigureFuelFlowGauge(SemiCircularGauge gauge)
		{
			// The region code held in the resource strings is tested first, so that region gets
			// its own units even if it also counts as metric. Metric regions come next, then all
			// others. Labels run from 0 to 80 for the first and last branches and from 0 to 60 for
			// metric.
			bool regionMatches = (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051));
			if (regionMatches)
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
				gauge.Units = ResourceStrings.Lookup(9497);
				gauge.MinorTickCount = 1;
			}
			else if (RegionInfo.CurrentRegion.IsMetric)
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60 };
				gauge.Units = ResourceStrings.Lookup(9581);
				gauge.MinorTickCount = 1;
			}
			else
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
				gauge.Units = ResourceStrings.Lookup(9576);
				gauge.MinorTickCount = 1;
			}
			gauge.GaugeType = SemiCircularGaugeType.FuelFlow;
			gauge.GaugePosition = ((orientation == Orientation.Portrait) ? SemiCircularGaugePosition.BottomMiddle : SemiCircularGaugePosition.MiddleRight);
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(14951);
			gauge.Description = ResourceStrings.Lookup(9596);
			gauge.DrawSighter = false;
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		/// <summary>
		/// Unlike fuel flow, this gauge's type also depends on region. The matching region and
		/// non-metric regions use 0 to 60 with separate UK and US types, while metric uses 0 to 30
		/// with a minor tick count of 4.
		/// </summary>
		void ConfigureFuelEconomyGauge(SemiCircularGauge gauge)
		{
			bool regionMatches = (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051));
			if (regionMatches)
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60 };
				gauge.Units = ResourceStrings.Lookup(14898);
				gauge.GaugeType = SemiCircularGaugeType.FuelEconomyImperialUK;
				gauge.MinorTickCount = 1;
			}
			else if (RegionInfo.CurrentRegion.IsMetric)
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30 };
				gauge.Units = ResourceStrings.Lookup(14859);
				gauge.GaugeType = SemiCircularGaugeType.FuelEconomyMetric;
				gauge.MinorTickCount = 4;
			}
			else
			{
				gauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60 };
				gauge.Units = ResourceStrings.Lookup(14851);
				gauge.GaugeType = SemiCircularGaugeType.FuelEconomyImperialUS;
				gauge.MinorTickCount = 1;
			}
			// Centred regardless of orientation.
			gauge.GaugePosition = SemiCircularGaugePosition.Centred;
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(14951);
			gauge.Description = ResourceStrings.Lookup(9545);
			gauge.DrawSighter = false;
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		void ConfigureFuelTrimGauge(SemiCircularGauge gauge)
		{
			// Symmetric scale from -60 to 60 in steps of 20. It sits bottom-left in portrait.
			gauge.GaugeType = SemiCircularGaugeType.ShortTermFuelTrim;
			gauge.Labels = new System.Collections.Generic.List<int>() { -60, -40, -20, 0, 20, 40, 60 };
			gauge.MinorTickCount = 1;
			gauge.Units = ResourceStrings.Lookup(14927);
			gauge.Description = ResourceStrings.Lookup(9556);
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(14951);
			gauge.DrawSighter = false;
			gauge.ReplaceGaugeRequestReceived += OnReplaceGaugeRequest;
			gauge.GaugePosition = ((orientation == Orientation.Portrait) ? SemiCircularGaugePosition.BottomLeft : SemiCircularGaugePosition.MiddleRight);
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		void ConfigureOxygenSensorGauge(SemiCircularGauge gauge)
		{
			// Starts at B1S1. OnUpdateGaugeRequest later changes this type and the description,
			// and OnO2SensorDataReceived reads the type to decide which readings to show. The
			// scale uses float labels from 0 to 1.4 in steps of 0.2.
			gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S1;
			gauge.LabelsFloat = new System.Collections.Generic.List<float>() { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.2f, 1.4f };
			gauge.MinorTickCount = 1;
			gauge.Units = ResourceStrings.Lookup(9351);
			gauge.Description = ResourceStrings.Lookup(9349);
			gauge.DisplayDigitalValue = true;
			gauge.StringFormat = ResourceStrings.Lookup(9449);
			gauge.DrawSighter = false;
			// Only this gauge subscribes to update requests, which drive the sensor cycling.
			gauge.UpdateGaugeRequestReceived += OnUpdateGaugeRequest;
			gauge.GaugePosition = ((orientation == Orientation.Portrait) ? SemiCircularGaugePosition.BottomLeft : SemiCircularGaugePosition.MiddleRight);
			gauge.GaugeAnimationSpeed = animationSpeed;
		}

		void SubscribeToInterpreter()
		{
			// Nine interpreter events are paired with handlers here. UnsubscribeFromInterpreter
			// must list the same pairs, because -= removes only a delegate that matches one added
			// by +=.
			App.Current.OBDService.OBDInterpreter.ResponseParsed += OnSensorValueReceived;
			App.Current.OBDService.OBDInterpreter.PollCompleted += OnFirstPassiveEvent;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound += OnSecondPassiveEvent;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated += OnThirdPassiveEvent;
			App.Current.OBDService.OBDInterpreter.RequestSent += OnO2SensorDataReceived;
			App.Current.OBDService.OBDInterpreter.FrameReceived += OnStatusReceived;
			App.Current.OBDService.OBDInterpreter.AlertRaised += OnMafFuelConsumption;
			App.Current.OBDService.OBDInterpreter.Closed += OnMapFuelConsumption;
			App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived += OnFuelRate5EReceived;
		}

		void UnsubscribeFromInterpreter()
		{
			App.Current.OBDService.OBDInterpreter.ResponseParsed -= OnSensorValueReceived;
			App.Current.OBDService.OBDInterpreter.PollCompleted -= OnFirstPassiveEvent;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound -= OnSecondPassiveEvent;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated -= OnThirdPassiveEvent;
			App.Current.OBDService.OBDInterpreter.RequestSent -= OnO2SensorDataReceived;
			App.Current.OBDService.OBDInterpreter.FrameReceived -= OnStatusReceived;
			App.Current.OBDService.OBDInterpreter.AlertRaised -= OnMafFuelConsumption;
			App.Current.OBDService.OBDInterpreter.Closed -= OnMapFuelConsumption;
			App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived -= OnFuelRate5EReceived;
		}

		/// <summary>
		/// The interpreter is asked about PID 0x06 on every event, and ShortTermTrim is shown only
		/// if that PID is supported.
		/// </summary>
		internal void OnSensorValueReceived(object sender, ReadingData05 e)
		{
			if (App.Current.OBDService.OBDInterpreter.SupportsPid(ShortTermFuelTrimBank1Pid))
			{
				fuelTrimGauge.UpdateValue((float)e.ShortTermTrim);
			}
		}

		internal void OnFirstPassiveEvent(object sender, FaultEventArgs e)
		{
		}

		internal void OnSecondPassiveEvent(object sender, ReadingData07 e)
		{
		}

		internal void OnThirdPassiveEvent(object sender, ReadingData08 e)
		{
		}

		/// <summary>
		/// Acts only in MAF mode. Economy values come from static averages on FuelRateMafEventArgs
		/// rather than from e, while flow and air-fuel ratio come from this event. The region test
		/// is repeated for each gauge, in the same order as in the Configure methods.
		/// </summary>
		internal void OnMafFuelConsumption(object sender, FuelRateMafEventArgs e)
		{
			if (calculationMethod == FuelConsumptionCalculationMethod.MAF)
			{
				bool regionMatches = RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051);
				if (regionMatches)
				{
					fuelEconomyGauge.UpdateValue((float)FuelRateMafEventArgs.AverageMpgUk);
				}
				else if (RegionInfo.CurrentRegion.IsMetric)
				{
					fuelEconomyGauge.UpdateValue((float)FuelRateMafEventArgs.AverageLitresPer100Km);
				}
				else
				{
					fuelEconomyGauge.UpdateValue((float)FuelRateMafEventArgs.AverageMpgUs);
				}
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
				{
					fuelFlowGauge.UpdateValue((float)e.FuelFlowImperialGallonsPerHour);
				}
				else if (RegionInfo.CurrentRegion.IsMetric)
				{
					fuelFlowGauge.UpdateValue((float)e.FuelFlowLitresPerHour);
				}
				else
				{
					fuelFlowGauge.UpdateValue((float)e.FuelFlowGallonsPerHour);
				}
				airFuelRatioGauge.UpdateValue((float)e.AirFuelRatio);
			}
		}

		/// <summary>
		/// MAP and MAP87 share this handler. It uses the same region order and the same split
		/// between static averages and per-event values as the MAF handler.
		/// </summary>
		void OnMapFuelConsumption(object sender, AdapterVersionArgs e)
		{
			if (calculationMethod == FuelConsumptionCalculationMethod.MAP || calculationMethod == FuelConsumptionCalculationMethod.MAP87)
			{
				bool regionMatches = RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051);
				if (regionMatches)
				{
					fuelEconomyGauge.UpdateValue((float)AdapterVersionArgs.AverageKmPerLiter);
				}
				else if (RegionInfo.CurrentRegion.IsMetric)
				{
					fuelEconomyGauge.UpdateValue((float)AdapterVersionArgs.AverageFlowProp);
				}
				else
				{
					fuelEconomyGauge.UpdateValue((float)AdapterVersionArgs.AverageLitersPer100);
				}
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
				{
					fuelFlowGauge.UpdateValue((float)e.HourlyImperialGallons);
				}
				else if (RegionInfo.CurrentRegion.IsMetric)
				{
					fuelFlowGauge.UpdateValue((float)e.HourlyVolume);
				}
				else
				{
					fuelFlowGauge.UpdateValue((float)e.HourlyUsGallons);
				}
				airFuelRatioGauge.UpdateValue((float)e.ActiveScaleProp);
			}
		}

		/// <summary>
		/// In PID 0x5E mode only the economy and air-fuel gauges are updated. The fuel flow gauge
		/// is not touched here.
		/// </summary>
		void OnFuelRate5EReceived(object sender, FuelRate5EEventArgs e)
		{
			if (calculationMethod == FuelConsumptionCalculationMethod.FuelRate0x5E)
			{
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
				{
					fuelEconomyGauge.UpdateValue((float)FuelRate5EEventArgs.AverageMpgImperial);
				}
				else if (RegionInfo.CurrentRegion.IsMetric)
				{
					fuelEconomyGauge.UpdateValue((float)FuelRate5EEventArgs.AverageRateValue);
				}
				else
				{
					fuelEconomyGauge.UpdateValue((float)FuelRate5EEventArgs.AverageMpgUs);
				}
				airFuelRatioGauge.UpdateValue((float)e.EffectiveValueProp);
			}
		}

		void OnStatusReceived(object sender, SensorDataArgs e)
		{
			_ = e.DisplayText;
		}

		internal void OnO2SensorDataReceived(object sender, ProtocolArgs e)
		{
			Sensor expectedSensor;
			bool twoBankLayout = App.Current.OBDService.OBDInterpreter.SupportsPid(OxygenSensorsPresentPid);
			// Maps the gauge's current position to the sensor id a reading must carry to be shown.
			// B2S1 and B2S2 depend on the layout: with the two-bank layout B2S1 expects x18,
			// otherwise x16. Any type outside this switch returns without changing the gauge.
			switch (oxygenSensorGauge.GaugeType)
			{
				case SemiCircularGaugeType.O2SensorVoltsB1S1:
					expectedSensor = Sensor.x14;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB1S2:
					expectedSensor = Sensor.x15;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB1S3:
					expectedSensor = Sensor.x16;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB1S4:
					expectedSensor = Sensor.x17;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB2S1:
					expectedSensor = twoBankLayout ? Sensor.x18 : Sensor.x16;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB2S2:
					expectedSensor = twoBankLayout ? Sensor.x19 : Sensor.x17;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB2S3:
					expectedSensor = Sensor.x1A;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB2S4:
					expectedSensor = Sensor.x1B;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB3S1:
					expectedSensor = Sensor.x18;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB3S2:
					expectedSensor = Sensor.x19;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB4S1:
					expectedSensor = Sensor.x1A;
					break;
				case SemiCircularGaugeType.O2SensorVoltsB4S2:
					expectedSensor = Sensor.x1B;
					break;
				default:
					return;
			}

			// The cast requires e to be a SensorReading at runtime; any other ProtocolArgs type
			// throws InvalidCastException here.
			SensorReading reading = (SensorReading)e;
			// For a matching reading, the description is rebuilt from two resource strings, the
			// sensor enum name and the reading name, and then the voltage is shown. A reading from
			// any other sensor sets the gauge to 0.
			if (reading.Sensor == expectedSensor)
			{
				Sensor sensor = reading.Sensor;
				oxygenSensorGauge.Description = ResourceStrings.Lookup(9414) + sensor.ToString() + ResourceStrings.Lookup(12417) + reading.Name;
				oxygenSensorGauge.UpdateValue((float)e.Voltage);
			}
			else
			{
				oxygenSensorGauge.UpdateValue(0f);
			}
		}

		void OnReplaceGaugeRequest(object sender, ReplaceGaugeRequestEventArgs e)
		{
		}

		/// <summary>
		/// Steps the oxygen gauge to the next position in a ring of eight and does nothing when no
		/// scan tool is connected. For example, B1S4 goes to B2S1 in the two-bank ring, and B1S2
		/// goes to B2S1 in the four-bank ring. A type outside the active ring is left unchanged but
		/// is still redrawn.
		/// </summary>
		void OnUpdateGaugeRequest(object sender, UpdateGaugeRequestEventArgs e)
		{
			SemiCircularGauge gauge = sender as SemiCircularGauge;
			if (!ScanToolConnectionMonitor.CheckConnection())
			{
				return;
			}

			// Uses the same PID test as OnO2SensorDataReceived, so the ring stepped here agrees
			// with the sensor mapping used there.
			bool twoBankLayout = App.Current.OBDService.OBDInterpreter.SupportsPid(OxygenSensorsPresentPid);
			if (twoBankLayout)
			{
				switch (gauge.GaugeType)
				{
					case SemiCircularGaugeType.O2SensorVoltsB1S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S2;
						gauge.Description = ResourceStrings.Lookup(9412);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB1S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S3;
						gauge.Description = ResourceStrings.Lookup(9256);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB1S3:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S4;
						gauge.Description = ResourceStrings.Lookup(9228);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB1S4:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S1;
						gauge.Description = ResourceStrings.Lookup(9232);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S2;
						gauge.Description = ResourceStrings.Lookup(9332);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S3;
						gauge.Description = ResourceStrings.Lookup(9304);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S3:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S4;
						gauge.Description = ResourceStrings.Lookup(10172);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S4:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S1;
						gauge.Description = ResourceStrings.Lookup(9349);
						break;
				}
			}
			else
			{
				switch (gauge.GaugeType)
				{
					case SemiCircularGaugeType.O2SensorVoltsB1S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S2;
						gauge.Description = ResourceStrings.Lookup(9412);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB1S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S1;
						gauge.Description = ResourceStrings.Lookup(10112);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB2S2;
						gauge.Description = ResourceStrings.Lookup(10212);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB2S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB3S1;
						gauge.Description = ResourceStrings.Lookup(10184);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB3S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB3S2;
						gauge.Description = ResourceStrings.Lookup(10028);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB3S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB4S1;
						gauge.Description = ResourceStrings.Lookup(10032);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB4S1:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB4S2;
						gauge.Description = ResourceStrings.Lookup(10004);
						break;
					case SemiCircularGaugeType.O2SensorVoltsB4S2:
						gauge.GaugeType = SemiCircularGaugeType.O2SensorVoltsB1S1;
						gauge.Description = ResourceStrings.Lookup(9349);
						break;
				}
			}
			// Requests a redraw so the new description appears without waiting for the next value.
			gauge.Invalidate();
		}
	}
}
