// Stand-in for Xamarin.Auth: its resource ids (animations, drawable, id, layout, strings), which the app's designer assigns in UpdateIdValues().
namespace Xamarin.Auth
{
    public partial class Resource
    {
        public partial class Animation
        {
            public static int slide_in_right;
            public static int slide_out_left;
        }

        public partial class Drawable
        {
            public static int ic_arrow_back;
        }

        public partial class Id
        {
            public static int webview;
        }

        public partial class Layout
        {
            public static int activity_webview;
        }

        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
            public static int library_name;
            public static int title_activity_webview;
        }
    }
}
