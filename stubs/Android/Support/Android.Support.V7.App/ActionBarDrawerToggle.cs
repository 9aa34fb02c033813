// Stand-in for Android Support v7: Android.Support.V7.App.ActionBarDrawerToggle, ties the action bar's home button
// to the drawer: choosing the home item opens or closes the drawer.
using Android.App;
using Android.Content.Res;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;

namespace Android.Support.V7.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        readonly DrawerLayout drawer;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
            if (toolbar != null)
            {
                toolbar.HomeAsUp = true;
            }
        }

        public void SyncState()
        {
        }

        public void OnConfigurationChanged(Configuration newConfig)
        {
        }

        /// <summary>True when the item is the home button: the drawer opens or closes.</summary>
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home)
            {
                return false;
            }
            if (drawer.IsDrawerOpen(Android.Support.V4.View.GravityCompat.Start))
            {
                drawer.CloseDrawer(Android.Support.V4.View.GravityCompat.Start);
            }
            else
            {
                drawer.OpenDrawer(Android.Support.V4.View.GravityCompat.Start);
            }
            return true;
        }

        public virtual void OnDrawerOpened(View drawerView)
        {
        }

        public virtual void OnDrawerClosed(View drawerView)
        {
        }
    }
}
