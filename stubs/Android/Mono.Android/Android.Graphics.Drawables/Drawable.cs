// Stand-in for Mono.Android: Android.Graphics.Drawables.Drawable, a picture resource (placeholder art: it draws nothing).
namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        internal Drawable(int resId)
        {
            ResId = resId;
        }

        internal int ResId { get; }

        public int IntrinsicHeight => 0;

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public void Draw(Canvas canvas)
        {
        }
    }
}
