using System;
using System.Globalization;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The evaluation licence screen: starts the evaluation at the time the time servers give,
    /// and keeps that start (encrypted) for MainActivity's licence checks.
    /// </summary>
    class DiagnosticFragment : Android.Support.V4.App.Fragment
    {
        internal const string EvaluationStartKey = "pref_evaluation_start";

        internal TextView ExplanationText;
        internal Button ProceedButton;
        internal Button CancelButton;
        internal ProgressBar Progress;

        internal static DiagnosticFragment NewInstance()
        {
            return new DiagnosticFragment() { RetainInstance = true };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.LicenseEvaluation, container, false);
            ExplanationText = view.FindViewById<TextView>(Resource.Id.textview_message);
            ExplanationText.Text = GetString(Resource.String.licenseExplanation);
            ProceedButton = view.FindViewById<Button>(Resource.Id.buttonProceed);
            ProceedButton.Click += OnProceedClick;
            CancelButton = view.FindViewById<Button>(Resource.Id.buttonCancel);
            CancelButton.Click += OnCancelClick;
            Progress = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            Progress.Visibility = ViewStates.Gone;
            return view;
        }

        private void OnProceedClick(object sender, EventArgs e)
        {
            // an evaluation starts once: a stored start is kept
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            if (!string.IsNullOrEmpty(preferences.GetString(EvaluationStartKey, string.Empty)))
            {
                EndIncentivePresented();
                return;
            }

            ProceedButton.Enabled = false;
            Progress.Visibility = ViewStates.Visible;
            TimeFetcher fetcher = new TimeFetcher();
            fetcher.Fetched += new DeviceEventHandler(OnTimeFetched);
            fetcher.FetchTimeAsync();
        }

        private void OnTimeFetched(object sender, TimeFetchedEventArgs e)
        {
            Progress.Visibility = ViewStates.Gone;
            ProceedButton.Enabled = true;

            // no time server answered: the evaluation can't start
            if (e.Value == 0)
            {
                Toast.MakeText(Activity, Resource.String.internetRequiredExplanationEvaluation, ToastLength.Long).Show();
                return;
            }

            AesCipher cipher = new AesCipher();
            string start = cipher.Encrypt(e.Time.ToString(ResourceStrings.Lookup(4715), CultureInfo.InvariantCulture), ConnectivityChecker.GetDefaultProbeUrl());
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Activity).Edit();
            editor.PutString(EvaluationStartKey, start);
            editor.Commit();

            DiagnosisDialog dialog = DiagnosisDialog.Create(string.Empty, ResourceStrings.Lookup(6980));
            dialog.Cancelable = false;
            dialog.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(8738));
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Activity.Finish();
        }

        // the dialog saying the evaluation started was closed
        internal void EndIncentivePresented()
        {
            Activity.Finish();
        }
    }
}
