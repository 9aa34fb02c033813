/*
 * Hosts a three-tab pager for OBD readings and a device spinner placed into the toolbar, and keeps
 * those tabs filled from interpreter events. OnViewCreated builds the spinner, pager and tab
 * strip, OnResume subscribes OnInterpreterDataReceived to the interpreter's StateChanged event,
 * and OnPause removes it again. Each event builds three lists of DetailRow and hands every row to
 * one tab. The tabs are reached by pager position, so positions 0, 1 and 2 must stay in the order
 * they are added in OnViewCreated. The refresh menu item clears all three tabs and asks the
 * activity for fuel status.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Fragment = Android.Support.V4.App.Fragment;

namespace com.cynotec.OBDNow
{
    class ObdTabsFragment : Fragment
    {
        /// <summary>
        /// Tag for the Log.Debug calls in ReleaseActivityHandlers and ToggleActivityCommands.
        /// </summary>
        protected readonly string logTag = ResourceStrings.Lookup(357);
        /// <summary>
        /// Assigned in OnViewCreated; the refresh handler and the AddItemsTo methods dereference
        /// it, so they need the view to exist first.
        /// </summary>
        private TabPagerAdapter2 pagerAdapter;
        private Android.Support.V7.Widget.Toolbar toolbar;
        private View spinnerControlView;
        private DeviceListAdapter deviceAdapter;
        private Spinner deviceSpinner;

        /// <summary>
        /// Null until OnViewCreated has run.
        /// </summary>
        public Spinner ToolbarSpinnerControl => deviceSpinner;

        public ObdTabsFragment(){}

        internal static ObdTabsFragment CreateInstance(int minAPI)
        {
            return new ObdTabsFragment();
        }

        /// <summary>
        /// Undoes what OnResume set up; the subscribe and unsubscribe pair keeps the handler
        /// registered at most once per resume, since a second += on a C# event would make it fire
        /// twice for each event.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            ReleaseActivityHandlers();
            UnsubscribeFromInterpreter();
        }

        /// <summary>
        /// The cast to MainActivity means this fragment works only when hosted by that activity.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ((MainActivity)base.Activity).SupportActionBar!.Title = ResourceStrings.Lookup(370);
            ToggleActivityCommands();
            SubscribeToInterpreter();
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.fragment_overview, container, false);
            // Without this flag the framework would not call OnCreateOptionsMenu, and the refresh
            // item would not appear.
            HasOptionsMenu = true;
            return view;
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // OpaqueColor(0xFFFFFF) gives red, green and blue of 255 at full alpha; the two lines
            // below reuse those channels with alpha 255 for the selected tab and 150 (about 59%
            // opaque) for the others.
            Color white = OpaqueColor(0xFFFFFF);
            int whiteActive = WithAlpha((int)white, 255);
            int whiteInnactive = WithAlpha((int)white, 150);
            Context? themedContext = ((MainActivity)base.Activity).SupportActionBar?.ThemedContext;

            toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // Inflated with the action bar's themed context so the spinner takes the toolbar's
            // styling; attachToRoot is false because AddView below attaches it with explicit
            // wrap-content layout params.
            spinnerControlView = LayoutInflater.From(themedContext).Inflate(Resource.Layout.toolbar_spinner_control, (ViewGroup)toolbar, false);
            Android.Support.V7.App.ActionBar.LayoutParams lp = new Android.Support.V7.App.ActionBar.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            toolbar.AddView(spinnerControlView, lp);

            deviceSpinner = spinnerControlView.FindViewById<Android.Widget.Spinner>(Resource.Id.iransdevicesspinner);
            deviceAdapter = BuildSpinner();

            deviceSpinner.Adapter = deviceAdapter;

            // ChildFragmentManager is used because the tab fragments are nested inside this
            // fragment.
            pagerAdapter = new TabPagerAdapter2(ChildFragmentManager);
            pagerAdapter.AddPage(ItemListFragment.CreateInstance(), ResourceStrings.Lookup(321));
            pagerAdapter.AddPage(DtcListFragment.CreateInstance(), ResourceStrings.Lookup(338));
            pagerAdapter.AddPage(DetailListFragment.CreateInstance(), ResourceStrings.Lookup(188));

            ViewPager viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            // With three pages the limit is 3 - 1 = 2, so every tab stays alive off screen and
            // GetItem callers keep getting live fragments.
            viewPager.OffscreenPageLimit = pagerAdapter.Count - 1;
            // Converts 4 dp to pixels, for example 8 px at density 2.0, with the fractional part
            // dropped by the int cast.
            viewPager.PageMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources!.DisplayMetrics);
            viewPager.CurrentItem = 0;
            viewPager.Adapter = pagerAdapter;

            TabLayout tabs = view.FindViewById<TabLayout>(Resource.Id.tabs);
            tabs.TabMode = TabLayout.ModeScrollable;
            tabs.TabGravity = TabLayout.GravityFill;
            tabs.SetSelectedTabIndicatorColor(whiteActive);
            tabs.SetTabTextColors(whiteInnactive, whiteActive);
            tabs.SetupWithViewPager(viewPager);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Takes the spinner view that OnViewCreated added back off the toolbar.
            toolbar.RemoveView(spinnerControlView);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }


        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.dashboard_menu, menu);
        }


        /// <summary>
        /// Returning true marks the refresh item as handled; every other item goes to the base
        /// class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Resource.Id.action_refresh)
            {
                EcuCollection ecus = App.Current.OBDService.OBDInterpreter.ActiveSession;
                // The null test comes first so that Count is only read on an existing session; a
                // missing or empty session only shows a toast.
                if (ecus == null || App.Current.OBDService.OBDInterpreter.ActiveSession.Count <= 0)
                {
                    Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short)!.Show();
                    return true;
                }

                UpdateCurrentFragment();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }



        /// <summary>
        /// Clears all three tabs rather than only the visible one, then asks the activity to
        /// request fuel status.
        /// </summary>
        void UpdateCurrentFragment()
        {
            // Indices 0, 1 and 2 match the AddPage order; reordering the pages would make these
            // casts throw.
            var f1 = (ItemListFragment)pagerAdapter.GetItem(0)!;
            var f2 = (DtcListFragment)pagerAdapter.GetItem(1)!;
            var f3 = (DetailListFragment)pagerAdapter.GetItem(2)!;

            if (f1 != null)
                f1.ClearAdapter();
            if (f2 != null)
                f2.ClearAdapter();
            if (f3 != null)
                f3.ClearAdapter();

            ((MainActivity)Activity!).RequestFuelStatus();
        }

        /// <summary>
        /// Called from OnPause so the activity stops routing interpreter handlers while this
        /// fragment is in the background.
        /// </summary>
        void ReleaseActivityHandlers()
        {
            Log.Debug(logTag, ResourceStrings.Lookup(511));
            ((MainActivity)Activity!).UnregisterInterpreterHandlers();
        }

        void ToggleActivityCommands()
        {
            Log.Debug(logTag, ResourceStrings.Lookup(1916));
            ((MainActivity)Activity!).ToggleCommandEvents();
        }

        /// <summary>
        /// Passes each row one at a time to the fragment at pager position 0 through
        /// NotifyIfSelected; an empty list does nothing.
        /// </summary>
        internal void AddItemsToFirstTab(IList<DetailRow> staticData)
        {
            for (int i = 0; i < staticData.Count; i++)
            {
                var sf = (ItemListFragment)pagerAdapter.GetItem(0);
                if (sf != null)
                    sf.NotifyIfSelected(staticData[i]);
            }
        }

        /// <summary>
        /// Same pattern as AddItemsToFirstTab, targeting position 1.
        /// </summary>
        internal void AddItemsToSecondTab(IList<DetailRow> dynamicData)
        {
            for (int i = 0; i < dynamicData.Count; i++)
            {
                var sf = (DtcListFragment)pagerAdapter.GetItem(1);
                if (sf != null)
                    sf.NotifyIfSelected(dynamicData[i]);
            }
        }

        /// <summary>
        /// Same pattern, targeting position 2.
        /// </summary>
        internal void AddItemsToThirdTab(IList<DetailRow> transfData)
        {
            for (int i = 0; i < transfData.Count; i++)
            {
                var sf = (DetailListFragment)pagerAdapter.GetItem(2);
                if (sf != null)
                    sf.NotifyIfSelected(transfData[i]);
            }
        }

        /// <summary>
        /// Stores the adapter in the deviceAdapter field as well as returning it. The result is
        /// empty when the interpreter is null, not connected, or has a null or empty PidList.
        /// Otherwise each PidList entry adds one item named by its SelectedIndex, through
        /// AddItemIfAbsent.
        /// </summary>
        private DeviceListAdapter BuildSpinner()
        {
            deviceAdapter = new DeviceListAdapter(Activity!);

            if (App.Current.OBDService.OBDInterpreter == null)
                return deviceAdapter;

            bool isIrans = App.Current.OBDService.OBDInterpreter.IsConnected;
            if (!isIrans)
                return deviceAdapter;

            TroubleCodeList codes = App.Current.OBDService.OBDInterpreter.PidList;
            if (codes == null || codes.Count <= 0)
                return deviceAdapter;

            for (int i = 0; i < App.Current.OBDService.OBDInterpreter.PidList.Count; i++)
            {
                deviceAdapter.AddItemIfAbsent(new DeviceListItem(App.Current.OBDService.OBDInterpreter.PidList[i].SelectedIndex.ToString()));
            }

            if (deviceAdapter.Count > 0)
            {
                // SelectedItemPosition is -1 when nothing is selected, which falls back to
                // position 0; any other value reselects the same position.
                int lastIndex = deviceSpinner.SelectedItemPosition;
                if (lastIndex != -1)
                {
                    deviceSpinner.SetSelection(lastIndex);
                }
                else
                {
                    deviceSpinner.SetSelection(0);
                }
            }

            return deviceAdapter;
        }

        /// <summary>
        /// Rebuilds the color from the red, green and blue channels only, so any alpha bits in the
        /// input are dropped and the result is fully opaque.
        /// </summary>
        private Color OpaqueColor(int rgb)
        {
            return Color.Rgb(Color.GetRedComponent(rgb), Color.GetGreenComponent(rgb), Color.GetBlueComponent(rgb));
        }

        /// <summary>
        /// Keeps the channels of the given color and replaces its alpha with the value passed in.
        /// </summary>
        private int WithAlpha(int color, byte alpha)
        {
            return (int)Color.Argb(alpha, Color.GetRedComponent(color), Color.GetGreenComponent(color), Color.GetBlueComponent(color));
        }

        internal void SubscribeToInterpreter()
        {
            App.Current.OBDService.OBDInterpreter.StateChanged += new InterpreterEventHandler(OnInterpreterDataReceived);
        }

        /// <summary>
        /// A new delegate removes the earlier one because C# delegates compare equal when target
        /// and method match.
        /// </summary>
        internal void UnsubscribeFromInterpreter()
        {
            App.Current.OBDService.OBDInterpreter.StateChanged -= new InterpreterEventHandler(OnInterpreterDataReceived);
        }

        /// <summary>
        /// Every row is tagged with e.Protocol.SelectedIndex as text. The three status rows go to
        /// tab 0, the three rows from MisfireSupported, FuelSystemSupported and
        /// ComprehensiveComponentSupported go to tab 1, and the bit rows go to tab 2.
        /// </summary>
        internal void OnInterpreterDataReceived(object sender, InterpreterEventArgs e)
        {
            // This figure comes from the interpreter itself, not from the event arguments.
            int interpreterValue = App.Current.OBDService.OBDInterpreter.TotalDataLength;
            IList<DetailRow> dynamicData = new List<DetailRow>
                {
                        new DetailRow(ResourceStrings.Lookup(130), e.Protocol.MilOn ? ResourceStrings.Lookup(238) : ResourceStrings.Lookup(146), e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(235), e.Protocol.DtcCount.ToString(), e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(252), interpreterValue.ToString(), e.Protocol.SelectedIndex.ToString())
                };
            AddItemsToFirstTab(dynamicData);

            IList<DetailRow> transData = new List<DetailRow>
                {
                        new DetailRow(ResourceStrings.Lookup(948), e.Protocol.MisfireSupported, e.Protocol.BitFourSupported, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(897), e.Protocol.FuelSystemSupported, e.Protocol.BitFiveSupported, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(1002), e.Protocol.ComprehensiveComponentSupported, e.Protocol.BitSixSupported, e.Protocol.SelectedIndex.ToString())
                };
            AddItemsToSecondTab(transData);

            IList<DetailRow> detailData;
            // When BitThreeSupported equals the looked-up string, tab 2 gets six rows of Supported
            // flags for bits 0, 1, 3, 5, 6 and 7. Otherwise it gets eight rows of Ready flags for
            // bits 0 through 7.
            if (e.Protocol.BitThreeSupported == ResourceStrings.Lookup(967))
            {
                detailData = new List<DetailRow>
                    {
                            new DetailRow(ResourceStrings.Lookup(196), e.Protocol.ByteBBit0Supported, e.Protocol.ByteABit0Supported, e.Protocol.SelectedIndex.ToString()),
                            new DetailRow(ResourceStrings.Lookup(43), e.Protocol.ByteBBit1Supported, e.Protocol.ByteABit1Supported, e.Protocol.SelectedIndex.ToString()),
                            new DetailRow(ResourceStrings.Lookup(9), e.Protocol.ByteBBit3Supported, e.Protocol.ByteABit3Supported, e.Protocol.SelectedIndex.ToString()),
                            new DetailRow(ResourceStrings.Lookup(104), e.Protocol.ByteBBit5Supported, e.Protocol.ByteABit5Supported, e.Protocol.SelectedIndex.ToString()),
                            new DetailRow(ResourceStrings.Lookup(74), e.Protocol.ByteBBit6Supported, e.Protocol.ByteABit6Supported, e.Protocol.SelectedIndex.ToString()),
                            new DetailRow(ResourceStrings.Lookup(85), e.Protocol.ByteBBit7Supported, e.Protocol.ByteABit7Supported, e.Protocol.SelectedIndex.ToString())
                    };
            }
            else
            {
                detailData = new List<DetailRow>
                {
                        new DetailRow(ResourceStrings.Lookup(963), e.Protocol.ByteBBit0Ready, e.Protocol.ByteABit0Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(815), e.Protocol.ByteBBit1Ready, e.Protocol.ByteABit1Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(820), e.Protocol.ByteBBit2Ready, e.Protocol.ByteABit2Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(790), e.Protocol.ByteBBit3Ready, e.Protocol.ByteABit3Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(886), e.Protocol.ByteBBit4Ready, e.Protocol.ByteABit4Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(852), e.Protocol.ByteBBit5Ready, e.Protocol.ByteABit5Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(699), e.Protocol.ByteBBit6Ready, e.Protocol.ByteABit6Ready, e.Protocol.SelectedIndex.ToString()),
                        new DetailRow(ResourceStrings.Lookup(667), e.Protocol.ByteBBit7Ready, e.Protocol.ByteABit7Ready, e.Protocol.SelectedIndex.ToString())
                };
            }

            AddItemsToThirdTab(detailData);
        }
    }
}
