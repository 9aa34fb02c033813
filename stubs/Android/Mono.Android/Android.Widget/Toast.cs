// Stand-in for Mono.Android: Android.Widget.Toast, a short message; the host lists the toasts shown on its screen dump.
using Android.Content;
using Android.StandIn;

namespace Android.Widget
{
    public partial class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

        public void Show() => Screen.AddToast(text);

        public void Cancel()
        {
        }
    }
}
