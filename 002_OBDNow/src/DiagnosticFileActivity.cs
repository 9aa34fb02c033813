/*
 * Hosts a file-browser fragment that opens at a path passed in by the launching intent. OnCreate
 * reads that path into selectedFile and asks for the fragment. isResumed only becomes true in
 * OnPostResume, so this first request is always deferred through fragmentPending. The transaction
 * is actually committed once the activity has resumed.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Preferences;
using Android.Content;

namespace com.cynotec.OBDNow
{
	[Activity(Label = "Diagnostic File Selection")]
	class DiagnosticFileActivity : AppCompatActivity
	{
		bool isResumed = false;
		bool fragmentPending = false;
		internal string selectedFile = string.Empty;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			SetTheme(Resource.Style.Theme);
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.generic_activity);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

			if (toolbar != null)
			{
				SetSupportActionBar(toolbar);
				SupportActionBar.Title = Title;
				SupportActionBar.SetDisplayHomeAsUpEnabled(true);
				SupportActionBar.SetHomeButtonEnabled(true);
			}

			// If the extra is absent, GetStringExtra returns null and replaces the empty-string
			// default. That value is passed unchanged to FileBrowserFragment.NewInstance.
			selectedFile = this.Intent.GetStringExtra(ResourceStrings.Lookup(13699));

			ShowDiagnosticFragment();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var id = item.ItemId;

			if (id == Android.Resource.Id.Home)
			{
				Finish();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override void OnPause()
		{
			base.OnPause();

            isResumed = false;
		}

		protected override void OnPostResume()
		{
			base.OnPostResume();

            isResumed = true;

			if (fragmentPending)
			{
                ShowDiagnosticFragment();
			}
		}

        /// <summary>
        /// Commits only while the activity is resumed, so no transaction is committed between
        /// OnPause and OnPostResume. Replace swaps out any fragment already in the container, so
        /// repeated calls leave one browser rather than stacking them.
        /// </summary>
        internal void ShowDiagnosticFragment()
        {
            if (isResumed)
            {
                this.fragmentPending = false;

                var transaction = SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.diagnosticFileSelectionLayout, FileBrowserFragment.NewInstance(selectedFile), fragmentTag);

                transaction.Commit();
            }
            else
            {
                fragmentPending = true;
            }
        }

        internal String fragmentTag = ResourceStrings.Lookup(13715);
	}
}
