/*
 * Shows a list of log files in a LogFilesFragment, using the path passed in the launching intent.
 * The fragment is swapped in only while the activity is resumed, which is true between
 * OnPostResume and OnPause. A request made outside that window sets fragmentPending, and
 * OnPostResume replays it, so no transaction is committed after the activity's state may have been
 * saved.
 */
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;

namespace com.cynotec.OBDNow {
    [Activity(Label = "File maintenance")]
    class FileMaintenanceActivity: AppCompatActivity {
        internal string FragmentTag = ResourceStrings.Lookup(13670);
        internal string FilePath = string.Empty;
        private bool resumed = false;
        private bool fragmentPending = false;

        protected override void OnCreate(Bundle savedInstanceState) {
            // The theme is applied before base.OnCreate so that views inflated afterwards pick it
            // up.
            SetTheme(Resource.Style.AppTheme);
            base.OnCreate(savedInstanceState);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.fylo);

            // Locate and set up our toolbar
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The toolbar is optional in the layout; without it no action bar is installed and its
            // title and up settings are skipped.
            if (toolbar != null) {
                SetSupportActionBar(toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.Title = Title;
            }
            // GetStringExtra yields null when the extra is absent, and that null is passed
            // straight to LogFilesFragment.NewInstance.
            FilePath = this.Intent.GetStringExtra(ResourceStrings.Lookup(13699));

            // resumed is still false here, so this first call only sets fragmentPending; the
            // fragment is actually added in OnPostResume.
            ShowFileFragment();
        }

        protected override void OnPause() {
            base.OnPause();
            resumed = false;
        }
        /// <summary>
        /// OnPostResume runs after the activity's fragments are resumed, so a transaction queued
        /// while paused can be committed here.
        /// </summary>
        protected override void OnPostResume() {
            base.OnPostResume();
            resumed = true;
            if (fragmentPending) {
                ShowFileFragment();
            }
        }

        internal void ShowFileFragment() {
            if (resumed) {
                //use buildtransaction to set custom animations and use the defalt ui fragment
                Android.Support.V4.App.FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                ft.SetCustomAnimations(Resource.Animation.fadein, Resource.Animation.fadeout);
                // Replace removes whatever fragment occupies menuFrameLayout, so repeated calls
                // leave a single LogFilesFragment reachable by FragmentTag.
                ft.Replace(Resource.Id.menuFrameLayout, LogFilesFragment.NewInstance(FilePath), FragmentTag);
                ft.Commit();

                fragmentPending = false;
            }
            else {
                fragmentPending = true;
            }

        }
    }
}
