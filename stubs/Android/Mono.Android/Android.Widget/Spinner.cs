// Stand-in for Mono.Android: Android.Widget.Spinner, shows the selected item of its adapter; a change of selection
// (and the first item, once the adapter has items) is told through ItemSelected in the layout pass, as Android does.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        int told = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                SelectedItemPosition = value != null && value.Count > 0 ? 0 : -1;
                told = -1;
                AdapterSet(value);
            }
        }

        internal override IAdapter Items => adapter;

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            AdapterSet(adapter);
        }

        internal override void Fill()
        {
            RemoveAllViews();
            if (adapter != null && SelectedItemPosition < 0 && adapter.Count > 0)
            {
                SelectedItemPosition = 0; // items came after the adapter: Android selects the first
            }
            if (adapter == null || SelectedItemPosition < 0 || SelectedItemPosition >= adapter.Count)
            {
                return;
            }
            AddView(adapter.GetView(SelectedItemPosition, null, this));
            if (told != SelectedItemPosition)
            {
                told = SelectedItemPosition;
                FireItemSelected(SelectedItemPosition);
            }
        }

        internal override string ScreenText => "(" + (adapter?.Count ?? 0) + " choices, #" + SelectedItemPosition + " selected)";
    }
}
