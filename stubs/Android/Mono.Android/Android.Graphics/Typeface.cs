// Stand-in for Mono.Android: Android.Graphics.Typeface, a font (named only: the stand-in draws no text on views).
namespace Android.Graphics
{
    public partial class Typeface : Java.Lang.Object
    {
        Typeface(string path)
        {
            Path = path;
        }

        internal string Path { get; }

        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }
}
