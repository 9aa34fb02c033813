// Stand-in for Android Support v7: Android.Support.V7.App.AppCompatActivity, a FragmentActivity with an action bar
// (the window's own, or the Toolbar given to SetSupportActionBar).
using Android.Support.V7.Widget;

namespace Android.Support.V7.App
{
    public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar actionBar;

        public ActionBar SupportActionBar => actionBar ?? (actionBar = new ActionBar(this, null));

        public void SetSupportActionBar(Toolbar toolbar)
        {
            actionBar = new ActionBar(this, toolbar);
        }

        internal override void OnTitleChanged()
        {
            if (actionBar != null)
            {
                actionBar.Title = Title;
            }
        }

        internal override string ScreenTitle => actionBar == null ? Title : actionBar.ScreenText;
    }
}
