using System;
using System.Threading;
using com.cynotec.OBDIIAndroid;
using Android.Util;
using Android.App;
using Android.Content;
using Android.OS;
using System.IO;

namespace com.cynotec.OBDNow
{
	public class App
	{
		protected static readonly String logTag = "OBD";
		public event EventHandler<ServiceConnectedEventArgs> OBDServiceConnected;

		protected CancellationTokenSource cancellationTokenSource;
		protected CancellationToken       cancellationToken;

		protected static App                current;
		protected OBDServiceConnection obdServiceConnection;
		public static string ApplicationName{ get { return applicationName;} }
		protected static readonly string     applicationName = "OBDNow";
		protected static string     appfolder;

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

		static App() {
			appfolder = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path,applicationName);
			Android.Util.Log.Debug(logTag, "App constructor called");

			current  = new App();
			}

		void RunTask ()
		{
			DoTheTask (cancellationToken);
		}

		void DoTheTask (System.Threading.CancellationToken ct)
		{
			var alreadyCompleted = false;

			Android.App.Application.Context.StartService(new Android.Content.Intent(Android.App.Application.Context, typeof(OBDService)));

			Intent     intent = new Android.Content.Intent(Android.App.Application.Context, typeof(OBDService));
			obdServiceConnection = new OBDServiceConnection(null);
			obdServiceConnection.ServiceConnected += new EventHandler<ServiceConnectedEventArgs>(OnServiceConnected);


			bool bound = Android.App.Application.Context.BindService(intent, obdServiceConnection, Bind.AutoCreate);
			Log.Debug(logTag, "Bind service called");

			do
			{
				if (ct.IsCancellationRequested)
				{
					Log.Debug(logTag, "Task is cancellation requested");
					ct.ThrowIfCancellationRequested();
				}
			} while (!alreadyCompleted);
		}


		public void StopTask(){
			if (cancellationTokenSource != null){
				cancellationTokenSource.Cancel();
				Android.Util.Log.Debug(logTag, "Cancelling timer operation task");		
				current = null;
			}
		}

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

		protected string errorFile;
	}
}
