// Stand-in for Mono.Android: Android.Content.Res.TypedArray, theme attribute values (the stand-in's theme has none).
namespace Android.Content.Res
{
    public partial class TypedArray : Java.Lang.Object
    {
        readonly int[] attrs;

        internal TypedArray(int[] attrs)
        {
            this.attrs = attrs;
        }

        public string GetString(int index) => null;

        public Android.Graphics.Drawables.Drawable GetDrawable(int index) => null;

        public void Recycle()
        {
        }
    }
}
