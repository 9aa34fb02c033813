/*
 * Hosts a full-screen gauge dashboard. It reads gauge and fuel settings from the default shared
 * preferences, picks the ECU entries to poll from the OBD interpreter's sessions, and shows OBD
 * and sensor gauge pages in a view pager. OnCreate fills the instance fields and the static
 * SelectedEcus and ecuIds, which ApplyInterpreterSettings later uses with fuelCalculationMethod to
 * configure the connected interpreter once and hand the ids to MainActivity. OnActivityCreated
 * hides the system bars and recolors the window, and OnDestroy restores the saved UI visibility,
 * background and action bar.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Microsoft.AppCenter.Analytics;
using SkiaSharp;
using SkiaSharp.Views.Android;
using System;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class GaugeSettingsFragment : Android.Support.V4.App.Fragment
    {
        #region Static Fields

        /// <summary>
        /// Set by Create and shared by all instances, so Background reports the type passed to the
        /// most recent Create call, not a value held per fragment.
        /// </summary>
        private static BackgroundType background;

        #endregion Static Fields

        #region Fields

        private Android.Views.View decorView;
        private SKColor backgroundColor;

        private readonly string logTag = "";

        private ViewPager viewPager;
        private SavedStatePagerAdapter pagerAdapter;
        /// <summary>
        /// System UI visibility captured by EnterFullScreen before it changes the flags; OnDestroy
        /// writes this value back to the decor view.
        /// </summary>
        private int savedUiVisibility;

        /// <summary>
        /// Backed by the pref_gauge_num_color preference; while true, the prompt dialog opens on
        /// every resume.
        /// </summary>
        private bool showPrompt;
        private bool keepScreenOn;
        /// <summary>
        /// Guards ApplyInterpreterSettings so its resets run once. It is kept across recreation
        /// under the ocurto bundle key and copied to the pref_ten_seconds_rule preference on stop.
        /// </summary>
        private bool interpreterSettingsApplied;
        private GaugeAnimationSpeed animationSpeed;
        private FuelConsumptionCalculationMethod fuelCalculationMethod;
        /// <summary>
        /// Prefix and suffix stay null unless the location setting splits at a comma in OnCreate.
        /// </summary>
        private string prefix;
        private string suffix;

        #endregion Fields

        #region Properties

        public static BackgroundType Background
        {
            get
            {
                return GaugeSettingsFragment.background;
            }
        }

        internal EcuCollection SourceEcus { get; set; }
        /// <summary>
        /// Static selection rebuilt each time OnCreate runs; it becomes an empty collection when
        /// there is no source session to pick from.
        /// </summary>
        internal static EcuCollection SelectedEcus = null;
        internal EcuCollection PendingEcus { get; set; }

        /// <summary>
        /// Holds the PidId of each SelectedEcus entry in the same order. It is left unchanged when
        /// the selection is empty, so it can still hold ids from an earlier instance.
        /// </summary>
        private static byte[] ecuIds { get; set; } = null;
        public static byte[] EcuIds
        {
            get
            {
                return GaugeSettingsFragment.ecuIds;
            }
        }

        public GaugeAnimationSpeed AnimationSpeed
        {
            get
            {
                return this.animationSpeed;
            }
        }

        public FuelConsumptionCalculationMethod FuelCalculationMethod
        {
            get
            {
                return this.fuelCalculationMethod;
            }
        }

        public string Prefix
        {
            get
            {
                return this.prefix;
            }
        }

        public string Suffix
        {
            get
            {
                return this.suffix;
            }
        }

        #endregion Properties

        #region Constructors

        public GaugeSettingsFragment() : base()
        {
        }

        #endregion Constructors

        #region Factory Methods

        /// <summary>
        /// The background type is stored statically rather than in fragment arguments, so a
        /// fragment the system recreates uses whatever was passed to the latest Create.
        /// </summary>
        internal static GaugeSettingsFragment Create(BackgroundType backgroundType)
        {
            var result = new GaugeSettingsFragment();
            GaugeSettingsFragment.background = backgroundType;

            return result;
        }

        #endregion Factory Methods

        #region Event Handlers

        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            var position = e.Position;
        }

        #endregion Event Handlers

        #region Lifecycle Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(base.Activity);

            string speedSetting = sharedPreferences.GetString("pref_gaugeanimationspeed", "Medium");
            string fuelMethodSetting = sharedPreferences.GetString("pref_fuel_consumption_calculation_method", "Medium");
            this.showPrompt = sharedPreferences.GetBoolean("pref_gauge_num_color", true);

            this.keepScreenOn = sharedPreferences.GetBoolean("pref_keep_screen_on", true);

            // This value is split further down into prefix and suffix at its first comma.
            string locationSetting = sharedPreferences.GetString(ResourceStrings.Lookup(15809), string.Empty);

            // A value matching none of the branches leaves animationSpeed at its enum default.
            string speed = null;
            speed = speedSetting;
            if (speed == ResourceStrings.Lookup(13310))
            {
                this.animationSpeed = GaugeAnimationSpeed.Slow;
            }
            else if (speed == "Medium")
            {
                this.animationSpeed = GaugeAnimationSpeed.Slow;
            }
            else if (speed == ResourceStrings.Lookup(13263))
            {
                this.animationSpeed = GaugeAnimationSpeed.Fast;
            }

            string fuelMethod = null;
            fuelMethod = fuelMethodSetting;
            // As with the speed setting, an unmatched value leaves fuelCalculationMethod at its
            // enum default, which ApplyInterpreterSettings then casts into the interpreter's
            // FuelMode unless it is None.
            if (fuelMethod == ResourceStrings.Lookup(13934))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.None;
            }
            else if (fuelMethod == ResourceStrings.Lookup(13310))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.MAF;
            }
            else if (fuelMethod == ResourceStrings.Lookup(13263))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.MAP;
            }
            else if (fuelMethod == ResourceStrings.Lookup(15714))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.FuelRate0x5E;
            }
            else if (fuelMethod == ResourceStrings.Lookup(15712))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.MAP87;
            }
            else if (fuelMethod == ResourceStrings.Lookup(15742))
            {
                this.fuelCalculationMethod = FuelConsumptionCalculationMethod.FuelRate0x9D;
            }

            // Splits at the first comma: "ab,cd" gives prefix "ab" and suffix "cd", and "a,b,c"
            // gives "a" and "b,c". A leading comma gives separator 0, so ",x" is skipped and both
            // fields stay null.
            if (!string.IsNullOrEmpty(locationSetting) && locationSetting.Contains(","))
            {
                var separator = locationSetting.IndexOf(",");
                if (separator > 0)
                {
                    this.prefix = locationSetting.Substring(0, separator);
                    this.suffix = locationSetting.Substring(separator + 1);
                }
            }

            // OnDestroy clears this flag only when keepScreenOn is still true, which pairs it with
            // this add.
            if (this.keepScreenOn)
            {
                ((Android.App.Activity)base.Activity).Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }

            TrackLicenseEvent();

            // ReplySession is first replaced by its filtered copy, so the interpreter keeps only
            // supported or read-only entries. If that leaves it empty, ActiveSession is used as
            // the source instead. With neither populated, SourceEcus stays null and the selection
            // below comes back empty.
            if (App.Current.OBDService.OBDInterpreter != null)
            {
                if (App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
                {
                    this.PendingEcus = FilterEcus(App.Current.OBDService.OBDInterpreter.ReplySession);
                    App.Current.OBDService.OBDInterpreter.ReplySession = this.PendingEcus;
                }

                if (App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
                {
                    this.SourceEcus = App.Current.OBDService.OBDInterpreter.ReplySession;
                }
                else if (App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
                {
                    this.SourceEcus = App.Current.OBDService.OBDInterpreter.ActiveSession;
                }

                // SelectSupportedEcus already assigns SelectedEcus itself, so this assignment
                // stores the same instance it returned.
                GaugeSettingsFragment.SelectedEcus = SelectSupportedEcus(this.SourceEcus);
                if (GaugeSettingsFragment.SelectedEcus != null && GaugeSettingsFragment.SelectedEcus.Count > 0)
                {
                    // For example, a selection of three entries yields a three-byte ecuIds holding
                    // their PidId values in selection order.
                    GaugeSettingsFragment.ecuIds = new byte[GaugeSettingsFragment.SelectedEcus.Count];

                    for (int index = 0; index < GaugeSettingsFragment.SelectedEcus.Count; index++)
                    {
                        GaugeSettingsFragment.ecuIds[index] = GaugeSettingsFragment.SelectedEcus[index].PidId;
                    }
                }
            }
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.dashboard_view_switcher, container, false);
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var pager = view.FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.interpretedViews);
            this.viewPager = pager;

            // The pages are nested fragments, so they go through ChildFragmentManager. Page 0
            // holds the OBD gauges and page 1 the sensor gauges, and the pager opens on page 0.
            this.pagerAdapter = new SavedStatePagerAdapter(base.ChildFragmentManager);
            this.pagerAdapter.AddFragment(ObdGaugeFragment.CreateInstance(1));
            this.pagerAdapter.AddFragment(SensorGaugeFragment.Create(1));
            this.viewPager.Adapter = this.pagerAdapter;
            // With only two pages, a limit of 1 keeps both pages alive while either one is shown.
            this.viewPager.OffscreenPageLimit = 1;
            this.viewPager.CurrentItem = 0;
            this.viewPager.PageSelected += OnPageSelected;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // decorView must be set before EnterFullScreen runs, because it writes the new flags
            // through this field.
            this.decorView = ((Android.App.Activity)base.Activity).Window.DecorView;

            this.backgroundColor = SKColor.Parse("#2D2626");

            this.decorView.SetBackgroundColor(this.backgroundColor.ToColor());

            EnterFullScreen();
        }

        public override void OnResume()
        {
            base.OnResume();

            (base.Activity as MainActivity).SupportActionBar.Hide();

            // The dialog's checkbox, read in DismissPromptDialog, is what turns this prompt off
            // for later resumes.
            if (this.showPrompt)
            {
                ShowPromptDialog();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();

            // The flag is written only while the interpreter is connected; otherwise the stored
            // preference keeps its earlier value.
            if (App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected)
            {
                var editor = PreferenceManager.GetDefaultSharedPreferences(base.Activity).Edit();
                editor.PutBoolean("pref_ten_seconds_rule", this.interpreterSettingsApplied);
                editor.Commit();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Relies on decorView and savedUiVisibility having been set by OnActivityCreated and
            // EnterFullScreen.
            this.decorView.SystemUiVisibility = (StatusBarVisibility)this.savedUiVisibility;

            // Replaces the dashboard color set in OnActivityCreated with the content-area color.
            this.backgroundColor = SKColor.Parse(base.Resources.GetString(Resource.Color.content_area));

            this.decorView.SetBackgroundColor(this.backgroundColor.ToColor());

            ((MainActivity)base.Activity).SupportActionBar.Show();

            if (this.keepScreenOn == true)
            {
                ((Android.App.Activity)base.Activity).Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        #endregion Lifecycle Methods

        #region State Methods

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // This key is read back in OnViewStateRestored, so a recreated fragment does not
            // repeat ApplyInterpreterSettings.
            outState.PutBoolean("ocurto", this.interpreterSettingsApplied);
            Log.Verbose(this.logTag, "isOCURTO Save: " + this.interpreterSettingsApplied.ToString());
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            Bundle bundle = savedInstanceState;
            base.OnViewStateRestored(bundle);

            if (savedInstanceState != null)
            {
                // On a first creation the bundle is null and the flag keeps its default of false.
                this.interpreterSettingsApplied = savedInstanceState.GetBoolean("ocurto");
            }
        }

        #endregion State Methods

        #region OCURTO Methods

        public void ApplyInterpreterSettings()
        {
            // Nothing happens until the interpreter is connected and ecuIds is non-empty. The flag
            // becomes true only after the ids are sent, so a call made too early can simply be
            // repeated later.
            if (this.interpreterSettingsApplied == false)
            {
                if (App.Current.OBDService.OBDInterpreter.IsConnected == true)
                {
                    if (GaugeSettingsFragment.ecuIds != null && GaugeSettingsFragment.ecuIds.Length > 0)
                    {
                        if (this.fuelCalculationMethod != FuelConsumptionCalculationMethod.None)
                        {
                            // The enum is cast by its underlying numeric value. None skips the
                            // assignment, leaving the interpreter's current FuelMode in place.
                            App.Current.OBDService.OBDInterpreter.FuelMode = (com.cynotec.OBDIIAndroid.AdapterState)this.fuelCalculationMethod;
                        }

                        // These static counters are reset before the ids are handed to
                        // MainActivity.OnDataReceived.
                        FuelRateMafEventArgs.Reset();

                        AdapterVersionArgs.ResetStatics();
                        FuelEventArgs.ResetStatistics();
                        FuelRate5EEventArgs.ResetStatics();
                        (base.Activity as MainActivity).OnDataReceived(GaugeSettingsFragment.ecuIds);

                        this.interpreterSettingsApplied = true;
                    }
                }
            }
        }

        #endregion OCURTO Methods

        #region Private Methods

        private void EnterFullScreen()
        {
            // The current flags are saved before any change so that OnDestroy can restore them
            // exactly.
            StatusBarVisibility statusBarVisibility = ((Android.App.Activity)base.Activity).Window.DecorView.SystemUiVisibility;

            this.savedUiVisibility = (int)statusBarVisibility;  // storing for later 'restore' call

            int uiOptions = this.savedUiVisibility;

            // Which flags are applied depends on the SDK level: JellyBean adds the four layout and
            // hide flags, and JellyBeanMr2 adds the sticky immersive flag. The combined value is
            // written to decorView at the end.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean)
            {
                uiOptions ^= (int)SystemUiFlags.HideNavigation;  // hide nav bar
                uiOptions ^= (int)SystemUiFlags.Fullscreen;  // hide status bar
                uiOptions ^= (int)SystemUiFlags.LayoutFullscreen;
                uiOptions ^= (int)SystemUiFlags.LayoutStable;
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2)
            {
                uiOptions ^= (int)SystemUiFlags.ImmersiveSticky;
            }

            this.decorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
        }

        /// <summary>
        /// Builds a new collection and keeps the input order. For example, four entries of which
        /// two are supported and one is read-only give three entries back, and the input collection
        /// is not modified.
        /// </summary>
        private EcuCollection FilterEcus(EcuCollection ecus)
        {
            var result = new EcuCollection();

            for (int index = 0; index < ecus.Count; index++)
            {
                if (ecus[index].IsSupported || ecus[index].IsReadOnly)
                {
                    result.Add(ecus[index]);
                }
            }

            return result;
        }

        /// <summary>
        /// The result follows the order of pidList, not of ecus, and holds at most one entry per
        /// listed id. Ids that ecus lacks are skipped. A null or empty input gives an empty
        /// collection.
        /// </summary>
        private EcuCollection SelectSupportedEcus(EcuCollection ecus)
        {
            var pidList = new byte[] { 0x04, 0x06, 0x07, 0x08, 0x09, 0x0B,
                0x0C, 0x0D, 0x0F, 0x10, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x24, 0x25,
                0x26, 0x27, 0x28, 0x29, 0x2A, 0x2B, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3A, 0x3B,
                0x43, 0x44, 0x4F, 0x5E, 0x68, 0x87 };

            GaugeSettingsFragment.SelectedEcus = new EcuCollection();

            if (ecus != null && ecus.Count > 0)
            {
                for (int pidIndex = 0; pidIndex < pidList.Length; pidIndex++)
                {
                    // FindIndex looks up an entry by id and returns -1 when ecus has none.
                    int index = ecus.FindIndex(pidList[pidIndex]);
                    if (index != -1)
                    {
                        GaugeSettingsFragment.SelectedEcus.Add(ecus[index]);
                    }
                }
            }

            return GaugeSettingsFragment.SelectedEcus;
        }

        internal void ShowPromptDialog()
        {
            // The dialog is not cancelable, so a back press or an outside touch does not close it.
            // The introPage tag is how DismissPromptDialog finds it again.
            var dialog = CallbackCheckBoxDialogFragment.Create2(this);
            dialog.Cancelable = false;
            dialog.Show(this.Activity.SupportFragmentManager, "introPage");
        }

        internal void DismissPromptDialog()
        {
            var dialog = (CallbackCheckBoxDialogFragment)this.Activity.SupportFragmentManager.FindFragmentByTag("introPage");

            if (dialog != null)
            {
                if (dialog.Dialog.IsShowing)
                {
                    // A checked box turns showPrompt off, and the new value is stored under the
                    // same key OnCreate reads, so the prompt stays off on later visits.
                    this.showPrompt = (dialog.CheckBox.Checked == true) ? false : true;
                    dialog.Dismiss();

                    var editor = PreferenceManager.GetDefaultSharedPreferences(base.Activity).Edit();
                    editor.PutBoolean("pref_gauge_num_color", this.showPrompt);
                    editor.Commit();
                }
            }
        }

        private void TrackLicenseEvent()
        {
            MainActivity activity = ((MainActivity)base.Activity);
            // Settings are loaded and the event sent only when analytics is enabled in
            // MainActivity.
            if (activity.AnalyticsEnabled)
            {
                SettingsStore.LoadSettings();

                // A null or empty stored value is replaced by a fixed fallback string before it is
                // sent as the License property.
                var license = string.IsNullOrEmpty(SettingsStore.SavedSecret) ? "oG" : SettingsStore.SavedSecret;
                var properties = new Dictionary<string, string>{
                    {"License", license}
                };

                Analytics.TrackEvent("CheckOCURTOactivities", properties);
            }
        }

        #endregion Private Methods
    }
}
