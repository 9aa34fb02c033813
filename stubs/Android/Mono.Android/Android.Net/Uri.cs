// Stand-in for Mono.Android: Android.Net.Uri, an address an intent names.
namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>A file:// uri of a file (what FileProvider.GetUriForFile gives in the stand-in).</summary>
        internal static Uri FromFile(string path) => new Uri(new System.Uri(System.IO.Path.GetFullPath(path)).AbsoluteUri);

        public override string ToString() => text;
    }
}
