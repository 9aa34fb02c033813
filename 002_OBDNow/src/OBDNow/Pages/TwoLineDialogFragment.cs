using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class TwoLineDialogFragment : DialogFragment
    {
        private const int LayoutId = 2130968768;
        private const int HeaderViewId = 2131493305;
        private const int FirstViewId = 2131493306;
        private const int SecondViewId = 2131493307;
        private const int HeaderStringId = 2131361983;
        private const int TitleStringId = 2131361982;

        internal static string firstText;
        internal static string secondText;

        internal static TwoLineDialogFragment Create(string first, string second)
        {
            firstText = first;
            secondText = second;
            TwoLineDialogFragment fld = new TwoLineDialogFragment();
            fld.RetainInstance = true;
            return fld;
        }

        internal TwoLineDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvHeader = view.FindViewById<TextView>(HeaderViewId);
            TextView tvFirst = view.FindViewById<TextView>(FirstViewId);
            TextView tvSecond = view.FindViewById<TextView>(SecondViewId);

            tvHeader.SetText(HeaderStringId);

            string first = String.IsNullOrEmpty(firstText) ? ResourceStrings.Lookup(12526) : firstText;
            string second = String.IsNullOrEmpty(secondText) ? ResourceStrings.Lookup(12526) : secondText;

            tvFirst.Text = ResourceStrings.Lookup(12521) + first;
            tvSecond.Text = ResourceStrings.Lookup(12537) + second;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                this.Dismiss();
            });
            return builder.Create();
        }
    }
}
