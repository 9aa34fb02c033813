/*
 * Shows an ObdGraphFragment in the frmLay container, and pressing the toolbar's up arrow closes
 * the screen. ShowPidFragment commits only while resumed is true, between OnPostResume and
 * OnPause. Otherwise it sets fragmentPending, and OnPostResume calls it again. Because OnCreate
 * runs before any resume, the first call always defers, and the graph is added in the first
 * OnPostResume.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Android.Vending.Billing;
using Newtonsoft.Json;
using Xamarin.InAppBilling;

namespace com.cynotec.OBDNow {
    [Activity(Label = "Graphical Pid Data")]
    class PidGraphActivity : AppCompatActivity {
        private readonly string fragmentTag = ResourceStrings.Lookup(13686);
        private bool resumed = false;
        private bool fragmentPending = false;

        protected override void OnCreate(Bundle bundle) {
            // The theme is set before base.OnCreate so that the inflated layout uses it.
            SetTheme(Resource.Style.AppTheme);
            base.OnCreate(bundle);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.etyk);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // Without a toolbar in the layout, no action bar or up arrow is installed.
            if (toolbar != null) {
                SetSupportActionBar(toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            ShowPidFragment();
        }

        protected override void OnPause() {
            base.OnPause();
            // Cleared after the base call so that any show request from here on is queued instead
            // of committed.
            resumed = false;
        }

        protected override void OnPostResume() {
            base.OnPostResume();
            resumed = true;
            // Replays a request that arrived while the activity was not resumed, including the one
            // made from OnCreate.
            if (fragmentPending) {
                ShowPidFragment();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                // The up arrow finishes this activity, returning to the one below it on the back
                // stack rather than to a declared parent.
                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        internal void ShowPidFragment() {
            if (resumed) {
                //use buildtransaction to set custom animations and use the defalt ui fragment
                Android.Support.V4.App.FragmentTransaction ft = this.SupportFragmentManager.BeginTransaction();
                ft.SetCustomAnimations(Resource.Animation.fadein, Resource.Animation.fadeout);
                // A new graph fragment is built on each commit, and Replace drops any earlier one
                // in frmLay.
                ft.Replace(Resource.Id.frmLay, ObdGraphFragment.CreateInstance(), fragmentTag);
                ft.Commit();
                fragmentPending = false;
            }
            else {
                fragmentPending = true;
            }
        }
    }
}
