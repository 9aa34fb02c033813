/*
 * Shows one OBD-II reading on a CircularGauge view inside an Android support fragment. The
 * reading, background and digital readout are chosen from three enum values that CreateFor packs
 * into the fragment arguments. OnCreate unpacks those values and, for the tachometer only, reads
 * the theme and keep-screen-on preferences that later decide dial direction and start angle.
 * OnCreateView inflates the layout, paints the background and calls exactly one Initialise method,
 * which sets labels, units, text and number format, mostly split by metric or imperial region, and
 * then calls Init. OnResume attaches all 21 handlers to the shared OBDInterpreter and OnPause
 * detaches them. Each handler ignores events unless the gauge's CircularGaugeType matches its own,
 * then pushes the value either directly or through UpdateValue.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using SkiaSharp;
using SkiaSharp.Views.Android;
using System;
using System.Globalization;

namespace com.cynotec.OBDNow
{
	/// <summary>
	/// Each instance shows a single gauge and holds no reading of its own; values go straight from
	/// interpreter events into circularGauge.
	/// </summary>
	class GaugeFragment3 : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Background choice taken from the arguments. OnCreateView reads it to paint the view, and
		/// every Initialise method copies it into the gauge's BackgroundType.
		/// </summary>
		BackgroundType _bgType;
		/// <summary>
		/// Picks which Initialise method runs in OnCreateView. Handlers do not read this field;
		/// they test the gauge's own CircularGaugeType, which that Initialise method sets.
		/// </summary>
		CircularGaugeType _cgType;
		/// <summary>
		/// Turned into a bool by Convert.ToBoolean for DisplayDigitalValue: the enum member whose
		/// underlying value is zero gives false, and any other member gives true.
		/// </summary>
		CircularGaugeDisplayDigitalValue _cgDigitalValue;

		/// <summary>
		/// Starts empty and is filled from preferences only for the tachometer. For every other
		/// gauge type the "light" and "dark" branches in OnCreate are skipped.
		/// </summary>
		string _theme = string.Empty;
		/// <summary>
		/// Found in OnCreateView, configured by one Initialise method, written by the handlers and
		/// disposed in OnDestroyView. It is null until OnCreateView has run.
		/// </summary>
		CircularGauge circularGauge;
		/// <summary>
		/// Flat colour for the chosen background: transparent for carbon fibre, #303030 for dark,
		/// and a resource colour for light. Any other background type leaves it at its default
		/// value. Every Initialise method passes it to the gauge's BackgroundColor.
		/// </summary>
		SKColor bgColorFlat;
		/// <summary>
		/// Copied into the gauge's DrawSighter by every Initialise method.
		/// </summary>
		bool _drawSighter;
		/// <summary>
		/// Tachometer sweep direction. It is true for the "light" theme and the middle theme
		/// branch, false for "dark", and stays false when no branch matches.
		/// </summary>
		bool _clockwise;
		/// <summary>
		/// Only affects the start angle of a clockwise tachometer: 225 when set, 135 when not.
		/// </summary>
		bool _20ptintervals;
		/// <summary>
		/// Remembers whether OnCreate added the keep-screen-on window flag, so OnDestroy clears the
		/// flag only when this fragment set it. It stays false for every non-tachometer gauge
		/// because only the tachometer branch assigns it.
		/// </summary>
		bool _keepScreenOn;

		/// <summary>
		/// Packs the three enums as ints into the argument Bundle instead of passing them to a
		/// constructor. The framework keeps that Bundle when it re-creates the fragment. The keys
		/// must match those read back in OnCreate; for example, cgType is stored as
		/// (int)CircularGaugeType.Tacho and cast back to the enum there.
		/// </summary>
		internal static GaugeFragment3 CreateFor(BackgroundType bgType, CircularGaugeType cgType, CircularGaugeDisplayDigitalValue cgDigitalValue)
		{
			var myFragment = new GaugeFragment3();
			var args = new Bundle();
			args.PutInt("bgType", (int)bgType);
			args.PutInt("cgType", (int)cgType);
			args.PutInt("cgDigitalValue", (int)cgDigitalValue);
			myFragment.Arguments = args;
			return myFragment;
		}

		/// <summary>
		/// Adds nothing beyond the base behaviour.
		/// </summary>
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// A fragment not built through CreateFor has no arguments, so the three enum fields
			// keep their zero-valued members.
			if (Arguments != null)
			{
				_bgType = (BackgroundType)Arguments.GetInt("bgType");
				_cgType = (CircularGaugeType)Arguments.GetInt("cgType");
				_cgDigitalValue = (CircularGaugeDisplayDigitalValue)Arguments.GetInt("cgDigitalValue");
			}

			// Only the tachometer reads preferences. It needs the theme for its dial layout, and
			// only a tachometer fragment holds the screen on. The keep-screen-on default is true,
			// so a missing preference still adds the flag. Activity is attached by the time
			// OnCreate runs, so Activity.Window is available here.
			if (_cgType == CircularGaugeType.Tacho)
			{
				ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity);
				_theme = prefs.GetString("pref_theme_key", "light");
				_keepScreenOn = prefs.GetBoolean("pref_keep_screen_on", true);
				if (_keepScreenOn)
					Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
				
			}

			// Maps the theme name to the two tachometer flags. For example, "light" gives
			// clockwise without 20-point intervals, so InitialiseTachSettings picks start angle
			// 135. "dark" gives counter-clockwise and start angle 45. A theme matching no branch
			// leaves both flags false, which is also the counter-clockwise layout.
			if (_theme == "light")
			{
				_clockwise = true;
				_20ptintervals = false;
			}
			else if (_theme == ResourceStrings.Lookup(13310))
			{
				_clockwise = true;
				_20ptintervals = true;
			}
			else if (_theme == "dark")
			{
				_clockwise = false;
				_20ptintervals = true;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The layout is inflated with attachToRoot false because the fragment manager adds the
			// returned view to the container itself.
			base.OnCreateView(inflater, container, savedInstanceState);

			View view = inflater.Inflate(Resource.Layout.fragment_circularGauge, container, false);

			// Carbon fibre sets a drawable as the view background and gives the gauge
			// SKColors.Transparent rather than a solid colour.
			if (_bgType == BackgroundType.CarbonFibre)
			{
				bgColorFlat = SKColors.Transparent;
				view.Background = ContextCompat.GetDrawable(Activity, Resource.Drawable.bg_carbon);
			}
			else
			{
				if (_bgType == BackgroundType.Dark)
				{
					// The same SKColor feeds the Android view background, through ToColor, and
					// later the gauge's BackgroundColor, so the two stay the same colour.
					bgColorFlat = SKColor.Parse("#303030");
					view.SetBackgroundColor(bgColorFlat.ToColor());
				}
				else if (_bgType == BackgroundType.Light)
				{
					// The light colour is read as a string resource and parsed with SKColor.Parse,
					// so that resource has to hold a colour text Parse accepts.
					bgColorFlat = SKColor.Parse(Resources.GetString(Resource.Color.md_grey_300));
					view.SetBackgroundColor(bgColorFlat.ToColor());
				}
			}

			// Must be looked up before the Initialise call below, because each Initialise method
			// writes to circularGauge directly. A layout without this id would leave it null.
			circularGauge = view.FindViewById<CircularGauge>(Resource.Id.circularGauge);

			// Exactly one Initialise method runs, chosen by _cgType. A gauge type with no branch
			// here gets no labels, units or Init call. Because OnCreate always finishes before
			// OnCreateView, the tachometer flags are already set when InitialiseTachSettings reads
			// them.
			if (_cgType == CircularGaugeType.Speedo)
				InitialiseSpeedSettings();
			else if (_cgType == CircularGaugeType.Tacho)
				InitialiseTachSettings();
			else if (_cgType == CircularGaugeType.EngineLoad)
				InitialiseEngineLoadSettings();
			else if (_cgType == CircularGaugeType.IntakeManifoldPressure)
				InitialiseManifoldSettings();
			else if (_cgType == CircularGaugeType.EngineCoolantTemperature)
				InitialiseCoolantTempSettings();
			else if (_cgType == CircularGaugeType.AirIntakeTemperature)
				InitialiseAirIntakeTempSettings();
			else if (_cgType == CircularGaugeType.AmbientAirTemperature)
				InitialiseAmbientiTempSettings();
			else if (_cgType == CircularGaugeType.BarometricPressure)
				InitialiseBarometricPressureSettings();
			else if (_cgType == CircularGaugeType.AbsoluteThrottlePosition)
				InitialiseAbsoluteThrottlePositionSettings();
			else if (_cgType == CircularGaugeType.ControlModuleVoltage)
				InitialiseControlModuleVoltageSettings();
			else if (_cgType == CircularGaugeType.MassAirFlow)
				InitialiseMassAirFlowSettings();
			else if (_cgType == CircularGaugeType.IgnitionTiming)
				InitialiseIgnitionTimingSettings();
			else if (_cgType == CircularGaugeType.FuelPressure)
				InitialiseFuelPressureSettings();
			else if (_cgType == CircularGaugeType.FuelPressureRelative)
				InitialiseRelativeFuelPressureSettings();
			else if (_cgType == CircularGaugeType.FuelRailPressure)
				InitialiseFuelRailPressureSettings();
			else if (_cgType == CircularGaugeType.FuelLevel)
				InitialiseFuelLevelSettings();
			else if (_cgType == CircularGaugeType.CatalystTemperatrueB1S1)
				InitialiseCatalystTempB1S1Settings();
			else if (_cgType == CircularGaugeType.CatalystTemperatrueB1S2)
				InitialiseCatalystTempB1S2Settings();
			else if (_cgType == CircularGaugeType.CatalystTemperatrueB2S1)
				InitialiseCatalystTempB2S1Settings();
			else if (_cgType == CircularGaugeType.CatalystTemperatrueB2S2)
				InitialiseCatalystTempB2S2Settings();

			else if (_cgType == CircularGaugeType.EngineOilTemperature)
				InitialiseEngineOilTemperatureSettings();
			else if (_cgType == CircularGaugeType.BoostPressure)
				InitialiseBoostPressureSettings();
			else if (_cgType == CircularGaugeType.DemandedTorque)
				InitialiseDemandedTorqueSettings();
			else if (_cgType == CircularGaugeType.ActualTorque)
				InitialiseActualTorqueSettings();

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Handlers are attached only while the fragment is resumed, so a paused fragment stops
			// receiving readings. OnResume follows OnCreateView, so circularGauge is set before
			// any handler can fire.
			SubscribeToObd();
		}

		public override void OnPause()
		{
			base.OnPause();

			// Removes the same 21 handlers that SubscribeToObd added. Without this, the
			// interpreter would keep calling into this fragment after it leaves the screen.
			UnsubscribeFromObd();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// Clears the flag only if OnCreate added it, which happens only for a tachometer
			// fragment whose preference was on.
			if (_keepScreenOn)
				Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
		}

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // In the fragment lifecycle this runs after OnPause has removed every handler, so
            // events no longer reach the gauge being disposed. It relies on OnCreateView having
            // set circularGauge.
            circularGauge.Dispose();
        }

		/// <summary>
		/// Attaches every handler whatever the gauge type, 21 in all, each to a different
		/// OBDInterpreter event. Each handler checks circularGauge.CircularGaugeType itself, so
		/// only the one matching this fragment acts. The catalyst handler alone serves four gauge
		/// types. Calling this twice without UnsubscribeFromObd in between adds each handler twice,
		/// and every event would then update the gauge twice.
		/// </summary>
		internal void SubscribeToObd()
		{
			App.Current.OBDService.OBDInterpreter.StatusChanged2 += CircularGaugeFragment_OnVehicleSpeedChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived2 += CircularGaugeFragment_OnEngineRPMChanged;
			App.Current.OBDService.OBDInterpreter.ErrorRaised2 += CircularGaugeFragment_OnEngineLoadChanged;
			App.Current.OBDService.OBDInterpreter.SessionEnded += CircularGaugeFragment_OnIntakeManifoldPressureChanged;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged += CircularGaugeFragment_OnEngineCoolantTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += CircularGaugeFragment_OnAirIntakeTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += CircularGaugeFragment_OnAmbientAirTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += CircularGaugeFragment_OnBarometricPressureChanged;
			App.Current.OBDService.OBDInterpreter.Disconnected += CircularGaugeFragment_OnAbsoluteThrottlePositionChanged;
			App.Current.OBDService.OBDInterpreter.ResponseReceived4 += CircularGaugeFragment_OnControlModuleVoltageChanged;
			App.Current.OBDService.OBDInterpreter.Connected += CircularGaugeFragment_OnMassAirFlowChanged;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred += CircularGaugeFragment_OnTimingAdvanceChanged;
			App.Current.OBDService.OBDInterpreter.SessionStarted += CircularGaugeFragment_OnFuelPressureChanged;
			App.Current.OBDService.OBDInterpreter.ResponseReceived3 += CircularGaugeFragment_OnFuelPressureReducedChanged;
			App.Current.OBDService.OBDInterpreter.ProgressChanged3 += CircularGaugeFragment_OnFuelRailPressureChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived4 += CircularGaugeFragment_OnFuelLevelChanged;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += CircularGaugeFragment_OnCatalystTemperatureB1S1Changed;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += CircularGaugeFragment_OnEngineOilTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.TimeoutRaised += CircularGaugeFragment_OnAirIntakePressureChanged;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += CircularGaugeFragment_OnDemandedTorqueChanged;
			App.Current.OBDService.OBDInterpreter.SensorValueUpdated += CircularGaugeFragment_OnActualTorqueChanged;
		}

        /// <summary>
        /// Detaches the same 21 event and handler pairs as SubscribeToObd, in a different order.
        /// Order does not matter for -=, but each pair must match exactly. Removing a handler that
        /// is not attached leaves the event unchanged, so an extra call here is harmless.
        /// </summary>
        internal void UnsubscribeFromObd()
        {
            App.Current.OBDService.OBDInterpreter.StatusChanged2 -= CircularGaugeFragment_OnVehicleSpeedChanged;
			App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= CircularGaugeFragment_OnFuelRailPressureChanged;
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= CircularGaugeFragment_OnEngineLoadChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= CircularGaugeFragment_OnCatalystTemperatureB1S1Changed;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= CircularGaugeFragment_OnEngineOilTemperatureChanged;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= CircularGaugeFragment_OnBarometricPressureChanged;
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= CircularGaugeFragment_OnDemandedTorqueChanged;
            App.Current.OBDService.OBDInterpreter.Connected -= CircularGaugeFragment_OnMassAirFlowChanged;
            App.Current.OBDService.OBDInterpreter.SessionEnded -= CircularGaugeFragment_OnIntakeManifoldPressureChanged;
            App.Current.OBDService.OBDInterpreter.Disconnected -= CircularGaugeFragment_OnAbsoluteThrottlePositionChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived4 -= CircularGaugeFragment_OnFuelLevelChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= CircularGaugeFragment_OnAirIntakeTemperatureChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= CircularGaugeFragment_OnControlModuleVoltageChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutRaised -= CircularGaugeFragment_OnAirIntakePressureChanged;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= CircularGaugeFragment_OnAmbientAirTemperatureChanged;
            App.Current.OBDService.OBDInterpreter.SessionStarted -= CircularGaugeFragment_OnFuelPressureChanged;
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= CircularGaugeFragment_OnActualTorqueChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= CircularGaugeFragment_OnFuelPressureReducedChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived2 -= CircularGaugeFragment_OnEngineRPMChanged;
            App.Current.OBDService.OBDInterpreter.ErrorOccurred -= CircularGaugeFragment_OnTimingAdvanceChanged;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged -= CircularGaugeFragment_OnEngineCoolantTemperatureChanged;
        }

		#region Initialisation voids

		// Set the gauge parameters for the Speedometer
		private void InitialiseSpeedSettings()
		{
			// Scale and units follow the region. A metric region whose two-letter code equals a
			// string fetched by ResourceStrings.Lookup gets the 0–160 MPH scale in steps of 10.
			// Other metric regions get 0–260 km/h in steps of 20, and non-metric regions get 0–160
			// MPH. The speed handler only casts e.PreferredSpeed to float, so each scale assumes
			// that property already uses the matching units.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
				{
					circularGauge.Labels = new System.Collections.Generic.List<int>
					{
						0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160
					};

					circularGauge.Units = Resources.GetString(Resource.String.common_Unit_MPH);
				}
				else
				{
					circularGauge.Labels = new System.Collections.Generic.List<int>
					{
						0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260
					};

					circularGauge.Units = Resources.GetString(Resource.String.common_Unit_KmH);
				}
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160
				};

				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_MPH);
			}

			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_VehicleSpeed);

            // Every gauge gets the same shared settings: type, digital readout flag, background
            // colour and type, and sighter flag. Init is always called last, after every property
            // is assigned, so any new setting belongs above it.
            circularGauge.MinorTickCount = 1;
            // Handlers compare this property, not _cgType, so leaving it unset would stop
            // OnVehicleSpeedChanged from ever updating the dial.
            circularGauge.CircularGaugeType = CircularGaugeType.Speedo;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);

            circularGauge.BackgroundColor = bgColorFlat;
            circularGauge.BackgroundType = _bgType;
            circularGauge.DrawSighter = _drawSighter;
            circularGauge.Init();
		}

		// Set the gauge parameters for the Tachometer
		private void InitialiseTachSettings()
		{
			// Direction comes from the theme flags that OnCreate set. Because the theme is read
			// only for the tachometer, this is the only gauge whose direction is assigned.
			circularGauge.GaugeDirection = ((_clockwise) ? GaugeDirection.Clockwise : GaugeDirection.CounterClockwise);
			circularGauge.CircularGaugeType = CircularGaugeType.Tacho;
            circularGauge.BackgroundColor = bgColorFlat;
            circularGauge.BackgroundType = _bgType;

			// Start angle depends on direction. Counter-clockwise starts at 45. Clockwise starts
			// at 225 with 20-point intervals and at 135 without them. For example, the "light"
			// theme is clockwise without intervals, so it starts at 135.
			if (circularGauge.GaugeDirection == GaugeDirection.CounterClockwise)
				circularGauge.StartAngle = 45;
			else if (circularGauge.GaugeDirection == GaugeDirection.Clockwise)
				circularGauge.StartAngle = (_20ptintervals) ? 225: 135;

			// Labels 0–8 stand for thousands of RPM. Multiplier is 1000 and OnEngineRPMChanged
			// divides e.Rpm by 1000, so 3500 rpm arrives as 3.5 and sits midway between labels 3
			// and 4.
			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				0, 1, 2, 3, 4, 5, 6, 7, 8
			};

            // MinorTickCount is 4 here against 1 on most gauges. RedLine and the extra description
            // text are set by this method only.
            circularGauge.MinorTickCount = 4;
			circularGauge.Units = ResourceStrings.Lookup(14892);
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_EngineRpm);
			circularGauge.DescriptionExtra = Resources.GetString(Resource.String.gauge_desc_Rpm_ExtraText);
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            circularGauge.Multiplier = 1000.0f;
            circularGauge.RedLine = true;
            circularGauge.DrawSighter = _drawSighter;
			
            circularGauge.Init();
		}

		// Set the gauge parameters for the Engine Load gauge
		private void InitialiseEngineLoadSettings()
		{
			// Percentage scale from 0 to 100 in steps of 10, the same in every region.
			// OnEngineLoadChanged passes e.PercentValue without conversion.
			circularGauge.CircularGaugeType = CircularGaugeType.EngineLoad;
            circularGauge.Labels = new System.Collections.Generic.List<int>
            {
                0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
            };

			circularGauge.MinorTickCount = 1;
			// Units come from the engine-load string resource. The throttle, fuel level and both
			// torque gauges reuse the same resource for their percentage scales.
			circularGauge.Units = Resources.GetString(Resource.String.gauge_units_Engine_Load);
            circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Engine_Load);
            circularGauge.DrawSighter = _drawSighter;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Intake Manifold gauge
		private void InitialiseManifoldSettings()
		{
			// Metric regions get 0–260 in steps of 20 with kPa units; other regions get 0–80 in
			// steps of 10 with the manifold units resource. The handler passes e.LocalizedPressure
			// as it is, so both scales assume that property already uses the region's units.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 10, 20, 30, 40, 50, 60, 70, 80
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.IntakeManifoldPressure;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            // Manifold pressure shows one decimal in every region.
            circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);


			// Units repeat the same IsMetric test as the labels above, so the two branches must be
			// changed together to keep scale and unit text in step.
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
			else
				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_manifold);

            circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Manifold_Pressure);
            circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Engine Coolant Temperature gauge
		private void InitialiseCoolantTempSettings()
		{
			// Metric labels run from −40 to 120 in steps of 20 for Celsius; non-metric labels run
			// from −40 to 240 for Fahrenheit. The coolant handler shows e.Temperature without
			// conversion.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					-40, -20, 0, 20, 40, 60, 80, 100, 120
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					-40, 0, 40, 80, 120, 160, 200, 220, 240
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.EngineCoolantTemperature;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);


			// The same region test as the labels picks Celsius or Fahrenheit, so label range and
			// unit text switch together.
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Coolant_Temp);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

        // Set the gauge parameters for the Air Intake Temperature gauge
        private void InitialiseAirIntakeTempSettings()
        {
            // Metric labels run from −40 to 120 °C in steps of 20, and non-metric labels from −40
            // to 240 °F in steps of 40. OnAirIntakeTemperatureChanged passes
            // e.PreferredTemperature without conversion.
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -40, -20, 0, 20, 40, 60, 80, 100, 120
                };
            }
            else
            {
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -40, 0, 40, 80, 120, 160, 200, 240
                };
            }

            circularGauge.MinorTickCount = 1;
            circularGauge.CircularGaugeType = CircularGaugeType.AirIntakeTemperature;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);


			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Air_Intake_Temp);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
        }

        // Set the gauge parameters for the Ambient Air Temperature gauge
        private void InitialiseAmbientiTempSettings()
        {
            // Metric labels run from −40 to 60 and non-metric labels from −40 to 120, both in
            // steps of 20. MinorTickCount is 3 here, unlike most gauges.
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -40, -20, 0, 20, 40, 60
                };
            }
            else
            {
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -40, -20, 0, 20, 40, 60, 80, 100, 120
                };
            }

            circularGauge.MinorTickCount = 3;
			circularGauge.CircularGaugeType = CircularGaugeType.AmbientAirTemperature;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);


			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Ambient_Air_temp);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
        }

		// Set the gauge parameters for the Barometric Pressure gauge
		private void InitialiseBarometricPressureSettings()
		{
			// Uses the same region split as the manifold gauge: 0–260 with kPa units, or 0–80 with
			// the manifold units resource. The barometric handler passes e.Value without scaling.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 10, 20, 30, 40, 50, 60, 70, 80
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.BarometricPressure;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);


			// The format differs by region. Metric uses a format string fetched by
			// ResourceStrings.Lookup, which the fuel pressure and fuel rail gauges also use;
			// non-metric uses the one-decimal format resource.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
				circularGauge.StringFormat = ResourceStrings.Lookup(13965);
			}
			else
			{
                circularGauge.Units = Resources.GetString(Resource.String.gauge_units_manifold);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			}

            circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Barometric_Pressure);
			circularGauge.DrawSighter = _drawSighter;

			circularGauge.Init();
		}

		// Set the gauge parameters for the Absolute Throttle Position gauge
		private void InitialiseAbsoluteThrottlePositionSettings()
		{
			// Percentage scale from 0 to 100 in steps of 10 for every region.
			// OnAbsoluteThrottlePositionChanged casts e.Percent to float without scaling.
			circularGauge.CircularGaugeType = CircularGaugeType.AbsoluteThrottlePosition;

			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
			};

            circularGauge.MinorTickCount = 1;
			circularGauge.Units = Resources.GetString(Resource.String.gauge_units_Engine_Load);
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_ThrottlePos_Absolute);
			circularGauge.DrawSighter = _drawSighter;
            
			circularGauge.Init();
		}

		// Set the gauge parameters for the Control Module Voltage gauge
		private void InitialiseControlModuleVoltageSettings()
		{
			// Fixed 0–60 scale in steps of 10, with MinorTickCount 0 and a two-decimal format, so
			// readings show two places. e.VoltageValue is displayed without scaling.
			circularGauge.CircularGaugeType = CircularGaugeType.ControlModuleVoltage;

			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				0, 10, 20, 30, 40, 50, 60
			};

			circularGauge.MinorTickCount = 0;
			circularGauge.Units = Resources.GetString(Resource.String.gauge_units_power);
			circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_TwoDecimal);
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Module_Voltage);
			circularGauge.DrawSighter = _drawSighter;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            circularGauge.BackgroundColor = bgColorFlat;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Mass Air Flow gauge
		private void InitialiseMassAirFlowSettings()
		{
			// Unlike most gauges, MinorTickCount and format are set inside the region branch.
			// Metric gets 0–300 in steps of 50, gauge_units_kgs units, MinorTickCount 1 and two
			// decimals. Non-metric gets 0–40 in steps of 5, units fetched by
			// ResourceStrings.Lookup, MinorTickCount 0 and one decimal.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 50, 100, 150, 200, 250, 300
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kgs);
				circularGauge.MinorTickCount = 1;
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_TwoDecimal);
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 5, 10, 15, 20, 25, 30, 35, 40
				};

				circularGauge.Units = ResourceStrings.Lookup(9640);
				circularGauge.MinorTickCount = 0;
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			}


			// The mass air flow handler feeds e.PreferredPressure into this gauge without scaling,
			// so the scale above has to match that property's units.
			circularGauge.CircularGaugeType = CircularGaugeType.MassAirFlow;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Mass_Air_Flow);
			circularGauge.BackgroundType = _bgType;
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.DrawSighter = _drawSighter;

			circularGauge.Init();
		}

		// Set the gauge parameters for the Ignition Timing gauge
		private void InitialiseIgnitionTimingSettings()
		{
			// Symmetric scale from −60 to 60 in steps of 20 around zero, so negative and positive
			// advance both fit. Degree units are used in every region.
			circularGauge.CircularGaugeType = CircularGaugeType.IgnitionTiming;

			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				-60, -40, -20, 0, 20, 40, 60
			};

			circularGauge.MinorTickCount = 3;
			circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Degree);
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Timing_Advance);
			circularGauge.DrawSighter = _drawSighter;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);

			circularGauge.Init();
		}

		// Set the gauge parameters for the Fuel Pressure gauge
		private void InitialiseFuelPressureSettings()
		{
			// Metric gets 0–700 kPa in steps of 100 with a format fetched by
			// ResourceStrings.Lookup; non-metric gets 0–100 psi in steps of 10 with one decimal.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
				circularGauge.StringFormat = ResourceStrings.Lookup(13965);
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_psi);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);

			}


            circularGauge.MinorTickCount = 1;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Fuel_Pressure);
			circularGauge.DrawSighter = _drawSighter;

			// CircularGaugeType is assigned just before Init here, not first as in most methods.
			// The handler check only needs it set before events arrive, and OnResume, which
			// attaches the handlers, follows OnCreateView.
			circularGauge.CircularGaugeType = CircularGaugeType.FuelPressure;
			circularGauge.Init();
		}

		// Set the gauge parameters for the Relative Fuel Pressure gauge
		private void InitialiseRelativeFuelPressureSettings()
		{
			// Metric gets 0–5000 kPa in steps of 1000; non-metric gets 0–800 psi in steps of 100.
			// Both use one decimal, and e.PressureValue is shown without scaling.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 1000, 2000, 3000, 4000, 5000
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			}

			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700, 800
				};
				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_psi);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			}


            circularGauge.MinorTickCount = 1;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_FuelPressure_Rel);
			circularGauge.DrawSighter = _drawSighter;

			circularGauge.CircularGaugeType = CircularGaugeType.FuelPressureRelative;
			circularGauge.Init();
		}

		// Set the gauge parameters for the Fuel Rail Pressure gauge
		private void InitialiseFuelRailPressureSettings()
		{
			// Labels count in thousands, as on the tachometer. Multiplier is 1000 and
			// OnFuelRailPressureChanged divides e.PressureForRegion by 1000. For example, 35000
			// arrives as 35, between 30 and 40 on the non-metric scale and below the first 100
			// label on the metric one.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
				circularGauge.StringFormat = ResourceStrings.Lookup(13965);

			}

			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
				};

				circularGauge.Units = Resources.GetString(Resource.String.gauge_units_psi);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);

			}

			// Only this gauge, the tachometer and the metric boost gauge set extra description
			// text.
			circularGauge.DescriptionExtra = Resources.GetString(Resource.String.gauge_desc_Pressure_DieselExtra);
            circularGauge.Multiplier = 1000;

            circularGauge.MinorTickCount = 1;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Pressure_Diesel);
			circularGauge.DrawSighter = _drawSighter;

            circularGauge.CircularGaugeType = CircularGaugeType.FuelRailPressure;
            circularGauge.Init();
		}

        // Set the gauge parameters for the Fuel Level gauge
        private void InitialiseFuelLevelSettings()
        {
            // Percentage scale from 0 to 100 in steps of 10 for every region. OnFuelLevelChanged
            // casts e.Percent to float without scaling.
            circularGauge.CircularGaugeType = CircularGaugeType.FuelLevel;

            circularGauge.Labels = new System.Collections.Generic.List<int>
            {
                0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
            };

            circularGauge.MinorTickCount = 1;
            circularGauge.Units = Resources.GetString(Resource.String.gauge_units_Engine_Load);
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            circularGauge.BackgroundColor = bgColorFlat;
            circularGauge.BackgroundType = _bgType;
            circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Fuel_Level);
            circularGauge.DrawSighter = _drawSighter;

            circularGauge.Init();
        }

		// Set the gauge parameters for the Catalyst Temperature Bank 1 Sensor 1 gauge
		private void InitialiseCatalystTempB1S1Settings()
		{
			// Metric labels run from 0 to 1000 in steps of 100, and non-metric from 0 to 1800 in
			// steps of 200. The four catalyst methods differ only in CircularGaugeType and
			// description. That type decides which sensor code the shared handler accepts,
			// Sensor.x3C for this one.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S1;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Catalyseur_B1S1);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Catalyst Temperature Bank 1 Sensor 2 gauge
		private void InitialiseCatalystTempB1S2Settings()
		{
			// Same scales as the other catalyst gauges. The B1S2 type makes the shared handler
			// accept only Sensor.x3E readings.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S2;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Catalyseur_B1S2);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Catalyst Temperature Bank 2 Sensor 1 gauge
		private void InitialiseCatalystTempB2S1Settings()
		{
			// Same scales as the other catalyst gauges. The B2S1 type makes the shared handler
			// accept only Sensor.x3D readings.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S1;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Catalyseur_B2S1);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}


		// Set the gauge parameters for the Catalyst Temperature Bank 2 Sensor 2 gauge
		private void InitialiseCatalystTempB2S2Settings()
		{
			// Same scales as the other catalyst gauges. The B2S2 type makes the shared handler
			// accept only Sensor.x3F readings.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000
				};
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800
				};
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S2;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Catalyseur_B2S2);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Engine Oil Temperature gauge
		private void InitialiseEngineOilTemperatureSettings()
		{
			// Metric labels run from −40 to 240 in steps of 40, and non-metric from −50 to 450 in
			// steps of 50. e.TemperatureValue is shown without conversion.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -40, 0, 40, 80, 120, 160, 200, 240
                };
			}
			else
			{
                circularGauge.Labels = new System.Collections.Generic.List<int>
                {
                    -50, 0, 50, 100, 150, 200, 250, 300, 350, 400, 450
                };
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.EngineOilTemperature;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
			if (RegionInfo.CurrentRegion.IsMetric)
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Celsius);
			else
				circularGauge.Units = Resources.GetString(Resource.String.common_Unit_Fahrenheit);

			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Engine_Oil_Temp);
			circularGauge.DrawSighter = _drawSighter;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Engine Boost/Compound Pressure gauge
		private void InitialiseBoostPressureSettings()
		{
			// Metric gets 0–200 in steps of 40 with kPa units and extra description text fetched
			// by ResourceStrings.Lookup. Non-metric gets 0–300 in steps of 50 with psi units and
			// the extra text set empty. Both use two decimals.
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 40, 80, 120, 160, 200
				};

                circularGauge.Units = Resources.GetString(Resource.String.gauge_units_kpa);
                circularGauge.DescriptionExtra = ResourceStrings.Lookup(9703);
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_TwoDecimal);
			}
			else
			{
				circularGauge.Labels = new System.Collections.Generic.List<int>
				{
					0, 50, 100, 150, 200, 250, 300
				};

                circularGauge.Units = Resources.GetString(Resource.String.gauge_units_psi);
                circularGauge.DescriptionExtra = string.Empty;
				circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_TwoDecimal);
			}

			circularGauge.MinorTickCount = 1;
			circularGauge.CircularGaugeType = CircularGaugeType.BoostPressure;
			circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            
            // Multiplier 10 in metric regions pairs with OnAirIntakePressureChanged dividing
            // e.PrimaryValueA by 10 there. Non-metric uses 1 and no division. For example, a
            // metric PrimaryValueA of 150 arrives as 15.0, between labels 0 and 40.
            circularGauge.Multiplier = ((RegionInfo.CurrentRegion.IsMetric) ? 10:1);
			circularGauge.BackgroundColor = bgColorFlat;
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Boost_Pressure);
			circularGauge.DrawSighter = _drawSighter;

			circularGauge.Init();
		}

		// Set the gauge parameters for the Demanded Torque gauge
		private void InitialiseDemandedTorqueSettings()
		{
			// Percentage scale from 0 to 100 in steps of 10 with one decimal. The handler shows
			// e.TemperatureValue from its event arguments without scaling.
			circularGauge.CircularGaugeType = CircularGaugeType.DemandedTorque;

			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
			};

			circularGauge.MinorTickCount = 1;
			circularGauge.Units = Resources.GetString(Resource.String.gauge_units_Engine_Load);
			circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			circularGauge.BackgroundType = _bgType;
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Demanded_Torque);
			circularGauge.DrawSighter = _drawSighter;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
            circularGauge.BackgroundColor = bgColorFlat;
			
			circularGauge.Init();
		}

		// Set the gauge parameters for the Actual Torque gauge
		private void InitialiseActualTorqueSettings()
		{
			// Percentage scale from 0 to 100 in steps of 10 with one decimal. The handler shows
			// e.IntakeTemperatureValue from its event arguments without scaling.
			circularGauge.CircularGaugeType = CircularGaugeType.ActualTorque;

			circularGauge.Labels = new System.Collections.Generic.List<int>
			{
				0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100
			};

			circularGauge.MinorTickCount = 1;
			circularGauge.Units = Resources.GetString(Resource.String.gauge_units_Engine_Load);
			circularGauge.Description = Resources.GetString(Resource.String.gauge_desc_Actual_Torque);
			circularGauge.StringFormat = Resources.GetString(Resource.String.global_StringFormat_OneDecimal);
			circularGauge.BackgroundType = _bgType;
			circularGauge.DrawSighter = _drawSighter;
            circularGauge.DisplayDigitalValue = Convert.ToBoolean(_cgDigitalValue);
			circularGauge.BackgroundColor = bgColorFlat;
			
			circularGauge.Init();
		}

		#endregion


        #region Gauge events handlers for the respective gauges

		/// <summary>
		/// Fed by StatusChanged2. Every handler follows the same pattern: ignore the event unless
		/// the gauge has its type, then assign GaugeValue directly when GaugeAnimationSpeed is 0,
		/// otherwise pass the value to UpdateValue. Here e.PreferredSpeed is only cast to float.
		/// </summary>
		private void CircularGaugeFragment_OnVehicleSpeedChanged(object sender, SpeedEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.Speedo)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.PreferredSpeed;
		        else
		            circularGauge.UpdateValue((float)e.PreferredSpeed);
		    }
		}

		/// <summary>
		/// Fed by DataReceived2. Dividing by the float literal 1000f gives floating-point division,
		/// so 6250 rpm becomes 6.25 rather than being cut to 6, matching the 0–8 label scale.
		/// </summary>
		private void CircularGaugeFragment_OnEngineRPMChanged(object sender, RpmEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.Tacho)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		          circularGauge.GaugeValue = e.Rpm / 1000f;
                else
                  circularGauge.UpdateValue(e.Rpm / 1000f);
            }
		}

        /// <summary>
        /// Fed by ErrorRaised2. e.PercentValue is passed without a cast, unlike the other handlers.
        /// </summary>
        private void CircularGaugeFragment_OnEngineLoadChanged(object sender, EngineLoadEventArgs e)
        {
            if (circularGauge.CircularGaugeType == CircularGaugeType.EngineLoad)
            {
                if (circularGauge.GaugeAnimationSpeed == 0)
                  circularGauge.GaugeValue = e.PercentValue;
                else
                  circularGauge.UpdateValue(e.PercentValue);
            }
        }

		/// <summary>
		/// Fed by SessionEnded. e.LocalizedPressure is cast to float and shown on whichever region
		/// scale InitialiseManifoldSettings chose.
		/// </summary>
		private void CircularGaugeFragment_OnIntakeManifoldPressureChanged(object sender, BoostPressureEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.IntakeManifoldPressure)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.LocalizedPressure;
		        else
		            circularGauge.UpdateValue((float)e.LocalizedPressure);
		    }
		}


		/// <summary>
		/// Fed by ProtocolChanged. e.Temperature is cast to float without conversion between
		/// Celsius and Fahrenheit.
		/// </summary>
		private void CircularGaugeFragment_OnEngineCoolantTemperatureChanged(object sender, AlarmKind e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.EngineCoolantTemperature)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.Temperature;
		        else
		            circularGauge.UpdateValue((float)e.Temperature);
		    }
		}

		/// <summary>
		/// Fed by TimeoutOccurred2. e.PreferredTemperature is cast to float and shown without
		/// conversion.
		/// </summary>
		private void CircularGaugeFragment_OnAirIntakeTemperatureChanged(object sender, AirIntakeEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.AirIntakeTemperature)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.PreferredTemperature;
		        else
		            circularGauge.UpdateValue((float)e.PreferredTemperature);
		    }
		}

		/// <summary>
		/// Fed by ConnectionChanged3. e.DisplayValue is cast to float and shown on the ambient
		/// scale.
		/// </summary>
		private void CircularGaugeFragment_OnAmbientAirTemperatureChanged(object sender, AmbientAirTemperatureArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.AmbientAirTemperature)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.DisplayValue;
		        else
		            circularGauge.UpdateValue((float)e.DisplayValue);
		    }
		}

		/// <summary>
		/// Fed by ReadingUpdated2. e.Value is cast to float without scaling.
		/// </summary>
		private void CircularGaugeFragment_OnBarometricPressureChanged(object sender, AlertArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.BarometricPressure)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.Value;
		        else
		            circularGauge.UpdateValue((float)e.Value);
		    }
		}

		/// <summary>
		/// Fed by Disconnected. e.Percent is cast to float for the 0–100 throttle scale.
		/// </summary>
		private void CircularGaugeFragment_OnAbsoluteThrottlePositionChanged(object sender, FifthReadingArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.AbsoluteThrottlePosition)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.Percent;
		        else
		            circularGauge.UpdateValue((float)e.Percent);
		    }
		}

		/// <summary>
		/// Fed by ResponseReceived4. e.VoltageValue is cast to float and shown with the two-decimal
		/// format set at initialisation.
		/// </summary>
		private void CircularGaugeFragment_OnControlModuleVoltageChanged(object sender, ControlModuleVoltageData e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.ControlModuleVoltage)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.VoltageValue;
		        else
		            circularGauge.UpdateValue((float)e.VoltageValue);
		    }
		}

		/// <summary>
		/// Fed by Connected. e.PreferredPressure is cast to float for the mass air flow scale.
		/// </summary>
		private void CircularGaugeFragment_OnMassAirFlowChanged(object sender, AirFlowEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.MassAirFlow)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.PreferredPressure;
		        else
		            circularGauge.UpdateValue((float)e.PreferredPressure);
		    }
		}

		/// <summary>
		/// Fed by ErrorOccurred. e.AdvanceDegrees may be negative, which the −60 to 60 scale
		/// allows.
		/// </summary>
		private void CircularGaugeFragment_OnTimingAdvanceChanged(object sender, IgnitionTimingArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.IgnitionTiming)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.AdvanceDegrees;
		        else
		            circularGauge.UpdateValue((float)e.AdvanceDegrees);
		    }
		}

		/// <summary>
		/// Fed by SessionStarted. e.LocalizedPressure is cast to float for the fuel pressure scale.
		/// </summary>
		private void CircularGaugeFragment_OnFuelPressureChanged(object sender, DiagnosticArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.FuelPressure)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.LocalizedPressure;
		        else
		            circularGauge.UpdateValue((float)e.LocalizedPressure);
		    }
		}

		/// <summary>
		/// Fed by ResponseReceived3. e.PressureValue is cast to float for the relative fuel
		/// pressure scale.
		/// </summary>
		private void CircularGaugeFragment_OnFuelPressureReducedChanged(object sender, ErrorArgs2 e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.FuelPressureRelative)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.PressureValue;
		        else
		            circularGauge.UpdateValue((float)e.PressureValue);
		    }
		}

		/// <summary>
		/// Fed by ProgressChanged3. The cast to float happens before dividing by 1000f, so the
		/// division keeps fractions; for example, 2500 becomes 2.5.
		/// </summary>
		private void CircularGaugeFragment_OnFuelRailPressureChanged(object sender, FuelRailPressureData e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.FuelRailPressure)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.PressureForRegion / 1000f;
		        else
		            circularGauge.UpdateValue((float)e.PressureForRegion / 1000f);
		    }
		}

		/// <summary>
		/// Fed by DataReceived4. e.Percent is cast to float for the 0–100 fuel level scale.
		/// </summary>
		private void CircularGaugeFragment_OnFuelLevelChanged(object sender, FuelLevelData e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.FuelLevel)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.Percent;
		        else
		            circularGauge.UpdateValue((float)e.Percent);
		    }
		}

		/// <summary>
		/// Fed by TimeoutOccurred3 and shared by the four catalyst gauges. The value is shown only
		/// when e.Sensor matches this gauge's type: x3C for B1S1, x3E for B1S2, x3D for B2S1 and
		/// x3F for B2S2. Readings for the other three are dropped. Because &amp;&amp; binds tighter
		/// than ||, each line forms one type-and-sensor pair.
		/// </summary>
		private void CircularGaugeFragment_OnCatalystTemperatureB1S1Changed(object sender, SensorEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.CatalystTemperatrueB1S1 && e.Sensor == OBDIIAndroid.Sensor.x3C ||
                circularGauge.CircularGaugeType == CircularGaugeType.CatalystTemperatrueB1S2 && e.Sensor == OBDIIAndroid.Sensor.x3E ||
                circularGauge.CircularGaugeType == CircularGaugeType.CatalystTemperatrueB2S1 && e.Sensor == OBDIIAndroid.Sensor.x3D ||
                circularGauge.CircularGaugeType == CircularGaugeType.CatalystTemperatrueB2S2 && e.Sensor == OBDIIAndroid.Sensor.x3F)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (float)e.LocalTemperature;
		        else
		            circularGauge.UpdateValue((float)e.LocalTemperature);
		    }
		}

		/// <summary>
		/// Fed by ProtocolChanged3. e.TemperatureValue is cast to float without conversion.
		/// </summary>
		private void CircularGaugeFragment_OnEngineOilTemperatureChanged(object sender, EngineOilTemperatureData e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.EngineOilTemperature)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
					circularGauge.GaugeValue = (float)e.TemperatureValue;
				else
					circularGauge.UpdateValue((float)e.TemperatureValue);
			}
		}

		/// <summary>
		/// Fed by TimeoutRaised. The region is read again for every event, and metric divides
		/// e.PrimaryValueA by 10 to match the Multiplier of 10 set at initialisation. For example,
		/// 120 becomes 12.0 in metric and stays 120 otherwise.
		/// </summary>
		private void CircularGaugeFragment_OnAirIntakePressureChanged(object sender, BoostEventArgs e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.BoostPressure)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
		            circularGauge.GaugeValue = (RegionInfo.CurrentRegion.IsMetric) ? (float)e.PrimaryValueA / 10 : (float)e.PrimaryValueA;
		        else
		            circularGauge.UpdateValue((RegionInfo.CurrentRegion.IsMetric) ? (float)e.PrimaryValueA / 10 : (float)e.PrimaryValueA);
		    }
		}

		/// <summary>
		/// Fed by TroubleCodeFound2. e.TemperatureValue is cast to float for the 0–100 scale.
		/// </summary>
		private void CircularGaugeFragment_OnDemandedTorqueChanged(object sender, CoolantKeys e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.DemandedTorque)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
					circularGauge.GaugeValue = (float)e.TemperatureValue;
				else
					circularGauge.UpdateValue((float)e.TemperatureValue);
			}
		}

		/// <summary>
		/// Fed by SensorValueUpdated. e.IntakeTemperatureValue is cast to float for the 0–100
		/// scale.
		/// </summary>
		private void CircularGaugeFragment_OnActualTorqueChanged(object sender, ActualTorqueData e)
		{
		    if (circularGauge.CircularGaugeType == CircularGaugeType.ActualTorque)
		    {
		        if (circularGauge.GaugeAnimationSpeed == 0)
					circularGauge.GaugeValue = (float)e.IntakeTemperatureValue;
				else
					circularGauge.UpdateValue((float)e.IntakeTemperatureValue);
			}
		}

		#endregion
    }
}
