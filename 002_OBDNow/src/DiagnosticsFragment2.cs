/*
 * Shows a diagnostics list for the current OBD connection and fetches the time from network time
 * servers, alongside small view holders and data classes for list rows. DiagnosticsFragment2 reads
 * the interpreter from App.Current.OBDService on each resume. It turns the interpreter's state
 * into InfoItem name/detail rows and hands them to an ItemListAdapter4 bound to a ListView.
 * TimeFetcher runs a blocking time-server query on the thread pool and posts the result back
 * through an AsyncOperation, so its Fetched event is raised on the context captured when
 * FetchTimeAsync was called. The view holders cache TextView lookups from an inflated row so
 * binding does not search the view tree again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow {
	class DiagnosticsFragment2 : Android.Support.V4.App.Fragment {
		Android.Widget.ListView listView;
		ItemListAdapter4 adapter;
		protected readonly string LogTag = ResourceStrings.Lookup (2441);
		internal DiagnosticsFragment2 () {
		}
		/// <summary>
		/// Sets RetainInstance so the same fragment object, and with it the adapter field, survives
		/// configuration changes, and stores the index in the arguments bundle under a
		/// resource-string key.
		/// </summary>
		internal static DiagnosticsFragment2 NewInstance (int index) {
			DiagnosticsFragment2 fragment = new DiagnosticsFragment2 () {
				RetainInstance = true
			};
			fragment.Arguments = new Bundle ();
			fragment.Arguments.PutInt (ResourceStrings.Lookup (11295), index);
			return fragment;
		}
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			base.OnCreateView (inflater, container, savedInstanceState);
			View view = inflater.Inflate (Resource.Layout.item_soo_list, container, false);
			return view;
		}
		/// <summary>
		/// The list view is looked up here rather than in OnCreateView. The adapter is created only
		/// once, so a retained fragment restarting reuses its existing adapter and items.
		/// </summary>
		public override void OnStart () {
			base.OnStart ();
			listView = View.FindViewById<ListView> (Resource.Id.list_soo);
			if (adapter == null)
				adapter = new ItemListAdapter4 (Activity);
			listView.Adapter = adapter;
		}
		public override void OnDetach () {
			base.OnDetach ();
			Log.Verbose (LogTag, ResourceStrings.Lookup (2449));
		}
		/// <summary>
		/// Rebuilds every row on each resume. If there is no interpreter or it is not connected, it
		/// returns before ClearItems, so whatever rows were shown before stay visible.
		/// </summary>
		public override void OnResume () {
			base.OnResume ();
			ObdInterpreter interpreter = App.Current.OBDService.OBDInterpreter;
			if (interpreter == null)
				return;
			if (!interpreter.IsConnected)
				return;
			// Items are cleared before the empty-queue check, so after the error alert the list is
			// left empty rather than stale.
			adapter.ClearItems ();
			if (interpreter.IsQueueEmpty) {
				((MainActivity)Activity).ShowErrorAlert ();
				return;
			}
			// The units suffix depends only on whether the device's current region is metric; the
			// first row joins the region's English name with that suffix.
			string units = RegionInfo.CurrentRegion.IsMetric ? ResourceStrings.Lookup (2559) : ResourceStrings.Lookup (2536);
			InfoItem item = new InfoItem (ResourceStrings.Lookup (2552), RegionInfo.CurrentRegion.EnglishName + ResourceStrings.Lookup (2501) + units);
			adapter.AddItem (item);
			// Transport-specific rows: Bluetooth and Bluetooth LE show device name and address,
			// Wifi shows remote address and port, and any other connection type adds no rows here.
			if (interpreter.Logger == ConnectionType.Bluetooth || interpreter.Logger == ConnectionType.BluetoothLe) {
				item = new InfoItem (ResourceStrings.Lookup (2513), !string.IsNullOrEmpty (interpreter.DeviceName) ? interpreter.DeviceName : ResourceStrings.Lookup (2367));
				adapter.AddItem (item);
				item = new InfoItem (ResourceStrings.Lookup (2357), !string.IsNullOrEmpty (interpreter.DeviceAddress) ? interpreter.DeviceAddress : ResourceStrings.Lookup (12526));
				adapter.AddItem (item);
			} else if (interpreter.Logger == ConnectionType.Wifi) {
				item = new InfoItem (ResourceStrings.Lookup (2306), !string.IsNullOrEmpty (interpreter.RemoteAddress.ToString ()) ? interpreter.RemoteAddress.ToString () : ResourceStrings.Lookup (2367));
				adapter.AddItem (item);
				item = new InfoItem (ResourceStrings.Lookup (2320), !string.IsNullOrEmpty (interpreter.RemotePort.ToString ()) ? interpreter.RemotePort.ToString () : ResourceStrings.Lookup (12526));
				adapter.AddItem (item);
			}
			item = new InfoItem (ResourceStrings.Lookup (2429), !string.IsNullOrEmpty (interpreter.Port) ? interpreter.Port : ResourceStrings.Lookup (2367));
			adapter.AddItem (item);
			string address;
			// Only when both Host and Port equal the two fixed resource strings is the label
			// wrapped around the host; otherwise the host is shown as is.
			if (interpreter.Host == ResourceStrings.Lookup (2419) && interpreter.Port == ResourceStrings.Lookup (2374))
				address = interpreter.Label + ResourceStrings.Lookup (2389) + interpreter.Host + ResourceStrings.Lookup (2386);
			else
				address = interpreter.Host;
			item = new InfoItem (ResourceStrings.Lookup (2384), address);
			adapter.AddItem (item);
			// Network name and password rows are added only when non-empty, so the row count
			// varies between connections.
			if (!string.IsNullOrEmpty (interpreter.NetworkName)) {
				item = new InfoItem (ResourceStrings.Lookup (2213), interpreter.NetworkName);
				adapter.AddItem (item);
			}
			if (!string.IsNullOrEmpty (interpreter.NetworkPassword)) {
				item = new InfoItem (ResourceStrings.Lookup (2184), interpreter.NetworkPassword);
				adapter.AddItem (item);
			}
			item = new InfoItem (ResourceStrings.Lookup (2287), interpreter.ResponseText);
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2302), interpreter.ProtocolName);
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2254), interpreter.ErrorMessage);
			adapter.AddItem (item);
			// A zero queue count or zero total data length shows a fallback string instead of the
			// number 0.
			item = new InfoItem (ResourceStrings.Lookup (2266), interpreter.QueueCount > 0 ? interpreter.QueueCount.ToString () : ResourceStrings.Lookup (2367));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2088), interpreter.HasAnyPendingRequest ? ResourceStrings.Lookup (238) : ResourceStrings.Lookup (146));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2103), interpreter.TotalDataLength > 0 ? interpreter.TotalDataLength.ToString () : ResourceStrings.Lookup (12526));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2057), interpreter.ActiveSession.Count.ToString ());
			adapter.AddItem (item);
			// With ||, ApplyLinkSettings is called only when IsFirstFrameMatching returns false.
			// The log lines below call both methods again instead of reusing this value.
			item = new InfoItem (ResourceStrings.Lookup (2064), interpreter.IsFirstFrameMatching () || interpreter.ApplyLinkSettings () ? ResourceStrings.Lookup (2172) : ResourceStrings.Lookup (2147));
			adapter.AddItem (item);
			Log.Verbose (LogTag, ResourceStrings.Lookup (2165) + interpreter.IsFirstFrameMatching ().ToString ());
			Log.Verbose (LogTag, ResourceStrings.Lookup (2991) + interpreter.ApplyLinkSettings ().ToString ());
			Logger.LogEntry (ResourceStrings.Lookup (2165) + interpreter.IsFirstFrameMatching ().ToString (), DateTime.Now.ToString (ResourceStrings.Lookup (2137)));
			Logger.LogEntry (ResourceStrings.Lookup (2991) + interpreter.ApplyLinkSettings ().ToString (), DateTime.Now.ToString (ResourceStrings.Lookup (2137)));
			// ProtocolState needs more than one entry to show the first string, while the lists
			// below need just one. For example, a ProtocolState count of 1 shows the second
			// string.
			item = new InfoItem (ResourceStrings.Lookup (3005), interpreter.ProtocolState.Count > 1 ? ResourceStrings.Lookup (2946) : ResourceStrings.Lookup (2992));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (2968), interpreter.OnboardMonitorTids.Count > 0 ? ResourceStrings.Lookup (2946) : ResourceStrings.Lookup (2992));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (3051), interpreter.DtcRegistry.Count > 0 ? ResourceStrings.Lookup (2946) : ResourceStrings.Lookup (2992));
			adapter.AddItem (item);
			item = new InfoItem (ResourceStrings.Lookup (3070), interpreter.Counters.Count > 0 ? ResourceStrings.Lookup (2946) : ResourceStrings.Lookup (2992));
			adapter.AddItem (item);
			// The row is decided by the protocol's numeric value: values 6 and above pick the
			// first string, lower values the second.
			item = new InfoItem (ResourceStrings.Lookup (3057), (int)interpreter.Protocol >= 6 ? ResourceStrings.Lookup (2946) : ResourceStrings.Lookup (2992));
			adapter.AddItem (item);
		}
	}
	/// <summary>
	/// Holds the title and value text views of a two-column info row; the `as` casts leave a
	/// property null if the id is missing or is not a TextView.
	/// </summary>
	class TitleValueViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder {
		TextView titleView;
		TextView valueView;
		public TextView TitleView {
			get {
				return titleView;
			}
			set {
				titleView = value;
			}
		}
		public TextView ValueView {
			get {
				return valueView;
			}
			set {
				valueView = value;
			}
		}
		internal TitleValueViewHolder (View itemView) : base (itemView) {
			TitleView = itemView.FindViewById (Resource.Id.info_text) as TextView;
			ValueView = itemView.FindViewById (Resource.Id.info_value) as TextView;
		}
	}
	class DetailViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder {
		TextView firstText;
		TextView secondText;
		TextView thirdText;
		TextView fourthText;
		TextView fifthText;
		TextView sixthText;
		TextView seventhText;
		public TextView FirstText {
			get {
				return firstText;
			}
			set {
				firstText = value;
			}
		}
		public TextView SecondText {
			get {
				return secondText;
			}
			set {
				secondText = value;
			}
		}
		public TextView ThirdText {
			get {
				return thirdText;
			}
			set {
				thirdText = value;
			}
		}
		public TextView FourthText {
			get {
				return fourthText;
			}
			set {
				fourthText = value;
			}
		}
		public TextView FifthText {
			get {
				return fifthText;
			}
			set {
				fifthText = value;
			}
		}
		public TextView SixthText {
			get {
				return sixthText;
			}
			set {
				sixthText = value;
			}
		}
		public TextView SeventhText {
			get {
				return seventhText;
			}
			set {
				seventhText = value;
			}
		}
		/// <summary>
		/// FirstText is looked up only in DisplayMode.Normal and stays null in other modes, so
		/// binding code must check it. The click handler is attached once per holder and reports
		/// the position at click time.
		/// </summary>
		internal DetailViewHolder (View itemView, DisplayMode mode, Action<int> listener) : base (itemView) {
			if (mode == DisplayMode.Normal)
				FirstText = itemView.FindViewById<TextView> (Resource.Id.textView_pid_description);
			SecondText = itemView.FindViewById<TextView> (Resource.Id.textview_pid_description);
			FourthText = itemView.FindViewById<TextView> (Resource.Id.textView_pid_value);
			FifthText = itemView.FindViewById<TextView> (Resource.Id.textView_min_value);
			SixthText = itemView.FindViewById<TextView> (Resource.Id.textView_max_value);
			SeventhText = itemView.FindViewById<TextView> (Resource.Id.textView_average_value);
			itemView.Click += new ClickHandler { Callback = listener, Holder = this }.HandleClick;
		}
		/// <summary>
		/// Keeps a reference to the holder rather than a fixed index, so AdapterPosition is read
		/// when the click happens and follows items that moved after binding.
		/// </summary>
		sealed class ClickHandler {
			public Action<int> Callback;
			public DetailViewHolder Holder;
			public ClickHandler () {
			}
			internal void HandleClick (object sender,EventArgs e) {
				Callback (Holder.AdapterPosition);
			}
		}
	}
	/// <summary>
	/// A plain holder of four text views. Deriving from Java.Lang.Object lets an instance be passed
	/// where Android expects a Java object.
	/// </summary>
	class QuadTextHolder : Java.Lang.Object {
		TextView labelView;
		TextView valueView;
		TextView unitView;
		TextView noteView;
		public TextView LabelView {
			get {
				return labelView;
			}
			set {
				labelView = value;
			}
		}
		public TextView ValueView {
			get {
				return valueView;
			}
			set {
				valueView = value;
			}
		}
		public TextView UnitView {
			get {
				return unitView;
			}
			set {
				unitView = value;
			}
		}
		public TextView NoteView {
			get {
				return noteView;
			}
			set {
				noteView = value;
			}
		}
		public QuadTextHolder () {
		}
	}
	/// <summary>
	/// Same lookups as TitleValueViewHolder: the info_text and info_value views of a row.
	/// </summary>
	class NameValueViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder {
		TextView titleView;
		TextView valueView;
		public TextView TitleView {
			get {
				return titleView;
			}
			set {
				titleView = value;
			}
		}
		public TextView ValueView {
			get {
				return valueView;
			}
			set {
				valueView = value;
			}
		}
		internal NameValueViewHolder (View itemView) : base (itemView) {
			TitleView = itemView.FindViewById (Resource.Id.info_text) as TextView;
			ValueView = itemView.FindViewById (Resource.Id.info_value) as TextView;
		}
	}
	/// <summary>
	/// Carries the fetched time and the attempt number that succeeded; Time and Value are read-only
	/// views of the TimeStamp and Result fields.
	/// </summary>
	class TimeFetchedEventArgs : AsyncCompletedEventArgs {
		internal TimeFetchedEventArgs (DateTime time, int result, Exception error, bool cancelled, object userState) : base (error, cancelled, userState) {
			TimeStamp = time;
			Result = result;
		}
		internal DateTime TimeStamp;
		internal DateTime Time {
			get {
				return TimeStamp;
			}
		}
		internal int Result;
		internal int Value {
			get {
				return Result;
			}
		}
	}
	/// <summary>
	/// Event-based async wrapper: FetchTimeAsync starts the work, and ReportResult finishes it by
	/// posting to the captured context, where OnPosted raises Fetched.
	/// </summary>
	class TimeFetcher {
		internal SendOrPostCallback PostCallback;
		internal event DeviceEventHandler Fetched;
		internal TimeFetcher () {
			InitCallback ();
		}
		internal void InitCallback () {
			PostCallback = new SendOrPostCallback (OnPosted);
		}
		internal void OnPosted (object state) {
			TimeFetchedEventArgs args = (TimeFetchedEventArgs)state;
			RaiseFetched (args);
		}
		/// <summary>
		/// Copies the delegate to a local before the null check so an unsubscribe between the check
		/// and the call cannot leave a null handler.
		/// </summary>
		internal virtual void RaiseFetched (TimeFetchedEventArgs args) {
			DeviceEventHandler handler = Fetched;
			if (handler != null)
				handler (this, args);
		}
		/// <summary>
		/// PostOperationCompleted also ends the AsyncOperation, so it may be called only once per
		/// operation; the worker calls it exactly once.
		/// </summary>
		internal void ReportResult (DateTime time, int result, Exception error, bool cancelled, AsyncOperation operation) {
			TimeFetchedEventArgs args = new TimeFetchedEventArgs (time, result, error, cancelled, operation);
			operation.PostOperationCompleted (PostCallback, args);
		}
		/// <summary>
		/// The AsyncOperation is created on the calling thread, which fixes where Fetched will be
		/// raised.
		/// </summary>
		internal void FetchTimeAsync () {
			AsyncOperation operation = AsyncOperationManager.CreateOperation (null);
			FetchTimeDelegate worker = FetchTimeWorker;
			ThreadPool.QueueUserWorkItem (state => worker (operation));
		}
		/// <summary>
		/// Makes at most five attempts, each on a randomly chosen server, so the same server can be
		/// picked again. On success Result is the 1-based attempt number; if all fail, Result is 0
		/// and the time stays DateTime.Today.
		/// </summary>
		internal void FetchTimeWorker (AsyncOperation operation) {
			DateTime started = DateTime.Now;
			Random random = new Random (started.Millisecond);
			DateTime time = DateTime.Today;
			string response = string.Empty;
			Exception error = null;
			// SettingsStore.TimeServers receives the built-in list as its default; each attempt
			// indexes the returned array.
			string[] servers = SettingsStore.TimeServers (new [] { ResourceStrings.Lookup (3012), ResourceStrings.Lookup (3028), ResourceStrings.Lookup (2856), ResourceStrings.Lookup (2873), ResourceStrings.Lookup (2829), ResourceStrings.Lookup (2846), ResourceStrings.Lookup (2832), ResourceStrings.Lookup (2914), ResourceStrings.Lookup (2931), ResourceStrings.Lookup (2883), ResourceStrings.Lookup (2903), ResourceStrings.Lookup (2728) });
			int result = 0;
			int attempts = 0;
			// error is reset at the start of each attempt, so only the last attempt's exception is
			// reported. A reply that fails the format check but throws nothing ends with a null
			// error and a result of 0.
			while (attempts < 5) {
				error = null;
				try {
					// Connects on port 13 and reads until the server closes the stream.
					StreamReader reader = new StreamReader (SettingsStore.ConnectTimeServer (servers[random.Next (0, servers.Length)], 13).GetStream ());
					response = reader.ReadToEnd ();
					reader.Close ();
					// The reply is accepted only if it is longer than 47 characters and holds the
					// expected 9-character marker at offset 38; the fields are then read at fixed
					// offsets.
					if (response.Length > 47 && response.Substring (38, 9).Equals (ResourceStrings.Lookup (2745))) {
						int julianDay = int.Parse (response.Substring (1, 5));
						int year = int.Parse (response.Substring (7, 2));
						int month = int.Parse (response.Substring (10, 2));
						int day = int.Parse (response.Substring (13, 2));
						int hour = int.Parse (response.Substring (16, 2));
						int minute = int.Parse (response.Substring (19, 2));
						int second = int.Parse (response.Substring (22, 2));
						// The two-digit year is widened using the day count. For example, year 24
						// with a day count of 60000 gives 2024, while any day count up to 51544
						// adds 1999.
						if (julianDay > 51544)
							year += 2000;
						else
							year += 1999;
						time = new DateTime (year, month, day, hour, minute, second);
						result = attempts + 1;
						break;
					}
				} catch (Exception ex) {
					error = ex;
				}
				attempts++;
			}
			ReportResult (time, result, error, false, operation);
		}
		internal delegate void FetchTimeDelegate (AsyncOperation operation);
	}
	/// <summary>
	/// Wraps a single string, exposed read-only as Label.
	/// </summary>
	class MessageHolder {
		internal MessageHolder (string text) {
			Text = text;
		}
		internal string Text;
		public string Label {
			get {
				return Text;
			}
		}
	}
	/// <summary>
	/// A name/detail pair used as one row of the diagnostics list; Name and Detail read and write
	/// the Key and Content fields.
	/// </summary>
	class InfoItem {
		internal InfoItem (string name, string detail) {
			Key = name;
			Content = detail;
		}
		internal string Key;
		public string Name {
			get {
				return Key;
			}
			set {
				Key = value;
			}
		}
		internal string Content;
		public string Detail {
			get {
				return Content;
			}
			set {
				Content = value;
			}
		}
	}
}
