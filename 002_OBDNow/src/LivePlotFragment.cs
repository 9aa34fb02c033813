/*
 * Hosts an OxyPlot chart of live OBD readings inside an Android Support fragment and wires it to
 * the shared interpreter reached through App.Current.OBDService. Create builds a retained
 * instance, OnCreate locks the host activity to sensor portrait, and OnDestroy releases that lock.
 * OnCreateView inflates the layout and stores the PlotView, which OnStart then fills with a
 * freshly built model. Handlers are attached in OnResume and detached in OnPause, so interpreter
 * events reach this fragment only while it is resumed. The options menu checks the interpreter's
 * active session and connection before resetting zoom, clearing the plot or sending the stored
 * Frame, and shows a short toast when a check fails.
 */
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
		/// <summary>
		/// Does no setup of its own, so callers go through Create to get the arguments bundle and
		/// the retain flag.
		/// </summary>
		internal LivePlotFragment()
		{
		}
		/// <summary>
		/// Builds the fragment and stores itemIndex as an int in a new Arguments bundle, under the
		/// key that ResourceStrings.Lookup returns for its id.
		/// </summary>
		internal static LivePlotFragment Create(int itemIndex )
		{
			LivePlotFragment fragment = new LivePlotFragment();
			// A retained instance survives the host activity being recreated, so fields such as
			// Frame and Plot2 keep their values across that recreation.
			fragment.RetainInstance = true;
			fragment.Arguments = new Bundle();
			fragment.Arguments.PutInt(ResourceStrings.Lookup(11295), itemIndex);
			return fragment; }
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Writes the orientation only when it differs, so an activity already locked to sensor
			// portrait is left as it is.
			if (Activity.RequestedOrientation != ScreenOrientation.SensorPortrait)
			{
				Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;  
			} 
		}
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			Android.Views.View view = default(Android.Views.View);
			base.OnCreateView(inflater, container, savedInstanceState);
			// Passes attachToRoot as false because the fragment manager adds the returned view to
			// the container itself.
			view = inflater.Inflate(Resource.Layout.plotview, container, false);
			// Plot is reassigned each time the view is created, and OnStart relies on it being set
			// before the model is assigned.
			Plot = (OxyPlot.Xamarin.Android.PlotView)view.FindViewById(Resource.Id.plotview);
			// Without this flag the menu callbacks below would not be called for this fragment.
			base.HasOptionsMenu = true;
			return view;
		}
		
		public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			// Adds the zoom menu items whose ids are handled in OnOptionsItemSelected.
			inflater.Inflate(Resource.Menu.plotzoommenu, menu); 
		}
		
		/// <summary>
		/// Returns true for the three handled ids so the selection is consumed here, and passes any
		/// other id to the base class.
		/// </summary>
		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.resetzoom:
					// The progress dialog is shown only when an active session exists and holds at
					// least one entry; a null session and an empty session both lead to the same
					// toast.
					if (App.Current.OBDService.OBDInterpreter.ActiveSession != null)
					{
						if (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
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
					// Clearing needs a non-empty session and a live connection, and when either is
					// missing it still returns true without showing any toast.
					if (App.Current.OBDService.OBDInterpreter.ActiveSession != null)
					{
						if (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
						{
							if (App.Current.OBDService.OBDInterpreter.IsConnected)
							{
								((MainActivity)Activity).ClearInterpreterState();
							}
						}
					}
					return true;
				case Resource.Id.plotframe:
					// The null check must come first because the || short-circuits, so Count is
					// never read on a null session; any of the three failures shows the same toast
					// as the zoom branch.
					if (App.Current.OBDService.OBDInterpreter.ActiveSession == null
						|| App.Current.OBDService.OBDInterpreter.ActiveSession.Count <= 0
						|| !App.Current.OBDService.OBDInterpreter.IsConnected)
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
			// Builds a new model on every start, replacing whatever model the view showed before
			// the fragment was stopped.
			Plot.Model = BuildPlotModel();
		}
		public override void OnResume()
		{
			base.OnResume();
			// Paired with UnsubscribeEvents in OnPause so each resume adds every handler once;
			// without the pairing, repeated resumes would add them again and each event would call
			// its handler several times.
			SubscribeEvents();
		}
		public override void OnPause()
		{
			base.OnPause();
			// Detaching here stops the long-lived interpreter from calling handlers on a fragment
			// that is no longer in the foreground and from keeping the fragment reachable through
			// its delegates.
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
			// Undoes the portrait lock from OnCreate; for a retained fragment this runs only when
			// the fragment is finally removed, not when its activity is recreated.
			Activity.RequestedOrientation = ScreenOrientation.Unspecified;
			
		}
		/// <summary>
		/// Attaches one handler to each interpreter event, and each pairing must be mirrored
		/// exactly in UnsubscribeEvents, or that handler stays attached after OnPause.
		/// </summary>
		internal void SubscribeEvents()
		{
			App.Current.OBDService.OBDInterpreter.ErrorRaised2 += UpdateChartWithJct;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred2 += OnReadingReceived;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += OnFuelTrimReceived;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated3 += OnEngineRpmReceived;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound += OnSecondaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated += OnTertiaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.SessionStarted += OnQuaternaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged += UpdateChartWithJcu;
			App.Current.OBDService.OBDInterpreter.ResponseParsed += UpdateChartWithJcv;
			App.Current.OBDService.OBDInterpreter.PollCompleted += OnPrimaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.SessionEnded += OnQuinaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived2 += OnSenaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.StatusChanged2 += HandleFirstReading;
			App.Current.OBDService.OBDInterpreter.ResponseReceived5 += PlotSecondReading;
			App.Current.OBDService.OBDInterpreter.StatusChanged5 += PlotThirdReading;
			App.Current.OBDService.OBDInterpreter.CommandSent += PlotFourthReading;
			App.Current.OBDService.OBDInterpreter.ErrorRaised6 += PlotFifthReading;
			App.Current.OBDService.OBDInterpreter.DataReady += PlotSixthReading;
			App.Current.OBDService.OBDInterpreter.ProgressChanged5 += OnSensorValueUpdated;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged2 += PlotSensorTwo;
			App.Current.OBDService.OBDInterpreter.DataReceived5 += PlotSensorThree;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += PlotSensorFour;
			App.Current.OBDService.OBDInterpreter.Completed2 += OnSensorSampleUpdated;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged4 += OnSensorStateUpdated;
			App.Current.OBDService.OBDInterpreter.DataReceived6 += OnSensorPeakUpdated;
			App.Current.OBDService.OBDInterpreter.ErrorRaised5 += PlotSensorFive;
			App.Current.OBDService.OBDInterpreter.ProgressChanged4 += PlotSensorSix;
			App.Current.OBDService.OBDInterpreter.TimedOut2 += PlotFirstReading;
			App.Current.OBDService.OBDInterpreter.ProgressChanged3 += OnReadingRemoved;
			App.Current.OBDService.OBDInterpreter.Completed += OnSeriesCreated;
			App.Current.OBDService.OBDInterpreter.Cancelled += OnReadingChanged;
			App.Current.OBDService.OBDInterpreter.Disconnected += HandleFifthReading;
			App.Current.OBDService.OBDInterpreter.RequestSent += HandleSixthReading;
			App.Current.OBDService.OBDInterpreter.ResponseReceived3 += OnReadingAdded;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += PlotSensorReadingCleared;
			App.Current.OBDService.OBDInterpreter.ResponseReceived4 += PlotSensorTimeout;
			App.Current.OBDService.OBDInterpreter.AdapterChanged += PlotSensorOne;
			App.Current.OBDService.OBDInterpreter.ResponseReceived6 += OnSensorRangeUpdated;
			App.Current.OBDService.OBDInterpreter.StatusChanged6 += OnSensorLevelUpdated;
			App.Current.OBDService.OBDInterpreter.TimedOut3 += OnSensorTrendUpdated;
			App.Current.OBDService.OBDInterpreter.ResultReady += OnRangeReset;
			App.Current.OBDService.OBDInterpreter.ErrorRaised3 += OnSensorStopped;
			App.Current.OBDService.OBDInterpreter.DataReceived4 += PlotSensorValueUpdate;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred += HandleSecondReading;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += HandleThirdReading;
			App.Current.OBDService.OBDInterpreter.Connected += HandleFourthReading;
			App.Current.OBDService.OBDInterpreter.StatusChanged4 += PlotSensorStateChange;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += PlotSensorAlert;
			App.Current.OBDService.OBDInterpreter.CommandCompleted += PlotSensorSeriesAdded;
			App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived += OnThrottleReceived;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += OnCoolantReceived;
			App.Current.OBDService.OBDInterpreter.SensorValueUpdated += OnBoostReceived;
		}
		/// <summary>
		/// Removes the same event and handler pairs that SubscribeEvents added, so that after
		/// OnPause none of them can be called on this fragment.
		/// </summary>
		internal void UnsubscribeEvents()
		{
			App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= UpdateChartWithJct;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred2 -= OnReadingReceived;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= OnFuelTrimReceived;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated3 -= OnEngineRpmReceived;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound -= OnSecondaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated -= OnTertiaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.SessionStarted -= OnQuaternaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged -= UpdateChartWithJcu;
			App.Current.OBDService.OBDInterpreter.ResponseParsed -= UpdateChartWithJcv;
			App.Current.OBDService.OBDInterpreter.PollCompleted -= OnPrimaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.SessionEnded -= OnQuinaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived2 -= OnSenaryReadingChanged;
			App.Current.OBDService.OBDInterpreter.StatusChanged2 -= HandleFirstReading;
			App.Current.OBDService.OBDInterpreter.ResponseReceived5 -= PlotSecondReading;
			App.Current.OBDService.OBDInterpreter.StatusChanged5 -= PlotThirdReading;
			App.Current.OBDService.OBDInterpreter.CommandSent -= PlotFourthReading;
			App.Current.OBDService.OBDInterpreter.ErrorRaised6 -= PlotFifthReading;
			App.Current.OBDService.OBDInterpreter.DataReady -= PlotSixthReading;
			App.Current.OBDService.OBDInterpreter.ProgressChanged5 -= OnSensorValueUpdated;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged2 -= PlotSensorTwo;
			App.Current.OBDService.OBDInterpreter.DataReceived5 -= PlotSensorThree;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= PlotSensorFour;
			App.Current.OBDService.OBDInterpreter.Completed2 -= OnSensorSampleUpdated;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged4 -= OnSensorStateUpdated;
			App.Current.OBDService.OBDInterpreter.DataReceived6 -= OnSensorPeakUpdated;
			App.Current.OBDService.OBDInterpreter.ErrorRaised5 -= PlotSensorFive;
			App.Current.OBDService.OBDInterpreter.ProgressChanged4 -= PlotSensorSix;
			App.Current.OBDService.OBDInterpreter.TimedOut2 -= PlotFirstReading;
			App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= OnReadingRemoved;
			App.Current.OBDService.OBDInterpreter.Completed -= OnSeriesCreated;
			App.Current.OBDService.OBDInterpreter.Cancelled -= OnReadingChanged;
			App.Current.OBDService.OBDInterpreter.Disconnected -= HandleFifthReading;
			App.Current.OBDService.OBDInterpreter.RequestSent -= HandleSixthReading;
			App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= OnReadingAdded;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= PlotSensorReadingCleared;
			App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= PlotSensorTimeout;
			App.Current.OBDService.OBDInterpreter.AdapterChanged -= PlotSensorOne;
			App.Current.OBDService.OBDInterpreter.ResponseReceived6 -= OnSensorRangeUpdated;
			App.Current.OBDService.OBDInterpreter.StatusChanged6 -= OnSensorLevelUpdated;
			App.Current.OBDService.OBDInterpreter.TimedOut3 -= OnSensorTrendUpdated;
			App.Current.OBDService.OBDInterpreter.ResultReady -= OnRangeReset;
			App.Current.OBDService.OBDInterpreter.ErrorRaised3 -= OnSensorStopped;
			App.Current.OBDService.OBDInterpreter.DataReceived4 -= PlotSensorValueUpdate;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred -= HandleSecondReading;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= HandleThirdReading;
			App.Current.OBDService.OBDInterpreter.Connected -= HandleFourthReading;
			App.Current.OBDService.OBDInterpreter.StatusChanged4 -= PlotSensorStateChange;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= PlotSensorAlert;
			App.Current.OBDService.OBDInterpreter.CommandCompleted -= PlotSensorSeriesAdded;
			App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived -= OnThrottleReceived;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= OnCoolantReceived;
			App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= OnBoostReceived;
		}
		/// <summary>
		/// Set from the inflated layout in OnCreateView and given its model in OnStart.
		/// </summary>
		internal OxyPlot.Xamarin.Android.PlotView Plot;
		
		internal OxyPlot.PlotModel Plot2;
		
		/// <summary>
		/// Read only by the plot frame menu item, which sends it on only when it holds two non-zero
		/// bytes.
		/// </summary>
		internal byte[] Frame;

		internal readonly double IntervalSeconds = 10d;
	}
}
