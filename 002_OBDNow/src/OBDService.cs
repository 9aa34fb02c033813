/*
 * Hosts the ObdInterpreter in an Android service that clients bind to through OBDServiceBinder and
 * OBDServiceConnection. The service's own lifecycle callbacks do not create the interpreter.
 * InstantiateOBDInterpreter does, and OBDServiceConnection calls it once a bind succeeds.
 * StopService drops the interpreter and Disconnect replaces it. Both teardown paths close an open
 * connection, then close the Logger and flush the FileExporter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    [Service]
    public class OBDService : Service
    {
        IBinder _binder; 
        readonly string _logTag = "OBDService";
        ObdInterpreter _OBDInterpreter;
        public ObdInterpreter OBDInterpreter { get { return _OBDInterpreter; } }
        public override void OnCreate()
        {
            base.OnCreate();
            Log.Debug(_logTag, "OnCreate called, the service is getting created.");
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Log.Debug(_logTag, "OnStartCommand called");
            // Sticky asks Android to recreate the service after it is killed, passing a null
            // intent if no start command is pending.
            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// called when this service is bound to another activity.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            Log.Debug(_logTag, "OnBind called - creating new OBDServiceBinder.");
            // A new binder is made on each bind, replacing the one held in _binder.
            _binder = new OBDServiceBinder(this);
            return _binder;
        }

        /// <summary>
        /// This method is called when all clients have disconnected.
        /// </summary>
        public override bool OnUnbind(Intent intent)
        {
            Log.Debug(_logTag, "OnUnbind called");
            base.OnUnbind(intent);
            // Returning true makes Android call OnRebind, rather than OnBind, when clients bind
            // again later.
            return true;
        }

        public override void OnRebind(Intent intent)
        {
            Log.Debug(_logTag, "OnRebind called because new clients signaled before it onUnbind in the latest step");
            base.OnRebind(intent);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Log.Debug(_logTag, "OnDestroy called - service shutting down.");
        }

        /// <summary>
        /// The IsBound flag stops a second unbind. It is cleared here because Android does not call
        /// OnServiceDisconnected after a deliberate unbind.
        /// </summary>
        public void UnbindService(OBDServiceConnection obdServiceConnection)
        {
            if (obdServiceConnection.Binder.IsBound)
            {
                Application.Context.UnbindService(obdServiceConnection);

                obdServiceConnection.Binder.IsBound = false;

                Log.Debug(_logTag, "Service has been unbound - OnDisconnected action fired in Home");
            }
        }

        public void RebindService(OBDServiceConnection obdServiceConnection)
        {
            Intent serviceIntent = new Intent(Application.Context, typeof(OBDService));
            // AutoCreate starts the service if it is not running, and the connection's
            // OnServiceConnected completes the bind.
            Application.Context.BindService(serviceIntent, obdServiceConnection, Bind.AutoCreate);

            Log.Debug(_logTag, "--- OBDService Bound Again ---");
        }

        /// <summary>
        /// Ensures that all serial driver and bluetooth resources are closed before the 
        /// service is shut down. 
        /// </summary>
        public bool StopService()
        {
            if (_OBDInterpreter!=null)
            {
                Log.Debug(_logTag, ResourceStrings.Lookup(28475));
                if (_OBDInterpreter.IsConnected)
                {
                    Log.Debug(_logTag, ResourceStrings.Lookup(28437));
                    _OBDInterpreter.CloseConnection();
                }
            }
            else
            {
                Log.Debug(_logTag, "OBDInterpreter instance was null - could not close connections.");
            }

            // The reference is cleared whether or not a connection was open, so a later
            // InstantiateOBDInterpreter call builds a new interpreter.
            _OBDInterpreter = null;
            Logger.Close2();
            FileExporter.Flush();
            Log.Debug(_logTag, ResourceStrings.Lookup(28334));

            bool stopped = StopService(new Intent(Application.Context, typeof(OBDService)));

            Log.Debug(_logTag, "OBDService.StopService(Intent) called. Kills the foregroundservice.");
            return stopped;
        }

        public void Disconnect(bool callStop = true)
        {
            if (_OBDInterpreter!=null)
            {
                Log.Debug(_logTag, ResourceStrings.Lookup(28397));
                if (_OBDInterpreter.IsConnected)
                {
                    // With callStop false an open connection is left unclosed, yet the reference
                    // is still dropped and replaced below.
                    if (callStop)
                    {
                        Log.Debug(_logTag, ResourceStrings.Lookup(28360));
                        _OBDInterpreter.CloseConnection();
                    }
                }
            }
            else
            {
                Log.Debug(_logTag, "OBDInterpreter instance was null - could not close connections.");
            }

            _OBDInterpreter = null;
            Logger.Close2();
            FileExporter.Flush();
            // A fresh interpreter leaves the service ready for another connection, unlike
            // StopService, which leaves the field null.
            InstantiateOBDInterpreter();
            Log.Debug(_logTag, ResourceStrings.Lookup(28260));
        }

        public void InstantiateOBDInterpreter()
        {
            // Repeated calls keep the existing interpreter, so binding several times does not
            // replace it.
            if (_OBDInterpreter==null)
            {
                _OBDInterpreter = new ObdInterpreter();
                Log.Debug(_logTag, ResourceStrings.Lookup(28249));
            }
        }
    }
}
