// Stand-in for the device's screen (host-only): what the user sees now, as text (the top activity's title, menu and
// visible views with their id names and texts, the open dialogs and their buttons, the toasts since the last look),
// and the SkiaSharp views saved as PNG pictures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Support.V7.App;
using Android.Views;

namespace Android.StandIn
{
    public static class Screen
    {
        static readonly List<string> toasts = new List<string>();
        static int toastsSeen;

        /// <summary>Every toast the app showed, oldest first.</summary>
        public static IReadOnlyList<string> Toasts { get { lock (toasts) return toasts.ToList(); } }

        internal static void Clear()
        {
            lock (toasts)
            {
                toasts.Clear();
                toastsSeen = 0;
            }
        }

        internal static void AddToast(string text)
        {
            lock (toasts)
            {
                toasts.Add(text);
            }
        }

        /// <summary>The dialogs shown over the top activity, oldest first.</summary>
        internal static IEnumerable<Dialog> Dialogs()
        {
            var top = Activities.Top;
            return Activities.InBackground ? Enumerable.Empty<Dialog>() : Dialog.Shown.Where(d => d.Owner == null || d.Owner == top);
        }

        /// <summary>The windows shown, the top one first: the dialogs (newest first), then the top activity's decor view.</summary>
        internal static IEnumerable<View> Windows()
        {
            foreach (var d in Dialogs().Reverse())
            {
                yield return d.Root;
            }
            var top = Activities.Top;
            if (top != null && !Activities.InBackground)
            {
                yield return top.Window.DecorView;
            }
        }

        /// <summary>The views the user sees under a root, the root first.</summary>
        internal static IEnumerable<View> Visible(View root)
        {
            if (root.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return root;
            foreach (var child in root.ScreenChildren.ToArray())
            {
                foreach (var v in Visible(child))
                {
                    yield return v;
                }
            }
        }

        /// <summary>The screen as text (runs on the UI thread after a layout pass).</summary>
        public static string Text() => Host.Run(() =>
        {
            Frames.Run();
            var text = new StringBuilder();
            var top = Activities.Top;
            if (top == null)
            {
                text.AppendLine("(no activity)");
            }
            else if (Activities.InBackground)
            {
                text.AppendLine("(the app is in the background)");
            }
            else
            {
                text.AppendLine("== " + top.GetType().Name + (top.ScreenTitle != null ? " \"" + top.ScreenTitle + "\"" : "") + " ==");
                var menu = top.OptionsMenu?.Items.Where(i => i.IsVisible).ToList();
                if (menu != null && menu.Count > 0)
                {
                    text.AppendLine("menu: " + string.Join(", ", menu.Select(i => i.Title + " #" + ResourceTable.Name(i.ItemId, "id") + (i.IsEnabled ? "" : " (disabled)"))));
                }
                Dump(top.Window.DecorView, 0, text);
            }
            foreach (var d in Dialogs())
            {
                text.AppendLine("-- dialog" + (d.ScreenTitle != null ? " \"" + d.ScreenTitle + "\"" : "") + " --");
                Dump(d.Root, 1, text);
                if (d is AlertDialog alert && alert.Buttons.Any())
                {
                    text.AppendLine("  buttons: " + string.Join(" ", alert.Buttons.Select(b => "[" + b.Text + "]")));
                }
            }
            lock (toasts)
            {
                foreach (var t in toasts.Skip(toastsSeen))
                {
                    text.AppendLine("toast: \"" + t + "\"");
                }
                toastsSeen = toasts.Count;
            }
            return text.ToString();
        });

        public static void Print() => Host.Output.Write(Text());

        /// <summary>Writes a line per visible view: its class, #id name and what it shows; unnamed plain containers are skipped.</summary>
        static void Dump(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            string id = view.Id != 0 ? ResourceTable.Name(view.Id, "id") : null;
            string shown = view.ScreenText;
            bool plainContainer = view is ViewGroup && id == null && shown == null;
            if (!plainContainer)
            {
                text.Append(' ', depth * 2).Append(view.GetType().Name);
                if (id != null)
                {
                    text.Append(" #").Append(id);
                }
                if (shown != null)
                {
                    text.Append(' ').Append(shown);
                }
                if (!view.Enabled)
                {
                    text.Append(" (disabled)");
                }
                if (view.Activated)
                {
                    text.Append(" (checked)");
                }
                text.AppendLine();
                depth++;
            }
            foreach (var child in view.ScreenChildren.ToArray())
            {
                Dump(child, depth, text);
            }
        }

        /// <summary>Saves every visible SkiaSharp view as &lt;folder&gt;/&lt;n&gt;-&lt;id or class&gt;.png; returns the files.</summary>
        public static IReadOnlyList<string> SavePngs(string folder)
        {
            Directory.CreateDirectory(folder);
            var views = Host.Run(() =>
            {
                Frames.Run();
                return Windows().SelectMany(Visible).OfType<SkiaSharp.Views.Android.SKCanvasView>().ToList();
            });
            var files = new List<string>();
            for (int i = 0; i < views.Count; i++)
            {
                var v = views[i];
                string name = (v.Id != 0 ? ResourceTable.Name(v.Id, "id") : null) ?? v.GetType().Name;
                string path = Path.Combine(folder, (i + 1) + "-" + name + ".png");
                if (v.Width > 0 && v.Height > 0)
                {
                    v.SaveAsPng(path);
                    files.Add(path);
                }
            }
            return files;
        }
    }
}
