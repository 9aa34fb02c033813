// Stand-in for Mono.Android: Android.Views.Animations.AccelerateDecelerateInterpolator (and ITimeInterpolator): an
// animation's pace, slow at both ends (half a cosine wave).
using System;

namespace Android.Views.Animations
{
    public partial interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }

    public partial class AccelerateDecelerateInterpolator : Java.Lang.Object, ITimeInterpolator
    {
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }
}
