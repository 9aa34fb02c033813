// Stand-in for Mono.Android: Android.Views.IMenu and IMenuItem, the options menu and its items.
namespace Android.Views
{
    public partial interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public partial interface IMenuItem
    {
        int ItemId { get; }

        bool IsEnabled { get; }

        bool IsVisible { get; }

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetVisible(bool visible);
    }
}
