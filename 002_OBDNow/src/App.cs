/*
 * Keeps one process-wide App object that starts the OBD background service, binds to it from a
 * long-running task and passes the binding's connected event on to subscribers. The static
 * constructor builds the first instance. Its constructor launches the task and blocks until the
 * task has created the service connection, so OBDServiceConnection is set once construction
 * returns. OBDService works only after the connection holds a binder. StopTask cancels the task
 * and clears the shared instance, so the next Current read starts a fresh task and binding. The
 * class also appends crash details to an error file and copies stored preferences, some of them
 * decrypted, into the main activity.
 */
using System;
using System.Threading;
using com.cynotec.OBDIIAndroid;
using Android.Util;
using Android.App;
using Android.Content;
using Android.OS;
using System.IO;
using System.Globalization;
using System.Threading.Tasks;
using Android.Preferences;

namespace com.cynotec.OBDNow
{
	public class App
	{
		protected static readonly String logTag = "OBD";
		/// <summary>
		/// Raised again from OnServiceConnected, with this App as sender and the arguments the
		/// connection supplied.
		/// </summary>
		public event EventHandler<ServiceConnectedEventArgs> OBDServiceConnected;

		/// <summary>
		/// Created in the constructor; its token is the only way to end the loop in DoTheTask.
		/// </summary>
		protected CancellationTokenSource cancellationTokenSource;
		protected CancellationToken       cancellationToken;

		/// <summary>
		/// Set by the static constructor, rebuilt lazily by Current and cleared by StopTask.
		/// </summary>
		protected static App                current;
		protected OBDServiceConnection obdServiceConnection;
		public static string ApplicationName{ get { return applicationName;} }
		protected static readonly string     applicationName = "OBDNow";
		/// <summary>
		/// Built once in the static constructor as the external storage root joined with the
		/// application name, for example the storage path followed by "/OBDNow".
		/// </summary>
		protected static string     appfolder;

		/// <summary>
		/// Rebuilds the instance after StopTask has cleared it; each rebuild starts a new task and
		/// a new service binding.
		/// </summary>
		public static App Current {
			get {
				if (current == null){
				    current  = new App();
				}
				return current;
				}
		}

		private void OnServiceConnected(object sender, ServiceConnectedEventArgs e)
		{
			Log.Debug(logTag, "OnServiceConnected called");
			OBDServiceConnected(this, e);
		}
		public OBDService OBDService
		{
			get
			{
				// Throws a plain Exception whenever the connection holds no binder yet.
				if (OBDServiceConnection.Binder == null)
					throw new System.Exception("Service not bound yet");
				// note that we use the ServiceConnection to get the Binder, and the Binder to get the Service here
				return OBDServiceConnection.Binder.OBDService; 
			}
		}

		public OBDServiceConnection OBDServiceConnection
		{
			get
			{
				return obdServiceConnection;
			}
		}

		/// <summary>
		/// Runs once before App is first used: the folder path is fixed first, then the first
		/// instance is built, which blocks until its task has made the service connection.
		/// </summary>
		static App() {
			appfolder = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path,applicationName);
			Android.Util.Log.Debug(logTag, "App constructor called");

			current  = new App();
			}

