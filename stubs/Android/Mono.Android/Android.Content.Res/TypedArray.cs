// Stand-in for Mono.Android: Android.Content.Res.TypedArray, attribute values (a preference's android:defaultValue;
// the stand-in's theme has no values).
namespace Android.Content.Res
{
    public partial class TypedArray : Java.Lang.Object
    {
        readonly string[] values;

        internal TypedArray(string[] values)
        {
            this.values = values;
        }

        public string GetString(int index) => index >= 0 && index < values.Length ? values[index] : null;

        public Android.Graphics.Drawables.Drawable GetDrawable(int index) => null;

        public void Recycle()
        {
        }
    }
}
