/*
 * Shows an OBD data log in a toolbar-driven list fragment. The fragment reads a log file named in
 * its arguments and tracks read progress. Start, pause and stop menu items drive a background
 * worker and a manual-reset signal. The fragment is retained across configuration changes, so its
 * reader, worker and list adapter survive while its views are rebuilt. Progress, byte position and
 * menu-enabled flags are saved into the bundle and restored in OnViewStateRestored, then applied
 * in OnPrepareOptionsMenu and OnResume. OnPause snapshots the reader position and OnResume seeks
 * back to it before any restart.
 */
namespace com
{
	
	namespace cynotec
	{
		
		namespace OBDNow
		{
			
			partial class ObdDataFragment
				: global::Android.Support.V4.App.Fragment
			{
				
				readonly string logTag = ResourceStrings.Lookup(12256);
				
				/// <summary>
				/// Filled in OnStart from the file name stored by Create, so it holds that file
				/// name rather than a hardware address. An empty value skips log parsing entirely.
				/// </summary>
				internal string DeviceAddress = string.Empty;
				
				/// <summary>
				/// Created only once, in OnStart, so the retained fragment keeps its list rows when
				/// the view is recreated.
				/// </summary>
				internal ScanResultAdapter ReportSink;
				internal global::Android.Support.V7.Widget.RecyclerView ReadingsList;
				
				internal global::Android.Support.V7.Widget.RecyclerView.LayoutManager LayoutManager;
				
				internal global::Android.Support.V7.Widget.Toolbar Toolbar;
				
				internal global::Android.Widget.Spinner ProtocolSpinner;
				
				internal global::Android.Widget.ProgressBar ProgressBar;
				
				internal ByteCountingReader LogReader;
				internal global::System.ComponentModel.BackgroundWorker BackgroundWorker;
				
				/// <summary>
				/// Volatile because it can be read from the worker thread while the UI thread
				/// writes it.
				/// </summary>
				internal volatile bool StopRequested = false;
				
				internal bool IsDestroyed = false;
				
				internal bool IsLoaded = false;
				
				internal global::System.Threading.ManualResetEvent ResumeSignal;
				
				internal EcuCollection Adapter;
				
				internal global::com.cynotec.OBDIIAndroid.ObdMessageTable Catalog;
				
				internal global::Android.Views.IMenuItem StartItem;
				
				internal global::Android.Views.IMenuItem StopItem;
				
				internal global::Android.Views.IMenuItem ExportItem;
				
				/// <summary>
				/// These three flags are restored from the saved enabled state of the Start, Stop
				/// and Export menu items. OnPrepareOptionsMenu later applies them to the new menu.
				/// </summary>
				internal bool CanStart = true;
				
				internal bool HasActiveSession = false;
				
				internal bool WasExportEnabled = false;
				
				/// <summary>
				/// LastPosition is the reader's byte offset, and ProgressValue and ByteCount are
				/// the bar's progress and maximum. Together they let a rebuilt view resume exactly
				/// where reading left off.
				/// </summary>
				internal ReadingMode ViewState;
				
				internal long LastPosition;
				
				internal long FileLength;
				
				internal long FilePosition;
				
				internal int ProgressValue;
				
				internal int ByteCount;
				
				internal bool IsLoadFinished = false;
				
				/// <summary>
				/// Index into the protocol spinner; the default is applied in OnViewCreated unless
				/// a saved position overrides it.
				/// </summary>
				internal int SelectedProtocol = 2;
				
				/// <summary>
				/// Set when the user pauses; it blocks both the automatic save in OnPause and the
				/// automatic restart in RestartIfIdle.
				/// </summary>
				internal bool IsStopped = false;
				
				byte[] ByteBlockOne = new byte[32]{1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32};
				
				byte[] ByteBlockTwo = new byte[32]{33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64};
				
				byte[] ByteBlockThree = new byte[32]{65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96};
				
				byte[] ByteBlockFour = new byte[32]{97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 128};
				
				byte[] ByteBlockFive = new byte[32]{129, 130, 131, 132, 133, 134, 135, 136, 137, 138, 139, 140, 141, 142, 143, 144, 145, 146, 147, 148, 149, 150, 151, 152, 153, 154, 155, 156, 157, 158, 159, 160};
				DisplayMode DataSource;

				internal ObdDataFragment()
				{
				}
				/// <summary>
				/// RetainInstance keeps this object alive across rotation, so fields such as
				/// LogReader and BackgroundWorker are not reset. The file name travels in Arguments
				/// so OnStart can read it after re-creation.
				/// </summary>
				internal static ObdDataFragment Create(string fileName)
				{
				
					ObdDataFragment fragment = new ObdDataFragment();
					
					fragment.RetainInstance = true;
					
					fragment.Arguments = new global::Android.OS.Bundle();
					fragment.Arguments.PutString(ResourceStrings.Lookup(13636), fileName);
					return fragment;
				}
				public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
				{
					base.OnCreateView(inflater, container, savedInstanceState);
					global::Android.Views.View rootView = inflater.Inflate(Resource.Layout.datalogging_list, container, false);
					
					// Without this, OnCreateOptionsMenu is never called and the menu-item fields
					// used below stay null.
					base.HasOptionsMenu = true;
					return rootView;
				}
				public override void OnViewCreated(global::Android.Views.View view, global::Android.OS.Bundle savedInstanceState)
				{
					{
						base.OnViewCreated(view, savedInstanceState);
						Toolbar = view.FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
						ProtocolSpinner = view.FindViewById<global::Android.Widget.Spinner>(Resource.Id.spnSessions);
						ProgressBar = view.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progressbar);
						LabelAdapter adapter = new LabelAdapter(base.Activity);
						
						ProtocolSpinner.Adapter = adapter;
						ProtocolSpinner.SetSelection(SelectedProtocol);
					}
				}
				/// <summary>
				/// Reads the enabled state of all three menu items, so it depends on
				/// OnCreateOptionsMenu having already assigned them.
				/// </summary>
				public override void OnSaveInstanceState(global::Android.OS.Bundle outState)
				{
					{
						base.OnSaveInstanceState(outState);
						outState.PutInt(ResourceStrings.Lookup(12273), ByteCount);
						outState.PutInt(ResourceStrings.Lookup(12229), ProgressValue);
						outState.PutBoolean(ResourceStrings.Lookup(12252), StartItem.IsEnabled);
						outState.PutLong(ResourceStrings.Lookup(12078), FilePosition);
						outState.PutBoolean(ResourceStrings.Lookup(12090), ExportItem.IsEnabled);
						outState.PutInt(ResourceStrings.Lookup(12044), ProtocolSpinner.SelectedItemPosition);
						outState.PutBoolean(ResourceStrings.Lookup(12053), StopItem.IsEnabled);
					}
				}
				/// <summary>
				/// The Stop item's saved state feeds HasActiveSession, and OnPrepareOptionsMenu
				/// uses that one flag for both Stop and Export. WasExportEnabled is restored but
				/// not read here.
				/// </summary>
				public override void OnViewStateRestored(global::Android.OS.Bundle savedInstanceState)
				{
					if (savedInstanceState != null)
					{
						ByteCount = savedInstanceState.GetInt(ResourceStrings.Lookup(12273));
						ProgressValue = savedInstanceState.GetInt(ResourceStrings.Lookup(12229));
						CanStart = savedInstanceState.GetBoolean(ResourceStrings.Lookup(12252), false);
						SelectedProtocol = savedInstanceState.GetInt(ResourceStrings.Lookup(12044));
						HasActiveSession = savedInstanceState.GetBoolean(ResourceStrings.Lookup(12053), false);
						FilePosition = savedInstanceState.GetLong(ResourceStrings.Lookup(12078));
						WasExportEnabled = savedInstanceState.GetBoolean(ResourceStrings.Lookup(12090), false);
					}
					base.OnViewStateRestored(savedInstanceState);
				}
				public override void OnCreateOptionsMenu(global::Android.Views.IMenu menu, global::Android.Views.MenuInflater inflater)
				{
					base.OnCreateOptionsMenu(menu, inflater);
					inflater.Inflate(Resource.Menu.dllist_menu, menu);
					StartItem = menu.FindItem(Resource.Id.playbackLog);
					StopItem = menu.FindItem(Resource.Id.playerPause);
					ExportItem = menu.FindItem(Resource.Id.playerStop);
				}
				public override void OnPrepareOptionsMenu(global::Android.Views.IMenu menu)
				{
					base.OnPrepareOptionsMenu(menu);
					StartItem.SetEnabled(CanStart);
					ExportItem.SetEnabled(HasActiveSession);
					StopItem.SetEnabled(HasActiveSession);
				}
				public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
				{
					// Start hands off to InitializeWorker. Pause only resets the signal and keeps
					// the worker alive, while the item bound to playerStop requests cancellation.
					// Both Pause and playerStop re-enable Start.
					switch (item.ItemId)
					{
					case Resource.Id.playbackLog:
						StartItem.SetEnabled(false);
						StopItem.SetEnabled(true);
						ExportItem.SetEnabled(true);
						InitializeWorker();
						break;
					case Resource.Id.playerPause:
						StartItem.SetEnabled(true);
						ExportItem.SetEnabled(false);
						StopItem.SetEnabled(false);
						PauseReading();
						break;
					case Resource.Id.playerStop:
						StartItem.SetEnabled(true);
						ExportItem.SetEnabled(false);
						StopItem.SetEnabled(false);
						CancelWorker();
						break;
					default:
						return base.OnOptionsItemSelected(item);
					}
					return true;
				}
				public override void OnStart()
				{
					global::Android.OS.Bundle arguments = base.Arguments;
					if (arguments != null)
					{
						string fileName = base.Arguments.GetString(ResourceStrings.Lookup(13636));
						DeviceAddress = fileName;
					}
					ReadingsList = View.FindViewById<global::Android.Support.V7.Widget.RecyclerView>(Resource.Id.cardList);
					
					LayoutManager = new global::Android.Support.V7.Widget.LinearLayoutManager(base.Activity);
					ReadingsList.SetLayoutManager(LayoutManager);
					ReadingsList.HasFixedSize = true;
					if (ReportSink == null) ReportSink = new ScanResultAdapter(base.Activity, DataSource);
					ReadingsList.AddItemDecoration(new DividerItemDecoration(base.Activity));
					ReadingsList.SetAdapter(ReportSink);
					ReadingsList.SetItemAnimator(null);
					// Parsing runs only when no ECU session is loaded yet, so a retained fragment
					// that already holds session data does not parse the file again on every
					// start. A zero or negative parse result shows a toast and leaves the progress
					// bar untouched.
					if (!string.IsNullOrEmpty(DeviceAddress) && (App.Current.OBDService.OBDInterpreter.ActiveSession == null || App.Current.OBDService.OBDInterpreter.ActiveSession.Count == 0))
					{
						if (ParseLogFile(DeviceAddress) > 0)
						{
							ProgressBar.Progress = 0;
							ProgressBar.Max = ByteCount;
						}
						else
						{
							global::Android.Widget.Toast.MakeText(base.Activity, ResourceStrings.Lookup(12134), global::Android.Widget.ToastLength.Long).Show();
						}
					}
					base.OnStart();
				}
				public override void OnResume()
				{
					{
						base.OnResume();
						RegisterHandlers();
						// This subscription is paired with the unsubscribe in OnPause; without
						// that pairing each resume would add another handler.
						ProtocolSpinner.ItemSelected += OnRateSelected;
						EcuCollection ecus = App.Current.OBDService.OBDInterpreter.ActiveSession;
						if (ecus != null)
						{
							if (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
							{
								ReportEcus(App.Current.OBDService.OBDInterpreter.ActiveSession);
								ItemDetails header = new ItemDetails(ResourceStrings.Lookup(11957), ResourceStrings.Lookup(11952), string.Empty, string.Empty);
								ReportSink.AddItem(header);
								// Picks the fuel mode from the first supported PID in the order
								// 94, 16, 11, 135. For example, if 94 is unsupported and 16 is
								// supported, the result is Disconnected. When none are supported,
								// FuelMode is left unchanged.
								if (App.Current.OBDService.OBDInterpreter.SupportsPid(94))
								{
									App.Current.OBDService.OBDInterpreter.FuelMode = global::com.cynotec.OBDIIAndroid.AdapterState.Connected;
								}
								else
								{
									if (App.Current.OBDService.OBDInterpreter.SupportsPid(16))
									{
										App.Current.OBDService.OBDInterpreter.FuelMode = global::com.cynotec.OBDIIAndroid.AdapterState.Disconnected;
									}
									else
									{
										if (App.Current.OBDService.OBDInterpreter.SupportsPid(11))
										{
											App.Current.OBDService.OBDInterpreter.FuelMode = global::com.cynotec.OBDIIAndroid.AdapterState.Connecting;
										}
										else
										{
											if (App.Current.OBDService.OBDInterpreter.SupportsPid(135))
											{
												App.Current.OBDService.OBDInterpreter.FuelMode = global::com.cynotec.OBDIIAndroid.AdapterState.Initializing;
											}
										}
									}
								}
							}
						}
						// After a pause or rotation, this seeks the reader back to the saved byte
						// offset before any worker restarts. Otherwise reading would continue from
						// wherever the stream was left.
						if (LogReader != null && LogReader.BaseStream != null)
						{
							LogReader.ByteOffset = FilePosition;
							ProgressBar.Progress = ProgressValue;
							ProgressBar.Max = ByteCount;
							if (IsLoadFinished)
							{
								RestartIfIdle();
							}
						}
					}
				}
				/// <summary>
				/// Restarts reading only when the interruption came from the lifecycle, not from
				/// the user pressing pause.
				/// </summary>
				public void RestartIfIdle()
				{
					if (IsStopped == false)
					{
						InitializeWorker();
					}
				}
				public override void OnPause()
				{
					base.OnPause();
					DetachInterpreterHandlers();
					ProtocolSpinner.ItemSelected -= OnRateSelected;
					// Saves only while reading is active and has moved past the start of the
					// stream. A user pause has already snapshotted the position in PauseReading.
					if (IsStopped == false && (LogReader != null) && (LogReader.BaseStream != null) && LogReader.BaseStream.Position > 0)
					{
						SaveProgress();
					}
				}
				public override void OnDestroy()
				{
					base.OnDestroy();
					// A retained fragment is destroyed only when its activity finishes. Rotation
					// leaves the worker, the shared session and the reader open.
					if (Activity.IsFinishing)
					{
						IsDestroyed = true;
						CancelWorker();
						App.Current.OBDService.OBDInterpreter.ActiveSession = null;
						if (LogReader != null)
						{
							LogReader.Close();
						}
					}
				}
				/// <summary>
				/// CancelAsync only sets CancellationPending, so the worker must poll it to stop.
				/// It throws unless the worker was created with WorkerSupportsCancellation.
				/// </summary>
				internal void CancelWorker()
				{
					if ((BackgroundWorker != null))
					{
						if (BackgroundWorker.IsBusy)
						{
							BackgroundWorker.CancelAsync();
						}
					}
				}
				/// <summary>
				/// Resetting the manual-reset event makes any thread that waits on it block until
				/// it is set again. This code assumes LogReader and ProgressBar exist whenever
				/// ResumeSignal does.
				/// </summary>
				internal void PauseReading()
				{
					if (ResumeSignal != null)
					{
						ResumeSignal.Reset();
						IsStopped = true;
						FilePosition = LogReader.ByteOffset;
						ProgressValue = ProgressBar.Progress;
					}
				}
				/// <summary>
				/// Setting IsLoadFinished tells the next OnResume to call RestartIfIdle. The
				/// snapshot here is what OnResume writes back into the reader and progress bar.
				/// </summary>
				internal void SaveProgress()
				{
					if (ResumeSignal != null)
					{
						ResumeSignal.Reset();
					}
					IsLoadFinished = true;
					if (LogReader != null && LogReader.BaseStream != null)
					{
						FilePosition = LogReader.ByteOffset;
						ProgressValue = ProgressBar.Progress;
						ByteCount = ProgressBar.Max;
					}
				}
			}
		}
	}
}
