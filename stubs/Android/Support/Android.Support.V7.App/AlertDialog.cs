// Stand-in for Android Support v7: Android.Support.V7.App.AlertDialog and its Builder: a dialog with a title, a message,
// the app's view and up to three buttons; pressing a button calls its handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public partial class AlertDialog : Dialog
    {
        internal string Title;
        internal string Message;
        internal View CustomView;
        internal readonly SortedDictionary<int, (string Text, Action<IDialogInterface, int> Handler)> ButtonSpecs = new SortedDictionary<int, (string, Action<IDialogInterface, int>)>();
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        bool built;

        internal AlertDialog(Context context) : base(context)
        {
        }

        /// <summary>The dialog's button (DialogButtonType), there once the dialog is shown.</summary>
        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        /// <summary>The buttons, in Android's order: positive, negative, neutral.</summary>
        internal IEnumerable<Button> Buttons => buttons.OrderBy(b => -b.Key).Select(b => b.Value).Where(b => b.Visibility == ViewStates.Visible);

        internal override void OnBuild()
        {
            if (built)
            {
                return;
            }
            built = true;
            var layout = new LinearLayout(Context);
            if (Message != null)
            {
                layout.AddView(new TextView(Context) { Text = Message });
            }
            if (CustomView != null)
            {
                layout.AddView(CustomView);
            }
            SetContentView(layout);
            foreach (var spec in ButtonSpecs)
            {
                int which = spec.Key;
                var handler = spec.Value.Handler;
                var button = new Button(Context) { Text = spec.Value.Text ?? "" };
                if (button.Text.Length == 0)
                {
                    button.Visibility = ViewStates.Gone;
                }
                button.DefaultClick = () =>
                {
                    handler?.Invoke(this, which);
                    Dismiss();
                };
                buttons[which] = button;
            }
        }

        internal override string ScreenTitle => Title;

        public partial class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Every setter writes straight into this one dialog, so calls made after Create or
            /// Show still change the dialog already handed out, unlike Android, whose Builder keeps
            /// its own settings and leaves a dialog it has created untouched.
            /// </summary>
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
                Context = context;
            }

            public Context Context { get; }

            public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.CustomView = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            Builder Button(int which, string text, Action<IDialogInterface, int> handler)
            {
                dialog.ButtonSpecs[which] = (text, handler);
                return this;
            }

            static Action<IDialogInterface, int> Call(EventHandler<DialogClickEventArgs> handler) =>
                handler == null ? null : (Action<IDialogInterface, int>)((d, which) => handler(d, new DialogClickEventArgs(which)));

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button((int)DialogButtonType.Positive, text, Call(handler));
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button((int)DialogButtonType.Negative, text, Call(handler));
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(Context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button((int)DialogButtonType.Neutral, text, Call(handler));

            /// <summary>A button whose press goes to a listener (what PreferenceDialogFragmentCompat passes itself as).</summary>
            internal Builder SetButton(DialogButtonType which, string text, Action<IDialogInterface, int> listener) => Button((int)which, text, listener);

            /// <summary>
            /// Returns the single dialog made in the constructor, so calling Create twice gives the
            /// same instance, unlike Android, which builds a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
