/*
 * Keeps an engine capacity and volumetric efficiency pair as one persisted string preference,
 * edited through a dialog whose layout is set only by the attribute-set constructor. Persist
 * updates the in-memory property and the stored value together, and the initial value comes from
 * the XML default or from the persisted string.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Views;
using Android.Widget;
using System;

namespace com.cynotec.OBDNow
{
	public class MapMethodsDialogPreference : DialogPreference
	{
		internal readonly string logTag = "MapMethodsDialogPref";

		public string EngineCapacityVolumetricEfficiency { get; private set; }

		/// <summary>
		/// Keeps the property and the store in step; the dialog fragment calls this with a
		/// comma-joined value such as "1600,85".
		/// </summary>
		public void Persist(string value)
		{
			EngineCapacityVolumetricEfficiency = value;

			PersistString(value);
		}

		/// <summary>
		/// Unlike the attribute-set constructor, this one sets no dialog layout.
		/// </summary>
		public MapMethodsDialogPreference(Context context) : base(context, null)
		{

		}

		public MapMethodsDialogPreference(Context context, IAttributeSet attrs) : base(context, attrs, Resource.Attribute.preferenceStyle)
		{
			Log.Debug(logTag, "+MapMethodsDialogPreference()");

			DialogLayoutResource = Resource.Layout.pref_dialog_mapmethods_layout;
		}

		public MapMethodsDialogPreference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{

		}

		protected override Java.Lang.Object OnGetDefaultValue(TypedArray a, int index)
		{
			base.OnGetDefaultValue(a, index);

			return a.GetString(index);
		}

		protected override void OnSetInitialValue(Java.Lang.Object defaultValue)
		{
			base.OnSetInitialValue(defaultValue);

			// A null default makes this read the persisted string, which is null if nothing is
			// stored; otherwise the default string is used as is.
			EngineCapacityVolumetricEfficiency = defaultValue == null ? GetPersistedString((string)defaultValue) : (string)defaultValue;
		}
	}
}
