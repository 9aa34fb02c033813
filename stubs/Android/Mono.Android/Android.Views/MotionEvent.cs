// Stand-in for Mono.Android: Android.Views.MotionEvent, a touch on a view.
namespace Android.Views
{
    public sealed partial class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;

        internal MotionEvent(MotionEventActions action, float x, float y)
        {
            ActionMasked = action;
            this.x = x;
            this.y = y;
        }

        public MotionEventActions ActionMasked { get; }

        public int ActionIndex => 0;

        public float GetX(int pointerIndex) => x;

        public float GetY(int pointerIndex) => y;
    }
}
