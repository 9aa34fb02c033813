// Stand-in for Android Support v4: Android.Support.V4.App.FragmentActivity, an activity that hosts Support fragments:
// its lifecycle moves them along, and its options menu and permission answers reach them.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public partial class FragmentActivity : Activity
    {
        FragmentManager fragments;

        public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this, null));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(FragmentManager.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(FragmentManager.ActivityCreated);
            SupportFragmentManager.DispatchState(FragmentManager.Started);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.DispatchState(FragmentManager.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.DispatchState(FragmentManager.Started);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            SupportFragmentManager.DispatchSaveInstanceState();
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.DispatchState(FragmentManager.ActivityCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.DispatchState(FragmentManager.Initializing);
        }

        internal override void CreateOptionsMenu(Views.Menu menu)
        {
            base.CreateOptionsMenu(menu);
            foreach (var f in SupportFragmentManager.MenuFragments())
            {
                f.OnCreateOptionsMenu(menu, MenuInflater);
            }
        }

        internal override void PrepareOptionsMenu(Views.Menu menu)
        {
            base.PrepareOptionsMenu(menu);
            foreach (var f in SupportFragmentManager.MenuFragments())
            {
                f.OnPrepareOptionsMenu(menu);
            }
        }

        internal override bool OptionsItemSelected(IMenuItem item)
        {
            if (base.OptionsItemSelected(item))
            {
                return true;
            }
            foreach (var f in SupportFragmentManager.MenuFragments())
            {
                if (f.OnOptionsItemSelected(item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
