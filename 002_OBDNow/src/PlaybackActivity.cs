/*
 * Plays back a recorded data file whose path arrives as an intent extra. The text after the last
 * occurrence of a looked-up delimiter becomes the toolbar title. An ObdDataFragment created for
 * that path fills menuFrameLayout, and the screen requests sensor-portrait orientation. The
 * fragment is committed only between OnPostResume and OnPause; a request made earlier, such as the
 * one from OnCreate, sets fragmentPending and is replayed in OnPostResume. The up arrow finishes
 * the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Linq;

using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.cynotec.OBDNow {
    [Activity(Label = "Playback")]
    class PlaybackActivity: AppCompatActivity {
        internal string MediaPath;
        internal readonly string FragmentTag = ResourceStrings.Lookup(13485);
        private bool resumed = false;
        private bool fragmentPending = false;

        protected override void OnCreate(Bundle savedInstanceState) {
            SetTheme(Resource.Style.AppTheme);
            base.OnCreate(savedInstanceState);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.etyq);

            // The intent must carry this extra; a null MediaPath makes the LastIndexOf call on the
            // next line throw.
            MediaPath = this.Intent.GetStringExtra(ResourceStrings.Lookup(13636));
            // When the delimiter is absent, lastIndex is -1 and Substring(0) keeps the whole path
            // as the title. When the path ends with the delimiter, the title is empty.
            int lastIndex = MediaPath.LastIndexOf(ResourceStrings.Lookup(13638));
            string title = MediaPath.Substring(lastIndex + 1);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null) {
                SetSupportActionBar(toolbar);
                SupportActionBar.Title = title;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            // resumed is still false during OnCreate, so this only marks the fragment as pending.
            ShowPlaybackFragment();

            // The assignment is skipped when sensor-portrait is already requested, so no
            // orientation request is repeated.
            if (this.RequestedOrientation != Android.Content.PM.ScreenOrientation.SensorPortrait) {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
            }
        }

        protected override void OnPause() {
            base.OnPause();
            // From here until the next OnPostResume, ShowPlaybackFragment only queues.
            resumed = false;
        }

        protected override void OnPostResume() {
            base.OnPostResume();
            resumed = true;
            // Commits the fragment that OnCreate or a paused-time call deferred.
            if (fragmentPending) {
                ShowPlaybackFragment();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                // The up arrow closes the activity instead of navigating to a parent.
                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        internal void ShowPlaybackFragment() {
            if (resumed) {
                //use buildtransaction to set custom animations and use the defalt ui fragment
                Android.Support.V4.App.FragmentTransaction ft = this.SupportFragmentManager.BeginTransaction();

                // Unlike the other screens, no custom animations are set here. Replace swaps in a
                // fresh ObdDataFragment for MediaPath under FragmentTag.
                ft.Replace(Resource.Id.menuFrameLayout, ObdDataFragment.Create(MediaPath), FragmentTag);
                ft.Commit();

                fragmentPending = false;
            }
            else {
                fragmentPending = true;
            }
        }
    }
}
