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
        internal void DetachInterpreterHandlers()
        {
            App.Current.OBDService.OBDInterpreter.qbn -= OnDeviceError;
            App.Current.OBDService.OBDInterpreter.qbo -= OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.qbp -= OnAlarmRaised;
            App.Current.OBDService.OBDInterpreter.qbq -= OnWarningRaised;
            App.Current.OBDService.OBDInterpreter.qbr -= OnFaultRaised;
            App.Current.OBDService.OBDInterpreter.qbs -= OnValueChanged;
            App.Current.OBDService.OBDInterpreter.qbt -= OnThresholdReached;
            App.Current.OBDService.OBDInterpreter.qbu -= OnLimitExceeded;
            App.Current.OBDService.OBDInterpreter.qbv -= OnConnectionStateChanged;
            App.Current.OBDService.OBDInterpreter.qbw -= OnDataReceived;
            App.Current.OBDService.OBDInterpreter.qbx -= OnDeviceStatusChanged;
            App.Current.OBDService.OBDInterpreter.qby -= OnProtocolChanged;
            App.Current.OBDService.OBDInterpreter.qbz -= OnVoltageChanged;
            App.Current.OBDService.OBDInterpreter.qca -= OnTemperatureChanged;
            App.Current.OBDService.OBDInterpreter.qcb -= OnPressureChanged;
            App.Current.OBDService.OBDInterpreter.qcc -= OnSpeedChanged;
            App.Current.OBDService.OBDInterpreter.qce -= OnRpmChanged;
            App.Current.OBDService.OBDInterpreter.qcg -= OnFuelLevelChanged;
            App.Current.OBDService.OBDInterpreter.qci -= OnOdometerChanged;
            App.Current.OBDService.OBDInterpreter.qcj -= OnThrottleChanged;
            App.Current.OBDService.OBDInterpreter.qck -= OnErrorOccurred;
            App.Current.OBDService.OBDInterpreter.qcl -= OnTimeoutOccurred;
            App.Current.OBDService.OBDInterpreter.qcm -= OnSessionStarted;
            App.Current.OBDService.OBDInterpreter.qcn -= OnSessionEnded;
            App.Current.OBDService.OBDInterpreter.qco -= OnLoadChanged;
            App.Current.OBDService.OBDInterpreter.qcp -= OnBatteryChanged;
            App.Current.OBDService.OBDInterpreter.qcq -= OnIntakeChanged;
            App.Current.OBDService.OBDInterpreter.qcr -= OnCoolantChanged;
            App.Current.OBDService.OBDInterpreter.qcs -= OnAirFlowChanged;
            App.Current.OBDService.OBDInterpreter.qct -= OnOxygenChanged;
            App.Current.OBDService.OBDInterpreter.qcu -= OnTimingChanged;
            App.Current.OBDService.OBDInterpreter.qcv -= OnLambdaChanged;
            App.Current.OBDService.OBDInterpreter.qcw -= OnTripChanged;
            App.Current.OBDService.OBDInterpreter.qcx -= OnFaultCodeChanged;
            App.Current.OBDService.OBDInterpreter.qcy -= OnEmissionChanged;
            App.Current.OBDService.OBDInterpreter.qcz -= OnVoltageChanged;
            App.Current.OBDService.OBDInterpreter.qda -= OnEngineLoadChanged;
            App.Current.OBDService.OBDInterpreter.qdb -= OnCoolantTempChanged;
            App.Current.OBDService.OBDInterpreter.qdc -= OnIntakeTempChanged;
            App.Current.OBDService.OBDInterpreter.qdd -= OnThrottleChanged;
            App.Current.OBDService.OBDInterpreter.qde -= OnFuelLevelChanged;
            App.Current.OBDService.OBDInterpreter.qdf -= OnOxygenSensorChanged;
            App.Current.OBDService.OBDInterpreter.qdg -= OnMafChanged;
            App.Current.OBDService.OBDInterpreter.qdh -= OnRpmChanged;
            App.Current.OBDService.OBDInterpreter.qdi -= OnTimingAdvanceChanged;
            App.Current.OBDService.OBDInterpreter.qdj -= OnVehicleSpeedChanged;
            App.Current.OBDService.OBDInterpreter.qdk -= OnSensorDataLogged;
            App.Current.OBDService.OBDInterpreter.qdm -= OnDtcCodeReceived;
            App.Current.OBDService.OBDInterpreter.qdn -= OnFreezeFrameReceived;
            App.Current.OBDService.OBDInterpreter.qdo -= OnAmbientTempReceived;
            App.Current.OBDService.OBDInterpreter.qdp -= OnBarometricPressureReceived;
            App.Current.OBDService.OBDInterpreter.qdq -= OnEvapPressureReceived;
            App.Current.OBDService.OBDInterpreter.qds -= OnIgnitionStatusReceived;
            App.Current.OBDService.OBDInterpreter.qdr -= OnFuelPressureReceived;
            App.Current.OBDService.OBDInterpreter.qdt -= OnMilStatusReceived;
            App.Current.OBDService.OBDInterpreter.qdu -= OnRunTimeReceived;
            App.Current.OBDService.OBDInterpreter.qdv -= OnDistanceReceived;
            App.Current.OBDService.OBDInterpreter.qdw -= OnStatusReceived;
            App.Current.OBDService.OBDInterpreter.qdx -= OnTroubleCodeReceived;
            App.Current.OBDService.OBDInterpreter.qdy -= OnPendingCodeReceived;
            App.Current.OBDService.OBDInterpreter.qgc -= OnReadinessReceived;
            App.Current.OBDService.OBDInterpreter.qdz -= OnO2TestReceived;
            App.Current.OBDService.OBDInterpreter.qea -= OnPermanentCodeReceived;
            App.Current.OBDService.OBDInterpreter.qeb -= OnModeChanged;
            App.Current.OBDService.OBDInterpreter.qec -= OnFaultRaised;
            App.Current.OBDService.OBDInterpreter.qed -= OnIdle;
            App.Current.OBDService.OBDInterpreter.qee -= OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.qef -= OnTimeoutRaised;
            App.Current.OBDService.OBDInterpreter.qeg -= OnLimitReached;
            App.Current.OBDService.OBDInterpreter.qeh -= OnAlertRaised;
            App.Current.OBDService.OBDInterpreter.qei -= OnSummaryUpdated;
            App.Current.OBDService.OBDInterpreter.qej -= OnRangeChanged;
            App.Current.OBDService.OBDInterpreter.qek -= OnDiagnosticRaised;
            App.Current.OBDService.OBDInterpreter.qel -= ReportCodeReading;
            App.Current.OBDService.OBDInterpreter.qem -= ReportRangeReading;
            App.Current.OBDService.OBDInterpreter.qen -= ReportThresholdReading;
            App.Current.OBDService.OBDInterpreter.qeo -= ReportTimedReading;
            App.Current.OBDService.OBDInterpreter.qep -= ReportFormattedReading;
            App.Current.OBDService.OBDInterpreter.qeq -= ReportCalibratedReading;
            App.Current.OBDService.OBDInterpreter.qer -= ReportScaledReading;
            App.Current.OBDService.OBDInterpreter.qes -= ReportOffsetReading;
            App.Current.OBDService.OBDInterpreter.qet -= OnFuelReading;
            App.Current.OBDService.OBDInterpreter.qeu -= OnEngineLoadReading;
            App.Current.OBDService.OBDInterpreter.qev -= OnVoltageReading;
            App.Current.OBDService.OBDInterpreter.qew -= OnDiagnosticReading;
            App.Current.OBDService.OBDInterpreter.qex -= OnSpeedReading;
            App.Current.OBDService.OBDInterpreter.qgb -= OnAdapterVersionReport;
            App.Current.OBDService.OBDInterpreter.qga -= OnProtocolReport;
            App.Current.OBDService.OBDInterpreter.qgd -= OnStatusReport;
        }

        internal void OnRateSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            int k = e.Position;

            switch (k)
            {
                case 0:
                    {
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

        void ReadLogFile(object sender, DoWorkEventArgs e)
        {
            FileInfo fileInfo = new FileInfo(DeviceAddress);
            LogReader = new ByteCountingReader(fileInfo.FullName);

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
                LogReader.ByteOffset = LastPosition;
                ProgressBar.Progress = 0;
                ProgressBar.Max = ByteCount;
            }

            int currentProgress = 0;
            StringBuilder sb = new StringBuilder();

            while (true)
            {
                if (StopRequested)
                    break;

                string fullFrame = LogReader.ReadLine();

                if (fullFrame == null)
                    break;

                if (fullFrame.Contains(ResourceStrings.Lookup(11837)) || fullFrame.Contains(ResourceStrings.Lookup(11781)))
                    break;

                currentProgress += fullFrame.Length;

                ResumeSignal.WaitOne();

                if (BackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    StopRequested = true;
                    return;
                }

                fullFrame = SkipPrefix(fullFrame);
                fullFrame = TruncateAtTab(fullFrame);

                if (string.IsNullOrEmpty(fullFrame)) continue;
                if (!fullFrame.Contains(ResourceStrings.Lookup(12019)) || fullFrame.Substring(0, 2) == ResourceStrings.Lookup(12022)) continue;

                try
                {
                    sb.Append(fullFrame + ResourceStrings.Lookup(11777));
                    while ((fullFrame = LogReader.ReadLine()) != null)
                    {
                        if (fullFrame.Contains(ResourceStrings.Lookup(11837)))
                        {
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
                        BackgroundWorker.ReportProgress(0, sb.ToString());
                        BackgroundWorker.ReportProgress(1, currentProgress);
                        currentProgress = 0;
                        sb.Clear();
                    }
                    Thread.Sleep((int)ViewState);
                }
                catch (Exception) { }
            }

            e.Result = ResourceStrings.Lookup(11801);
        }

        void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDestroyed)
            {
                return;
            }

            if (e.Error != null)
            {
                Toast.MakeText(Activity, e.Error.GetType().Name + ResourceStrings.Lookup(11855) + e.Error.Message, ToastLength.Long).Show();
            }
            else if (e.Cancelled)
            {
                Toast.MakeText(Activity, ResourceStrings.Lookup(11852), ToastLength.Long).Show();
                ProgressBar.Progress = 0;
                LogReader.ByteOffset = LastPosition;
                IsLoadFinished = false;
                IsStopped = false;
            }
            else
            {
                ProgressBar.Progress = ByteCount;
                Toast.MakeText(Activity, e.Result.ToString(), ToastLength.Long).Show();
            }

            LogReader.Close();

            StartItem.SetEnabled(true);
            StopItem.SetEnabled(false);
            ExportItem.SetEnabled(false);
        }

        void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            if (IsLoaded) return;
            if (backgroundWorker.CancellationPending) return;

            IsLoaded = true;

            if (e.ProgressPercentage == 0)
            {
                string frame = e.UserState.ToString();
                if ((int)App.Current.OBDService.OBDInterpreter.gwq < 6)
                {
                    App.Current.OBDService.OBDInterpreter.myz(frame);
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.mzc(frame);
                }
                IsLoaded = false;
                return;
            }
            if (e.ProgressPercentage == 1)
            {
                int count = (int)e.UserState;
                ProgressBar.IncrementProgressBy(count);
                IsLoaded = false;
            }
        }

        byte[] HexToBytes(string hex)
        {
            int byteIndex = 0;
            byte value = 0;
            bool secondNibble = false;

            hex = hex.Replace(ResourceStrings.Lookup(12417), string.Empty);
            byte[] ch = new byte[hex.Length / 2];

            for (int i = 0; i < hex.Length; i++)
            {
                char c = hex[i];

                if ((c >= '0') && (c <= '9'))
                    value = (byte)((value << 4) + c - '0');
                else
                {
                    if ((c >= 'A') && (c <= 'F'))
                        value = (byte)((value << 4) + c - 'A' + 10);
                }

                secondNibble = !secondNibble;
                if (!secondNibble)
                {
                    ch[byteIndex++] = value;
                    value = 0;
                }
            }

            return ch;
        }

        void SendHexCommand(string hex)
        {
            byte[] frame = HexToBytes(hex.ToUpper());
            ParseResponseFrame(frame);
        }
    }
}
