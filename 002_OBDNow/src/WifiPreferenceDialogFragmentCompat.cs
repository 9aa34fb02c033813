/*
 * Edits a preference value made of an IP address and a port, using two text fields inside a
 * preference dialog. OnBindDialogView splits the stored string into the fields, and OnDialogClosed
 * joins them back with a colon and a space before persisting. In OnResume the OK button's clicks
 * are routed to OnOkButtonClicked. That handler forwards a positive result and dismisses only once
 * both fields pass validation; otherwise error text appears under the failing fields. Typing in a
 * field clears its error again.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Net;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace com.cynotec.OBDNow
{
    public class WifiPreferenceDialogFragmentCompat : PreferenceDialogFragmentCompat
    {
        internal readonly string LogTag = "setPref > ";

        /// <summary>
        /// These view references are filled in by OnBindDialogView and OnResume, then read by the
        /// validators, the click handler and OnDialogClosed.
        /// </summary>
        internal AlertDialog ActiveAlertDialog;
        internal EditText IpAddressEditText;
        internal EditText PortEditText;
        internal TextInputLayout IpAddressLayout;
        internal TextInputLayout PortLayout;
        internal Button PositiveButton;

        /// <summary>
        /// Stores the preference key in the arguments under ARG_KEY, which the base class uses to
        /// find the Preference this dialog edits.
        /// </summary>
        internal static WifiPreferenceDialogFragmentCompat NewInstance(string key)
        {
            WifiPreferenceDialogFragmentCompat fragment =
                new WifiPreferenceDialogFragmentCompat
                {
                    Arguments = new Bundle()
                };
            fragment.Arguments.PutString(ARG_KEY, key);
            return fragment;
        }

        /// <summary>
        /// Only logs and defers to the base dialog creation.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Log.Debug(LogTag, "OnCreateDialog is called");
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            Log.Debug(LogTag, "Dialog after base.OnCreateDialog:");
            return dialog;
        }

        protected override View OnCreateDialogView(Context context)
        {
            Log.Debug(LogTag, "OnCreateDialogView is called");
            return base.OnCreateDialogView(context);
        }

        protected override void OnBindDialogView(View view)
        {
            string ipaddress_and_port_number;
            WifiDialogPreference pref;

            base.OnBindDialogView(view);

            IpAddressEditText = view.FindViewById<EditText>(Resource.Id.wifi_preference_ipaddress);
            IpAddressEditText.AfterTextChanged += OnIpaddressTextChanged;
            PortEditText = view.FindViewById<EditText>(Resource.Id.wifi_preference_port);
            PortEditText.AfterTextChanged += OnPortTextChanged;
            IpAddressLayout = view.FindViewById<TextInputLayout>(Resource.Id.til_ipaddress);
            // The hints show the expected shape of each field; 65535 is the largest TCP/UDP port
            // number.
            IpAddressLayout.Hint = "0.0.0.0";
            PortLayout = view.FindViewById<TextInputLayout>(Resource.Id.til_port);
            PortLayout.Hint = "65535";

            Log.Debug(LogTag, "OnBindDialogView is called");

            // The fields stay empty when the preference isn't a WifiDialogPreference, holds no
            // value, or its value has no colon.
            if ((pref = Preference as WifiDialogPreference) != null)
            {
                // update edit text
                ipaddress_and_port_number = pref.IPAddressPortNumber;

                if (!string.IsNullOrEmpty(ipaddress_and_port_number))
                {
                    int position_of_colon = ipaddress_and_port_number.IndexOf(":");

                    if (position_of_colon != -1)
                    {
                        IpAddressEditText.Text = ipaddress_and_port_number.Substring(0, position_of_colon);
                        PortEditText.Text = ipaddress_and_port_number.Substring(position_of_colon + 2);
                    }
                }
            }
        }

        protected override void OnPrepareDialogBuilder(AlertDialog.Builder builder)
        {
            Log.Debug(LogTag, "OnPrepareDialogBuilder is called");

            base.OnPrepareDialogBuilder(builder);

            // Both buttons get empty listeners, so a click no longer reports its button to the
            // base class. OnOkButtonClicked calls OnClick itself, and Cancel just dismisses, which
            // closes with a negative result.
            builder.SetNegativeButton(Android.Resource.String.Cancel, (sender, e) => { });
            builder.SetPositiveButton(Android.Resource.String.Ok, (sender, e) => { });
        }

        public override void OnResume()
        {
            base.OnResume();

            ActiveAlertDialog = Dialog as AlertDialog;

            Log.Debug(LogTag, "OnResume is called");

            if (ActiveAlertDialog != null)
            {
                // Buttons exist only once the dialog is shown, which has happened by OnResume.
                // Adding the Click handler takes over the OK button's click, so the button no
                // longer dismisses the dialog on its own.
                PositiveButton = ActiveAlertDialog.GetButton((int)DialogButtonType.Positive);
                // With cancelling off, back presses and outside taps don't close the dialog,
                // leaving the two buttons as the only way out.
                ActiveAlertDialog.SetCancelable(false);
                ActiveAlertDialog.SetCanceledOnTouchOutside(false);
                PositiveButton.Click += OnOkButtonClicked;
            }
        }

        public override void OnDialogClosed(bool positiveResult)
        {
            // The result stays empty unless both fields have text, so a half-filled dialog never
            // yields a value.
            string result = string.Empty;
            bool is_text_fields_not_empty;
            WifiDialogPreference pref = Preference as WifiDialogPreference;

            is_text_fields_not_empty = !string.IsNullOrEmpty(IpAddressEditText.Text) && !string.IsNullOrEmpty(PortEditText.Text);

            if (is_text_fields_not_empty)
            {
                // Joined with a colon and a space, the shape OnBindDialogView expects when
                // splitting.
                result = IpAddressEditText.Text + ": " + PortEditText.Text;
            }

            // Closing without OK discards the edits.
            if (positiveResult)
            {
                // Save value
                if (pref != null)
                {
                    if (!string.IsNullOrEmpty(result))
                    {
                        pref.Persist(result);
                        pref.Summary = result;
                    }
                    else
                    {
                        // An empty result leaves the stored value unchanged and only replaces the
                        // summary with a looked-up string.
                        pref.Summary = ResourceStrings.Lookup(28151);
                    }
                }
            }
        }

        void OnIpaddressTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Clears the error as soon as the user edits, so a message left from a rejected OK
            // disappears.
            IpAddressLayout.Error = string.Empty;
        }

        void OnPortTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            PortLayout.Error = string.Empty;
        }

        internal bool IsIpAddressValid()
        {
            string input = IpAddressLayout.EditText.Text;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            // check that there are exactly 3 dots
            if (input.Count(x => x == '.') != 3)
            {
                return false;
            }

            IPAddress ip;

            if (!IPAddress.TryParse(input, out ip))
            {
                return false;
            }

            return true;
        }

        internal bool IsPortValid()
        {
            // Only emptiness is checked, so any non-empty text counts as a port.
            string input = PortLayout.EditText.Text;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            return true;
        }

        void OnOkButtonClicked(object sender, EventArgs e)
        {
            bool isValidIP;
            bool isValidPort;

            // Both checks run before branching, so both fields can show their errors at once.
            isValidIP = IsIpAddressValid();
            isValidPort = IsPortValid();

            if (isValidIP && isValidPort)
            {
                IpAddressLayout.Error = string.Empty;
                PortLayout.Error = string.Empty;
                // OnClick records the positive button with the base class, so the following
                // Dismiss leads to OnDialogClosed(true).
                OnClick(Dialog, (int)DialogButtonType.Positive);
                Dismiss();
            }
            else
            {
                // Each field's error is set or cleared on its own, so a field fixed since the last
                // attempt loses its old message.
                if (!isValidIP)
                {
                    IpAddressLayout.Error = ResourceStrings.Lookup(27951);
                }
                else
                {
                    IpAddressLayout.Error = string.Empty;
                }
                if (!isValidPort)
                {
                    PortLayout.Error = ResourceStrings.Lookup(28028);
                }
                else
                {
                    PortLayout.Error = string.Empty;
                }
            }
        }
    }
}
