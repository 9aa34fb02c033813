using System;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using Android.OS;
using Android.Views;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using OxyPlot.Xamarin.Android;
using Android.Graphics;
using Java.Interop;

using Android.Support.V4.App;



namespace com.cynotec.OBDNow
{
	partial class LivePlotFragment: Android.Support.V4.App.Fragment
	{
		internal LivePlotFragment()
		{
		}
		internal static LivePlotFragment Create(int itemIndex )
		{
			LivePlotFragment fragment = new LivePlotFragment();
			fragment.RetainInstance = true;
			fragment.Arguments = new Bundle();
			fragment.Arguments.PutInt(ResourceStrings.Lookup(11295), itemIndex);
			return fragment; }
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (Activity.RequestedOrientation != ScreenOrientation.SensorPortrait)
			{
				Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;  
			} 
		}
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			Android.Views.View view = default(Android.Views.View);
			base.OnCreateView(inflater, container, savedInstanceState);
			view = inflater.Inflate(Resource.Layout.plotview, container, false);
			Plot = (OxyPlot.Xamarin.Android.PlotView)view.FindViewById(Resource.Id.plotview);
			base.HasOptionsMenu = true;
			return view;
		}
		
		public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.plotzoommenu, menu); 
		}
		
		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.resetzoom:
					if (App.Current.OBDService.OBDInterpreter.consumptionAverages != null)
					{
						if (App.Current.OBDService.OBDInterpreter.consumptionAverages.Count > 0)
						{
							ShowProgressDialog();
						}
						else
						{
							Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
						}
					}
					else
					{
						Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
					}
					return true;
				case Resource.Id.clearplot:
					if (App.Current.OBDService.OBDInterpreter.consumptionAverages != null)
					{
						if (App.Current.OBDService.OBDInterpreter.consumptionAverages.Count > 0)
						{
							if (App.Current.OBDService.OBDInterpreter.IsDataLoggingOn)
							{
								((MainActivity)Activity).ClearInterpreterState();
							}
						}
					}
					return true;
				case Resource.Id.plotframe:
					if (App.Current.OBDService.OBDInterpreter.consumptionAverages == null
						|| App.Current.OBDService.OBDInterpreter.consumptionAverages.Count <= 0
						|| !App.Current.OBDService.OBDInterpreter.IsDataLoggingOn)
					{
						Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
					}
					else if (Frame == null || Frame.Length != 2 || Frame[0] == 0 || Frame[1] == 0)
					{
						Toast.MakeText(Activity, ResourceStrings.Lookup(11286), ToastLength.Short).Show();
					}
					else
					{
						((MainActivity)Activity).OnDataReceived(Frame);
					}
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}
		public override void OnStart()
		{
			base.OnStart();
			Plot.Model = BuildPlotModel();
		}
		public override void OnResume()
		{
			base.OnResume();
			SubscribeEvents();
		}
		public override void OnPause()
		{
			base.OnPause();
			UnsubscribeEvents();
		}
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			((MainActivity)Activity).ClearInterpreterState();
		}
		public override void OnDestroy()
		{
			base.OnDestroy();
			Activity.RequestedOrientation = ScreenOrientation.Unspecified;
			
		}
		internal void SubscribeEvents()
		{
			App.Current.OBDService.OBDInterpreter.OnDecodedEngineLoad += UpdateChartWithJct;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPATotal += OnReadingReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPALph += OnFuelTrimReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPALp100km += OnEngineRpmReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPG += OnSecondaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPGCount += OnTertiaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPGKM += OnQuaternaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAF += UpdateChartWithJcu;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAFCount += UpdateChartWithJcv;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAFKPL += OnPrimaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPH += OnQuinaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPHCount += OnSenaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPHKPL += HandleFirstReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPH += PlotSecondReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHCount += PlotThirdReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHMPG += PlotFourthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPH += PlotFifthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPHCount += PlotSixthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPHMPG += OnSensorValueUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPA += PlotSensorTwo;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPACount += PlotSensorThree;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPAKPL += PlotSensorFour;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPH += OnSensorSampleUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPHCount += OnSensorStateUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPHKPL += OnSensorPeakUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKm += PlotSensorFive;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKmCount += PlotSensorSix;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKPL += PlotFirstReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLph += OnReadingRemoved;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLphCount += OnSeriesCreated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLphSeconds += OnReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100km += HandleFifthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100kmCount += HandleSixthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100kmSeconds += OnReadingAdded;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpg += PlotSensorReadingCleared;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpgCount += PlotSensorTimeout;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpgSeconds += PlotSensorOne;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpL += OnSensorRangeUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpLCount += OnSensorLevelUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpLSeconds += OnSensorTrendUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPL += OnRangeReset;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPLCount += OnSensorStopped;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPLSeconds += PlotSensorValueUpdate;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPH += HandleSecondReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPHCount += HandleThirdReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPHSeconds += HandleFourthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KM += PlotSensorStateChange;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KMCount += PlotSensorAlert;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KMSeconds += PlotSensorSeriesAdded;
			App.Current.OBDService.OBDInterpreter.OnDecodedReferenceTorque += OnThrottleReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedDemandedTorque += OnCoolantReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedActualTorque += OnBoostReceived;
		}
		internal void UnsubscribeEvents()
		{
			App.Current.OBDService.OBDInterpreter.OnDecodedEngineLoad -= UpdateChartWithJct;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPATotal -= OnReadingReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPALph -= OnFuelTrimReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPALp100km -= OnEngineRpmReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPG -= OnSecondaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPGCount -= OnTertiaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPGKM -= OnQuaternaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAF -= UpdateChartWithJcu;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAFCount -= UpdateChartWithJcv;
			App.Current.OBDService.OBDInterpreter.OnDecodedMAFKPL -= OnPrimaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPH -= OnQuinaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPHCount -= OnSenaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPHKPL -= HandleFirstReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPH -= PlotSecondReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHCount -= PlotThirdReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHMPG -= PlotFourthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPH -= PlotFifthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPHCount -= PlotSixthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageMPHMPG -= OnSensorValueUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPA -= PlotSensorTwo;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPACount -= PlotSensorThree;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPAKPL -= PlotSensorFour;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPH -= OnSensorSampleUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPHCount -= OnSensorStateUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedRunningAverageKPHKPL -= OnSensorPeakUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKm -= PlotSensorFive;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKmCount -= PlotSensorSix;
			App.Current.OBDService.OBDInterpreter.OnDecodedMPHKPL -= PlotFirstReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLph -= OnReadingRemoved;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLphCount -= OnSeriesCreated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLphSeconds -= OnReadingChanged;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100km -= HandleFifthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100kmCount -= HandleSixthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionLp100kmSeconds -= OnReadingAdded;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpg -= PlotSensorReadingCleared;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpgCount -= PlotSensorTimeout;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionMpgSeconds -= PlotSensorOne;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpL -= OnSensorRangeUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpLCount -= OnSensorLevelUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedFuelConsumptionKpLSeconds -= OnSensorTrendUpdated;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPL -= OnRangeReset;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPLCount -= OnSensorStopped;
			App.Current.OBDService.OBDInterpreter.OnDecodedKPLSeconds -= PlotSensorValueUpdate;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPH -= HandleSecondReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPHCount -= HandleThirdReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLPHSeconds -= HandleFourthReading;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KM -= PlotSensorStateChange;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KMCount -= PlotSensorAlert;
			App.Current.OBDService.OBDInterpreter.OnDecodedLP100KMSeconds -= PlotSensorSeriesAdded;
			App.Current.OBDService.OBDInterpreter.OnDecodedReferenceTorque -= OnThrottleReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedDemandedTorque -= OnCoolantReceived;
			App.Current.OBDService.OBDInterpreter.OnDecodedActualTorque -= OnBoostReceived;
		}
		internal OxyPlot.Xamarin.Android.PlotView Plot;
		
		internal OxyPlot.PlotModel Plot2;
		
		internal byte[] Frame;

		internal readonly double IntervalSeconds = 10d;
	}
}
