/*
 * Hosts a swipeable panel of gauge pages in a ViewPager, reads its display settings from shared
 * preferences, and narrows the interpreter's ECU session to entries matching a fixed table of
 * PIDs. OnCreate reads the preferences and builds the static filteredEcus and myMessageID, which
 * other code reads through the static ThemeType and EcuIds properties. OnViewCreated fills the
 * pager according to the gauge count, and OnActivityCreated colors the decor view and toggles its
 * system UI flags, which OnDestroy puts back. The theme and ECU data are static, so every instance
 * shares them, and CreateWithTheme has to run before OnActivityCreated reads the theme.
 * dontPostAgain survives recreation through the saved-state bundle and is written to preferences
 * when the fragment stops while connected.
 */
using Microsoft.AppCenter.Analytics;
using com.cynotec.OBDIIAndroid;
using SkiaSharp;
using SkiaSharp.Views.Android;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Support.V4.App;
using Android.Util;
using StatusBarVisibility = Android.Views.StatusBarVisibility;
using Android.Preferences;
using Android.Widget;


namespace com.cynotec.OBDNow
{
    class GaugeFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Log tag used by OnPause and OnSaveInstanceState.
        /// </summary>
        private readonly string TAG = "GaugePanelFragment";
        /// <summary>
        /// The background type passed to the factory method.
        /// </summary>
        static BackgroundType back;

        /// <summary>
        /// The activity's decor view, whose background and system UI visibility we change.
        /// </summary>
        View statusBarView;

        /// <summary>
        /// The actual background color we want to apply to our view.
        /// </summary>
        SKColor bg;

        /// <summary>
        /// The view pager.
        /// </summary>
        private ViewPager viewPager;

        /// <summary>
        /// The pager adapter.
        /// </summary>
        private SavedStatePagerAdapter adapter;

        /// <summary>
        /// Holds the original system visibility when we hide our status bar.
        /// </summary>
        int originalStatusBarVisibility;

        /// <summary>
        /// The ECUs reported by the interpreter.
        /// </summary>
        internal EcuCollection ecus;

        /// <summary>
        /// The ECUs that report one of the supported PIDs.
        /// </summary>
        internal static EcuCollection filteredEcus;

        /// <summary>
        /// The ECUs that are loggable or postable.
        /// </summary>
        internal EcuCollection selectedEcus;

        /// <summary>
        /// The ID bytes of the filtered ECUs.
        /// </summary>
        static byte[] myMessageID;

        /// <summary>
        /// Set to show the confirmation dialog when the fragment resumes.
        /// </summary>
        private bool showDialog = false;

        /// <summary>
        /// True to keep the screen on while the gauges are shown.
        /// </summary>
        private bool keepScreenOn = false;

        /// <summary>
        /// Set once the ECU IDs have been passed on, so they are not passed again.
        /// </summary>
        private bool dontPostAgain = false;
        /// <summary>
        /// Reads the static field set by the latest CreateWithTheme call, so all instances report
        /// the same theme.
        /// </summary>
        public static BackgroundType ThemeType => back;

        /// <summary>
        /// Returns the ID bytes of the filtered ECUs.
        /// </summary>
        public static byte[] EcuIds => myMessageID;

        /// <summary>
        /// The number of gauges to show.
        /// </summary>
        private GaugeNumber numGauges;

        /// <summary>
        /// The animation speed of the gauges.
        /// </summary>
        private GaugeAnimationSpeed speed;

        /// <summary>
        /// The type of numeric value to display below the gauge.
        /// </summary>
        private CircularGaugeDisplayDigitalValue digitalNumber;

        /// <summary>
        /// The number of gauges to show.
        /// </summary>
        public GaugeNumber GaugeCount => numGauges;

        /// <summary>
        /// Return the animation speed of the gauges.
        /// </summary>
        public GaugeAnimationSpeed AnimationSpeed => speed;

        /// <summary>
        /// The type of numeric value to display below the gauge.
        /// </summary>
        public CircularGaugeDisplayDigitalValue DigitalValueMode => digitalNumber;

