// Stand-in for Mono.Android: Android.Animation.ValueAnimator, runs a value from one number to another over a duration
// on the UI thread (a frame every 16 ms), telling Update at each frame.
using System;
using Android.StandIn;
using Android.Views.Animations;

namespace Android.Animation
{
    public partial class ValueAnimator : Java.Lang.Object
    {
        readonly float[] values;
        long duration = 300;
        ITimeInterpolator interpolator = new AccelerateDecelerateInterpolator();
        long started;
        int run;
        float current;

        ValueAnimator(float[] values)
        {
            this.values = values;
            current = values.Length > 0 ? values[0] : 0;
        }

        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator(values);

        public long StartDelay { get; set; }

        public Java.Lang.Object AnimatedValue => new Java.Lang.Boxed(current);

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public ValueAnimator SetDuration(long duration)
        {
            this.duration = duration;
            return this;
        }

        public void SetInterpolator(ITimeInterpolator value)
        {
            interpolator = value;
        }

        public void Start()
        {
            int me = ++run;
            started = Environment.TickCount64 + StartDelay;
            Host.Post(() => Frame(me), StartDelay);
        }

        public void Cancel()
        {
            run++;
        }

        void Frame(int me)
        {
            if (me != run)
            {
                return;
            }
            float t = duration <= 0 ? 1 : Math.Min(1, (Environment.TickCount64 - started) / (float)duration);
            float f = interpolator.GetInterpolation(t);
            float from = values.Length > 1 ? values[0] : current, to = values[values.Length - 1];
            current = from + (to - from) * f;
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            if (t < 1)
            {
                Host.Post(() => Frame(me), 16);
            }
        }

        public partial class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }
}
