/*
 * Keeps a Wi-Fi connection setting as one persisted string in IPAddressPortNumber, edited through
 * a dialog whose layout is set only by the attribute-set constructor. Persist updates the property
 * and the store together, and the initial value comes from the XML default or from the persisted
 * string.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Android.Support.V7.Preferences;

namespace com.cynotec.OBDNow
{
	public class WifiDialogPreference : DialogPreference
	{
		internal readonly string logTag = "WifiDialogPreference";

		public string IPAddressPortNumber { get; private set; }

		public void Persist(string value)
		{
			IPAddressPortNumber = value;

			PersistString(value);
		}

		public WifiDialogPreference(Context context) : base(context, null)
		{

		}

		public WifiDialogPreference(Context context, IAttributeSet attrs) : base(context, attrs, Resource.Attribute.preferenceStyle)
		{
			Log.Debug(logTag, "+WifiDialogPreference()");

			DialogLayoutResource = Resource.Layout.pref_dialog_wifi_layout;
		}

		public WifiDialogPreference(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{

		}

		/// <summary>
		/// The XML default is read as a string; unlike the map-methods preference, the base method
		/// is not called first.
		/// </summary>
		protected override Object OnGetDefaultValue(TypedArray a, int index)
		{
			return a.GetString(index);
		}

		protected override void OnSetInitialValue(Object defaultValue)
		{
			// A null default makes this read the persisted string, which is null if nothing is
			// stored; otherwise the default is used.
			IPAddressPortNumber = defaultValue == null ? GetPersistedString((string)defaultValue) : (string)defaultValue;
		}
	}
}
