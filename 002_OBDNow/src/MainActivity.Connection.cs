/*
 * Runs the activity's side of the OBD link. A connect attempt passes through state and
 * configuration checks, then creates a transport on the interpreter held by App.Current.OBDService
 * and starts an asynchronous connect. Teardown closes the link, then unbinds and stops the
 * service. The Request methods and OnDataReceived share one guard order (interpreter present,
 * running, queue not empty) before handing work to that shared interpreter. The event methods
 * attach and detach the activity's handlers on the same interpreter instance.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace com.cynotec.OBDNow
{
    internal partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Returns true in only two cases: a connection exists and the cache has not expired, or
        /// there is no connection, HideFileItem is set and ShouldRefresh is false. Every path that
        /// returns false first shows the user a dialog or a long toast, so callers can simply stop
        /// on false.
        /// </summary>
        internal bool ValidateState()
        {
            bool result = false;

            if (HasConnection)
            {
                // An expired cache blocks the attempt even with a connection present; the feedback
                // dialog is shown instead.
                if (!this.IsCacheExpired())
                {
                    result = true;
                }
                else
                {
                    this.ShowFeedbackDialog();
                }
            }
            else if (!HideFileItem)
            {
                Toast.MakeText(this, ResourceStrings.Lookup(29327), ToastLength.Long).Show();
            }
            else if (this.ShouldRefresh())
            {
                this.ShowAboutDialog();
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: state validation, scan
        /// tool configuration, then the OBD3 feature check. Only after all three pass does it touch
        /// the bound service.
        /// </summary>
        internal void ProcessConnectionState(ConnectionArgs connectionArgs, string message)
        {
            // The caption stays empty for any ConnectionState other than OBD2, OBD3 or OBD4. It is
            // picked before validation but only used once the transport is created.
            string caption = string.Empty;

            if (this.ConnectionState == ConnectionState.OBD2)
            {
                caption = ResourceStrings.Lookup(29227);
            }
            else if (this.ConnectionState == ConnectionState.OBD4)
            {
                caption = ResourceStrings.Lookup(29238);
            }
            else if (this.ConnectionState == ConnectionState.OBD3)
            {
                caption = ResourceStrings.Lookup(29214);
            }

            if (!this.ValidateState())
            {
                return;
            }

            if (!this.HasValidConfig())
            {
                // OBD2 and OBD4 share the Bluetooth message and OBD3 gets the Wi-Fi one. Any other
                // state returns without a toast.
                if (this.ConnectionState == ConnectionState.OBD2 || this.ConnectionState == ConnectionState.OBD4)
                {
                    Toast.MakeText(this, this.Resources.GetString(Resource.String.bluetoothScantoolNotChosen), ToastLength.Long).Show();
                }
                else if (this.ConnectionState == ConnectionState.OBD3)
                {
                    Toast.MakeText(this, this.Resources.GetString(Resource.String.wifiScantoolNotChosen), ToastLength.Long).Show();
                }

                return;
            }

            // With OBD3 and the feature available, the info dialog replaces the connect attempt
            // entirely.
            if (this.ConnectionState == ConnectionState.OBD3 && this.IsFeatureAvailable())
            {
                this.ShowInfoDialog();

                return;
            }

            try
            {
                // Each missing link (service connection, bound binder, interpreter) logs and shows
                // the upgrade dialog. A bound service whose interpreter already has a transport
                // falls through with no action, so a second call does not reconnect.
                if (App.Current.OBDServiceConnection != null)
                {
                    if (App.Current.OBDServiceConnection.Binder != null && App.Current.OBDServiceConnection.Binder.IsBound)
                    {
                        if (App.Current.OBDService.OBDInterpreter == null)
                        {
                            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29293));

                            this.ShowUpgradeDialog();
                        }
                        else if (App.Current.OBDService.OBDInterpreter.Transport == null)
                        {
                            // The cast maps by underlying numeric value, so ConnectionState and
                            // ConnectionType must keep matching values for each member.
                            App.Current.OBDService.OBDInterpreter.CreateTransport((ConnectionType)this.ConnectionState);

                            this.ShowTwoFieldDialog(caption, message);

                            // Settings are applied after the transport exists and before
                            // ConnectAsync starts, so the connect uses them.
                            this.ApplySettings(this.ConnectionState);

                            App.Current.OBDService.OBDInterpreter.ConnectAsync();
                        }
                    }
                    else
                    {
                        Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29249));

                        this.ShowUpgradeDialog();
                    }
                }
                else
                {
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32249));

                    this.ShowUpgradeDialog();
                }
            }

            catch (AggregateException ex)
            {
                // Only AggregateException is caught; any other exception propagates to the caller.
                // The whole aggregate is reported, tagged with the first inner message. An
                // aggregate with no inner exceptions is not reported at all.
                ReadOnlyCollection<Exception> innerExceptions = ex.InnerExceptions;

                if (innerExceptions.Count > 0)
                {
                    string errorMessage = innerExceptions[0].Message;

                    Dictionary<string, string> properties = new Dictionary<string, string> { { ResourceStrings.Lookup(14108), errorMessage } };

                    Crashes.TrackError(ex, properties);
                }
            }
        }

        /// <summary>
        /// Closes the adapter link only for non-OBD3 states with a live connection. The service
        /// Disconnect(true) still runs whenever both service and interpreter exist, and IsStarted
        /// is cleared in every case.
        /// </summary>
        internal void DisconnectService()
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32210));

            if (App.Current.OBDService != null && App.Current.OBDService.OBDInterpreter != null)
            {
                if (this.ConnectionState != ConnectionState.OBD3 && App.Current.OBDService.OBDInterpreter.IsConnected)
                {
                    // In READ_SENSORS mode the pending read is cancelled before CloseConnection,
                    // so the close does not race an active read.
                    if (App.Current.OBDService.OBDInterpreter.Mode == OBDMode.READ_SENSORS)
                    {
                        Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32039));

                        this.ClearInterpreterState();
                    }

                    App.Current.OBDService.OBDInterpreter.CloseConnection();
                }

                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32000));

                App.Current.OBDService.Disconnect(true);
            }

            this.IsStarted = false;
        }

        /// <summary>
        /// DisconnectService must run first, because it needs the service and interpreter still in
        /// place. Unbinding uses the connection object stored on App.Current. StopTask runs even
        /// when no service exists.
        /// </summary>
        internal void ShutdownService()
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32115));

            this.DisconnectService();

            if (App.Current.OBDService != null)
            {
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31906));

                OBDService service = App.Current.OBDService;

                OBDServiceConnection serviceConnection = App.Current.OBDServiceConnection;

                service.UnbindService(serviceConnection);

                App.Current.OBDService.StopService();
            }

            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31992));

            App.Current.StopTask();
        }

        /// <summary>
        /// The mode argument does not affect what is called. Initialization starts only when an
        /// interpreter exists, otherwise nothing happens.
        /// </summary>
        internal void SetMode(ConnectionState mode)
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                App.Current.OBDService.OBDInterpreter.StartInitialization();
            }
        }

        /// <summary>
        /// Uses the same guard order as the Request methods. Data only reaches the interpreter when
        /// it is running and its queue is not empty. data must be non-null once the guards pass,
        /// because its Length is read whether or not analytics is on.
        /// </summary>
        internal void OnDataReceived(byte[] data)
        {
            // The local copy serves only the null check; later reads go back through
            // App.Current.OBDService.
            ObdInterpreter interpreter = App.Current.OBDService.OBDInterpreter;

            if (interpreter == null)
            {
                return;
            }

            if (!App.Current.OBDService.OBDInterpreter.IsRunning)
            {
                Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();

                return;
            }

            if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
            {
                this.ShowErrorAlert();

                return;
            }

            if (this.AnalyticsEnabled)
            {
                // An empty or null LastErrorText is replaced by a fixed looked-up string, so the
                // property always has a value. The byte count is added as text, e.g. a 12-byte
                // array gives "12".
                Dictionary<string, string> properties = new Dictionary<string, string>
                {
                    { ResourceStrings.Lookup(31789), string.IsNullOrEmpty(this.LastErrorText) ? ResourceStrings.Lookup(6129) : LastErrorText }
                };

                properties.Add(ResourceStrings.Lookup(31781), data.Length.ToString());

                Analytics.TrackEvent(ResourceStrings.Lookup(31799), properties);
            }

            // The buffer is assigned before RunPollLoop so the loop works on this data, not on the
            // previous buffer.
            App.Current.OBDService.OBDInterpreter.ReceiveBuffer = data;

            App.Current.OBDService.OBDInterpreter.RunPollLoop();

            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31754) + data.Length.ToString());
        }

        /// <summary>
        /// Cancels any in-flight read on the interpreter. DisconnectService calls it while in
        /// READ_SENSORS mode; without an interpreter it does nothing.
        /// </summary>
        internal void ClearInterpreterState()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                App.Current.OBDService.OBDInterpreter.CancelRead();

                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31866));
            }
        }

        /// <summary>
        /// Same three-step guard as the other requests: no interpreter means silently nothing, not
        /// running gives the ELM327 toast, an empty queue gives the error alert. Only then does it
        /// start the info-types request.
        /// </summary>
        internal void RequestEcuInfo()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.StartInfoTypes();
                }
            }
        }

        /// <summary>
        /// Guarded like RequestEcuInfo; on success it starts a session on the interpreter.
        /// </summary>
        internal void RequestVinInfo()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.StartSession();
                }
            }
        }

        /// <summary>
        /// Unlike the other requests, trouble codes are cleared with only a null check, without
        /// testing IsRunning or the queue.
        /// </summary>
        internal void RequestReset()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                App.Current.OBDService.OBDInterpreter.ClearTroubleCodes();
            }
        }

        /// <summary>
        /// Guarded like RequestEcuInfo; on success it asks the interpreter for the MIL status.
        /// </summary>
        internal void RequestFuelStatus()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.ReadMilStatus();
                }
            }
        }

        /// <summary>
        /// Guarded like RequestEcuInfo; on success it starts a headers session.
        /// </summary>
        internal void RequestDtcCodes()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.StartHeadersSession();
                }
            }
        }

        /// <summary>
        /// The captured interpreter is only tested for null; the later calls read
        /// App.Current.OBDService again.
        /// </summary>
        internal void RequestFreezeFrame()
        {
            ObdInterpreter interpreter = App.Current.OBDService.OBDInterpreter;

            if (interpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.StartOnboardMonitoring();
                }
            }
        }

        /// <summary>
        /// Guarded like RequestEcuInfo; on success it calls StartFreezeFrame on the interpreter.
        /// </summary>
        internal void RequestSensorData()
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.StartFreezeFrame();
                }
            }
        }

        /// <summary>
        /// Guarded like RequestEcuInfo. pid is passed through unchanged to ReadOxygenSensors with
        /// no range check here.
        /// </summary>
        internal void RequestPidValue(int pid)
        {
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (!App.Current.OBDService.OBDInterpreter.IsRunning)
                {
                    Toast.MakeText(this, Resource.String.OnlySupportsELM327v13, ToastLength.Long).Show();
                }
                else if (App.Current.OBDService.OBDInterpreter.IsQueueEmpty)
                {
                    this.ShowErrorAlert();
                }
                else
                {
                    App.Current.OBDService.OBDInterpreter.ReadOxygenSensors(pid);
                }
            }
        }

        /// <summary>
        /// Attaches four handlers to the current interpreter, which must be non-null at call time.
        /// Calling it twice attaches each handler twice, so each event would fire the handler
        /// twice.
        /// </summary>
        internal void SubscribeInterpreterEvents()
        {
            App.Current.OBDService.OBDInterpreter.ConnectionOpened += new DiagnosticResponseHandler(OnModeChanged);

            App.Current.OBDService.OBDInterpreter.ResponseReceived += new AdapterStateHandler(OnAdapterStateChanged);

            App.Current.OBDService.OBDInterpreter.ConnectionClosed += new ProgressHandler(OnResponseReceived);

            App.Current.OBDService.OBDInterpreter.TimeoutOccurred += new DataReceivedHandler2(OnObdStatusChanged);
        }

        /// <summary>
        /// Removes the four handlers attached by SubscribeInterpreterEvents. Delegates compare
        /// equal by target and method, so the fresh delegate instances still match. Each -= removes
        /// one matching subscription.
        /// </summary>
        internal void UnsubscribeInterpreterEvents()
        {
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= new DiagnosticResponseHandler(OnModeChanged);

            App.Current.OBDService.OBDInterpreter.ResponseReceived -= new AdapterStateHandler(OnAdapterStateChanged);

            App.Current.OBDService.OBDInterpreter.ConnectionClosed -= new ProgressHandler(OnResponseReceived);

            App.Current.OBDService.OBDInterpreter.TimeoutOccurred -= new DataReceivedHandler2(OnObdStatusChanged);
        }

        /// <summary>
        /// Removing each handler right before adding it means that, starting from at most one
        /// subscription per handler, repeated calls still leave exactly one. Unlike
        /// SubscribeInterpreterEvents, this also wires ProgressChanged.
        /// </summary>
        internal void ToggleCommandEvents()
        {
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= new DiagnosticResponseHandler(OnModeChanged);

            App.Current.OBDService.OBDInterpreter.ConnectionOpened += new DiagnosticResponseHandler(OnModeChanged);

            App.Current.OBDService.OBDInterpreter.ResponseReceived -= new AdapterStateHandler(OnAdapterStateChanged);

            App.Current.OBDService.OBDInterpreter.ResponseReceived += new AdapterStateHandler(OnAdapterStateChanged);

            App.Current.OBDService.OBDInterpreter.ConnectionClosed -= new ProgressHandler(OnResponseReceived);

            App.Current.OBDService.OBDInterpreter.ConnectionClosed += new ProgressHandler(OnResponseReceived);

            App.Current.OBDService.OBDInterpreter.TimeoutOccurred -= new DataReceivedHandler2(OnObdStatusChanged);

            App.Current.OBDService.OBDInterpreter.TimeoutOccurred += new DataReceivedHandler2(OnObdStatusChanged);

            App.Current.OBDService.OBDInterpreter.ProgressChanged -= new CommandCompletedHandler(OnToastRequested);

            App.Current.OBDService.OBDInterpreter.ProgressChanged += new CommandCompletedHandler(OnToastRequested);
        }
    }
}
