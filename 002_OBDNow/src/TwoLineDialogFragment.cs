/*
 * Shows a dialog with a fixed header and two labelled lines whose values come from Create. The
 * values live in static fields, so every instance shows what the latest Create call passed, and
 * null or empty values are replaced by a fallback string.
 */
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
        private const int LayoutId = Resource.Layout.verificationFailed;
        private const int HeaderViewId = Resource.Id.textview_verificationFailedExplanation;
        private const int FirstViewId = Resource.Id.textview_errorMessage;
        private const int SecondViewId = Resource.Id.textview_errorCode;
        private const int HeaderStringId = Resource.String.verificationFailedExplantion;
        private const int TitleStringId = Resource.String.verificationFailed;

        /// <summary>
        /// Static and shared by all instances; each Create call overwrites both.
        /// </summary>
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

            // The header comes from a string resource and replaces the layout's text.
            tvHeader.SetText(HeaderStringId);

            // String.IsNullOrEmpty treats null and "" alike, so both fall back to the same
            // looked-up text.
            string first = String.IsNullOrEmpty(firstText) ? ResourceStrings.Lookup(12526) : firstText;
            string second = String.IsNullOrEmpty(secondText) ? ResourceStrings.Lookup(12526) : secondText;

            // Each value is prefixed with its own label. For Create("E1", null), the first line is
            // the first label + "E1" and the second is the second label + the fallback.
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
