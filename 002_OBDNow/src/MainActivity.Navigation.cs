/*
 * Starts crash and analytics reporting, picks which stored record becomes the active session, and
 * swaps the main content fragment when a drawer entry is chosen. Drawer clicks flow from
 * OnDrawerItemClick to ShowFragment, which builds a fragment for the chosen position, logs a
 * screen event when analytics is on, and passes it to ReplaceFragment. ReplaceFragment sets
 * FragmentPending instead of swapping while the activity is not in the foreground. The permission
 * helpers continue only when the permission is already granted; otherwise they request it with
 * request codes 0, 1 or 2 and return. The remaining helpers launch other activities with AppLabel
 * as an extra, or copy a raw resource to external storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
	internal partial class MainActivity : AppCompatActivity
	{
		/// <summary>
		/// The crash callbacks are assigned before Start, so the Crashes service already has them
		/// when it begins processing reports.
		/// </summary>
		internal void ConfigureAppCenter()
		{
			Microsoft.AppCenter.AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
			Microsoft.AppCenter.Crashes.Crashes.ShouldProcessErrorReport = ShouldProcessCrashReport;
			Microsoft.AppCenter.Crashes.Crashes.GetErrorAttachments = GetErrorAttachments;
			Microsoft.AppCenter.AppCenter.Start(ResourceStrings.Lookup(29807), typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
			Microsoft.AppCenter.Analytics.Analytics.SetEnabledAsync(true);
			Microsoft.AppCenter.Crashes.Crashes.SetEnabledAsync(true);
		}


		/// <summary>
		/// Returns true only from the grouping branch, and only when a qualifying run is found
		/// while FirmwareVersion is empty; every other path returns false. An empty list starts a
		/// TimeFetcher unless IsLogging is set, and that result arrives later through
		/// OnSessionChecked.
		/// </summary>
		internal bool SelectDevice(List<PurchaseRecord> records)
		{
			bool result = false;

			if (records.Count > 0)
			{
				Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(29770));

				// When the first record's Footer differs from the lookup string, the footer is
				// shown as a toast and no session is chosen.
				if (records[0].Footer != ResourceStrings.Lookup(30633))
				{
					Android.Widget.Toast.MakeText(this, records[0].Footer, ToastLength.Long).Show();
				}
				else if (!string.IsNullOrEmpty(LastErrorText) && !HideFileItem)
				{
					// ActiveSession becomes the first record whose Label equals this
					// secure-settings id and whose ProfileId equals FirmwareVersion parsed as a
					// Guid. If nothing matches, ActiveSession keeps its previous value.
					var deviceId = Android.Provider.Settings.Secure.GetString(ContentResolver, ResourceStrings.Lookup(6140));

					if (!string.IsNullOrEmpty(FirmwareVersion))
					{
						// The Guid constructor throws FormatException when FirmwareVersion is not
						// in a Guid format.
						Guid profileId = new Guid(FirmwareVersion);
						Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30670) + FirmwareVersion.ToString());

						for (int index = 0; index < records.Count; index++)
						{
							if (deviceId == records[index].Label)
							{
								if (profileId == records[index].ProfileId)
								{
									ActiveSession = records[index];
									break;
								}
							}
						}
					}
					else
					{
						Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30501));
					}
				}
				else
				{
					// Walks the list in runs of consecutive records that share a ProfileId, so
					// records of one profile are expected to be adjacent. For example, profiles
					// A,A,B,B,B,C give runs of 2, 3 and 1: A and C are under the limit of three,
					// and B is logged as over it.
					int index = 0, maxDevices = 3;

					while (index < records.Count)
					{
						Guid profileId = records[index].ProfileId;
						// ActiveSession is set to the first record of every run it visits, so
						// without a match it ends on the first record of the last run.
						ActiveSession = records[index];
						int deviceCount = 0;

						// The run always includes the current record, so deviceCount is at least
						// 1. Leaving index past the run makes the outer loop resume at the next
						// profile.
						for (; index < records.Count && records[index].ProfileId == profileId; index++)
						{
							deviceCount++;
						}

						if (deviceCount < maxDevices)
						{
							// The search stops at the first under-limit run whose first record has
							// a CreatedAt later than the current UTC time.
							if (DateTime.UtcNow < ActiveSession.CreatedAt)
							{
								Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30646));
								result = string.IsNullOrEmpty(FirmwareVersion);
								break;
							}
						}
						else
						{
							Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30612));
						}
					}
				}
			}
			else
			{
				Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30563));

				if (!IsLogging)
				{
					Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30530));
					TimeFetcher fetcher = new TimeFetcher();
					fetcher.Fetched += new DeviceEventHandler(OnSessionChecked);
					fetcher.FetchTimeAsync();
				}
			}

			return result;
		}


		/// <summary>
		/// Only entries with an empty Label act on a click. When the activity is being restored,
		/// the fragment is not rebuilt, and a pending reconnect resets the action bar to the
		/// activity title.
		/// </summary>
		internal void OnDrawerItemClick(int position, Bundle savedInstanceState)
		{
			string title;

			if (string.IsNullOrEmpty(DrawerAdapter[position].Label))
			{
				NavigationList.SetItemChecked(position, true);
				DrawerAdapter.SetSelectedIndex(position);
				CurrentTitle = title = DrawerAdapter[position].Unit;
				SupportActionBar.Title = title;

				if (savedInstanceState == null)
				{
					ShowFragment(position);
				}
				else if (ReconnectPending)
				{
					SupportActionBar.Title = Title;
				}
			}
		}


		/// <summary>
		/// Choosing the current position only closes the drawer. accountName is computed before the
		/// switch because the local TrackScreen function captures it. Positions with no case, such
		/// as 0, 1, 5, 10 and 19, create no fragment, so the final else restores the titles.
		/// Position 20 creates no fragment either: it disconnects a connected interpreter and
		/// starts session tracking.
		/// </summary>
		internal void ShowFragment(int position)
		{
			Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30397) + CurrentPosition.ToString());
			string accountName;

			Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30345) + position.ToString());
			SettingsStore.LoadSettings();
			accountName = string.IsNullOrEmpty(SettingsStore.SavedSecret) ? ResourceStrings.Lookup(12970) : SettingsStore.SavedSecret;

			if (CurrentPosition == position)
			{
				NavigationDrawer.CloseDrawer(NavigationList);
				return;
			}

			var previousFragment = CurrentFragment;

			switch (position)
			{
				case 2:
					CurrentFragmentName = ResourceStrings.Lookup(14162);
					TrackScreen();
					CurrentFragment = ObdDataFragment3.CreateInstance(position);
					break;

				case 3:
					CurrentFragmentName = ResourceStrings.Lookup(30356);
					TrackScreen();
					CurrentFragment = DiagnosticsFragment2.NewInstance(position);
					break;

				case 4:
					CurrentFragmentName = ResourceStrings.Lookup(30434);
					TrackScreen();
					CurrentFragment = CodeSelectionFragment.CreateInstance(position);
					break;

				case 6:
					CurrentFragmentName = ResourceStrings.Lookup(30452);
					TrackScreen();
					CurrentFragment = SensorFragment.NewInstance(position);
					break;

				case 7:
					CurrentFragmentName = ResourceStrings.Lookup(29954);
					TrackScreen();
					CurrentFragment = GaugeFragment.CreateWithTheme(Background);
					break;

				case 8:
					CurrentFragmentName = ResourceStrings.Lookup(29976);
					TrackScreen();
					CurrentFragment = GaugeSettingsFragment.Create(Background);
					break;

				case 9:
					CurrentFragmentName = ResourceStrings.Lookup(12507);
					TrackScreen();
					CurrentFragment = LivePlotFragment.Create(position);
					break;

				case 11:
					CurrentFragmentName = ResourceStrings.Lookup(30404);
					TrackScreen();
					CurrentFragment = ObdTabsFragment.CreateInstance(position);
					break;

				case 12:
					CurrentFragmentName = ResourceStrings.Lookup(30424);
					TrackScreen();
					CurrentFragment = ObdDataFragment2.CreateInstance(position);
					break;

				case 13:
				case 16:
					CurrentFragmentName = ResourceStrings.Lookup(30244);
					TrackScreen();
					CurrentFragment = TroubleCodesFragment.NewInstance(position);
					break;

				case 14:
					CurrentFragmentName = ResourceStrings.Lookup(30267);
					TrackScreen();
					CurrentFragment = ScannerFragment.NewInstance(position);
					break;

				case 15:
					CurrentFragmentName = ResourceStrings.Lookup(30221);
					TrackScreen();
					CurrentFragment = TroubleCodeFragment.Create(position);
					break;

				case 17:
					CurrentFragmentName = ResourceStrings.Lookup(30231);
					TrackScreen();
					CurrentFragment = DiagnosticsFragment.NewInstance(position);
					break;

				case 18:
					CurrentFragmentName = ResourceStrings.Lookup(30311);
					TrackScreen();
					CurrentFragment = TroubleCodesFragment2.NewInstance(position);
					break;

				case 20:
					NavigationDrawer.CloseDrawer(NavigationList);

					// The binder and interpreter are each checked before IsConnected is read, so a
					// disconnect happens only when a connected interpreter exists.
					if (App.Current.OBDServiceConnection.Binder != null && App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected)
					{
						DisconnectService();
					}

					StartSessionTracking();
					break;
			}

			// A reference comparison detects a newly built fragment. Interpreter state is cleared
			// first only when it is connected in READ_SENSORS mode. CurrentPosition is updated
			// even when ReplaceFragment defers the swap.
			if (CurrentFragment != null && CurrentFragment != previousFragment)
			{
				if (App.Current.OBDServiceConnection.Binder != null && App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected && App.Current.OBDService.OBDInterpreter.Mode == OBDMode.READ_SENSORS)
				{
					ClearInterpreterState();
				}

				ReplaceFragment(CurrentFragmentName, CurrentFragment);
				CurrentPosition = position;
				NavigationDrawer.CloseDrawer(NavigationList);
			}
			else
			{
				SupportActionBar.Title = Title;
				// This reads the entry at CurrentPosition, which is still the previously shown
				// position because it is not updated on this path.
				CurrentTitle = DrawerAdapter[CurrentPosition].Unit;
			}

			// The event name is a prefix plus CurrentFragmentName, so each case must set
			// CurrentFragmentName before calling this.
			void TrackScreen()
			{
				if (AnalyticsEnabled)
				{
					string eventName = ResourceStrings.Lookup(30366) + CurrentFragmentName;
					var properties = new Dictionary<string, string>();
					properties.Add(ResourceStrings.Lookup(12986), accountName);
					Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
				}
			}
		}


		/// <summary>
		/// When not in the foreground, only FragmentPending is recorded; this method does not store
		/// the fragment or tag. ShowFragment has already kept them in CurrentFragment and
		/// CurrentFragmentName.
		/// </summary>
		void ReplaceFragment(string tag, Android.Support.V4.App.Fragment fragment)
		{
			if (IsInForeground)
			{
				Android.Support.V4.App.FragmentTransaction transaction = this.SupportFragmentManager.BeginTransaction();
				// The custom animations must be set before Replace so they apply to this
				// transaction's operation.
				transaction.SetCustomAnimations(Resource.Animation.abc_grow_fade_in_from_bottom, Resource.Animation.abc_shrink_fade_out_from_bottom);
				transaction.Replace(Resource.Id.content_frame, fragment, tag);
				transaction.Commit();
				FragmentPending = false;
			}
			else
			{
				FragmentPending = true;
			}
		}


		/// <summary>
		/// When the permission is denied, this requests it with request code 2 and returns without
		/// opening the maintenance screen. Otherwise it opens that screen directly.
		/// </summary>
		internal void EnsureFilePermission()
		{
			var permission = Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, ResourceStrings.Lookup(7834));

			if (permission == Android.Content.PM.Permission.Denied)
			{
				Android.Support.V4.App.ActivityCompat.RequestPermissions(this, new string[] { ResourceStrings.Lookup(7834) }, 2);
				return;
			}

			OpenSettings();
		}


		internal void OpenSettings()
		{
			Intent intent = new Intent(this, typeof(FileMaintenanceActivity));
			intent.PutExtra(ResourceStrings.Lookup(13699), AppLabel);
			this.StartActivity(intent);
		}


		/// <summary>
		/// Uses permission request code 1. Once granted, it logs an analytics event carrying the
		/// saved account value (or a default when that value is empty), then launches the device
		/// screen for a result.
		/// </summary>
		internal void StartSessionTracking()
		{
			var permission = Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, ResourceStrings.Lookup(7834));

			if (permission == Android.Content.PM.Permission.Denied)
			{
				Android.Support.V4.App.ActivityCompat.RequestPermissions(this, new string[] { ResourceStrings.Lookup(7834) }, 1);
				return;
			}

			if (AnalyticsEnabled)
			{
				SettingsStore.LoadSettings();
				string accountName = string.IsNullOrEmpty(SettingsStore.SavedSecret) ? ResourceStrings.Lookup(12970) : SettingsStore.SavedSecret;
				string eventName = ResourceStrings.Lookup(30325);
				var properties = new Dictionary<string, string>();
				properties.Add(ResourceStrings.Lookup(12986), accountName);
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
			}

			OpenDeviceActivityForResult();
		}


		internal void OpenDeviceActivityForResult()
		{
			Intent intent = new Intent(this, typeof(DiagnosticFileActivity));
			intent.PutExtra(ResourceStrings.Lookup(13699), AppLabel);
			// Request code 2 identifies this result when the launched activity returns.
			this.StartActivityForResult(intent, 2);
		}


		/// <summary>
		/// All three outcomes use the same message key. When the feature is unavailable, a link
		/// dialog is shown. When it is available, a loaded config shows a text dialog; otherwise
		/// the evaluation license screen opens.
		/// </summary>
		internal void OpenMainScreen()
		{
			Intent intent;
			if (IsFeatureAvailable())
			{
				if (ConfigLoaded)
				{
					ShowTextDialog(ResourceStrings.Lookup(12492));
				}
				else
				{
					intent = new Intent(this, typeof(EvaluationLicenseActivity));
					this.StartActivity(intent);
				}

				return;
			}

			ShowLinkDialog(ResourceStrings.Lookup(12492));
		}


		/// <summary>
		/// Checks run in a fixed order: feature availability, then loaded config, then a stored
		/// license. Only when all three pass does the subscription screen open, and it receives
		/// LastErrorText as an extra.
		/// </summary>
		internal void OpenReportScreen()
		{
			Intent subscriptionIntent, signInIntent;
			if (!IsFeatureAvailable())
			{
				ShowLinkDialog(ResourceStrings.Lookup(12321));
				return;
			}

			if (ConfigLoaded)
			{
				ShowTextDialog(ResourceStrings.Lookup(12321));
				return;
			}

			if (!HasStoredLicense())
			{
				signInIntent = new Intent(this, typeof(GoogleSignInActivity));
				this.StartActivity(signInIntent);
				return;
			}

			subscriptionIntent = new Intent(this, typeof(SubscriptionActivity));
			subscriptionIntent.PutExtra(ResourceStrings.Lookup(13476), LastErrorText);
			this.StartActivity(subscriptionIntent);
		}


		/// <summary>
		/// Uses permission request code 0. The bundled file is shared only when the permission is
		/// already granted.
		/// </summary>
		internal void RequestStoragePermission()
		{
			var permission = Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, ResourceStrings.Lookup(7834));

			if (permission == Android.Content.PM.Permission.Denied)
			{
				Android.Support.V4.App.ActivityCompat.RequestPermissions(this, new string[] { ResourceStrings.Lookup(7834) }, 0);
				return;
			}

			ShareBundledFile();
		}


		/// <summary>
		/// A saved address is required; if it is empty, a toast is shown and the log screen does
		/// not open.
		/// </summary>
		internal void CheckOfflineData()
		{
			SettingsStore.LoadSettings();

			if (string.IsNullOrEmpty(SettingsStore.SavedAddress))
			{
				Android.Widget.Toast.MakeText(this, ResourceStrings.Lookup(30275), ToastLength.Long).Show();
				return;
			}

			OpenLogActivity();
		}


		internal void OpenLogActivity()
		{
			Intent intent = new Intent(this, typeof(EmailDeveloperActivity));
			intent.PutExtra(ResourceStrings.Lookup(13699), AppLabel);
			this.StartActivity(intent);
		}


		/// <summary>
		/// The folder under external storage is named after the package, and it is created when
		/// missing. The resource is copied only when the target file does not exist, so an existing
		/// file is never overwritten.
		/// </summary>
		internal void ExportDefaultFile()
		{
			string folder = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, PackageName);

			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			string filePath = Path.Combine(folder, ResourceStrings.Lookup(29162));

			if (!File.Exists(filePath))
			{
				// The raw resource is read fully into memory first, and File.WriteAllBytes then
				// writes the whole file in one call.
				using (var buffer = new MemoryStream())
				{
					Stream resource = Resources.OpenRawResource(Resource.Raw.DTCGeneric);
					resource.CopyTo(buffer);
					File.WriteAllBytes(filePath, buffer.ToArray());
					buffer.Close();
					resource.Close();
				}
			}
		}
	}
}
