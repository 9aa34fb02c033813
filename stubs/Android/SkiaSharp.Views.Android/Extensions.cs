// Stand-in for SkiaSharp.Views.Android: the conversion of a SkiaSharp colour to an Android colour.
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public static partial class Extensions
    {
        public static global::Android.Graphics.Color ToColor(this SKColor color)
        {
            return new global::Android.Graphics.Color(color.Red, color.Green, color.Blue, color.Alpha);
        }
    }
}