        /// <summary>
        /// Stores the theme in a static field rather than in the fragment's arguments, so a later
        /// call also changes the theme that any existing instance reads in OnActivityCreated.
        /// </summary>
        internal static GaugeFragment CreateWithTheme(BackgroundType bt)
        {
            var fragment = new GaugeFragment();
            back = bt;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var prefs = PreferenceManager.GetDefaultSharedPreferences(Activity);
            // Defaults to true, so the confirmation dialog appears until DismissDialog stores
            // false under this same key.
            showDialog = prefs.GetBoolean(ResourceStrings.Lookup(13233), true);
            keepScreenOn = prefs.GetBoolean("pref_keep_screen_on", true);
            // The default is the same lookup as the Four branch, so a missing preference gives
            // four gauges; a stored string matching none of the three branches leaves numGauges at
            // the enum's default value.
            string numg = prefs.GetString("pref_numberofgauges", ResourceStrings.Lookup(13310));
            if (numg == ResourceStrings.Lookup(13934))
            {
                numGauges = GaugeNumber.Two;
            }
            else if (numg == ResourceStrings.Lookup(13310))
            {
                numGauges = GaugeNumber.Four;
            }
            else if (numg == ResourceStrings.Lookup(13263))
            {
                numGauges = GaugeNumber.Six;
            }
            // Uses the same three lookup strings as the gauge count, mapped to None, Slow and
            // Fast, so a missing preference gives Slow.
            string numspeed = prefs.GetString("pref_gaugeanimationspeed", ResourceStrings.Lookup(13310));
            if (numspeed == ResourceStrings.Lookup(13934))
            {
                speed = GaugeAnimationSpeed.None;
            }
            else if (numspeed == ResourceStrings.Lookup(13310))
            {
                speed = GaugeAnimationSpeed.Slow;
            }
            else if (numspeed == ResourceStrings.Lookup(13263))
            {
                speed = GaugeAnimationSpeed.Fast;
            }
            // The flag added here is cleared in OnDestroy, which checks the same keepScreenOn
            // value.
            if (keepScreenOn)
            {
                Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }

            bool dv = prefs.GetBoolean("pref_gaugedigitalvalue", false);
            digitalNumber = dv ? CircularGaugeDisplayDigitalValue.Value : CircularGaugeDisplayDigitalValue.None;
            // Runs before the interpreter check, so the event is tracked even when there is no
            // interpreter.
            Analytics();
            // Without an interpreter, ecus stays unset and the static filteredEcus and myMessageID
            // keep whatever an earlier instance stored.
            if (App.Current.OBDService.OBDInterpreter == null)
            {
                return;
            }
            if ((App.Current.OBDService.OBDInterpreter.ReplySession != null) && (App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0))
            {
                // Replaces the interpreter's ReplySession with only the flagged entries; if none
                // are flagged it becomes empty and the next check falls back to ActiveSession.
                selectedEcus = GetValidLoggingData(App.Current.OBDService.OBDInterpreter.ReplySession);
                App.Current.OBDService.OBDInterpreter.ReplySession = selectedEcus;
            }
            if ((App.Current.OBDService.OBDInterpreter.ReplySession != null) && (App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0))
            {
                ecus = App.Current.OBDService.OBDInterpreter.ReplySession;
            }
            else if ((App.Current.OBDService.OBDInterpreter.ActiveSession != null) && (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0))
            {
                ecus = App.Current.OBDService.OBDInterpreter.ActiveSession;
            }
            // If neither session has entries, ecus is null here and GetValidMyEcuList returns an
            // empty collection. That method also assigns the static field itself.
            filteredEcus = GetValidMyEcuList(ecus);
            if (filteredEcus == null)
            {
                return;
            }
            if (filteredEcus.Count <= 0)
            {
                return;
            }
            // One byte per filtered ECU, cut down from PidId, in the order of the supported-PID
            // table; with two matches the array has length 2.
            myMessageID = new byte[filteredEcus.Count];
            for (int i = 0; i < filteredEcus.Count; i++)
            {
                myMessageID[i] = (byte)filteredEcus[i].PidId;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            return inflater.Inflate(Resource.Layout.fragment_gaugepanel, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            adapter = new SavedStatePagerAdapter(ChildFragmentManager);
            // Two gauges per page gives twelve pages, four gives six and six gives four. Each page
            // factory gets its 1-based position, and a value matching no case leaves the adapter
            // empty.
            switch (numGauges)
            {
                case GaugeNumber.Two:
                    adapter.AddFragment(DashboardFragment.NewInstance(1));
                    adapter.AddFragment(GaugeDashboardFragment.Create(2));
                    adapter.AddFragment(GaugeDashboardFragment2.CreateInstance(3));
                    adapter.AddFragment(GaugeFragment7.NewInstance(4));
                    adapter.AddFragment(GaugeFragment8.NewInstance(5));
                    adapter.AddFragment(GaugeFragment9.Create(6));
                    adapter.AddFragment(GaugePageFragment.Create(7));
                    adapter.AddFragment(GaugeFragment10.Create(8));
                    adapter.AddFragment(GaugeFragment11.CreateForPosition(9));
                    adapter.AddFragment(GaugeFragment4.NewInstance(10));
                    adapter.AddFragment(GaugeFragment5.Create(11));
                    adapter.AddFragment(GaugeFragment6.Create(12));
                    break;
                case GaugeNumber.Four:
                    adapter.AddFragment(DashboardFragment.NewInstance(1));
                    adapter.AddFragment(GaugeDashboardFragment.Create(2));
                    adapter.AddFragment(GaugeDashboardFragment2.CreateInstance(3));
                    adapter.AddFragment(GaugeFragment7.NewInstance(4));
                    adapter.AddFragment(GaugeFragment8.NewInstance(5));
                    adapter.AddFragment(GaugeFragment9.Create(6));
                    break;
                case GaugeNumber.Six:
                    adapter.AddFragment(DashboardFragment.NewInstance(1));
                    adapter.AddFragment(GaugeDashboardFragment.Create(2));
                    adapter.AddFragment(GaugeDashboardFragment2.CreateInstance(3));
                    adapter.AddFragment(GaugeFragment7.NewInstance(4));
                    break;
            }
            viewPager.Adapter = adapter;
            // Keeps only the pages next to the current one alive off screen.
            viewPager.OffscreenPageLimit = 1;
            viewPager.CurrentItem = 0;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The decor view is stored before SetSystemBarTranslucent writes to it, and OnDestroy
            // uses it again to undo the changes.
            statusBarView = Activity.Window.DecorView;
            if (back == BackgroundType.CarbonFibre)
            {
                // Carbon fibre uses a transparent bg and a drawable behind it; the other themes
                // paint a solid color. A theme matching no branch leaves bg and the background
                // unchanged.
                bg = SKColors.Transparent;
                var statusBar = ContextCompat.GetDrawable(Activity, Resource.Drawable.grey_panel_background_primary);
                statusBarView.Background = statusBar;
            }
            else if (back == BackgroundType.Dark)
            {
                bg = SKColor.Parse("#FF636363");
                statusBarView.SetBackgroundColor(bg.ToColor());
            }
            else if (back == BackgroundType.Light)
            {
                // The resource string has to be parseable by SKColor.Parse; OnDestroy restores the
                // same color.
                bg = SKColor.Parse(Resources.GetString(Resource.String.background_color));
                statusBarView.SetBackgroundColor(bg.ToColor());
            }
            SetSystemBarTranslucent();
        }

        public override void OnStop()
        {
            base.OnStop();
            // Writes only when an interpreter exists and is connected; otherwise the stored
            // preference keeps its old value.
            if (App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected)
            {
                var postIndefinitelyChange = PreferenceManager.GetDefaultSharedPreferences(Activity).Edit();
                postIndefinitelyChange.PutBoolean("pref_post_detebase_error", dontPostAgain);
                postIndefinitelyChange.Commit();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (keepScreenOn)
            {
                Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
            // Restores the visibility captured in SetSystemBarTranslucent before its flags were
            // toggled.
            statusBarView.SystemUiVisibility = (StatusBarVisibility)originalStatusBarVisibility;
            // Resets the decor background to the resource color whatever the theme was, then shows
            // the action bar that OnResume hid.
            bg = SKColor.Parse(Resources.GetString(Resource.String.background_color));
            statusBarView.SetBackgroundColor(bg.ToColor());
            ((MainActivity)Activity).SupportActionBar.Show();
        }

        public override void OnDetach()
        {
            base.OnDetach();
        }

        public override void OnResume()
        {
            base.OnResume();
            ((MainActivity)Activity).SupportActionBar.Hide();
            // Shown on every resume for as long as showDialog stays true.
            if (showDialog)
            {
                ShowDialog();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(TAG, ResourceStrings.Lookup(13108));
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Same key that OnViewStateRestored reads, so a recreated fragment keeps the once-only
            // guard of SaveEcuIds.
            outState.PutBoolean(ResourceStrings.Lookup(13175), dontPostAgain);
            Log.Verbose(TAG, ResourceStrings.Lookup(13068) + dontPostAgain.ToString());
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            if (savedInstanceState != null)
            {
                // Only a real saved state overwrites the flag; a fresh fragment keeps false.
                dontPostAgain = savedInstanceState.GetBoolean(ResourceStrings.Lookup(13175));
            }
        }

        /// <summary>
        /// Passes the ECU IDs to the activity once, while the interpreter is in its error state.
        /// </summary>
        public void SaveEcuIds()
        {
            // The guards run in order: already posted, not connected, no IDs. The flag is set only
            // after OnDataReceived returns, so a throwing call leaves it unset.
            if (dontPostAgain)
            {
                return;
            }
            if (!App.Current.OBDService.OBDInterpreter.IsConnected)
            {
                return;
            }
            if (myMessageID == null || myMessageID.Length == 0)
            {
                return;
            }
            ((MainActivity)Activity).OnDataReceived(myMessageID);
            dontPostAgain = true;
        }

        private void SetSystemBarTranslucent()
        {
            // We want to remember what our original system visibility was
            // so we can set it back later.
            originalStatusBarVisibility = (int)Activity.Window.DecorView.SystemUiVisibility;
            // XOR toggles rather than sets, so a flag already present in the original visibility
            // is cleared; if Fullscreen was already on, the result has it off.
            var useTheseFlags = originalStatusBarVisibility;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean)
            {
                useTheseFlags ^= (int)SystemUiFlags.HideNavigation;
                useTheseFlags ^= (int)SystemUiFlags.Fullscreen;
                useTheseFlags ^= (int)SystemUiFlags.LayoutFullscreen;
                useTheseFlags ^= (int)SystemUiFlags.LayoutStable;
            }

            // ImmersiveSticky is toggled only from JellyBeanMr2 upward, in addition to the four
            // flags above.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2)
            {
                useTheseFlags ^= (int)SystemUiFlags.ImmersiveSticky;
            }

            // Set the visibility of the decor view.
            statusBarView.SystemUiVisibility = (StatusBarVisibility)useTheseFlags;
        }

        /// <summary>
        /// Returns the ECUs that have either of the two flags set.
        /// </summary>
        /// <param name="ecu">ecu</param>
        /// <returns>EcuCollection</returns>
        private EcuCollection GetValidLoggingData(EcuCollection ecu)
        {
            EcuCollection loggeableList = new EcuCollection();
            for (int i = 0; i < ecu.Count; i++)
            {
                // An entry is kept when IsSupported or IsReadOnly is true and dropped only when
                // both are false; IsSupported false and IsReadOnly true keeps it.
                bool isNotLoggeable = ecu[i].IsSupported;
                bool isPostable = ecu[i].IsReadOnly;
                if (!isNotLoggeable && !isPostable)
                {
                    continue;
                }

                loggeableList.Add(ecu[i]);
            }

            return loggeableList;
        }

        internal void ShowDialog()
        {
            // Made non-cancelable so back or an outside tap cannot close it; it goes away through
            // dismissal such as DismissDialog.
            CheckboxConfirmDialog dialog = CheckboxConfirmDialog.Create3(this);
            dialog.Cancelable = false;
            // DismissDialog finds the dialog again through this tag.
            dialog.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(13122));
        }

        internal void DismissDialog()
        {
            var dialog = (CheckboxConfirmDialog)Activity.SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(13122));
            if (dialog == null)
            {
                return;
            }
            // Returns early when the dialog is missing or already hidden, leaving showDialog and
            // the stored preference unchanged.
            if (!dialog.Dialog.IsShowing)
            {
                return;
            }
            // A checked box makes showDialog false and saves it under the key OnCreate reads, so
            // later fragments skip the dialog.
            showDialog = !dialog.CheckBox.Checked;
            dialog.Dismiss();
            var showDialogChange = PreferenceManager.GetDefaultSharedPreferences(Activity).Edit();
            showDialogChange.PutBoolean(ResourceStrings.Lookup(13233), showDialog);
            showDialogChange.Commit();
        }

        private void Analytics()
        {
            if (!((MainActivity)Activity).AnalyticsEnabled)
            {
                return;
            }
            SettingsStore.LoadSettings();
            // LoadSettings runs before SavedSecret is read; a null or empty value is reported as
            // "4".
            string numOfGauges = string.IsNullOrEmpty(SettingsStore.SavedSecret) ? "4" : SettingsStore.SavedSecret;
            var props = new Dictionary<string, string>
            {
                { "Number Of Gauges", numOfGauges },
                { "Gauge Animation Speed", numGauges.ToString() }
            };
            // Sends one App Center event per creation, carrying both properties in the dictionary
            // above.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(@"Live Data: Number Of Gauges", props);
        }

        /// <summary>
        /// Returns the ECUs that report one of the supported PIDs.
        /// </summary>
        private EcuCollection GetValidMyEcuList(EcuCollection logPIDList)
        {
            // Fixed PID table; the loop walks this table, so the result follows its order and each
            // entry adds at most the element at the index FindIndex returns, where -1 means no
            // match.
            byte[] supportedPids = new byte[] { 4, 5, 10, 11, 12, 13, 14, 15, 16, 17, 34, 35, 47, 51, 60, 61, 62, 63, 66, 70, 92, 97, 98, 112 };
            // Replaces the shared static collection even when the input turns out to be null or
            // empty.
            filteredEcus = new EcuCollection();
            if (logPIDList == null)
            {
                return filteredEcus;
            }
            if (logPIDList.Count <= 0)
            {
                return filteredEcus;
            }
            for (int i = 0; i < supportedPids.Length; i++)
            {
                int index = logPIDList.FindIndex(supportedPids[i]);
                if (index != -1)
                {
                    filteredEcus.Add(logPIDList[index]);
                }
            }
            return filteredEcus;
        }
    }
}
