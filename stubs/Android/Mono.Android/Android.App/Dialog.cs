// Stand-in for Mono.Android: Android.App.Dialog, a window over the activity; the host lists the shown ones on the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        static readonly List<Dialog> shown = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
            Owner = context as Activity ?? Activities.Top;
            Root = new FrameLayout(context);
        }

        public Context Context { get; }

        /// <summary>The activity the dialog sits on.</summary>
        internal Activity Owner { get; }

        /// <summary>The window's root view: holds the dialog's views.</summary>
        internal FrameLayout Root { get; }

        internal bool Cancelable { get; private set; } = true;

        /// <summary>Called once the dialog was dismissed (a DialogFragment removes itself then).</summary>
        internal Action Dismissed;

        /// <summary>The dialogs shown, oldest first.</summary>
        public static IReadOnlyList<Dialog> Shown => shown.ToList();

        public bool IsShowing => shown.Contains(this);

        public void SetContentView(View view)
        {
            Root.RemoveAllViews();
            Root.AddView(view);
        }

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetDismissMessage(Message msg)
        {
        }

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            OnBuild();
            shown.Add(this);
            Frames.Attach(Root);
        }

        /// <summary>Builds the dialog's views before it shows the first time (AlertDialog does).</summary>
        internal virtual void OnBuild()
        {
        }

        public void Dismiss()
        {
            if (!shown.Remove(this))
            {
                return;
            }
            Frames.Detach(Root);
            Dismissed?.Invoke();
        }

        public void Cancel() => Dismiss();

        internal static void DismissAll()
        {
            foreach (var d in shown.ToArray())
            {
                d.Dismiss();
            }
        }

        internal static void DismissAllOf(Activity activity)
        {
            foreach (var d in shown.Where(d => d.Owner == activity).ToArray())
            {
                d.Dismiss();
            }
        }

        /// <summary>The dialog's title for the screen dump (AlertDialog has one).</summary>
        internal virtual string ScreenTitle => null;
    }
}
