// Stand-in for Mono.Android: Android.Widget.AbsListView and ListView, a list showing a view for every item of its adapter.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract partial class AbsListView : AdapterView
    {
        readonly HashSet<int> checkedItems = new HashSet<int>();

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ChoiceMode ChoiceMode { get; set; }

        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.Single && value)
            {
                checkedItems.Clear();
            }
            if (value)
            {
                checkedItems.Add(position);
            }
            else
            {
                checkedItems.Remove(position);
            }
            for (int i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Activated = checkedItems.Contains(i);
            }
        }

        internal override void Fill()
        {
            base.Fill();
            for (int i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Activated = checkedItems.Contains(i);
            }
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single)
            {
                SetItemChecked(position, true);
            }
            else if (ChoiceMode == ChoiceMode.Multiple)
            {
                SetItemChecked(position, !checkedItems.Contains(position));
            }
            return base.PerformItemClick(view, position, id);
        }
    }

    public partial class ListView : AbsListView
    {
        IListAdapter adapter;

        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                AdapterSet(value);
            }
        }

        internal override IAdapter Items => adapter;

        public void SetSelection(int position) => SelectedItemPosition = position;
    }
}
