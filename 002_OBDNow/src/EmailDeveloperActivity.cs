/*
 * Lets the user write a message to a fixed recipient and hand it to a mail app they pick from a
 * chooser. OnCreate wires up the views, restores a saved address from SettingsStore and reads a
 * storage path from the launching intent. The toolbar menu either sends the message or starts
 * DiagnosticFileActivity for a result. OnActivityResult turns the returned file name into a
 * FileProvider content URI held in attachmentUri, which a later send attaches. Editing the address
 * clears any error left by a failed send.
 */
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    [Activity(Label = "Email Developer")]
    class EmailDeveloperActivity : AppCompatActivity
    {
        /// <summary>
        /// The view fields are assigned in OnCreate; the menu handler and OnEmailTextChanged rely
        /// on them being set by then.
        /// </summary>
        internal TextView headerText;
        internal EditText emailInput;
        internal EditText messageInput;
        internal EditText subjectInput;
        internal TextInputLayout emailLayout;
        /// <summary>
        /// Stays null until OnActivityResult gets a non-empty file name, and a send made while it
        /// is null carries no attachment. Once set, it is kept for every later send.
        /// </summary>
        internal Android.Net.Uri attachmentUri;
        /// <summary>
        /// Passed to StartActivityForResult for the file picker; OnActivityResult acts only on
        /// results that carry this code.
        /// </summary>
        internal const int ActivityRequestCode = 2;
        /// <summary>
        /// The empty default is replaced in OnCreate by the intent extra, which is null if the
        /// launching intent lacks it.
        /// </summary>
        internal string storagePath = string.Empty;
        internal string pendingNote = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The theme is set before base.OnCreate and SetContentView so the inflated views use
            // it.
            SetTheme(Resource.Style.Theme_CynoTec_GreenAction);
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.EmailDeveloper);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.pref_toolbar);

            // If the layout has no toolbar, no support action bar is set and no up button appears.
            if (toolbar != null)
            {
                SetSupportActionBar(toolbar);

                SupportActionBar.Title = Title;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            headerText = FindViewById<TextView>(Resource.Id.emailDeveloperIntroLabel);
            emailInput = FindViewById<EditText>(Resource.Id.emailDeveloperEmail);
            messageInput = FindViewById<EditText>(Resource.Id.emailDeveloperMessage);
            subjectInput = FindViewById<EditText>(Resource.Id.emailDeveloperSubject);

            headerText.Text = ResourceStrings.Lookup(2703);
            emailInput.AfterTextChanged += OnEmailTextChanged;

            emailLayout = FindViewById<TextInputLayout>(Resource.Id.emailDeveloperEmailInputLayout);
            emailLayout.Hint = ResourceStrings.Lookup(2711);

            subjectInput.Text = GetString(Resource.String.emailDeveloperMessageText);

            SettingsStore.LoadSettings();

            if (!string.IsNullOrEmpty(SettingsStore.SavedAddress))
            {
                // The saved value is restored only when it contains the looked-up string;
                // otherwise the field keeps its layout default.
                if (SettingsStore.SavedAddress.Contains(ResourceStrings.Lookup(3410)))
                {
                    // email was stored in the settings, return it to the email field.
                    emailInput.Text = SettingsStore.SavedAddress;
                }
            }

            storagePath = Intent.GetStringExtra(ResourceStrings.Lookup(13699));
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.email_developer, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                // Submit the email.
                case Resource.Id.SendEmail:
                    var recipients = new string[] { ResourceStrings.Lookup(2703) };

                    // The address is read through the layout's EditText. An invalid address shows
                    // the error and consumes the click without sending.
                    if (!IsValidEmail(emailLayout.EditText.Text))
                    {
                        emailLayout.Error = ResourceStrings.Lookup(2705);
                        return true;
                    }

                    // This clears an error left by an earlier failed attempt.
                    emailLayout.Error = string.Empty;

                    var emailIntent = new Intent(ResourceStrings.Lookup(2609));
                    emailIntent.PutExtra(ResourceStrings.Lookup(2681), recipients);
                    emailIntent.PutExtra(ResourceStrings.Lookup(2582), messageInput.Text);
                    emailIntent.PutExtra(ResourceStrings.Lookup(2759), subjectInput.Text);

                    if (attachmentUri != null)
                    {
                        emailIntent.PutExtra(ResourceStrings.Lookup(2605), (IParcelable)attachmentUri);
                        // Read permission is granted only when there is an attachment, so the
                        // chosen mail app can open the content URI.
                        emailIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    }

                    emailIntent.SetType(ResourceStrings.Lookup(2654));

                    StartActivity(Intent.CreateChooser(emailIntent, ResourceStrings.Lookup(30127)));
                    return true;

                case Resource.Id.SendSelectObdData:
                    var intent2 = new Intent(this, typeof(DiagnosticFileActivity));

                    intent2.PutExtra(ResourceStrings.Lookup(13699), storagePath);

                    // The result comes back in OnActivityResult under ActivityRequestCode.
                    StartActivityForResult(intent2, ActivityRequestCode);

                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            switch (requestCode)
            {
                case ActivityRequestCode:

                    // Make sure the request was successful
                    if (resultCode == Result.Ok)
                    {
                        // A missing or empty file name leaves any earlier attachment unchanged.
                        var fileName = data.GetStringExtra(ResourceStrings.Lookup(15851));

                        if (!string.IsNullOrEmpty(fileName))
                        {
                            // This overwrites storagePath, so later picker launches get this value
                            // instead of the one from the launching intent.
                            storagePath = App.ApplicationName;

                            string newpath = Path.Combine(storagePath, fileName);

                            // The file is resolved under the external storage root. For example,
                            // the name "log.txt" gives <root>/<storagePath>/log.txt.
                            Java.IO.File file = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, newpath);

                            // The authority is the package name plus a looked-up suffix. It must
                            // match a FileProvider declared by the app, or GetUriForFile throws.
                            attachmentUri = FileProvider.GetUriForFile(this, ApplicationContext.PackageName + ResourceStrings.Lookup(30136), file);
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        internal bool IsValidEmail(string address)
        {
            // Uses Android's built-in address pattern. Matches needs the whole string to fit, so
            // surrounding spaces fail.
            return Patterns.EmailAddress.Matcher(address).Matches();
        }

        internal void OnEmailTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Any edit clears the error at once, even if the address is still invalid; it is
            // checked again only on the next send.
            emailLayout.Error = string.Empty;
        }
    }
}
