/*
 * Plays back a recorded OBD log through the interpreter as if it came from a live adapter.
 * ReadLogFile runs on a BackgroundWorker, groups log lines into frames and paces them by
 * ViewState, which OnRateSelected sets. For each frame it sends two progress reports: the frame
 * text (0) and the characters consumed (1). OnProgressChanged passes the text to the interpreter
 * and moves the progress bar by the count. OnWorkCompleted then closes the reader and resets the
 * menu items. StopRequested, IsStopped, IsLoadFinished, FilePosition, LastPosition and
 * ResumeSignal are shared between these handlers and decide where the next run starts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using Android.Support.V4.App;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Fragment
    {
        /// <summary>
        /// Unsubscribes this fragment's handlers from the interpreter's events, one line per event.
        /// Several handlers are removed from more than one event (for example OnVoltageChanged,
        /// OnThrottleChanged, OnRpmChanged, OnFuelLevelChanged, OnFaultRaised and OnStatusChanged),
        /// so any matching subscription code must pair each event with the same handler.
        /// </summary>
        internal void DetachInterpreterHandlers()
        {
            App.Current.OBDService.OBDInterpreter.DataReceived -= OnDeviceError;
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged -= OnAlarmRaised;
            App.Current.OBDService.OBDInterpreter.ResponseParsed -= OnWarningRaised;
            App.Current.OBDService.OBDInterpreter.PollCompleted -= OnFaultRaised;
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound -= OnValueChanged;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated -= OnThresholdReached;
            App.Current.OBDService.OBDInterpreter.SessionStarted -= OnLimitExceeded;
            App.Current.OBDService.OBDInterpreter.SessionEnded -= OnConnectionStateChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived2 -= OnDataReceived;
            App.Current.OBDService.OBDInterpreter.StatusChanged2 -= OnDeviceStatusChanged;
            App.Current.OBDService.OBDInterpreter.ErrorOccurred -= OnProtocolChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= OnVoltageChanged;
            App.Current.OBDService.OBDInterpreter.Connected -= OnTemperatureChanged;
            App.Current.OBDService.OBDInterpreter.Disconnected -= OnPressureChanged;
            App.Current.OBDService.OBDInterpreter.MessageReceived -= OnSpeedChanged;
            App.Current.OBDService.OBDInterpreter.RequestSent -= OnRpmChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived3 -= OnFuelLevelChanged;
            App.Current.OBDService.OBDInterpreter.ConnectionLost -= OnOdometerChanged;
            App.Current.OBDService.OBDInterpreter.TimedOut -= OnThrottleChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= OnErrorOccurred;
            App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= OnTimeoutOccurred;
            App.Current.OBDService.OBDInterpreter.Completed -= OnSessionStarted;
            App.Current.OBDService.OBDInterpreter.Cancelled -= OnSessionEnded;
            App.Current.OBDService.OBDInterpreter.ResultReady -= OnLoadChanged;
            App.Current.OBDService.OBDInterpreter.ErrorRaised3 -= OnBatteryChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived4 -= OnIntakeChanged;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged2 -= OnCoolantChanged;
            App.Current.OBDService.OBDInterpreter.ErrorRaised4 -= OnAirFlowChanged;
            App.Current.OBDService.OBDInterpreter.StatusChanged4 -= OnOxygenChanged;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= OnTimingChanged;
            App.Current.OBDService.OBDInterpreter.CommandCompleted -= OnLambdaChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= OnTripChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= OnFaultCodeChanged;
            App.Current.OBDService.OBDInterpreter.AdapterChanged -= OnEmissionChanged;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged2 -= OnVoltageChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived5 -= OnEngineLoadChanged;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= OnCoolantTempChanged;
            App.Current.OBDService.OBDInterpreter.ErrorRaised5 -= OnIntakeTempChanged;
            App.Current.OBDService.OBDInterpreter.ProgressChanged4 -= OnThrottleChanged;
            App.Current.OBDService.OBDInterpreter.TimedOut2 -= OnFuelLevelChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived5 -= OnOxygenSensorChanged;
            App.Current.OBDService.OBDInterpreter.StatusChanged5 -= OnMafChanged;
            App.Current.OBDService.OBDInterpreter.CommandSent -= OnRpmChanged;
            App.Current.OBDService.OBDInterpreter.DeviceFound -= OnTimingAdvanceChanged;
            App.Current.OBDService.OBDInterpreter.ShutdownRequested -= OnVehicleSpeedChanged;
            App.Current.OBDService.OBDInterpreter.FrameReceived -= OnSensorDataLogged;
            App.Current.OBDService.OBDInterpreter.Disconnected2 -= OnDtcCodeReceived;
            App.Current.OBDService.OBDInterpreter.ErrorRaised6 -= OnFreezeFrameReceived;
            App.Current.OBDService.OBDInterpreter.DataReady -= OnAmbientTempReceived;
            App.Current.OBDService.OBDInterpreter.ProgressChanged5 -= OnBarometricPressureReceived;
            App.Current.OBDService.OBDInterpreter.ResponseReceived6 -= OnEvapPressureReceived;
            App.Current.OBDService.OBDInterpreter.StatusChanged6 -= OnIgnitionStatusReceived;
            App.Current.OBDService.OBDInterpreter.TimedOut3 -= OnFuelPressureReceived;
            App.Current.OBDService.OBDInterpreter.Completed2 -= OnMilStatusReceived;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged4 -= OnRunTimeReceived;
            App.Current.OBDService.OBDInterpreter.DataReceived6 -= OnDistanceReceived;
            App.Current.OBDService.OBDInterpreter.ErrorOccurred2 -= OnStatusReceived;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= OnTroubleCodeReceived;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated3 -= OnPendingCodeReceived;
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived -= OnReadinessReceived;
            App.Current.OBDService.OBDInterpreter.StatusChanged7 -= OnO2TestReceived;
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= OnPermanentCodeReceived;
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= OnModeChanged;
            App.Current.OBDService.OBDInterpreter.DeviceDetected -= OnFaultRaised;
            App.Current.OBDService.OBDInterpreter.SessionEnded2 -= OnIdle;
            App.Current.OBDService.OBDInterpreter.DataReceived7 -= OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.StatusChanged8 -= OnTimeoutRaised;
            App.Current.OBDService.OBDInterpreter.ErrorRaised7 -= OnLimitReached;
            App.Current.OBDService.OBDInterpreter.ConnectionOpened2 -= OnAlertRaised;
            App.Current.OBDService.OBDInterpreter.ConnectionClosed2 -= OnSummaryUpdated;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated4 -= OnRangeChanged;
            App.Current.OBDService.OBDInterpreter.CommandSent2 -= OnDiagnosticRaised;
            App.Current.OBDService.OBDInterpreter.ResponseReceived7 -= ReportCodeReading;
            App.Current.OBDService.OBDInterpreter.TimeoutRaised -= ReportRangeReading;
            App.Current.OBDService.OBDInterpreter.DeviceFound2 -= ReportThresholdReading;
            App.Current.OBDService.OBDInterpreter.Channel1Updated -= ReportTimedReading;
            App.Current.OBDService.OBDInterpreter.Channel2Updated -= ReportFormattedReading;
            App.Current.OBDService.OBDInterpreter.Channel3Updated -= ReportCalibratedReading;
            App.Current.OBDService.OBDInterpreter.Channel4Updated -= ReportScaledReading;
            App.Current.OBDService.OBDInterpreter.Channel5Updated -= ReportOffsetReading;
            App.Current.OBDService.OBDInterpreter.Channel6Updated -= OnFuelReading;
            App.Current.OBDService.OBDInterpreter.Channel7Updated -= OnEngineLoadReading;
            App.Current.OBDService.OBDInterpreter.Channel8Updated -= OnVoltageReading;
            App.Current.OBDService.OBDInterpreter.Channel9Updated -= OnDiagnosticReading;
            App.Current.OBDService.OBDInterpreter.Channel10Updated -= OnSpeedReading;
            App.Current.OBDService.OBDInterpreter.Closed -= OnAdapterVersionReport;
            App.Current.OBDService.OBDInterpreter.AlertRaised -= OnProtocolReport;
            App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived -= OnStatusReport;
        }

        /// <summary>
        /// Maps the rate spinner position to ViewState, which ReadLogFile passes to Thread.Sleep as
        /// the pause in milliseconds after each frame. Positions other than 0 to 4 leave ViewState
        /// unchanged.
        /// </summary>
        internal void OnRateSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            int k = e.Position;

            switch (k)
            {
                case 0:
                    {
                        // Position 0 uses the raw value 40, giving a 40 ms pause per frame.
                        ViewState = (ReadingMode)40;
                        break;
                    }
                case 1: 
                    {
                        ViewState = ReadingMode.Slowest;
                        break;
                    }
                case 2: 
                    {
                        ViewState = ReadingMode.Slow2;
                        break;
                    }
                case 3:
                    {
                        ViewState = ReadingMode.Fast2;
                        break;
                    }
                case 4:
                    {
                        ViewState = ReadingMode.Fastest;
                        break;
                    }
            }
        }

        /// <summary>
        /// DoWork handler that runs on the worker thread. It reads the file named by DeviceAddress
        /// line by line and reports each complete frame to the UI thread. It returns with e.Cancel
        /// set on cancellation; otherwise it ends at end of file, at either end marker, or when
        /// StopRequested is set.
        /// </summary>
        void ReadLogFile(object sender, DoWorkEventArgs e)
        {
            FileInfo fileInfo = new FileInfo(DeviceAddress);
            LogReader = new ByteCountingReader(fileInfo.FullName);

            // After an earlier finished or stopped run, playback resumes at FilePosition with the
            // saved progress. The flag is cleared so that the run after this one starts fresh.
            if (IsLoadFinished)
            {
                IsLoadFinished = false;
                LogReader.ByteOffset = FilePosition;
                ProgressBar.Progress = ProgressValue;
            }
            else if (IsStopped)
            {
                IsStopped = false;
                LogReader.ByteOffset = FilePosition;
                ProgressBar.Progress = ProgressValue;
            }
            else
            {
                // A fresh run starts at LastPosition with an empty bar scaled to ByteCount.
                LogReader.ByteOffset = LastPosition;
                ProgressBar.Progress = 0;
                ProgressBar.Max = ByteCount;
            }

            // Counts characters of the lines read, not including line breaks. Each frame's report
            // then moves the bar by that amount.
            int currentProgress = 0;
            StringBuilder sb = new StringBuilder();

            while (true)
            {
                if (StopRequested)
                    break;

                string fullFrame = LogReader.ReadLine();

                if (fullFrame == null)
                    break;

                // Either marker line ends playback normally, so e.Result is still set below.
                if (fullFrame.Contains(ResourceStrings.Lookup(11837)) || fullFrame.Contains(ResourceStrings.Lookup(11781)))
                    break;

                // The length is added before any filtering, so lines that are skipped still
                // advance the bar with the next reported frame.
                currentProgress += fullFrame.Length;

                // Blocks here while ResumeSignal is unsignalled, which is how playback is paused
                // without ending the worker.
                ResumeSignal.WaitOne();

                // StopRequested is also set so that a later ReadLogFile does not treat this as a
                // resumable stop. No e.Result is assigned on this path.
                if (BackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    StopRequested = true;
                    return;
                }

                fullFrame = SkipPrefix(fullFrame);
                fullFrame = TruncateAtTab(fullFrame);

                if (string.IsNullOrEmpty(fullFrame)) continue;
                // A frame starts only at a line containing the 12019 marker whose first two
                // characters are not the 12022 value. Other lines are dropped but still counted.
                if (!fullFrame.Contains(ResourceStrings.Lookup(12019)) || fullFrame.Substring(0, 2) == ResourceStrings.Lookup(12022)) continue;

                try
                {
                    sb.Append(fullFrame + ResourceStrings.Lookup(11777));
                    // Collects following lines into the same frame until end of file, an end
                    // marker, a line starting with the 12022 value, or one containing the 11807
                    // marker. The line that ends the frame is consumed here and is never examined
                    // as the start of a new frame.
                    while ((fullFrame = LogReader.ReadLine()) != null)
                    {
                        if (fullFrame.Contains(ResourceStrings.Lookup(11837)))
                        {
                            // An end marker inside a frame discards the partial frame: the report
                            // below is skipped, and the outer loop exits at its next check.
                            StopRequested = true;
                            break;
                        }

                        currentProgress += fullFrame.Length;

                        fullFrame = SkipPrefix(fullFrame);
                        fullFrame = TruncateAtTab(fullFrame);

                        if (string.IsNullOrEmpty(fullFrame)) continue;

                        if (fullFrame.Substring(0, 2) == ResourceStrings.Lookup(12022)) break;
                        if (fullFrame.Contains(ResourceStrings.Lookup(11807))) break;

                        sb.Append(fullFrame + ResourceStrings.Lookup(11777));
                    }
                    if (StopRequested == false)
                    {
                        // Order matters: the frame text (percentage 0) is sent before the consumed
                        // count (percentage 1), and OnProgressChanged dispatches on those two
                        // values.
                        BackgroundWorker.ReportProgress(0, sb.ToString());
                        BackgroundWorker.ReportProgress(1, currentProgress);
                        currentProgress = 0;
                        sb.Clear();
                    }
                    // Applies the rate chosen in OnRateSelected, for example a 40 ms pause per
                    // frame at position 0.
                    Thread.Sleep((int)ViewState);
                }
                catch (Exception) { }
            }

            e.Result = ResourceStrings.Lookup(11801);
        }

        /// <summary>
        /// Runs after ReadLogFile ends. It returns at once if the fragment is already destroyed, so
        /// no toast is shown and the reader is not closed by this call.
        /// </summary>
        void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDestroyed)
            {
                return;
            }

            if (e.Error != null)
            {
                // The exception type name and message are joined with the 11855 separator.
                Toast.MakeText(Activity, e.Error.GetType().Name + ResourceStrings.Lookup(11855) + e.Error.Message, ToastLength.Long).Show();
            }
            else if (e.Cancelled)
            {
                // A cancelled run rewinds the reader and clears both resume flags, so the next
                // start begins again from LastPosition with an empty bar.
                Toast.MakeText(Activity, ResourceStrings.Lookup(11852), ToastLength.Long).Show();
                ProgressBar.Progress = 0;
                LogReader.ByteOffset = LastPosition;
                IsLoadFinished = false;
                IsStopped = false;
            }
            else
            {
                // A normal finish fills the bar to its maximum and shows the string that
                // ReadLogFile put in e.Result.
                ProgressBar.Progress = ByteCount;
                Toast.MakeText(Activity, e.Result.ToString(), ToastLength.Long).Show();
            }

            LogReader.Close();

            // Playback can be started again, but stop and export stay disabled until a new run.
            StartItem.SetEnabled(true);
            StopItem.SetEnabled(false);
            ExportItem.SetEnabled(false);
        }

        /// <summary>
        /// Handles the worker's reports. IsLoaded guards against overlap: a report that arrives
        /// while one is still being handled, or after cancellation is requested, is dropped rather
        /// than queued.
        /// </summary>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            if (IsLoaded) return;
            if (backgroundWorker.CancellationPending) return;

            IsLoaded = true;

            if (e.ProgressPercentage == 0)
            {
                string frame = e.UserState.ToString();
                // Protocols numbered below 6 get the text parser; the rest get the hex parser.
                if ((int)App.Current.OBDService.OBDInterpreter.Protocol < 6)
                {
                    App.Current.OBDService.OBDInterpreter.ProcessRawResponse(frame);
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.ProcessHexResponse(frame);
                }
                IsLoaded = false;
                return;
            }
            if (e.ProgressPercentage == 1)
            {
                // The unboxing cast relies on ReadLogFile passing an int for percentage 1.
                int count = (int)e.UserState;
                ProgressBar.IncrementProgressBy(count);
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Converts pairs of hex characters to bytes, high nibble first, after removing the 12417
        /// separator. For example, "410C" gives {0x41, 0x0C}.
        /// </summary>
        byte[] HexToBytes(string hex)
        {
            int byteIndex = 0;
            byte value = 0;
            bool secondNibble = false;

            hex = hex.Replace(ResourceStrings.Lookup(12417), string.Empty);
            // The array holds Length/2 bytes, so with an odd number of characters the last nibble
            // is never stored.
            byte[] ch = new byte[hex.Length / 2];

            for (int i = 0; i < hex.Length; i++)
            {
                char c = hex[i];

                // Only digits and uppercase A to F are recognised. Any other character leaves
                // value unshifted but still counts as a nibble position.
                if ((c >= '0') && (c <= '9'))
                    value = (byte)((value << 4) + c - '0');
                else
                {
                    if ((c >= 'A') && (c <= 'F'))
                        value = (byte)((value << 4) + c - 'A' + 10);
                }

                // Every second character completes a byte. For '1' then 'F', value goes 0x01 and
                // then (0x01 << 4) + 15 = 0x1F, which is stored, and value resets to 0.
                secondNibble = !secondNibble;
                if (!secondNibble)
                {
                    ch[byteIndex++] = value;
                    value = 0;
                }
            }

            return ch;
        }

        /// <summary>
        /// Uppercases the input so lowercase hex digits are recognised by HexToBytes, then passes
        /// the resulting bytes to ParseResponseFrame.
        /// </summary>
        void SendHexCommand(string hex)
        {
            byte[] frame = HexToBytes(hex.ToUpper());
            ParseResponseFrame(frame);
        }
    }
}
