// Stand-in for Mono.Android: Android.Util.DisplayMetrics and TypedValue, the screen's density and unit conversion.
using System;

namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public float Density => 3f;
    }

    public partial class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
    }
}
