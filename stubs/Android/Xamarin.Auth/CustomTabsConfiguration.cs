// Stand-in for Xamarin.Auth: CustomTabsConfiguration, the look of the browser tab the sign-in page opens in (the stand-in's browser shows no tab).
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Xamarin.Auth
{
    public static partial class CustomTabsConfiguration
    {
        /// <summary>Prepares the browser tab for the activity; the stand-in's browser has nothing to warm up.</summary>
        public static void Initialize(Activity activity)
        {
        }

        public static bool IsActionBarToolbarIconUsed { get; set; }
        public static bool IsDefaultShareMenuItemUsed { get; set; }
        public static bool IsActionButtonUsed { get; set; }
        public static bool AreAnimationsUsed { get; set; }
        public static bool IsShowTitleUsed { get; set; }
        public static bool IsCloseButtonIconUsed { get; set; }
        public static bool IsWarmUpUsed { get; set; }
        public static bool IsUrlBarHidingUsed { get; set; }
        public static bool IsPrefetchUsed { get; set; }
        public static string CustomTabsClosingMessage { get; set; }
        public static string ActionLabel { get; set; }
        public static string MenuItemTitle { get; set; }
        public static Color ToolbarColor { get; set; }
        public static ActivityFlags ActivityFlags { get; set; }
    }
}
