// Stand-in for Mono.Android: Android.App.Activity, a screen: its window and views, lifecycle calls (made by the host
// in Android's order), results, the options menu and the title.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    public partial class Activity : Context
    {
        string title;

        public Activity()
        {
            var label = GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
            title = label == null ? null : ResourceTable.Resolve(label);
        }

        public Activity(IntPtr javaReference, JniHandleOwnership transfer) : this()
        {
        }

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; set; }

        public override Context ApplicationContext => Application.Context;

        public Window Window => window ?? (window = new Window(this));
        Window window;

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => new MenuInflater(this);

        public bool IsFinishing { get; internal set; }

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public string Title
        {
            get => title;
            set
            {
                title = value;
                OnTitleChanged();
            }
        }

        internal virtual void OnTitleChanged()
        {
        }

        public void SetTheme(int resid)
        {
        }

        // --- the host's bookkeeping
        internal ActivityState State;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Menu OptionsMenu;

        public void SetContentView(int layoutResID)
        {
            var content = Window.Content;
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content, true);
        }

        public void SetContentView(View view)
        {
            var content = Window.Content;
            content.RemoveAllViews();
            content.AddView(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void StartActivityForResult(Intent intent, int requestCode) => Activities.Start(this, intent, requestCode);

        public override void StartActivity(Intent intent) => Activities.Start(this, intent, -1);

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
            ResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish() => Activities.Finish(this);

        /// <summary>Sends the app's task to the background: the activity is paused and stopped, not destroyed.</summary>
        public bool MoveTaskToBack(bool nonRoot) => Activities.MoveTaskToBack(this);

        public virtual void InvalidateOptionsMenu() => Activities.InvalidateMenu(this);

        // --- lifecycle, called by the host in Android's order
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
        {
        }

        protected virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        // --- entry points for the host (the lifecycle methods are protected, as in Android)
        internal void PerformCreate(Bundle state) => OnCreate(state);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformRestoreInstanceState(Bundle state) => OnRestoreInstanceState(state);
        internal void PerformPostCreate(Bundle state) => OnPostCreate(state);
        internal void PerformResume() => OnResume();
        internal void PerformPostResume() => OnPostResume();
        internal void PerformPause() => OnPause();
        internal void PerformSaveInstanceState(Bundle state) => OnSaveInstanceState(state);
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>Builds the options menu: the activity's items, then its fragments' (FragmentActivity adds those).</summary>
        internal virtual void CreateOptionsMenu(Menu menu) => OnCreateOptionsMenu(menu);

        internal virtual void PrepareOptionsMenu(Menu menu) => OnPrepareOptionsMenu(menu);

        /// <summary>Routes a chosen item: the activity first, then (FragmentActivity) its fragments.</summary>
        internal virtual bool OptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);

        /// <summary>What the screen dump shows above the views (the action bar's title and buttons).</summary>
        internal virtual string ScreenTitle => Title;
    }

    internal enum ActivityState
    {
        Initial,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }
}
