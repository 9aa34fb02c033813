/*
 * Hosts the in-app purchase screen. It reads the item to buy from the intent extras, shows a
 * BillingFragment for that item in menuFrameLayout, and forwards activity results to that
 * fragment's billing handler. The fragment is found again by FragmentTag, which is the same tag
 * ShowBillingFragment commits under. The commit waits for the resumed state: the call from
 * OnCreate sets fragmentPending, and the first OnPostResume performs it. The toolbar shows no up
 * arrow, and the screen requests sensor-portrait orientation.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;

namespace com.cynotec.OBDNow {
    [Activity(Label = "Purchase Subscription")]
    class SubscriptionActivity: AppCompatActivity {
        internal string LogTag = ResourceStrings.Lookup(13514);
        private string purchaseItem;
        internal string FragmentTag = ResourceStrings.Lookup(13567);
        private bool resumed = false;
        private bool fragmentPending = false;

        protected override void OnCreate(Bundle bundle) {

            SetTheme(Resource.Style.AppTheme);
            base.OnCreate(bundle);

            // Grab the item handed over by the calling activity
            Bundle extras = this.Intent.Extras;
            // Without extras, purchaseItem stays null and BillingFragment.Create receives null.
            if (extras != null) {
                purchaseItem = extras.GetString(ResourceStrings.Lookup(13476));
            }

            // Set our view from the layout resource
            SetContentView(Resource.Layout.psyt);

            // Locate our Toolbar and set it to serve as this Activity's
            // ActionBar, which will in turn present it at the top of the Activity
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null) {
                SetSupportActionBar(toolbar);
                SupportActionBar.Title = Title;
                // Unlike the other screens, the toolbar here shows neither the up arrow nor the
                // home button.
                SupportActionBar.SetDisplayHomeAsUpEnabled(false);
                SupportActionBar.SetHomeButtonEnabled(false);
            }


            // Deferred until OnPostResume, because resumed is still false at this point.
            ShowBillingFragment();

            if (this.RequestedOrientation != Android.Content.PM.ScreenOrientation.SensorPortrait) {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
            }
        }

        protected override void OnPause() {
            base.OnPause();
            // Cleared after the base call, so later show requests queue instead of committing.
            resumed = false;
        }

        protected override void OnPostResume() {
            base.OnPostResume();
            resumed = true;
            // Performs the commit that OnCreate deferred.
            if (fragmentPending) {
                ShowBillingFragment();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Results are delivered to the activity and must be handed to the fragment's billing
        /// handler. If no fragment with FragmentTag is attached yet, for example while its commit
        /// is still pending, the result goes only to the base class.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);

            // Must be done for BillingProcesser
            // Pass on the activity result to the helper for handling
            BillingFragment fragment = (BillingFragment)SupportFragmentManager.FindFragmentByTag(FragmentTag);
            if (fragment != null) {
                Log.Verbose(LogTag, ResourceStrings.Lookup(13497));
                // BillingConnection and its BillingHandler must already exist when a result
                // arrives, because the chain is dereferenced without checks.
                fragment.BillingConnection.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
            }

        }

        private void ShowBillingFragment() {
            if (resumed) {
                //use buildtransaction to set custom animations and use the defalt ui fragment
                Android.Support.V4.App.FragmentTransaction ft = this.SupportFragmentManager.BeginTransaction();
                // No animations are set, and Replace drops any earlier BillingFragment in
                // menuFrameLayout.
                ft.Replace(Resource.Id.menuFrameLayout, BillingFragment.Create(purchaseItem), FragmentTag);
                ft.Commit();

                fragmentPending = false;


            }
            else {
                // Recorded so that OnPostResume can show the fragment once the activity is
                // resumed.
                fragmentPending = true;
            }
        }
    }
}
