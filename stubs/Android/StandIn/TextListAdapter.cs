// Stand-in helper (host-only): an adapter of plain texts, for the lists the stand-in itself shows (a ListPreference's entries).
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    internal sealed class TextListAdapter : BaseAdapter
    {
        readonly string[] texts;

        public TextListAdapter(string[] texts)
        {
            this.texts = texts;
        }

        public override int Count => texts.Length;

        public override Java.Lang.Object GetItem(int position) => texts[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(parent.Context) { Text = texts[position] };
    }
}
