/*
 * Gathers MainActivity's dialog handling and a few intent launches. Each Show method builds a
 * dialog, usually through a static factory, makes it non-cancelable and shows it under a tag from
 * ResourceStrings. The matching Save, Dismiss, Close and Restart methods later find that fragment
 * by the same tag and act only if its dialog is still showing. Some of them also save a checkbox
 * to default shared preferences or finish the activity. HasValidConfig checks the chosen
 * connection settings, and ApplySettings then pushes them onto the shared OBD interpreter.
 */
using System;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using com.cynotec.OBDIIAndroid;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace com.cynotec.OBDNow {

    internal partial class MainActivity : AppCompatActivity {

        /// <summary>
        /// Has the (sender, DialogClickEventArgs) shape of a dialog button handler, so it can be
        /// passed directly as a click callback. It parses a URI from a looked-up string and starts
        /// an intent on it, using a looked-up action.
        /// </summary>
        internal void OpenStoreLink(object sender, DialogClickEventArgs e) {
            Android.Net.Uri uri = Android.Net.Uri.Parse(ResourceStrings.Lookup(29179));
            Intent intent = new Intent(ResourceStrings.Lookup(29142));
            intent.SetData(uri);
            StartActivity(intent);
        }

        /// <summary>
        /// Copies the raw OBDNowUserGuide resource to external storage, in a folder named after the
        /// package, and then offers the file through a chooser. The copy is rewritten when the file
        /// is missing, or when the Personal data directory was created later than the first file in
        /// that folder that matches the looked-up search pattern.
        /// </summary>
        internal void ShareBundledFile() {
            // Both times start at MinValue, so a side that is missing or has no match counts as
            // the oldest.
            DateTime lZipFileDateTime = DateTime.MinValue;
            DateTime lUnzippedFileDateTime = DateTime.MinValue;

            string lDataDirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string lRootDapPath = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, PackageName);
            FileInfo[] unzippedFileArray = null;
            Android.Content.Intent intent;

            // The folder must exist before WriteAllBytes can create the file inside it.
            if (!System.IO.Directory.Exists(lRootDapPath)) {
                System.IO.Directory.CreateDirectory(lRootDapPath);
            }
            string savetodisk_path = System.IO.Path.Combine(lRootDapPath, ResourceStrings.Lookup(28987));
            var unzippedFile = new DirectoryInfo(lRootDapPath);
            var dataDir = new DirectoryInfo(lDataDirPath);

            if (dataDir != null && dataDir.Exists) {
                lZipFileDateTime = dataDir.CreationTime;
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(28932) + lZipFileDateTime.ToString());
            }
            if (unzippedFile != null && unzippedFile.Exists) {
                unzippedFileArray = unzippedFile.GetFiles(ResourceStrings.Lookup(29037));
                if (unzippedFileArray.Length > 0) {//Use first file in the unzippedFileArray
                    lUnzippedFileDateTime = unzippedFileArray[0].CreationTime;
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29031) + lUnzippedFileDateTime.ToString());
                }
            }
            // Example: if the folder holds no matching file, the unzipped time stays MinValue, so
            // any existing data directory compares greater and the guide is rewritten on every
            // call. If neither time was set, both equal MinValue, CompareTo returns 0, and an
            // existing file is kept.
            if ((!System.IO.File.Exists(savetodisk_path)) || (lZipFileDateTime.CompareTo(lUnzippedFileDateTime) > 0)) {
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29004));
                using (var outstream = new MemoryStream()) {
                    // The raw resource is buffered whole in memory and then written in one call,
                    // which replaces any existing file.
                    System.IO.Stream instream = Resources.OpenRawResource(Resource.Raw.OBDNowUserGuide);
                    instream.CopyTo(outstream);
                    System.IO.File.WriteAllBytes(savetodisk_path, outstream.ToArray());
                    outstream.Close();
                    instream.Close();
                }
            }
            // The file is handed to another app, so it is shared as a FileProvider content URI.
            // The authority is the package name plus a looked-up suffix, and it has to match a
            // provider declared for the app.
            Android.Net.Uri uri = Android.Support.V4.Content.FileProvider.GetUriForFile(this, this.ApplicationContext.PackageName + ResourceStrings.Lookup(30136),
               new Java.IO.File(savetodisk_path));

            intent = new Android.Content.Intent(ResourceStrings.Lookup(29142));
            // Lets the receiving app read that content URI through this intent.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetDataAndType(uri, ResourceStrings.Lookup(28861));
            // The chooser lets the user pick which app opens the file, under a looked-up title.
            StartActivity(Android.Content.Intent.CreateChooser(intent, ResourceStrings.Lookup(29010)));
        }

        internal void ShowReport() {
            // Passes the current connection flag, session, last-seen time and retry count to the
            // report dialog as it opens.
            AppInfoDialog.Create(HasConnection, ActiveSession, LastSeenTime, MaxRetries).Show(SupportFragmentManager, ResourceStrings.Lookup(28813));
        }

        /// <summary>
        /// This file has four AlertDialog methods, and each shows a single positive button. This
        /// one wires its button to OnExitPromptConfirmed. ShowSecondWarning, ShowErrorAlert and
        /// ShowConfirmDialog wire theirs to the Declined, Cancelled and Dismissed handlers.
        /// </summary>
        internal void ShowFirstWarning() {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(ResourceStrings.Lookup(28807));
            alert.SetMessage(Resource.String.MinimumAndroidVersion);
            alert.SetPositiveButton(ResourceStrings.Lookup(28911), OnExitPromptConfirmed);
            alert.Show();
        }

        internal void ShowSecondWarning() {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(ResourceStrings.Lookup(28908));
            alert.SetMessage(Resource.String.MustbeFromGooglePlay);
            alert.SetPositiveButton(ResourceStrings.Lookup(28911), OnExitPromptDeclined);
            alert.Show();
        }

        internal void ShowProgressDialog() {
            CheckBoxDialogFragment newFragment = CheckBoxDialogFragment.NewInstance();
            // Cancelable = false stops back presses and outside taps from closing the dialog. It
            // then closes only through its own controls or through SaveSecondCheckbox, which finds
            // it by the same tag.
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28919));
        }

        internal void ShowDetailsDialog(AdapterEventArgs pArgs) {
            InfoDialogFragment2 newFragment = InfoDialogFragment2.Create(pArgs);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28895));
        }

        internal void ShowSessionStatus(ErrorEventArgs pArgs) {
            // ShowSessionStatus, ShowDeviceStatus and ShowPairDialog all show their dialogs under
            // the same looked-up tag.
            DetailsDialogFragment newFragment = DetailsDialogFragment.CreateWithPrimaryDetails(pArgs);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28719));
        }

        internal void ShowDeviceStatus(DeviceStatus pStatus) {
            // Same dialog type as ShowSessionStatus, but built from a DeviceStatus through the
            // secondary-details factory rather than from error arguments.
            DetailsDialogFragment newFragment = DetailsDialogFragment.CreateWithSecondaryDetails(pStatus);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28719));
        }

        internal void ShowInfoDialog() {
            NoticeDialogFragment newFragment = NoticeDialogFragment.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28733));
        }

        internal void ShowPairDialog(DataEventArgs pData, ServerEndpoint pEndpoint) {
            VehicleInfoDialogFragment newFragment = VehicleInfoDialogFragment.Create(pData, pEndpoint);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28719));
        }

        internal void ShowTextDialog(string pText) {
            YesNoDialog newFragment = YesNoDialog.Create(pText);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28676));
        }

        internal void ShowLinkDialog(string pText) {
            // RestartApplication looks this fragment up by the same tag.
            ChoiceDialogFragment newFragment = ChoiceDialogFragment.Create(pText);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28776));
        }

        internal void ShowTwoFieldDialog(string pFirst, string pSecond) {
            // DismissDetailsDialog looks this fragment up by the same tag.
            MessageDialogFragment newFragment = MessageDialogFragment.Create(pFirst, pSecond);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28785));
        }

        internal void ShowRatingDialog() {
            // SaveReminderChoice finds this dialog by its tag and reads its ConfirmCheckBox.
            ConfirmDialogFragment2 newFragment = ConfirmDialogFragment2.CreateInstance();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(28736));
        }

        internal void ShowNoticeDialog() {
            NoticeDialog newFragment = NoticeDialog.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(29605));
        }

        internal void ShowHelpDialog() {
            ReconnectPromptDialog newFragment = ReconnectPromptDialog.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(12334));
        }

        internal void ShowWarningDialog() {
            WarningDialog newFragment = WarningDialog.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(29623));
        }

        internal void ShowOptionsDialog() {
            ActivityConfirmDialog newFragment = ActivityConfirmDialog.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(29569));
        }

        internal void ShowAboutDialog() {
            // Built with a constructor and object initializer rather than a factory, so it gets no
            // arguments.
            new AcknowledgeDialogFragment { Cancelable = false }.Show(SupportFragmentManager, ResourceStrings.Lookup(29675));
        }

        internal void ShowFeedbackDialog() {
            // DismissVersionDialog finds this fragment by the same tag.
            new ActivityNotifyDialog { Cancelable = false }.Show(SupportFragmentManager, ResourceStrings.Lookup(29683));
        }

        internal void ShowErrorAlert() {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(Resource.String.ConnectedToAClone);
            alert.SetMessage(Resource.String.ELM327Clones);
            alert.SetPositiveButton(ResourceStrings.Lookup(28911), OnExitPromptCancelled);
            alert.Show();
        }

        internal void ShowMessageDialog(string pTitle, string pMessage) {
            // DismissMessageDialog looks this fragment up by the same tag.
            ArgumentsMessageDialog newFragment = ArgumentsMessageDialog.Create(pTitle, pMessage);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(5100));
        }

        internal void ShowLoadingDialog() {
            TextViewDialog newFragment = TextViewDialog.Create();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(4997));
        }

        internal void ShowDetailDialog(string pFirst, string pSecond) {
            TwoLineDialogFragment newFragment = TwoLineDialogFragment.Create(pFirst, pSecond);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(5028));
        }

        internal void ShowRenewalFailedDialog(string pMessage) {
            GoogleSubscriptionRenewalFailedDialog newFragment = GoogleSubscriptionRenewalFailedDialog.Create(pMessage);
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(29657));
        }

        internal void ShowConfirmDialog() {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(ResourceStrings.Lookup(29491));
            alert.SetMessage(Resource.String.permissionStorageGoodbye);
            alert.SetPositiveButton(ResourceStrings.Lookup(28911), OnExitPromptDismissed);
            alert.Show();
        }

        internal void ShowUpgradeDialog() {
            // CloseUpgradeDialog looks this fragment up by the same tag.
            ConfirmationDialogFragment newFragment = ConfirmationDialogFragment.NewInstance();
            newFragment.Cancelable = false;
            newFragment.Show(SupportFragmentManager, ResourceStrings.Lookup(29463));
        }

        internal void SaveReminderChoice() {
            // Finds the dialog opened by ShowRatingDialog through their shared tag. The null and
            // IsShowing checks turn repeated or late calls into no-ops.
            ConfirmDialogFragment2 scnFrag = (ConfirmDialogFragment2)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(28736));
            if (scnFrag != null && scnFrag.Dialog.IsShowing) {
                // The checkbox is read before the dismiss, stored in IsSessionActive, and then
                // written to default shared preferences under a looked-up key.
                IsSessionActive = scnFrag.ConfirmCheckBox.Checked;
                scnFrag.Dialog.Dismiss();

                ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
                editor.PutBoolean(ResourceStrings.Lookup(29541), IsSessionActive);
                // Commit writes synchronously, so the value is stored by the time this method
                // returns.
                editor.Commit();
            }
        }

        internal void DismissVersionDialog() {
            // Pairs with ShowFeedbackDialog. Rather than finishing here, it only sets
            // FinishRequested, and code that reads that flag acts on it.
            ActivityNotifyDialog frag = (ActivityNotifyDialog)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(29683));
            if (frag != null && frag.Dialog.IsShowing) {
                frag.Dialog.Dismiss();
                FinishRequested = true;
            }
        }

        internal void SaveSecondCheckbox() {
            // Pairs with ShowProgressDialog: the checkbox state becomes IsDemoMode and is saved
            // under its own looked-up key.
            CheckBoxDialogFragment cbFrag = (CheckBoxDialogFragment)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(28919));
            if (cbFrag != null && cbFrag.Dialog.IsShowing) {
                IsDemoMode = cbFrag.CheckBox.Checked;
                cbFrag.Dialog.Dismiss();

                ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
                editor.PutBoolean(ResourceStrings.Lookup(29510), IsDemoMode);
                editor.Commit();
            }
        }

        internal void RestartApplication() {
            // Pairs with ShowLinkDialog. MainActivity is started with ReorderToFront, which brings
            // an existing instance in the task to the front instead of stacking a new one, and the
            // fragment is dismissed afterwards.
            ChoiceDialogFragment frag = (ChoiceDialogFragment)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(28776));
            if (frag != null && frag.Dialog.IsShowing) {
                Intent intent = new Intent(this, typeof(MainActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                StartActivity(intent);
                frag.Dismiss();
            }
        }

        internal void DismissDetailsDialog() {
            // Pairs with ShowTwoFieldDialog and only closes it.
            MessageDialogFragment frag = (MessageDialogFragment)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(28785));
            if (frag != null && frag.Dialog.IsShowing) {
                frag.Dialog.Dismiss();
            }
        }

        internal void CloseExpiryDialog() {
            // Pairs with ShowOptionsDialog. After closing the dialog it finishes the whole
            // activity.
            ActivityConfirmDialog frag = (ActivityConfirmDialog)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(29569));
            if (frag != null && frag.Dialog.IsShowing) {
                frag.Dialog.Dismiss();
                Finish();
            }
        }

        internal void DismissMessageDialog() {
            // Pairs with ShowMessageDialog and only closes it.
            ArgumentsMessageDialog frag = (ArgumentsMessageDialog)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(5100));
            if (frag != null && frag.Dialog.IsShowing) {
                frag.Dialog.Dismiss();
            }
        }

        internal void CloseUpgradeDialog() {
            // Pairs with ShowUpgradeDialog. Like CloseExpiryDialog, it finishes the activity after
            // closing the dialog.
            ConfirmationDialogFragment frag = (ConfirmationDialogFragment)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(29463));
            if (frag != null && frag.Dialog.IsShowing) {
                frag.Dialog.Dismiss();
                Finish();
            }
        }

        internal void OpenAppSettings() {
            // The URI is a looked-up prefix followed by PackageName, so it points at this app's
            // own entry.
            Android.Net.Uri uri = Android.Net.Uri.Parse(ResourceStrings.Lookup(29348) + PackageName);
            Intent intent = new Intent(ResourceStrings.Lookup(29142), uri);
            // NoHistory keeps the opened screen off the back stack once the user leaves it.
            // MultipleTask, combined with the document flag below, lets it open as a separate
            // task.
            ActivityFlags flags = ActivityFlags.NoHistory | ActivityFlags.MultipleTask;
            // NewDocument exists from API 21 (Lollipop). Older builds use ClearWhenTaskReset
            // instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop) {
                flags |= ActivityFlags.NewDocument;
            } else {
                flags |= ActivityFlags.ClearWhenTaskReset;
            }
            intent.AddFlags(flags);
            StartActivity(intent);
        }

        /// <summary>
        /// Returns true only when the current ConnectionState has what ApplySettings needs.
        /// Bluetooth and Bluetooth LE need a non-empty AdapterName. Wifi needs non-null
        /// ProtocolData and HasEndpoint() returning true. Any other state returns false.
        /// </summary>
        internal bool HasValidConfig() {
            bool lRetVal = false;

            if (ConnectionState == ConnectionState.Bluetooth) {
                lRetVal = !string.IsNullOrEmpty(AdapterName);
            } else if (ConnectionState == ConnectionState.BluetoothLe) {
                lRetVal = !string.IsNullOrEmpty(AdapterName);
            } else if (ConnectionState == ConnectionState.Wifi) {
                if (ProtocolData == null) {
                    lRetVal = false;
                } else if (HasEndpoint()) {
                    int lPort = ProtocolData.Port;
                    if (!string.IsNullOrEmpty(lPort.ToString())) {
                        lRetVal = true;
                    }
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Writes the chosen transport's address settings to the shared interpreter, then sets the
        /// display address and hooks the common events. The Wifi branch reads ProtocolData, which
        /// HasValidConfig checks is non-null.
        /// </summary>
        internal void ApplySettings(ConnectionState pState) {
            if (pState == ConnectionState.Bluetooth) {
                App.Current.OBDService.OBDInterpreter.DeviceAddress = AdapterName;
                // Removing the handler before adding it keeps exactly one subscription, even if
                // ApplySettings runs several times. Removing a handler that was never added does
                // nothing. The two branches below follow the same pattern.
                App.Current.OBDService.OBDInterpreter.ReadingReceived -= OnInterpreterError;
                App.Current.OBDService.OBDInterpreter.ReadingReceived += OnInterpreterError;
            } else if (pState == ConnectionState.BluetoothLe) {
                App.Current.OBDService.OBDInterpreter.DeviceAddress = AdapterName;
                App.Current.OBDService.OBDInterpreter.StatusChanged -= OnGattStatusChanged;
                App.Current.OBDService.OBDInterpreter.StatusChanged += OnGattStatusChanged;
            } else if (pState == ConnectionState.Wifi) {
                App.Current.OBDService.OBDInterpreter.RemoteAddress = ProtocolData.Address;
                App.Current.OBDService.OBDInterpreter.RemotePort = ProtocolData.Port;
                App.Current.OBDService.OBDInterpreter.OperationCompleted -= OnDataReceived;
                App.Current.OBDService.OBDInterpreter.OperationCompleted += OnDataReceived;
            }
            // Falls back to a looked-up default when DeviceName is null or empty.
            App.Current.OBDService.OBDInterpreter.Address = string.IsNullOrEmpty(DeviceName) ? ResourceStrings.Lookup(6410) : DeviceName;
            SubscribeInterpreterEvents();
            LogDeviceInfo();
        }
    }
}
