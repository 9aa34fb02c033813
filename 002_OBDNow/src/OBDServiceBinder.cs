/*
 * Links a bound client to OBDService. OBDServiceBinder carries the service reference and a bound
 * flag. OBDServiceConnection receives that binder from Android, marks it bound, makes sure the
 * service has an interpreter and then raises ServiceConnected.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Util;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// This class is used to return the service (instance) when Android calls OBDService.Onbind
    /// </summary>
    public class OBDServiceBinder : Binder
    {
        readonly string _logTag = "OBDServiceBinder";
        protected OBDService obdService;
        public OBDService OBDService { get { return obdService; } }
        bool _isBound;
        public bool IsBound { get { return _isBound; } set { _isBound = value; } }
        public OBDServiceBinder(OBDService obdService)
        {
            Log.Debug(_logTag, ResourceStrings.Lookup(30087));
            this.obdService = obdService;
        }
    }

    public class OBDServiceConnection : Java.Lang.Object, IServiceConnection
    {
        readonly string _logTag = "OBDServiceConnection";
        protected OBDServiceBinder binder;
        public OBDServiceBinder Binder { get { return binder; } set { binder = value; } }

        public OBDServiceConnection(OBDServiceBinder binder)
        {
            Log.Debug(_logTag, ResourceStrings.Lookup(30087));

            // A null binder is ignored here; OnServiceConnected sets the field later.
            if (binder != null)
            {
                this.binder = binder;
            }
        }

        /// <summary>
        /// Starting with an empty handler lets ServiceConnected be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate { };

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // The cast throws if Android passes a binder of another type; the null check below
            // covers only a null service.
            var bndr = (OBDServiceBinder)service;

            if (bndr != null)
            {
                this.binder = bndr;
                this.binder.IsBound = true;
                Log.Debug(_logTag, "OnServiceConnected had new connection and called StartForeground");

                // The interpreter is created before ServiceConnected is raised, so subscribers can
                // use OBDInterpreter at once.
                bndr.OBDService.InstantiateOBDInterpreter();

                Log.Debug(_logTag, "called Service.InstantiateOBDInterpreter");

                ServiceConnected(this, new ServiceConnectedEventArgs() { Binder = service });
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            binder.IsBound = false;
            
            Log.Debug(_logTag, "OBDService OnServiceDisconnected called");
        }
    }
}
