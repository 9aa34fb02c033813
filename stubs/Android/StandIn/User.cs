// Stand-in for the user's touches (host-only): each runs on the UI thread as a touch would, then waits until the app
// is idle; a touch that finds nothing to touch throws InvalidOperationException saying why.
using System;
using System.Linq;
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    public static class User
    {
        /// <summary>Runs a touch on the UI thread; a complaint (nothing to touch) comes back to the caller, an app crash as Host.Run says.</summary>
        static void Touch(Action action)
        {
            Complaint complaint = null;
            Host.Run(() =>
            {
                try
                {
                    Frames.Run();
                    action();
                }
                catch (Complaint c)
                {
                    complaint = c;
                }
            });
            if (complaint != null)
            {
                throw new InvalidOperationException(complaint.Message);
            }
        }

        sealed class Complaint : Exception
        {
            public Complaint(string message) : base(message)
            {
            }
        }

        static Exception Nothing(string what) => new Complaint(what);

        /// <summary>The views the user can touch: those of the top window (a dialog covers the activity).</summary>
        static View[] VisibleViews() => Screen.Windows().Take(1).SelectMany(Screen.Visible).ToArray();

        static void NoDialog()
        {
            if (Screen.Dialogs().Any())
            {
                throw Nothing("a dialog covers the screen");
            }
        }

        /// <summary>The visible view of the top window with that id name, else the one whose text is that text (any case),
        /// else whose text contains it; null when there is none (found on the UI thread after a layout pass).</summary>
        public static View Find(string idOrText) => Host.Run(() =>
        {
            Frames.Run();
            return FindHere(idOrText);
        });

        static View FindHere(string idOrText)
        {
            var views = VisibleViews();
            int id = ResourceTable.Id("id", idOrText);
            return views.FirstOrDefault(v => id != 0 && v.Id == id)
                ?? views.FirstOrDefault(v => string.Equals(v.Label, idOrText, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => !string.IsNullOrEmpty(v.Label) && v.Label.IndexOf(idOrText, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>Opens the navigation drawer and taps its n-th item (from 0).</summary>
        public static void Drawer(int n) => Touch(() =>
        {
            NoDialog();
            var drawer = VisibleViews().OfType<DrawerLayout>().FirstOrDefault() ?? throw Nothing("no drawer on the screen");
            drawer.OpenDrawer(Android.Support.V4.View.GravityCompat.Start);
            Frames.Run();
            var list = Screen.Visible(drawer.GetChildAt(1)).OfType<AdapterView>().FirstOrDefault() ?? throw Nothing("the drawer holds no list");
            ClickItem(list, n);
        });

        /// <summary>Taps the n-th item (from 0) of the list, spinner or recycler view with that id name.</summary>
        public static void Item(string listId, int n) => Touch(() =>
        {
            var view = FindHere(listId) ?? throw Nothing("no view " + listId + " on the screen");
            switch (view)
            {
                case Spinner spinner:
                    if (n < 0 || spinner.Adapter == null || n >= spinner.Adapter.Count)
                    {
                        throw Nothing(listId + " has no choice " + n);
                    }
                    spinner.SetSelection(n);
                    break;
                case AdapterView list:
                    ClickItem(list, n);
                    break;
                case RecyclerView recycler:
                    var item = recycler.GetChildAt(n) ?? throw Nothing(listId + " has no item " + n);
                    Click(item);
                    break;
                default:
                    throw Nothing(listId + " is a " + view.GetType().Name + ", not a list");
            }
        });

        static void ClickItem(AdapterView list, int n)
        {
            list.FillIfChanged();
            var child = list.GetChildAt(n) ?? throw Nothing("the list has no item " + n);
            if (!list.PerformItemClick(child, n, list.Items.GetItemId(n)))
            {
                throw Nothing("nothing listens to the list's item clicks");
            }
        }

        /// <summary>Taps the view with that id name or text: the nearest view that takes clicks (or handles the touch at its
        /// middle) gets it (a list item reaches its list's ItemClick).</summary>
        public static void Tap(string idOrText) => Touch(() => Click(FindHere(idOrText) ?? throw Nothing("no view \"" + idOrText + "\" on the screen")));

        static void Click(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (!v.Enabled)
                {
                    throw Nothing(Describe(v) + " is disabled");
                }
                if (v.Parent is AdapterView list && !(list is Spinner))
                {
                    int n = list.IndexOfChild(v);
                    list.PerformItemClick(v, n, list.Items.GetItemId(n));
                    return;
                }
                if (v.HasClickHandler || v is CompoundButton)
                {
                    v.PerformClick();
                    return;
                }
                // a view that handles touches itself gets the finger down and up at its middle
                if (v.OnTouchEvent(new MotionEvent(MotionEventActions.Down, v.Width / 2f, v.Height / 2f)))
                {
                    v.OnTouchEvent(new MotionEvent(MotionEventActions.Up, v.Width / 2f, v.Height / 2f));
                    return;
                }
            }
            throw Nothing("tapping " + Describe(view) + " does nothing");
        }

        static string Describe(View v) => v.GetType().Name + (v.Id != 0 ? " #" + ResourceTable.Name(v.Id, "id") : "") + (v.Label != null ? " \"" + v.Label + "\"" : "");

        /// <summary>Chooses the options-menu item with that id name (or title); "home" is the action bar's home button.</summary>
        public static void Menu(string idOrTitle) => Touch(() =>
        {
            var top = Activities.Top ?? throw Nothing("no activity");
            NoDialog();
            int id = string.Equals(idOrTitle, "home", StringComparison.OrdinalIgnoreCase) ? Android.Resource.Id.Home : ResourceTable.Id("id", idOrTitle);
            string complaint = Activities.ChooseMenuItem(top, id, idOrTitle);
            if (complaint != null)
            {
                throw Nothing(complaint);
            }
        });

        /// <summary>Types a text into the field with that id name (replacing its text).</summary>
        public static void Type(string fieldId, string text) => Touch(() =>
        {
            var field = FindHere(fieldId) as TextView ?? throw Nothing("no text field " + fieldId + " on the screen");
            if (!field.Enabled)
            {
                throw Nothing(fieldId + " is disabled");
            }
            field.Text = text;
        });

        /// <summary>Presses the button with that text in the top dialog (else a button with that text in the top window).</summary>
        public static void Button(string text) => Touch(() =>
        {
            var dialog = Screen.Dialogs().LastOrDefault() as AlertDialog;
            var button = dialog?.Buttons.FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? VisibleViews().OfType<Button>().FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? throw Nothing("no button \"" + text + "\"");
            Click(button);
        });

        /// <summary>The back key: cancels the top dialog if it may be cancelled, else closes an open drawer (DrawerLayout takes the
        /// key then), else goes to the activity's OnBackPressed.</summary>
        public static void Back() => Touch(() =>
        {
            var dialog = Screen.Dialogs().LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
                return;
            }
            var drawer = VisibleViews().OfType<DrawerLayout>().FirstOrDefault(d => d.IsDrawerOpen(Android.Support.V4.View.GravityCompat.Start));
            if (drawer != null)
            {
                drawer.CloseDrawer(Android.Support.V4.View.GravityCompat.Start);
                return;
            }
            (Activities.Top ?? throw Nothing("no activity")).OnBackPressed();
        });
    }
}
