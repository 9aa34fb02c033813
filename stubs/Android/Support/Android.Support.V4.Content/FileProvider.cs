// Stand-in for Android Support v4: Android.Support.V4.Content.FileProvider, a uri for sharing a file with other apps
// (on the stand-in: the file's own file:// uri, which the printed outside intent shows).
namespace Android.Support.V4.Content
{
    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file) => Android.Net.Uri.FromFile(file.Path);
    }
}