		protected App() {
			cancellationTokenSource = new CancellationTokenSource();
			cancellationToken = cancellationTokenSource.Token;
			// LongRunning asks the scheduler for a dedicated thread, because DoTheTask does not
			// return until cancellation; passing the token also keeps the task from starting at
			// all if the token is already cancelled.
			Task.Factory.StartNew(RunTask, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
			// the screens ask for the service connection from their first start: the task has made it before they come
			SpinWait.SpinUntil(() => obdServiceConnection != null);
		}

		void RunTask ()
		{
			DoTheTask (cancellationToken);
		}

		void DoTheTask (System.Threading.CancellationToken ct)
		{
			var alreadyCompleted = false;

			// Starting the service before binding keeps it running after its clients unbind, until
			// it is stopped; a service that is only bound is destroyed once its last client
			// unbinds.
			Android.App.Application.Context.StartService(new Android.Content.Intent(Android.App.Application.Context, typeof(OBDService)));

			Intent     intent = new Android.Content.Intent(Android.App.Application.Context, typeof(OBDService));
			// Assigning this field is what releases the constructor waiting in SpinUntil.
			obdServiceConnection = new OBDServiceConnection(null);
			obdServiceConnection.ServiceConnected += new EventHandler<ServiceConnectedEventArgs>(OnServiceConnected);


			bool bound = Android.App.Application.Context.BindService(intent, obdServiceConnection, Bind.AutoCreate);
			Log.Debug(logTag, "Bind service called");

			// Keeps the task alive and checks the token on each pass; the loop ends only through
			// the exception that ThrowIfCancellationRequested raises once StopTask cancels, which
			// leaves the task in the Canceled state.
			do
			{
				if (ct.IsCancellationRequested)
				{
					Log.Debug(logTag, "Task is cancellation requested");
					ct.ThrowIfCancellationRequested();
				}
			} while (!alreadyCompleted);
		}


		/// <summary>
		/// After this, the next Current read builds a new App, which starts the service and binds
		/// again.
		/// </summary>
		public void StopTask(){
			if (cancellationTokenSource != null){
				cancellationTokenSource.Cancel();
				Android.Util.Log.Debug(logTag, "Cancelling timer operation task");		
				current = null;
			}
		}

		/// <summary>
		/// Closes the logger first, then appends one record to errorFile with the local time, the
		/// message, the inner message or a placeholder, and the stack trace, separated by CRLF line
		/// breaks.
		/// </summary>
		protected void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception)args.ExceptionObject;
			Logger.Close2();
			if (e != null){
				FileInfo fi;
				StreamWriter errorlog;

				//Should we cull the file?
				if (File.Exists (errorFile)) {
					fi = new FileInfo(errorFile);
					// Above 100 × 1024 = 102,400 bytes the file is deleted so the log starts over;
					// a 150 KB file is removed before this record is written.
					if (fi.Length > 100 * 1024) {
						fi.Delete ();
					}
				}

				//create stream writer as append...
				try {
					errorlog = new StreamWriter (errorFile, true, System.Text.Encoding.UTF8);
					errorlog.WriteLine (String.Format ("\r\nCRITICAL: {0}\r\n{1}\r\n{2}\r\n{3}\r\n", DateTime.Now, e.Message, e.InnerException != null ? e.InnerException.Message : "(No Inner Exception)", e.StackTrace));
					errorlog.Close ();
				} catch (Exception ex) {
					string s = ex.Message;
				}
			}
		}

		/// <summary>
		/// Loads the settings and the stored licence into the main activity: the scan tool and how to reach it,
		/// the subscription, the evaluation and its connection count, and the options of the settings screen.
		/// </summary>
		internal Task CargarOpciones(MainActivity activity)
		{
			ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(activity);
			AesCipher cipher = new AesCipher();
			// The same key decrypts every stored value below, so each of them must have been
			// encrypted with it.
			string cipherKey = ConnectivityChecker.GetDefaultProbeUrl();

			// the scan tool: 1 Bluetooth, 2 Wi-Fi, 3 Virtual (CommunicationTypeListPreference); over Bluetooth, the Bluetooth type (Bluetooth or BluetoothLE)
			string communicationType = preferences.GetString(ResourceStrings.Lookup(7188), ResourceStrings.Lookup(3211));
			// Both the stored code and the displayed name are accepted. For example, "1" gives
			// Bluetooth, or BluetoothLe when the comms-mode preference equals the BluetoothLE
			// string, "2" gives Wifi, and any value not matched gives Default.
			if (communicationType == "1" || communicationType == activity.GetString(Resource.String.Bluetooth))
				activity.ConnectionState = preferences.GetString(activity.GetString(Resource.String.pref_CommsMode_key), string.Empty) == activity.GetString(Resource.String.BluetoothLE) ? ConnectionState.BluetoothLe : ConnectionState.Bluetooth;
			else if (communicationType == activity.GetString(Resource.String.BluetoothLE))
				activity.ConnectionState = ConnectionState.BluetoothLe;
			else if (communicationType == "2" || communicationType == ResourceStrings.Lookup(8189))
				activity.ConnectionState = ConnectionState.Wifi;
			else
				activity.ConnectionState = ConnectionState.Default;

			activity.AdapterName = preferences.GetString(ResourceStrings.Lookup(7266), string.Empty);
			string endpoint = preferences.GetString(ResourceStrings.Lookup(8105), string.Empty);
			// An empty endpoint leaves ProtocolData null instead of calling ParseEndpoint.
			activity.ProtocolData = string.IsNullOrEmpty(endpoint) ? null : activity.ParseEndpoint(endpoint);
			activity.DeviceName = preferences.GetString("pref_elm_timeout", string.Empty);

			// the subscription saved by BillingFragment once the licence server validated the purchase
			string ownerId = preferences.GetString(ResourceStrings.Lookup(4727), string.Empty);
			string parentId = preferences.GetString(ResourceStrings.Lookup(13476), string.Empty);
			string targetId = preferences.GetString(ResourceStrings.Lookup(4680), string.Empty);
			string startedAt = preferences.GetString(ResourceStrings.Lookup(4695), string.Empty);
			// With no stored owner id, the device id is Guid.Empty written as text.
			activity.DeviceId = string.IsNullOrEmpty(ownerId) ? Guid.Empty.ToString() : cipher.Decrypt(ownerId, cipherKey);
			activity.LastErrorText = string.IsNullOrEmpty(parentId) ? string.Empty : cipher.Decrypt(parentId, cipherKey);
			activity.FirmwareVersion = string.IsNullOrEmpty(targetId) ? string.Empty : cipher.Decrypt(targetId, cipherKey);
			// HasConnection depends only on the target id: it is true exactly when that id
			// decrypts to a non-empty string.
			activity.HasConnection = !string.IsNullOrEmpty(activity.FirmwareVersion);
			// With no stored start, StartedAt keeps whatever value it had; decrypted text that
			// does not match the format makes ParseExact throw a FormatException.
			if (!string.IsNullOrEmpty(startedAt))
				activity.StartedAt = DateTime.ParseExact(cipher.Decrypt(startedAt, cipherKey), ResourceStrings.Lookup(4715), CultureInfo.InvariantCulture);

			// the evaluation saved by DiagnosticFragment: its start (network time) and the connections made since
			string evaluationStart = preferences.GetString(DiagnosticFragment.EvaluationStartKey, string.Empty);
			// The stored evaluation start is the flag: HideFileItem is true exactly when a value
			// exists, and otherwise LastSeenTime is DateTime.MinValue.
			activity.HideFileItem = !string.IsNullOrEmpty(evaluationStart);
			activity.LastSeenTime = activity.HideFileItem ? DateTime.ParseExact(cipher.Decrypt(evaluationStart, cipherKey), ResourceStrings.Lookup(4715), CultureInfo.InvariantCulture) : DateTime.MinValue;
			activity.ConnectionRetries = preferences.GetInt(ResourceStrings.Lookup(31732), 0);

			// Usage stats, auto-connect and logging default to on; recording, the session flag and
			// demo mode default to off.
			activity.AnalyticsEnabled = preferences.GetBoolean("pref_log_usage_stats", true);
			activity.IsAutoConnect = preferences.GetBoolean("pref_exit_double_tap", true);
			activity.IsLoggingEnabled = preferences.GetBoolean("pref_logging", true);
			activity.IsRecording = preferences.GetBoolean("pref_obd_data_logging", false);
			activity.IsSessionActive = preferences.GetBoolean(ResourceStrings.Lookup(29541), false);
			activity.IsDemoMode = preferences.GetBoolean(ResourceStrings.Lookup(29510), false);
			// the gauges' background: 1 SVO, 2 Carbon, 3 Linen (GaugeBackgroundListPreference)
			string background = preferences.GetString(ResourceStrings.Lookup(7284), "1");
			// For example, "2" gives CarbonFibre, "3" gives Light, and "1" (the default) or any
			// other value gives Dark.
			activity.Background = background == "2" ? BackgroundType.CarbonFibre : background == "3" ? BackgroundType.Light : BackgroundType.Dark;

			// Every read above is synchronous, so the returned task is already complete.
			return Task.CompletedTask;
		}

		/// <summary>
		/// Path of the crash log written by CurrentDomain_UnhandledException.
		/// </summary>
		protected string errorFile;
	}
}
