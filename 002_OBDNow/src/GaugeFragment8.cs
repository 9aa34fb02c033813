/*
 * Shows a page of circular gauges inside a parent GaugeFragment, in one of two arrangements: four
 * catalyst-temperature gauges, or a pair showing throttle position and control module voltage.
 * OnCreateView reads the gauge count, animation speed and digital-readout mode from the parent. It
 * then inflates the matching layout, picks a background colour from the theme captured in
 * NewInstance, and configures each gauge through its Init method. OnResume attaches handlers to
 * the OBD interpreter's events and OnPause detaches them, so readings reach the gauges only while
 * the fragment is resumed. A full-screen request from any gauge starts FullScreenGaugeActivity
 * with the current settings.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Color = SkiaSharp.SKColor;
using SkiaSharp;
using Xamarin.InAppBilling;
using Android.Support.V4.App;
using com.cynotec.OBDIIAndroid;
using Java.Lang.Reflect;
using OxyPlot.Xamarin.Android;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Debug = System.Diagnostics.Debug;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Newtonsoft.Json;
using Android.Webkit;
using Android.Support.V4.Provider;
using Xamarin.Auth;
using System.IO.IsolatedStorage;

namespace com.cynotec.OBDNow
{
	internal class GaugeFragment8 : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Static, so it is shared by every instance; NewInstance overwrites it with the parent's
		/// current theme each time a fragment is created.
		/// </summary>
		static BackgroundType myBackgroundType;
		/// <summary>
		/// gauge1 to gauge4 are bound only in the four-gauge arrangement and gauge5 and gauge6 only
		/// in the two-gauge one; the others stay null.
		/// </summary>
		CircularGauge gauge1, gauge2, gauge3, gauge4, gauge5, gauge6;
		Color BackgroundColor;
		bool DrawSighter;
		GaugeNumber TheGaugeNumber;
		GaugeAnimationSpeed SlowAnimation;
		CircularGaugeDisplayDigitalValue digitalDisplay;
		readonly string TAG = typeof(GaugeFragment8).Name;

		public GaugeFragment8()
		{

		}

		/// <summary>
		/// The page number is stored in the Arguments bundle under "num", so Android can rebuild
		/// the fragment through the empty constructor after a configuration change.
		/// </summary>
		internal static GaugeFragment8 NewInstance (int num)
		{
			var f = new GaugeFragment8();
			var args = new Bundle ();
			args.PutInt ("num", num);
			f.Arguments = args;
			myBackgroundType = GaugeFragment.ThemeType;
			return f;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			
			View V = null;
			View v = base.OnCreateView(inflater, container, savedInstanceState);
			Log.Verbose(TAG, String.Format ("OnCreateView"));
			// The parent must be a GaugeFragment, or these casts throw; all three settings are
			// copied once here and used by the Init methods and event handlers afterwards.
			TheGaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
			SlowAnimation = ((GaugeFragment)ParentFragment).AnimationSpeed;
			digitalDisplay = ((GaugeFragment)ParentFragment).DigitalValueMode;
			// For any GaugeNumber other than Four or Two nothing is inflated and no gauges are
			// bound, so the method returns null.
			if (TheGaugeNumber == GaugeNumber.Four)
			{
				V = inflater.Inflate(Resource.Layout.FourCircularGaugesLayout, container, false);
			}
			else if (TheGaugeNumber == GaugeNumber.Two)
			{
				V = inflater.Inflate(Resource.Layout.SixCircularGaugesLayout, container, false);
			}
			// CarbonFibre uses a transparent colour so whatever is behind the gauge shows through;
			// any other theme leaves BackgroundColor at its default.
			if (myBackgroundType == BackgroundType.CarbonFibre)
			{
				BackgroundColor = SKColors.Transparent;
			}
			else if (myBackgroundType == BackgroundType.Dark)
			{
				BackgroundColor = Color.Parse ("#161717");
			}
			else if (myBackgroundType == BackgroundType.White)
			{
				BackgroundColor = Color.Parse (Resources.GetString (Resource.Color.gaugeWhite));
			}
			// This check must match the one above, because FindViewById is called on V, which is
			// set only in these two cases.
			if (TheGaugeNumber == GaugeNumber.Four)
			{
				gauge1 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge1);
				gauge2 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge2);
				gauge3 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge3);
				gauge4 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge4);
				InitCatalystTemperatureB1S1();
				InitCatalystTemperatureB1S2();
				InitCatalystTemperatureB2S1();
				InitCatalystTemperatureB2S2();
			}
			else if (TheGaugeNumber == GaugeNumber.Two)
			{
				gauge5 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge1);
				gauge6 = V.FindViewById<CircularGauge> (Resource.Id.CircularGauge2);
				InitThrottlePosition();
				InitControlModuleVoltage();
			}
			return V;
		}

		public override void OnResume()
		{
			base.OnResume();
			Log.Verbose(TAG, "OnResume() has fired");
			// Subscribing here and unsubscribing in OnPause keeps the handlers paired, so a resume
			// after a pause never adds a second copy of a handler.
			SubscribeSensorEvents();
		}

		public override void OnPause()
		{
			base.OnPause();
			Log.Verbose(TAG, "OnPause() has fired");
			UnsubscribeSensorEvents();
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView ();
			Log.Verbose (TAG, "OnDestroyView()");
			// The null checks skip the gauges of the arrangement not in use.
			if (gauge1 != null) 
			{
				gauge1.Dispose();
			}
			if (gauge2 != null) 
			{
				gauge2.Dispose ();
			}
			if (gauge3 != null)
			{
				gauge3.Dispose();
			}
			if (gauge4 != null)
			{
				gauge4.Dispose ();
			}
			if (gauge5 != null)
			{
				gauge5.Dispose();
			}
			if (gauge6 != null)
			{
				gauge6.Dispose ();
			}
		}
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			Log.Verbose (TAG, "OnDestroy()");
			// Runs the same releases as OnDestroyView over the same fields.
			if (gauge1 != null) 
			{
				gauge1.Dispose();
			}
			if (gauge2 != null) 
			{
				gauge2.Dispose ();
			}
			if (gauge3 != null)
			{
				gauge3.Dispose();
			}
			if (gauge4 != null)
			{
				gauge4.Dispose ();
			}
			if (gauge5 != null)
			{
				gauge5.Dispose();
			}
			if (gauge6 != null)
			{
				gauge6.Dispose ();
			}
		}
		void InitCatalystTemperatureB1S1()
		{
			// Chooses Celsius or Fahrenheit from the device's current region, not from an app
			// setting.
			bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
			if (isMetric)
			{
				gauge1.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
				gauge1.Units = "\u00B0C";
				gauge1.MinorTickCount = 1;
			}
			else
			{
				// The Fahrenheit scale ends at 1800, close to the Celsius scale's 1000 top (1000
				// °C is 1832 °F).
				gauge1.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
				gauge1.Units = "\u00B0F";
				gauge1.MinorTickCount = 1;
			}
			gauge1.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S1;
			gauge1.BackgroundColor = BackgroundColor;
			gauge1.BackgroundType = myBackgroundType;
			gauge1.Description = Resources.GetString(Resource.Color.catalystTemperatureB1S1);
			// Convert.ToBoolean on the enum gives false for a zero underlying value and true for
			// any other, so the zero mode turns the digital readout off.
			gauge1.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			gauge1.DrawSighter = DrawSighter;
			// Every gauge uses the same full-screen handler, which tells them apart by the
			// CircularGaugeType carried in the event arguments.
			gauge1.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge1.GaugeAnimationSpeed = SlowAnimation;
			// Init is called last, after every property it may read has been set.
			gauge1.Init ();
		}
		void InitCatalystTemperatureB1S2()
		{
			bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
			if (isMetric)
			{
				gauge2.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
				gauge2.Units = "\u00B0C";
				gauge2.MinorTickCount = 1;
			}
			else
			{
				gauge2.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
				gauge2.Units = "\u00B0F";
				gauge2.MinorTickCount = 1;
			}
			gauge2.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S2;
			gauge2.BackgroundColor = BackgroundColor;
			gauge2.BackgroundType = myBackgroundType;
			gauge2.Description = Resources.GetString(Resource.Color.catalystTemperatureB1S2);
			gauge2.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			gauge2.DrawSighter = DrawSighter;
			gauge2.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge2.GaugeAnimationSpeed = SlowAnimation;
			gauge2.Init ();
		}
		void InitCatalystTemperatureB2S1()
		{
			bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
			if (isMetric)
			{
				gauge3.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
				gauge3.Units = "\u00B0C";
				gauge3.MinorTickCount = 1;
			}
			else
			{
				gauge3.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
				gauge3.Units = "\u00B0F";
				gauge3.MinorTickCount = 1;
			}
			gauge3.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S1;
			gauge3.BackgroundColor = BackgroundColor;
			gauge3.BackgroundType = myBackgroundType;
			gauge3.Description = Resources.GetString(Resource.Color.catalystTemperatureB2S1);
			gauge3.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			gauge3.DrawSighter = DrawSighter;
			gauge3.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge3.GaugeAnimationSpeed = SlowAnimation;
			gauge3.Init ();
		}
		void InitCatalystTemperatureB2S2()
		{
			bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
			if (isMetric)
			{
				gauge4.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
				gauge4.Units = "\u00B0C";
				gauge4.MinorTickCount = 1;
			}
			else
			{
				gauge4.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
				gauge4.Units = "\u00B0F";
				gauge4.MinorTickCount = 1;
			}
			gauge4.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S2;
			gauge4.BackgroundColor = BackgroundColor;
			gauge4.BackgroundType = myBackgroundType;
			gauge4.Description = Resources.GetString(Resource.Color.catalystTemperatureB2S2);
			gauge4.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			gauge4.DrawSighter = DrawSighter;
			gauge4.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge4.GaugeAnimationSpeed = SlowAnimation;
			gauge4.Init ();
		}
		void InitThrottlePosition()
		{
			gauge5.CircularGaugeType = CircularGaugeType.AbsoluteThrottlePosition;
			gauge5.BackgroundColor = BackgroundColor;
			gauge5.BackgroundType = myBackgroundType;
			// Percentage scale from 0 to 100 in steps of 10, with one minor tick between labels.
			gauge5.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
			gauge5.MinorTickCount = 1;
			gauge5.Units = "\u0025";
			gauge5.Description = Resources.GetString(Resource.Color.absoluteThrottlePosition);
			gauge5.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			gauge5.DrawSighter = DrawSighter;
			gauge5.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge5.GaugeAnimationSpeed = SlowAnimation;
			gauge5.Init ();
		}
		void InitControlModuleVoltage()
		{
			gauge6.CircularGaugeType = CircularGaugeType.ControlModuleVoltage;
			gauge6.BackgroundColor = BackgroundColor;
			gauge6.BackgroundType = myBackgroundType;
			// The voltage scale runs from 0 to 60 in steps of 10, with no minor ticks.
			gauge6.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60 };
			gauge6.MinorTickCount = 0;
			gauge6.Units = "V";
			gauge6.Description = Resources.GetString(Resource.Color.controlModuleVoltage);
			gauge6.DisplayDigitalValue = Convert.ToBoolean(digitalDisplay);
			// Readings are formatted to two decimal places, so 13.8 is shown as "13.80".
			gauge6.StringFormat = "{0:0.00}";
			gauge6.DrawSighter = DrawSighter;
			gauge6.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
			gauge6.GaugeAnimationSpeed = SlowAnimation;
			gauge6.Init ();
		}
		private void Gauge_FullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
		{
			// The intent carries the digital-readout mode, the tapped gauge's type and the
			// background theme as ints, so the new activity can rebuild the same gauge.
			var CircularFSIntent = new Intent(Activity, typeof(FullScreenGaugeActivity));
			CircularFSIntent.PutExtra(ResourceStrings.Lookup(13631), (int)digitalDisplay);
			CircularFSIntent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
			CircularFSIntent.PutExtra(ResourceStrings.Lookup(13781), (int)myBackgroundType);
			StartActivity(CircularFSIntent);
		}
		internal void SubscribeSensorEvents()
		{
			// Subscribes to a different set of events for each arrangement;
			// UnsubscribeSensorEvents mirrors these branches exactly so every handler added here
			// is removed.
			if (TheGaugeNumber == GaugeNumber.Four)
			{
				App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += WireUpA_Sensors;
			}
			else if (TheGaugeNumber == GaugeNumber.Two)
			{
				App.Current.OBDService.OBDInterpreter.Disconnected += WireUpB_ThrottlePosition;
				App.Current.OBDService.OBDInterpreter.ResponseReceived4 += WireUpB_ControlVoltage;
			}
		}
		internal void UnsubscribeSensorEvents()
		{
			if (TheGaugeNumber == GaugeNumber.Four)
			{
				App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= WireUpA_Sensors;
			}
			else if (TheGaugeNumber == GaugeNumber.Two)
			{
				App.Current.OBDService.OBDInterpreter.Disconnected -= WireUpB_ThrottlePosition;
				App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= WireUpB_ControlVoltage;
			}
		}
		void WireUpA_Sensors(Object s, SensorEventArgs e)
		{
			Sensor sn = e.Sensor;
			// One handler feeds all four catalyst gauges, routing each reading by its Sensor
			// value; readings from any other sensor are ignored.
			if (sn == Sensor.x3C)
			{
				// The description is set again on each reading, not only in Init.
				gauge1.Description = Resources.GetString(Resource.Color.catalystTemperatureB1S1);
				// The zero speed value assigns GaugeValue directly; any other value passes the
				// reading to UpdateValue.
				if (SlowAnimation == 0)
				{
					gauge1.GaugeValue = (float)e.LocalTemperature;
				}
				else
				{
					gauge1.UpdateValue((float)e.LocalTemperature);
				}
			}
			else if (e.Sensor == Sensor.x3E)
			{
				gauge2.Description = Resources.GetString(Resource.Color.catalystTemperatureB1S2);
				if (SlowAnimation == 0)
				{
					gauge2.GaugeValue = (float)e.LocalTemperature;
				}
				else
				{
					gauge2.UpdateValue((float)e.LocalTemperature);
				}
			}
			else if (e.Sensor == Sensor.x3D || e.Sensor == Sensor.x3F)
			{
				// The outer check has already narrowed the sensor to x3D or x3F, so exactly one of
				// these inner branches runs.
				if (e.Sensor == Sensor.x3D)
				{
					gauge3.Description = Resources.GetString(Resource.Color.catalystTemperatureB2S1);
					if (SlowAnimation == 0)
					{
						gauge3.GaugeValue = (float)e.LocalTemperature;
					}
					else
					{
						gauge3.UpdateValue((float)e.LocalTemperature);
					}
				}
				else if (e.Sensor == Sensor.x3F)
				{
					gauge4.Description = Resources.GetString(Resource.Color.catalystTemperatureB2S2);
					if (SlowAnimation == 0)
					{
						gauge4.GaugeValue = (float)e.LocalTemperature;
					}
					else
					{
						gauge4.UpdateValue((float)e.LocalTemperature);
					}
				}
			}
		}
		void WireUpB_ThrottlePosition(Object s, FifthReadingArgs e)
		{
			// Feeds gauge5, which exists only in the two-gauge arrangement where this handler is
			// subscribed, using the same direct-or-UpdateValue choice as the catalyst gauges.
			if (SlowAnimation == 0)
			{
				gauge5.GaugeValue = (float)e.Percent;
			}
			else
			{
				gauge5.UpdateValue((float)e.Percent);
			}

		}
		void WireUpB_ControlVoltage(Object s, ControlModuleVoltageData e)
		{
			// e.VoltageValue is cast to float before it reaches gauge6, which displays it with the
			// two-decimal format set in InitControlModuleVoltage.
			if (SlowAnimation == 0)
			{
				gauge6.GaugeValue = (float)e.VoltageValue;
			}
			else
			{
				gauge6.UpdateValue((float)e.VoltageValue);
			}
		}
	}

}
