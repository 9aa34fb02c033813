// Stand-in for Android Support v7: Android.Support.V7.Widget.LinearLayoutManager, items one under the other.
using Android.Content;

namespace Android.Support.V7.Widget
{
    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}
