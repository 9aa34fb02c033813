/*
 * Draws a horizontal line under each visible child of a RecyclerView. It uses the theme's
 * listDivider drawable, read once in the constructor. Each line spans the parent's width minus its
 * left and right padding.
 */
using Android.Support.V7.Widget;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace com.cynotec.OBDNow
{
    class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        internal Drawable divider;
        internal int[] attributeIds = new int[] { Android.Resource.Attribute.ListDivider };

        internal DividerItemDecoration(Context context)
        {
            var attributes = context.ObtainStyledAttributes(attributeIds);
            divider = attributes.GetDrawable(0);

            // Returns the TypedArray to its pool; the drawable was taken out first, so it stays
            // usable.
            attributes.Recycle();
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);

            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;

            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                var layoutParams = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();

                var top = child.Bottom + layoutParams.BottomMargin;

                // Height comes from the drawable itself; a child bottom of 200 with a bottom
                // margin of 8 and an intrinsic height of 2 gives a top of 208 and a bottom of 210.
                var bottom = top + divider.IntrinsicHeight;

                divider.SetBounds(left, top, right, bottom);

                divider.Draw(c);

                // Releases the wrapper that JavaCast made for this child, so one is not kept per
                // child on every draw.
                layoutParams.Dispose();
            }
        }
    }
}
