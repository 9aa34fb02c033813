/*
 * Part of SensorFragment that turns a collection of ECU entries into log items, filters such a
 * collection, logs session start and end through the hosting MainActivity, and attaches many of
 * the fragment's handlers to events of the shared OBD interpreter. ReportFaults replaces the
 * fragment's Ecus field and rebuilds the Logger's list from it, while FilterFaults builds a
 * separate collection and leaves its input as it was. SubscribeEvents reaches the interpreter
 * through App.Current.OBDService, so that service must exist before it runs. StartSession and
 * EndSession cast Activity to MainActivity, so the fragment must be attached to that activity when
 * they are called.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Fragment = Android.Support.V4.App.Fragment;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace com.cynotec.OBDNow
{
    partial class SensorFragment:Fragment
    {
        /// <summary>
        /// Stores the collection in Ecus and rebuilds the Logger list from it: the list is cleared
        /// first, then one item is added for each entry that has a command, is supported, and is
        /// either enabled or read-only.
        /// </summary>
        void ReportFaults(EcuCollection ecus)
        {
            ItemDetails code;
            // The loop below reads through the field, so the rest of the fragment sees the same
            // collection that was just reported.
            Ecus = ecus;
            // Clearing first keeps entries rejected by the checks below from lingering from an
            // earlier report; an empty collection leaves the log empty.
            Logger.ClearItems();
            for(int x = 0; x < Ecus.Count; x++)
            {
                // Only an exact empty string is skipped here; a null Command is not equal to
                // String.Empty, so it passes this check.
                if (Ecus[x].Command != String.Empty)
                {
                    // Example: an entry that is supported and read-only but not enabled is listed;
                    // one that is enabled but not supported is not.
                    if ((Ecus[x].IsEnabled || Ecus[x].IsReadOnly) && Ecus[x].IsSupported)
                    {
                        // The label joins one looked-up resource string with the PID id formatted
                        // by another looked-up format string; the command becomes the second
                        // field, and the last two fields are empty strings.
                        code = new ItemDetails(ResourceStrings.Lookup(12481) + Ecus[x].PidId.ToString(ResourceStrings.Lookup(12510)), Ecus[x].Command, String.Empty, String.Empty);
                        Logger.AddItem(code);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new collection holding the entries that are supported or read-only, in input
        /// order. IsEnabled plays no part here, so a read-only entry that is not supported is kept
        /// by this method but would be left out of the log by ReportFaults.
        /// </summary>
        EcuCollection FilterFaults(EcuCollection ecus)
        {
            EcuCollection newCollection = new EcuCollection();

            for (int x = 0; x < ecus.Count; x++ )
            {
                if (ecus[x].IsSupported || ecus[x].IsReadOnly)
                {
                    newCollection.Add(ecus[x]);
                }
            }
            return newCollection;
        }

        /// <summary>
        /// Logs a debug message and asks the host activity to unregister its interpreter handlers;
        /// the fragment's own subscriptions made in SubscribeEvents are not changed by this method.
        /// </summary>
        void StartSession()
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(511));
            ((MainActivity)Activity).UnregisterInterpreterHandlers();
        }

        /// <summary>
        /// Logs a debug message and calls the host activity's ToggleCommandEvents; like
        /// StartSession, it needs Activity to be a MainActivity.
        /// </summary>
        void EndSession()
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(1916));
            ((MainActivity)Activity).ToggleCommandEvents();
        }

        /// <summary>
        /// Attaches one fragment handler to each interpreter event, in the pairs written below. C#
        /// event += does not check for duplicates, so every call adds each handler again, and after
        /// a second call each handler runs twice per raise.
        /// </summary>
        internal void SubscribeEvents()
        {
            // App.Current.OBDService.OBDInterpreter is evaluated again on every line below, so
            // each subscription goes to whatever interpreter the service exposes at that moment.
            Log.Debug(LogTag, ResourceStrings.Lookup(3648));
            // Handlers are bound exactly as written, and a handler's name need not match the event
            // it listens to, so check the pairing here before changing what a handler does.
            App.Current.OBDService.OBDInterpreter.ConnectionOpened += OnMode22Response;
            App.Current.OBDService.OBDInterpreter.ResetRequested += OnPidResponse;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged += OnNoOpEvent;
            App.Current.OBDService.OBDInterpreter.DataReceived += OnSensorUpdated;
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 += OnVehicleDataUpdated;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged += OnEngineDataUpdated;
            App.Current.OBDService.OBDInterpreter.ResponseParsed += OnFuelDataUpdated;
            App.Current.OBDService.OBDInterpreter.PollCompleted += OnFaultDataUpdated;

            App.Current.OBDService.OBDInterpreter.TroubleCodeFound += OnVehicleInfoChanged;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated += OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.SessionStarted += OnDiagnosticChanged;
            App.Current.OBDService.OBDInterpreter.SessionEnded += OnFaultChanged;
            App.Current.OBDService.OBDInterpreter.DataReceived2 += OnLinkChanged;
            App.Current.OBDService.OBDInterpreter.StatusChanged2 += OnSensorChanged;
            App.Current.OBDService.OBDInterpreter.ErrorOccurred += OnReadingChanged;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += OnAlarmChanged;

            App.Current.OBDService.OBDInterpreter.Connected += OnSettingChanged;
            App.Current.OBDService.OBDInterpreter.Disconnected += OnUnitChanged;
            App.Current.OBDService.OBDInterpreter.MessageReceived += OnDeviceChanged;
            App.Current.OBDService.OBDInterpreter.RequestSent += OnProtocolChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived2 += OnSessionClosed;
            // DataReceived through DataReceived7 are separate events, each wired to its own
            // handler, so a handler for one of them does not run for the others.
            App.Current.OBDService.OBDInterpreter.DataReceived3 += ApplySensorUpdate;
            App.Current.OBDService.OBDInterpreter.ConnectionLost += ApplySensorStatus;
            App.Current.OBDService.OBDInterpreter.TimedOut += ApplySensorError;

            App.Current.OBDService.OBDInterpreter.ResponseReceived3 += ApplySensorKind;
            App.Current.OBDService.OBDInterpreter.ProgressChanged3 += ApplySensorState;
            App.Current.OBDService.OBDInterpreter.Completed += ApplySensorValue;
            App.Current.OBDService.OBDInterpreter.Cancelled += ApplySensorType;
            App.Current.OBDService.OBDInterpreter.ResultReady += ApplySensorMode;
            App.Current.OBDService.OBDInterpreter.ErrorRaised3 += ApplySensorRange;
            App.Current.OBDService.OBDInterpreter.DataReceived4 += ApplySensorUnit;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged2 += ApplySensorLabel;

            App.Current.OBDService.OBDInterpreter.ErrorRaised4 += ApplySensorCode;
            App.Current.OBDService.OBDInterpreter.StatusChanged4 += ApplySensorLevel;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += ShowSensorDetails;
            App.Current.OBDService.OBDInterpreter.CommandCompleted += ClearSensorValue;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += ShowSensorStatus;
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 += ShowSensorRange;
            App.Current.OBDService.OBDInterpreter.AdapterChanged += ShowSensorLimits;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged2 += ShowSensorUnits;

            App.Current.OBDService.OBDInterpreter.DataReceived5 += ShowSensorCode;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += ShowSensorMetadata;
            App.Current.OBDService.OBDInterpreter.ErrorRaised5 += ShowSensorFormula;
            App.Current.OBDService.OBDInterpreter.ProgressChanged4 += ShowSensorCommand;
            App.Current.OBDService.OBDInterpreter.TimedOut2 += ShowSensorReply;
            App.Current.OBDService.OBDInterpreter.ResponseReceived5 += ShowSensorSource;
            App.Current.OBDService.OBDInterpreter.StatusChanged5 += BindModeState;
            App.Current.OBDService.OBDInterpreter.CommandSent += BindPidState;

            App.Current.OBDService.OBDInterpreter.DeviceFound += BindSpeedState;
            App.Current.OBDService.OBDInterpreter.ShutdownRequested += BindRpmState;
            App.Current.OBDService.OBDInterpreter.Disconnected2 += BindCoolantState;
            App.Current.OBDService.OBDInterpreter.ErrorRaised6 += BindThrottleState;
            App.Current.OBDService.OBDInterpreter.DataReady += BindOxygenState;
            App.Current.OBDService.OBDInterpreter.ProgressChanged5 += BindMafState;
            App.Current.OBDService.OBDInterpreter.ResponseReceived6 += BindTimingState;
            App.Current.OBDService.OBDInterpreter.StatusChanged6 += BindFuelState;

            App.Current.OBDService.OBDInterpreter.TimedOut3 += BindLoadState;
            App.Current.OBDService.OBDInterpreter.Completed2 += BindIntakeState;
            App.Current.OBDService.OBDInterpreter.ConnectionChanged4 += BindVoltageState;
            App.Current.OBDService.OBDInterpreter.DataReceived6 += BindEngineState;
            App.Current.OBDService.OBDInterpreter.ErrorOccurred2 += BindTripState;
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += ShowStatus;
            // The only event named for a particular sensor reading in this list; it feeds
            // ShowValue.
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived += ShowValue;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated3 += ShowInfo;

            App.Current.OBDService.OBDInterpreter.StatusChanged7 += ClearReading;
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += ShowFault;
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated += ShowTroubleCode;
            App.Current.OBDService.OBDInterpreter.DeviceDetected += ShowSimple;
            App.Current.OBDService.OBDInterpreter.SessionEnded2 += IgnoreEvent;
            App.Current.OBDService.OBDInterpreter.DataReceived7 += ShowFormatted;
            App.Current.OBDService.OBDInterpreter.StatusChanged8 += ShowPrefixed;
            App.Current.OBDService.OBDInterpreter.ErrorRaised7 += ShowValueDetail;

            App.Current.OBDService.OBDInterpreter.ConnectionOpened2 += ShowDetail;
            App.Current.OBDService.OBDInterpreter.ConnectionClosed2 += ShowLabel;
            App.Current.OBDService.OBDInterpreter.ReadingUpdated4 += ShowDtcStatus;
            App.Current.OBDService.OBDInterpreter.CommandSent2 += ShowLiveData;
            App.Current.OBDService.OBDInterpreter.ResponseReceived7 += ShowTripInfo;
            App.Current.OBDService.OBDInterpreter.TimeoutRaised += ShowFreezeFrame;
            App.Current.OBDService.OBDInterpreter.DeviceFound2 += ShowPendingCodes;
            // Channel1Updated through Channel10Updated each feed a separate handler: channels 1 to
            // 3 go to the ShowMonitor handlers and channels 4 to 10 go to the seven Send...Report
            // handlers.
            App.Current.OBDService.OBDInterpreter.Channel1Updated += ShowMonitorValues;

            App.Current.OBDService.OBDInterpreter.Channel2Updated += ShowMonitorStatus;
            App.Current.OBDService.OBDInterpreter.Channel3Updated += ShowMonitorTests;
            App.Current.OBDService.OBDInterpreter.Channel4Updated += SendDtcReport;
            App.Current.OBDService.OBDInterpreter.Channel5Updated += SendPendingDtcReport;
            App.Current.OBDService.OBDInterpreter.Channel6Updated += SendFreezeFrameReport;
            App.Current.OBDService.OBDInterpreter.Channel7Updated += SendReadinessReport;
            App.Current.OBDService.OBDInterpreter.Channel8Updated += SendVinReport;
            App.Current.OBDService.OBDInterpreter.Channel9Updated += SendCapabilityReport;
            App.Current.OBDService.OBDInterpreter.Channel10Updated += SendLiveDataReport;
        }
    }
}
