/*
 * Activity that hosts the app's settings. It sets its layout, installs the toolbar as the action
 * bar with an up button, and places a SettingsFragmentCompat into the fragment container under a
 * fixed tag. Pressing the up button finishes the activity.
 */
using Android.App;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;

namespace com.cynotec.OBDNow
{
    [Android.Runtime.Preserve(AllMembers = true)]
    [Activity(Label = "Settings", Theme = "@style/OBDTheme.Settings")]

    class SettingsActivity : AppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the settings layout resource
            this.SetContentView(Resource.Layout.activity_settings);

            Toolbar myToolbar = FindViewById<Toolbar>(Resource.Id.my_toolbar);

            // If the layout has no toolbar, action bar setup is skipped entirely.
            if (myToolbar != null)
            {
                SetSupportActionBar(myToolbar);

                // Setting the Action bar Title
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // Copies the activity's own title, set by the Label in the Activity attribute,
                // onto the support action bar.
                SupportActionBar.Title = Title;
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            // After recreation, for example on rotation, the fragment manager restores the earlier
            // fragment. Checking the tag first keeps a second copy from being added.
            if(SupportFragmentManager.FindFragmentByTag(SettingsFragmentTag) == null)
            {
                //Launch our PreferenceFragementCompat
                Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.fragment_container, new SettingsFragmentCompat(), SettingsFragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The up arrow only finishes this activity, returning to whatever is beneath it on
                // the back stack.
                case Android.Resource.Id.Home:
                    {
                        Finish();
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        //Tag of our preference fragment
        internal readonly string SettingsFragmentTag = "obdnow.preferences.pref_frag";
    }
}
