// Stand-in for Android's menu builder: the options menu an activity fills (MenuInflater) and the host shows and chooses from.
using System.Collections.Generic;
using System.Linq;

namespace Android.Views
{
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);

        internal MenuItem Add(int id, string title)
        {
            var item = new MenuItem(id, title);
            Items.Add(item);
            return item;
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int id, string title)
        {
            ItemId = id;
            Title = title;
        }

        public int ItemId { get; }

        internal string Title { get; set; }

        public bool IsEnabled { get; private set; } = true;

        public bool IsVisible { get; private set; } = true;

        /// <summary>A toolbar button (showAsAction always or ifRoom): tapping it doesn't prepare the menu again.</summary>
        internal bool ShowsAsAction { get; set; }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }
    }
}
