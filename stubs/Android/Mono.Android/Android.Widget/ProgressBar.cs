// Stand-in for Mono.Android: Android.Widget.ProgressBar, a bar showing progress out of Max.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Max { get; set; } = 100;

        public int Progress { get; set; }

        public void IncrementProgressBy(int diff) => Progress += diff;

        internal override string ScreenText => Progress + "/" + Max;
    }
}
