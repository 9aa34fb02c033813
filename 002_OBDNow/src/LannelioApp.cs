/*
 * Holds process-wide state. The constructor publishes the instance in App, OnCreate stores it in
 * appContext, and ObdRecords exposes one shared static FileRecord list that is null until
 * something assigns it.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace com.cynotec.OBDNow
{
    [Application]
    public class LannelioApp : Android.App.Application
    {
        public static LannelioApp App { get; private set; }

        protected readonly string logTag = ResourceStrings.Lookup(30094);
        private static List<FileRecord> assetCollection;
        internal static List<FileRecord> ObdRecords { get { return assetCollection; } set { assetCollection = value; } }
        internal static Context appContext;
        /// <summary>
        /// Android calls this JNI-handle constructor when it creates the managed peer, so App is
        /// set before OnCreate runs.
        /// </summary>
        public LannelioApp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Log.Verbose(logTag, ResourceStrings.Lookup(30087));
            LannelioApp.App = this;
        }


        public override void OnCreate()
        {
            Log.Verbose(logTag, ResourceStrings.Lookup(30082));
            base.OnCreate();
            appContext = this;
        }
    }
}
