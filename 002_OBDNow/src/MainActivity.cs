/*
 * Runs the app's main screen: it builds the toolbar and navigation drawer, opens a drawer position
 * on launch or restores the saved one, and sends menu choices, activity results and permission
 * results to other members of this partial class. The lifecycle callbacks share state through
 * fields. OnCreate picks the drawer position and OnStart loads options and may ask to turn
 * Bluetooth on. OnPostResume applies a held fragment change, and OnDestroy shuts the service down
 * only when the activity is finishing. BluetoothEnabledByApp links the enable request to the
 * Disable calls here, so those calls turn Bluetooth off only if this app turned it on.
 */
using System;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Bluetooth;
using Android.Content.PM;
using Android.Hardware.Usb;
using Android.Graphics;
using Android.Util;
using Android.Locations;
using Android.Preferences;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V4.Graphics.Drawable;
using Microsoft.AppCenter.Analytics;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    [Activity(Label = "OBD Now", MainLauncher = true, Theme = "@style/OBDTheme.Splash", Icon = "@mipmap/ic_launcher_obd")]
    partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Drawer widgets are wired together in OnCreate. DrawerToggle must also be synced in
        /// OnPostCreate and told of configuration changes.
        /// </summary>
        internal DrawerLayout NavigationDrawer;
        internal ActionBarDrawerToggle DrawerToggle;
        internal ListView NavigationList;
        internal InfoListAdapter DrawerAdapter;
        /// <summary>
        /// Holds the menu passed to OnCreateOptionsMenu.
        /// </summary>
        internal IMenu OptionsMenu;

        /// <summary>
        /// Written to the instance state bundle in OnSaveInstanceState and read back in OnCreate.
        /// </summary>
        internal bool ReconnectPending;

        internal string CurrentTitle;

        internal BluetoothAdapter Bluetooth;

        /// <summary>
        /// Request codes for StartActivityForResult. OnActivityResult switches on the same values
        /// 1, 2 and 3.
        /// </summary>
        internal const int RequestEnableBluetooth = 1;
        internal const int RequestPickFile = 2;
        internal const int RequestSettings = 3;

        /// <summary>
        /// Time of day in milliseconds of the last back press. OnBackPressed compares it against
        /// BackPressIntervalMs.
        /// </summary>
        internal double LastBackPressTime;

        /// <summary>
        /// Set in OnActivityResult when Enable succeeds. OnBackPressed and OnDestroy disable
        /// Bluetooth only while this is true.
        /// </summary>
        internal bool BluetoothEnabledByApp;

        internal bool IsRecording, IsSessionActive, IsDemoMode;

        /// <summary>
        /// In OnPrepareOptionsMenu, HideFileItem and HasConnection decide whether the backup item
        /// is hidden.
        /// </summary>
        internal bool HideFileItem;
        internal bool HasConnection;
        internal DateTime LastSeenTime;
        internal int ConnectionRetries;
        internal ConnectionState ConnectionState;
        internal ServerEndpoint ProtocolData;
        internal bool IsConnecting;
        internal string LastDeviceName;
        internal BackgroundType Background;
        private PurchaseRecord ActiveSession;
        private bool ConfigLoaded;
        internal bool IsStarted;
        /// <summary>
        /// IsInForeground is true from OnPostResume until OnPause. FragmentPending makes
        /// OnPostResume call ReplaceFragment with CurrentFragmentName and CurrentFragment.
        /// </summary>
        private bool IsInForeground, FragmentPending;
        private Android.Support.V4.App.Fragment CurrentFragment;
        internal DateTime StartedAt;
        internal bool IsLogging;
        /// <summary>
        /// Enables or disables the share menu item in OnPrepareOptionsMenu.
        /// </summary>
        internal bool FinishRequested;
        internal PackageInfo AppPackageInfo;
        internal ApplicationInfo AppInfo;
        internal PackageManager Packages;
        internal const int StatusIdle = 0;
        internal const int StatusConnecting = 1;
        internal const int StatusConnected = 2;
        internal const int StatusError = 3;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The Activity attribute starts the activity with the splash theme. Switching to the
            // regular theme before base.OnCreate and SetContentView lets the layout inflate with
            // it.
            SetTheme(Resource.Style.OBDTheme);
            App.Current.OBDServiceConnected += OnServiceConnected;
            Log.Debug(LogTag, ResourceStrings.Lookup(30082));
            base.OnCreate(savedInstanceState);
            ConfigureAppCenter();
            Configuration barraconfiguracion = Resources.Configuration;
            Log.Debug(LogTag, ResourceStrings.Lookup(30105) + barraconfiguracion.DensityDpi);
            // Package data is read once into fields. AppLabel then names the folder under external
            // storage.
            Packages = PackageManager;
            AppInfo = Packages.GetApplicationInfo(PackageName, 0);
            AppPackageInfo = Packages.GetPackageInfo(PackageName, 0);
            InstallerPackage = Packages.GetInstallerPackageName(PackageName);
            if (AppInfo != null)
            {
                AppLabel = Packages.GetApplicationLabel(AppInfo);
            }
            Java.IO.File sdb = Android.OS.Environment.ExternalStorageDirectory;
            // ConnectionState2 becomes the external storage root joined with AppLabel. Case 2 of
            // OnActivityResult joins picked file names onto this folder.
            ConnectionState2 = System.IO.Path.Combine(sdb.Path, AppLabel);
            SetContentView(Resource.Layout.MainLayout);
            Android.Support.V7.Widget.Toolbar toolbarcito = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The toolbar is optional in the layout. When it is absent no support action bar is
            // set, and DrawerToggle is built with a null toolbar.
            if (toolbarcito != null)
            {
                SetSupportActionBar(toolbarcito);
                SupportActionBar.Title = Title;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }
            NavigationDrawer = FindViewById<DrawerLayout>(Resource.Id.MainLayout);
            NavigationList = FindViewById<ListView>(Resource.Id.left_drawer);
            // Taps on drawer items go to OnItemClicked. The adapter gets this activity as its
            // context.
            NavigationList.ItemClick += OnItemClicked;
            DrawerAdapter = new InfoListAdapter(this);
            NavigationList.Adapter = DrawerAdapter;
            DrawerToggle = new ActionBarDrawerToggle(this, NavigationDrawer, toolbarcito, Resource.String.drawer_open, Resource.String.drawer_close);
            // Registering the toggle as a drawer listener keeps its icon in step with the drawer
            // opening and closing.
            NavigationDrawer.AddDrawerListener(DrawerToggle);
            Bluetooth = BluetoothAdapter.DefaultAdapter;
            // On recreation, the drawer position and flags are restored and that position is
            // reopened with the saved bundle. On first launch, position 2 opens with no bundle.
            if (savedInstanceState != null)
            {
                ReconnectPending = savedInstanceState.GetBoolean(ResourceStrings.Lookup(30180));
                CurrentPosition = savedInstanceState.GetInt(ResourceStrings.Lookup(30203));
                IsStarted = savedInstanceState.GetBoolean(ResourceStrings.Lookup(30189));
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30154) + IsStarted);
                OnDrawerItemClick(CurrentPosition, savedInstanceState);
            }
            else
            {
                OnDrawerItemClick(2, null);
            }
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // Syncs the toggle icon with the drawer's restored open or closed state once the
            // activity's own restore has finished.
            DrawerToggle.SyncState();
        }



        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_menu, menu);
            OptionsMenu = menu;
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            var item = menu.FindItem(Resource.Id.menu_backup);
            // HideFileItem hides the backup item. Otherwise HasConnection hides it. This method
            // only hides the item and never shows it.
            if (HideFileItem)
                item.SetVisible(false);
            else
            {
                if (HasConnection)
                {
                    item.SetVisible(false);
                }
            }
            item = menu.FindItem(Resource.Id.menu_share);
            // The share item is enabled only while FinishRequested is true.
            item.SetEnabled(FinishRequested);
            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The drawer toggle handles the home button first, so that press opens or closes the
            // drawer instead of reaching the switch.
            if (DrawerToggle.OnOptionsItemSelected(item))
            {
                return true;
            }
            switch(item.ItemId)
            {
                case Resource.Id.menu_settings:
                {
                        Intent prefsi = new Intent(this, typeof(SettingsActivity));
                        // Request code 3 equals RequestSettings, so the result comes back to case
                        // 3 of OnActivityResult.
                        StartActivityForResult(prefsi, 3);
                    }
                        return true;
                // Each remaining item calls one member of this partial class and reports the item
                // as handled.
                case Resource.Id.menu_connect_obd:
                    ShowReport();
                    return true;
                case Resource.Id.menu_disconnect_obd:
                    EnsureFilePermission();
                    return true;
                case Resource.Id.menu_backup:
                    OpenMainScreen();
                    return true;
                case Resource.Id.menu_restore:
                    CheckOfflineData();
                    return true;
                case Resource.Id.menu_gamification:
                    RequestStoragePermission();
                    return true;
                case Resource.Id.menu_share:
                    StartupAsync();
                    return true;
                case Resource.Id.menu_notice:
                    ShowNoticeDialog();
                    return true;
                case Resource.Id.menu_about:
                    ShowHelpDialog();
                    return true;
                case Resource.Id.menu_legal:
                    ShowWarningDialog();
                    return true;
                case Resource.Id.menu_exit:
                        OpenReportScreen();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            IsInForeground = true;
            // A fragment change marked with FragmentPending is applied here, once the activity is
            // back in the foreground.
            if (FragmentPending)
            {
                ReplaceFragment(CurrentFragmentName, CurrentFragment);
            }
            Log.Debug(LogTag, ResourceStrings.Lookup(29998));
        }

        protected override async void OnStart()
        {
            base.OnStart();
            // The Bluetooth check runs only after the options load finishes, so it sees any state
            // that load sets. For Bluetooth or Bluetooth LE with the adapter off, it starts the
            // system enable request, and the answer returns to case 1 of OnActivityResult.
            await App.Current.CargarOpciones(this);
            if ((ConnectionState == ConnectionState.Bluetooth || ConnectionState == ConnectionState.BluetoothLe) && Bluetooth.State != Android.Bluetooth.State.On)
                StartActivityForResult(new Intent(BluetoothAdapter.ActionRequestEnable), RequestEnableBluetooth);
        }

        protected override void OnPause()
        {
            // Interpreter events are unsubscribed only when ScanToolConnectionMonitor reports a
            // connection. IsInForeground is cleared after base.OnPause.
            if (ScanToolConnectionMonitor.CheckConnection())
            {
                UnsubscribeInterpreterEvents();
            }
            base.OnPause();
            IsInForeground = false;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(29985));
            base.OnSaveInstanceState(outState);
            // OnCreate and OnRestoreInstanceState read the same lookup keys, so any key changed
            // here must change there too.
            outState.PutBoolean(ResourceStrings.Lookup(30189), IsStarted);
            outState.PutInt(ResourceStrings.Lookup(30203), CurrentPosition);
            outState.PutBoolean(ResourceStrings.Lookup(30180), ReconnectPending);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // OnCreate reads the same key from the same bundle, so both paths set IsStarted to the
            // saved value.
            IsStarted = savedInstanceState.GetBoolean(ResourceStrings.Lookup(30189));
        }

        public override void OnBackPressed()
        {
            // Back first leaves either of the two tagged fragments for drawer position 6. Next it
            // closes an open drawer, and only after that does it leave the app.
            var fragment = SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(29954));
            if (fragment != null)
            {
                OnDrawerItemClick(6, null);
                return;
            }
            var fragment1 = SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(29976));
            if (fragment1 != null)
            {
                OnDrawerItemClick(6, null);
                return;
            }

            if (NavigationDrawer.IsDrawerOpen(Android.Support.V4.View.GravityCompat.Start))
            {
                NavigationDrawer.CloseDrawer(Android.Support.V4.View.GravityCompat.Start);
            }
            else
            {
                // With IsAutoConnect, leaving takes two presses within BackPressIntervalMs. The
                // time is milliseconds since midnight. A first press at 36000000 shows the toast
                // and stores that time. If BackPressIntervalMs is 2000, a press 1500 later gives a
                // difference that is not greater than 2000, so the app exits.
                if (IsAutoConnect == true)
                {
                    Toast salir = Toast.MakeText(this, ResourceStrings.Lookup(30058), ToastLength.Short);
                    double tiempoactual;
                    DateTime nuevahora;
                    TimeSpan time;

                    nuevahora = DateTime.Now;
                    time = nuevahora.TimeOfDay;
                    tiempoactual = time.TotalMilliseconds;
                    // The time of day restarts at midnight, so a press just after midnight gives a
                    // negative difference and goes straight to the exit path.
                    if (tiempoactual - LastBackPressTime > BackPressIntervalMs)
                    {
                        salir.Show();
                        LastBackPressTime = tiempoactual;
                        return;
                    }
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30065));
                    // Interpreter state is cleared before the task moves to the back and the base
                    // back handling runs.
                    ClearInterpreterState();
                    salir.Cancel();
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29867));
                    this.MoveTaskToBack(true);
                    base.OnBackPressed();
                }
                else
                {
                    // Without auto-connect there is no confirmation. Bluetooth is turned off only
                    // if this app turned it on.
                    if (BluetoothEnabledByApp)
                        Bluetooth.Disable();
                    this.MoveTaskToBack(true);
                    base.OnBackPressed();
                }
            }
        }

        protected override void OnDestroy()
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29836));
            base.OnDestroy();
            // IsFinishing separates a real exit from a destroy that only recreates the activity.
            // The service and Bluetooth are shut down only on a real exit.
            if(IsFinishing)
            {
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29950));
                ShutdownService();
                if (BluetoothEnabledByApp)
                    Bluetooth.Disable();
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // The drawer toggle must hear about configuration changes so its icon matches the new
            // layout.
            DrawerToggle.OnConfigurationChanged(newConfig);
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case 1:
                    if (resultCode == Android.App.Result.Ok)
                    {
                        // When Enable returns true, BluetoothEnabledByApp is set. The confirmation
                        // dialog appears only if the adapter is already On rather than still
                        // TurningOn.
                        if (Bluetooth.Enable())
                        {
                            BluetoothEnabledByApp = true;
                            if (Bluetooth.State != Android.Bluetooth.State.TurningOn)
                            {
                                if (Bluetooth.State == Android.Bluetooth.State.On)
                                {
                                    new MessageDialogFragment2(Resource.String.bluetooth_enabled).Show(SupportFragmentManager, ResourceStrings.Lookup(29738));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only a cancelled enable request shows the not-enabled dialog. Any other
                        // result code that is not Ok shows nothing.
                        if (requestCode == 1 && resultCode == Android.App.Result.Canceled)
                        {
                            new MessageDialogFragment2(Resource.String.bluetooth_not_enabled).Show(SupportFragmentManager, ResourceStrings.Lookup(29738));
                        }

                    }
                    break;
                case 2:
                    if(resultCode == Android.App.Result.Ok)
                    {
                        // The picked name is joined onto ConnectionState2, and the full path goes
                        // to PlaybackActivity. For example, trip.csv becomes that folder plus
                        // trip.csv. A null or empty name does nothing.
                        string obdnowfile = data.GetStringExtra(ResourceStrings.Lookup(15851));
                        if(!string.IsNullOrEmpty(obdnowfile))
                        {
                            var CarpetaArchivo = System.IO.Path.Combine(ConnectionState2, obdnowfile);
                            Intent preintent = new Intent(this, typeof(PlaybackActivity));
                            preintent.PutExtra(ResourceStrings.Lookup(13636), CarpetaArchivo);
                            StartActivity(preintent);
                        }
                    }
                    else
                    {
                        // Cancelling the file picker returns to drawer position 2.
                        if(resultCode == Android.App.Result.Canceled)
                        {
                            OnDrawerItemClick(2, null);
                        }
                    }
                    break;
                case 3:
                    if(resultCode == Android.App.Result.Ok)
                    {
                        // When the settings screen returns Ok with the flag set, ShowConfirmDialog
                        // runs. A missing flag counts as false.
                        if (data.GetBooleanExtra(ResourceStrings.Lookup(7861), false))
                            ShowConfirmDialog();
                    }
                    break;
            }

        }


        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Request codes 0 to 3 each run one follow-up action if the first result is Granted,
            // and show a toast otherwise. An empty grantResults array counts as denied. Any other
            // code goes to the base class.
            switch (requestCode)
            {
                case 0:
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        ShareBundledFile();
                    }
                    else
                    {
                        Toast tostada = Toast.MakeText(this, ResourceStrings.Lookup(3208), ToastLength.Long);
                        tostada.Show();
                    }
                    return;
                case 1:
                    if (requestCode == 1)
                    {
                        if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                        {
                            OpenDeviceActivityForResult();
                        }
                        else
                        {
                            Toast tostada = Toast.MakeText(this, ResourceStrings.Lookup(3208), ToastLength.Long);
                            tostada.Show();
                        }
                    }
                    return;
                case 2:
                    if (requestCode == 2)
                    {
                        if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                        {
                            OpenSettings();
                        }
                        else
                        {
                            Toast tostada = Toast.MakeText(this, ResourceStrings.Lookup(3208), ToastLength.Long);
                            tostada.Show();
                        }
                    }
                    return;
                case 3:
                    if (requestCode == 3)
                    {
                        if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                        {
                            OpenLogActivity();
                        }
                        else
                        {
                            // Code 3 shows a different message from the one codes 0, 1 and 2
                            // share.
                            Toast tostada = Toast.MakeText(this, ResourceStrings.Lookup(29754), ToastLength.Long);
                            tostada.Show();
                        }
                    }
                    return;
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            Log.Debug(LogTag, ResourceStrings.Lookup(29706));
            // Forces a full collection of the managed heap after logging. OnTrimMemory does the
            // same and also logs the trim level.
            System.GC.Collect();
        }

        public override void OnTrimMemory([GeneratedEnum] Android.Content.TrimMemory level)
        {
            base.OnTrimMemory(level);
            Log.Debug(LogTag, ResourceStrings.Lookup(29725) + level);
            System.GC.Collect();
        }
    }
}
