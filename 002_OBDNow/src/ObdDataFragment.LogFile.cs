/*
 * Prepares the fragment to replay a saved OBD log instead of talking to a live adapter.
 * ParseLogFile walks the log header in stages, each ended by a marker line. It passes command
 * lines to SendHexCommand, reads a protocol number, and records the byte offset where the data
 * section begins. It also hands the interpreter its protocol, its running state and the sorted
 * Adapter collection. InitializeWorker runs ReadLogFile on a background worker, RegisterHandlers
 * ties the interpreter's events to this fragment's methods, and ReportEcus fills the report list
 * from an ECU collection.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Preference;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Microsoft.AppCenter.Analytics;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace com.cynotec.OBDNow
{
	internal partial class ObdDataFragment : Fragment
	{
		#region Worker Thread
		/// <summary>
		/// Subscribes fragment methods to the events of the shared interpreter. Some methods serve
		/// more than one event; OnRpmChanged, for example, is attached to both RequestSent and
		/// CommandSent. Because += appends, calling this twice makes every event invoke its handler
		/// twice.
		/// </summary>
		internal void RegisterHandlers()
		{
			App.Current.OBDService.OBDInterpreter.DataReceived += OnDeviceError;
			App.Current.OBDService.OBDInterpreter.ErrorRaised2 += OnStatusChanged;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged += OnAlarmRaised;
			App.Current.OBDService.OBDInterpreter.ResponseParsed += OnWarningRaised;
			App.Current.OBDService.OBDInterpreter.PollCompleted += OnFaultRaised;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound += OnValueChanged;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated += OnThresholdReached;
			App.Current.OBDService.OBDInterpreter.SessionStarted += OnLimitExceeded;
			App.Current.OBDService.OBDInterpreter.SessionEnded += OnConnectionStateChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived2 += OnDataReceived;
			App.Current.OBDService.OBDInterpreter.StatusChanged2 += OnDeviceStatusChanged;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred += OnProtocolChanged;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += OnVoltageChanged;
			App.Current.OBDService.OBDInterpreter.Connected += OnTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.Disconnected += OnPressureChanged;
			App.Current.OBDService.OBDInterpreter.MessageReceived += OnSpeedChanged;
			App.Current.OBDService.OBDInterpreter.RequestSent += OnRpmChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived3 += OnFuelLevelChanged;
			App.Current.OBDService.OBDInterpreter.ConnectionLost += OnOdometerChanged;
			App.Current.OBDService.OBDInterpreter.TimedOut += OnThrottleChanged;
			App.Current.OBDService.OBDInterpreter.ResponseReceived3 += OnErrorOccurred;
			App.Current.OBDService.OBDInterpreter.ProgressChanged3 += OnTimeoutOccurred;
			App.Current.OBDService.OBDInterpreter.Completed += OnSessionStarted;
			App.Current.OBDService.OBDInterpreter.Cancelled += OnSessionEnded;
			App.Current.OBDService.OBDInterpreter.ResultReady += OnLoadChanged;
			App.Current.OBDService.OBDInterpreter.ErrorRaised3 += OnBatteryChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived4 += OnIntakeChanged;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged2 += OnCoolantChanged;
			App.Current.OBDService.OBDInterpreter.ErrorRaised4 += OnAirFlowChanged;
			App.Current.OBDService.OBDInterpreter.StatusChanged4 += OnOxygenChanged;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += OnTimingChanged;
			App.Current.OBDService.OBDInterpreter.CommandCompleted += OnLambdaChanged;
			App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += OnTripChanged;
			App.Current.OBDService.OBDInterpreter.ResponseReceived4 += OnFaultCodeChanged;
			App.Current.OBDService.OBDInterpreter.AdapterChanged += OnEmissionChanged;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged2 += OnVoltageChanged;
			App.Current.OBDService.OBDInterpreter.DataReceived5 += OnEngineLoadChanged;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += OnCoolantTempChanged;
			App.Current.OBDService.OBDInterpreter.ErrorRaised5 += OnIntakeTempChanged;
			App.Current.OBDService.OBDInterpreter.ProgressChanged4 += OnThrottleChanged;
			App.Current.OBDService.OBDInterpreter.TimedOut2 += OnFuelLevelChanged;
			App.Current.OBDService.OBDInterpreter.ResponseReceived5 += OnOxygenSensorChanged;
			App.Current.OBDService.OBDInterpreter.StatusChanged5 += OnMafChanged;
			App.Current.OBDService.OBDInterpreter.CommandSent += OnRpmChanged;
			App.Current.OBDService.OBDInterpreter.DeviceFound += OnTimingAdvanceChanged;
			App.Current.OBDService.OBDInterpreter.ShutdownRequested += OnVehicleSpeedChanged;
			App.Current.OBDService.OBDInterpreter.FrameReceived += OnSensorDataLogged;
			App.Current.OBDService.OBDInterpreter.Disconnected2 += OnDtcCodeReceived;
			App.Current.OBDService.OBDInterpreter.ErrorRaised6 += OnFreezeFrameReceived;
			App.Current.OBDService.OBDInterpreter.DataReady += OnAmbientTempReceived;
			App.Current.OBDService.OBDInterpreter.ProgressChanged5 += OnBarometricPressureReceived;
			App.Current.OBDService.OBDInterpreter.ResponseReceived6 += OnEvapPressureReceived;
			App.Current.OBDService.OBDInterpreter.StatusChanged6 += OnIgnitionStatusReceived;
			App.Current.OBDService.OBDInterpreter.TimedOut3 += OnFuelPressureReceived;
			App.Current.OBDService.OBDInterpreter.Completed2 += OnMilStatusReceived;
			App.Current.OBDService.OBDInterpreter.ConnectionChanged4 += OnRunTimeReceived;
			App.Current.OBDService.OBDInterpreter.DataReceived6 += OnDistanceReceived;
			App.Current.OBDService.OBDInterpreter.ErrorOccurred2 += OnStatusReceived;
			App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += OnTroubleCodeReceived;
			App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived += OnReadinessReceived;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated3 += OnPendingCodeReceived;
			App.Current.OBDService.OBDInterpreter.StatusChanged7 += OnO2TestReceived;
			App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += OnPermanentCodeReceived;
			App.Current.OBDService.OBDInterpreter.SensorValueUpdated += OnModeChanged;
			App.Current.OBDService.OBDInterpreter.DeviceDetected += OnFaultRaised;
			App.Current.OBDService.OBDInterpreter.SessionEnded2 += OnIdle;
			App.Current.OBDService.OBDInterpreter.DataReceived7 += OnStatusChanged;
			App.Current.OBDService.OBDInterpreter.StatusChanged8 += OnTimeoutRaised;
			App.Current.OBDService.OBDInterpreter.ErrorRaised7 += OnLimitReached;
			App.Current.OBDService.OBDInterpreter.ConnectionOpened2 += OnAlertRaised;
			App.Current.OBDService.OBDInterpreter.ConnectionClosed2 += OnSummaryUpdated;
			App.Current.OBDService.OBDInterpreter.ReadingUpdated4 += OnRangeChanged;
			App.Current.OBDService.OBDInterpreter.CommandSent2 += OnDiagnosticRaised;
			App.Current.OBDService.OBDInterpreter.ResponseReceived7 += ReportCodeReading;
			App.Current.OBDService.OBDInterpreter.TimeoutRaised += ReportRangeReading;
			App.Current.OBDService.OBDInterpreter.DeviceFound2 += ReportThresholdReading;
			App.Current.OBDService.OBDInterpreter.Channel1Updated += ReportTimedReading;
			App.Current.OBDService.OBDInterpreter.Channel2Updated += ReportFormattedReading;
			App.Current.OBDService.OBDInterpreter.Channel3Updated += ReportCalibratedReading;
			App.Current.OBDService.OBDInterpreter.Channel4Updated += ReportScaledReading;
			App.Current.OBDService.OBDInterpreter.Channel5Updated += ReportOffsetReading;
			App.Current.OBDService.OBDInterpreter.Channel6Updated += OnFuelReading;
			App.Current.OBDService.OBDInterpreter.Channel7Updated += OnEngineLoadReading;
			App.Current.OBDService.OBDInterpreter.Channel8Updated += OnVoltageReading;
			App.Current.OBDService.OBDInterpreter.Channel9Updated += OnDiagnosticReading;
			App.Current.OBDService.OBDInterpreter.Channel10Updated += OnSpeedReading;
			App.Current.OBDService.OBDInterpreter.Closed += OnAdapterVersionReport;
			App.Current.OBDService.OBDInterpreter.AlertRaised += OnProtocolReport;
			App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived += OnStatusReport;
		}
		/// <summary>
		/// StopRequested is cleared before the worker starts, so a stop left over from an earlier
		/// replay does not end the new one at once.
		/// </summary>
		internal void InitializeWorker()
		{
			StopRequested = false;
			BackgroundWorker = new BackgroundWorker();
			BackgroundWorker.WorkerReportsProgress = true;
			BackgroundWorker.WorkerSupportsCancellation = true;
			// All three handlers are attached before RunWorkerAsync, so no progress or completion
			// event can be raised before it has a listener.
			BackgroundWorker.ProgressChanged += OnProgressChanged;
			BackgroundWorker.DoWork += ReadLogFile;
			BackgroundWorker.RunWorkerCompleted += OnWorkCompleted;
			// The event starts signaled, so anything waiting on ResumeSignal passes until it is
			// reset. It is created before RunWorkerAsync, so it exists by the time the DoWork
			// handler runs.
			ResumeSignal = new ManualResetEvent(true);
			BackgroundWorker.RunWorkerAsync();
		}
		#endregion

		#region Utilities
		/// <summary>
		/// Returns Adapter.Count once the header has been read, or 0 if the file ends before any of
		/// three marker lines. Nothing in this method adds to Adapter directly, so the count
		/// reflects whatever the SendHexCommand calls left in it.
		/// </summary>
		internal int ParseLogFile(string fileName)
		{
			// Fresh collections are created on each call, so entries from an earlier log are not
			// carried over.
			Adapter = new EcuCollection();
			Catalog = new ObdMessageTable();
			var fileIn= new FileInfo(fileName);
			LogReader = new ByteCountingReader(fileIn.FullName);
			{
				string line;
				// Skips everything up to and including the first marker line; the command lines
				// follow it.
				while((line = LogReader.ReadLine()) != null && !line.Contains(ResourceStrings.Lookup(11935)))
				{ }
				if (line == null)
					return 0;

				// Reads command lines until the closing marker. Each line is reduced to the text
				// between the prefix marker and the first tab. It is then dropped if empty, if it
				// lacks the required token, or if it starts with the excluded two characters.
				while((line = LogReader.ReadLine()) != null)
				{
					if (line.Contains(ResourceStrings.Lookup(11920)))
						break;

					line = SkipPrefix(line);
					line = TruncateAtTab(line);

					if (string.IsNullOrEmpty(line) || !line.Contains(ResourceStrings.Lookup(12019)))
						continue;

					if (line.Substring(0, 2) == ResourceStrings.Lookup(12022))
						continue;

					var ecu = line;
					SendHexCommand(ecu);
				}

				// 10 is the protocol value used when no protocol line is parsed.
				var FrameSizeValue = 10;
				do
				{
					line = LogReader.ReadLine();
				} while ((line != null) && (!line.Contains(ResourceStrings.Lookup(12016))));
				if (line == null)
					return 0;

				if (line.Contains(ResourceStrings.Lookup(12016)))
				{
					// The protocol number sits on the line after the marker. Once cleaned, its
					// first character is dropped: a cleaned line of "#6" gives 6.
					line = LogReader.ReadLine();

					line = SkipPrefix(line);
					line = TruncateAtTab(line);

					FrameSizeValue = Convert.ToInt32(line.Substring(1));
				}

				// The data section begins after this marker, so the reader's offset at this point
				// is where replay can start.
				while ((line = LogReader.ReadLine()) != null && !line.Contains(ResourceStrings.Lookup(11823)))
				{ }
				if (line == null)
					return 0;

				LastPosition = LogReader.ByteOffset;
				FileLength = LogReader.BaseStream.Length;
				// ByteCount holds the file length narrowed to int.
				ByteCount = (int)FileLength;
				// Logging and file export are turned off during replay.
				Logger.Enabled = false;
				FileExporter.IsEnabled = false;

				// The parsed number is cast directly to ObdProtocol.
				App.Current.OBDService.OBDInterpreter.Protocol = (ObdProtocol)FrameSizeValue;
				App.Current.OBDService.OBDInterpreter.IsRunning = true;

				if (Adapter.Count > 0)
				{
					// The ECUs are sorted by PidId before the interpreter is given them as its
					// active session. With no entries, ActiveSession is left unchanged.
					Adapter.SortByPidId();
					App.Current.OBDService.OBDInterpreter.ActiveSession = Adapter;
				}
			}

			LogReader.Close();
			return Adapter.Count;
		}
		/// <summary>
		/// Returns the text after the prefix marker character. A marker at index 0 is skipped in
		/// favour of the next one: with markers at 0 and 5, the result starts at index 6. Without a
		/// usable marker, the result is empty, and the callers then skip the line.
		/// </summary>
		internal string SkipPrefix(string line)
		{
			var x = line.IndexOf(ResourceStrings.Lookup(12417));

			if (x == 0)
				x = line.IndexOf(ResourceStrings.Lookup(12417), x + 1);

			// Substring(x + 1) drops exactly one character, so the marker is taken to be one
			// character long.
			if (x != -1)
				return line.Substring(x + 1);
			else
				return string.Empty;
		}
		/// <summary>
		/// Keeps the text before the first tab and trims trailing whitespace, so "AB CD \tx" gives
		/// "AB CD". A line with no tab gives an empty string rather than the whole line.
		/// </summary>
		internal string TruncateAtTab(string line)
		{
			var len = line.IndexOf('\t');

			if (len != -1)
				return line.Substring(0, len).TrimEnd();
			else
				return string.Empty;
		}
		/// <summary>
		/// Replaces Adapter with the given collection and rebuilds the report list from it.
		/// </summary>
		internal void ReportEcus(EcuCollection ecus)
		{
			byte u;
			ItemDetails temecu = null;

			Adapter = ecus;
			ReportSink.ClearItems();

			for(var q=0; q < Adapter.Count; q++)
			{
				// Entries with an empty Command are left out of the list.
				if (Adapter[q].Command != string.Empty)
				{
					u = Adapter[q].PidId;
					// The label is a fixed prefix followed by PidId formatted with a looked-up
					// format string. The Command text goes into the second field, and the last two
					// fields are left empty.
					temecu = new ItemDetails(ResourceStrings.Lookup(12481) + u.ToString(ResourceStrings.Lookup(12510)), Adapter[q].Command, string.Empty, string.Empty);
					ReportSink.AddItem(temecu);
				}
			}
		}
		#endregion
	}
}
