// Stand-in for Android Support v4: Android.Support.V4.App.Fragment, a piece of a screen with its own lifecycle,
// driven by its FragmentManager in Android's order.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class Fragment : Java.Lang.Object
    {
        FragmentManager child;

        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        // --- the manager's bookkeeping
        internal int State;
        internal int ContainerId;
        internal bool Removing;

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentManager ChildFragmentManager => child ?? (child = new FragmentManager(Activity, this));

        internal FragmentManager ChildManagerIfAny => child;

        public Fragment ParentFragment { get; internal set; }

        public string Tag { get; internal set; }

        public int Id => ContainerId;

        public View View { get; internal set; }

        /// <summary>Whether the fragment adds to the options menu; a change rebuilds the menu.</summary>
        public bool HasOptionsMenu
        {
            get => hasOptionsMenu;
            set
            {
                if (hasOptionsMenu != value)
                {
                    hasOptionsMenu = value;
                    if (IsAdded)
                    {
                        Activity.InvalidateOptionsMenu();
                    }
                }
            }
        }

        bool hasOptionsMenu;

        public bool RetainInstance { get; set; }

        internal bool IsAdded => Activity != null && !Removing;

        public bool IsVisible => IsAdded && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;

        public Fragment TargetFragment { get; private set; }

        public int TargetRequestCode { get; private set; }

        public Resources Resources => (Activity ?? throw new InvalidOperationException("Fragment " + this + " not attached to Activity")).Resources;

        public string GetString(int resId) => Resources.GetString(resId);

        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            TargetFragment = fragment;
            TargetRequestCode = requestCode;
        }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>The stand-in grants every permission the host does not deny: the answer comes back on the UI thread.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var granted = Array.ConvertAll(permissions, Permissions.Check);
            Host.Post(() => OnRequestPermissionsResult(requestCode, permissions, granted));
        }

        // --- lifecycle, called by the FragmentManager
        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnViewStateRestored(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual void OnPrepareOptionsMenu(IMenu menu)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>Makes the fragment's view (a DialogFragment makes its dialog here first).</summary>
        internal virtual View PerformCreateView(ViewGroup container) => OnCreateView(LayoutInflater.From(Activity), container, null);

        /// <summary>Called after OnActivityCreated (a DialogFragment puts its view in its dialog here).</summary>
        internal virtual void PerformActivityCreated() => OnActivityCreated(null);

        internal virtual void PerformStart() => OnStart();

        internal virtual void PerformStop() => OnStop();

        internal virtual void PerformDestroyView() => OnDestroyView();

        public override string ToString() => GetType().Name + (Tag != null ? " (" + Tag + ")" : "");
    }
}
