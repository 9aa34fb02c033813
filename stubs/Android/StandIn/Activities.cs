// Stand-in for Android's activity manager (host-only): the back stack of activities and their lifecycle calls in
// Android's order, results, options menus, and the intents meant for outside apps (recorded and printed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.StandIn
{
    public static class Activities
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Intent> outside = new List<Intent>();

        /// <summary>The activities, bottom first.</summary>
        public static IReadOnlyList<Activity> Stack => stack.ToList();

        /// <summary>The activity on top (the one the user sees), or null.</summary>
        public static Activity Top => stack.LastOrDefault();

        /// <summary>Set when the app moved its task to the background (MoveTaskToBack).</summary>
        public static bool InBackground { get; private set; }

        /// <summary>Intents for outside apps (send, view, chooser) that the app started.</summary>
        public static IReadOnlyList<Intent> OutsideIntents { get { lock (outside) return outside.ToList(); } }

        internal static void DestroyAll()
        {
            foreach (var a in Enumerable.Reverse(stack.ToList()))
            {
                a.IsFinishing = true;
                if (a.State == ActivityState.Resumed)
                {
                    Pause(a);
                }
                if (a.State == ActivityState.Paused || a.State == ActivityState.Started)
                {
                    Stop(a, false);
                }
                a.PerformDestroy();
                a.State = ActivityState.Destroyed;
                Frames.Detach(a.Window.DecorView);
                stack.Remove(a);
            }
        }

        internal static void Clear()
        {
            lock (outside)
            {
                outside.Clear();
            }
            InBackground = false;
        }

        internal static void Start(Context from, Intent intent, int requestCode)
        {
            if (intent.Component == null && intent.Action == Android.Bluetooth.BluetoothAdapter.ActionRequestEnable && from is Activity asking)
            {
                AskToEnableBluetooth(asking, requestCode);
                return;
            }
            if (intent.Component == null)
            {
                lock (outside)
                {
                    outside.Add(intent);
                }
                var shown = intent.Action == Intent.ActionChooser ? "chooser \"" + intent.Extras.GetString(Intent.ExtraTitle) + "\" for " + intent.Extras.Get(Intent.ExtraIntent) : intent.ToString();
                Host.Output.WriteLine("[outside app] " + shown);
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(intent.Component))
            {
                throw new InvalidOperationException("No activity found to handle " + intent);
            }
            Host.Post(() => Launch(from as Activity, intent, requestCode));
        }

        /// <summary>Android's own dialog for an app's request to turn Bluetooth on: Allow turns the radio on and answers Ok,
        /// Deny answers Canceled.</summary>
        static void AskToEnableBluetooth(Activity asking, int requestCode)
        {
            new Android.Support.V7.App.AlertDialog.Builder(asking)
                .SetMessage(Host.Label + " wants to turn on Bluetooth")
                .SetCancelable(false)
                .SetPositiveButton("Allow", (s, e) => { Bluetooth.RadioOn = true; asking.PerformActivityResult(requestCode, Result.Ok, null); })
                .SetNegativeButton("Deny", (s, e) => asking.PerformActivityResult(requestCode, Result.Canceled, null))
                .Show();
        }

        static void Launch(Activity caller, Intent intent, int requestCode)
        {
            var activity = (Activity)Host.Create(intent.Component);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            InBackground = false;
            var previous = Top;
            if (previous != null && previous.State == ActivityState.Resumed)
            {
                Pause(previous);
            }
            stack.Add(activity);
            activity.PerformCreate(null);
            activity.State = ActivityState.Created;
            if (activity.IsFinishing)
            {
                Remove(activity);
                return;
            }
            activity.PerformStart();
            activity.State = ActivityState.Started;
            activity.PerformPostCreate(null);
            Resume(activity);
            if (previous != null && previous.State == ActivityState.Paused)
            {
                Stop(previous, true);
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || (previous.Intent?.Flags & ActivityFlags.NoHistory) != 0)
                {
                    previous.Finish();
                }
            }
        }

        static void Pause(Activity a)
        {
            a.PerformPause();
            a.State = ActivityState.Paused;
        }

        static void Stop(Activity a, bool save)
        {
            if (save)
            {
                a.PerformSaveInstanceState(new Bundle());
            }
            a.PerformStop();
            a.State = ActivityState.Stopped;
        }

        static void Resume(Activity a)
        {
            a.PerformResume();
            a.State = ActivityState.Resumed;
            a.PerformPostResume();
            Frames.Attach(a.Window.DecorView);
            if (a.OptionsMenu == null)
            {
                Host.Post(() => CreateMenu(a));
            }
        }

        internal static void Finish(Activity a)
        {
            if (a.IsFinishing)
            {
                return;
            }
            a.IsFinishing = true;
            if (a.State != ActivityState.Initial)
            {
                Host.Post(() => Remove(a));
            }
        }

        static void Remove(Activity a)
        {
            if (!stack.Contains(a))
            {
                return;
            }
            bool wasTop = a == Top;
            if (a.State == ActivityState.Resumed)
            {
                Pause(a);
            }
            stack.Remove(a);
            Dialog.DismissAllOf(a);
            var next = Top;
            if (wasTop && next != null && !InBackground)
            {
                if (next.State == ActivityState.Stopped)
                {
                    next.PerformRestart();
                    next.PerformStart();
                    next.State = ActivityState.Started;
                }
                DeliverResult(a, next);
                Resume(next);
            }
            else if (a.Caller != null && stack.Contains(a.Caller))
            {
                DeliverResult(a, a.Caller);
            }
            if (a.State == ActivityState.Paused || a.State == ActivityState.Started)
            {
                Stop(a, false);
            }
            a.PerformDestroy();
            a.State = ActivityState.Destroyed;
            Frames.Detach(a.Window.DecorView);
            if (stack.Count == 0)
            {
                Host.Output.WriteLine("[host] the app has no activity left");
            }
        }

        static void DeliverResult(Activity finished, Activity to)
        {
            if (finished.RequestCode >= 0 && finished.Caller == to)
            {
                to.PerformActivityResult(finished.RequestCode, finished.ResultCode, finished.ResultData);
            }
        }

        internal static bool MoveTaskToBack(Activity a)
        {
            var top = Top;
            if (top != null && top.State == ActivityState.Resumed)
            {
                Host.Post(() =>
                {
                    Pause(top);
                    Stop(top, true);
                    InBackground = true;
                    Host.Output.WriteLine("[host] the app moved to the background");
                });
            }
            return true;
        }

        internal static void InvalidateMenu(Activity a) => Host.Post(() => CreateMenu(a));

        static void CreateMenu(Activity a)
        {
            if (a.State == ActivityState.Destroyed)
            {
                return;
            }
            var menu = new Menu();
            a.CreateOptionsMenu(menu);
            a.PrepareOptionsMenu(menu);
            a.OptionsMenu = menu;
        }

        /// <summary>Prepares the top activity's menu (as opening it would; a toolbar button is tapped as it stands) and chooses the item with that id (or title);
        /// the activity is asked first, then its fragments. Returns a complaint when the item can't be chosen.</summary>
        internal static string ChooseMenuItem(Activity a, int id, string title)
        {
            if (a.OptionsMenu == null)
            {
                CreateMenu(a);
            }
            var menu = a.OptionsMenu;
            if (!menu.Items.Any(i => i.ItemId == id && id != 0 && i.ShowsAsAction))
            {
                a.PrepareOptionsMenu(menu);
            }
            var item = id == Android.Resource.Id.Home ? new Views.MenuItem(id, "home") : menu.Items.FirstOrDefault(i => i.ItemId == id && id != 0 || string.Equals(i.Title, title, StringComparison.OrdinalIgnoreCase));
            if (item == null)
            {
                return "no menu item " + (title ?? id.ToString());
            }
            if (!item.IsVisible || !item.IsEnabled)
            {
                return "menu item " + item.Title + " is " + (item.IsVisible ? "disabled" : "hidden");
            }
            a.OptionsItemSelected(item);
            return null;
        }
    }
}
