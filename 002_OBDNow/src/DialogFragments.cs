/*
 * Defines the app's small dialogs, each a DialogFragment that builds an AlertDialog from a title,
 * a message or an inflated layout, plus buttons. Four of them take their data through a static
 * factory that stores it in a static field, and OnCreateDialog reads that field. So the last
 * factory call decides what any dialog built later shows, including one rebuilt after a
 * configuration change. Only MessageDialogFragment2 keeps its input in the fragment's Arguments
 * bundle. ConfirmDialogFragment is the one that acts: its proceed button asks the MainActivity for
 * a reset before closing.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
	/// <summary>
	/// The int passed in is stored in Arguments under "title", which the framework keeps with the
	/// fragment; RetainInstance also keeps this same instance across configuration changes.
	/// </summary>
	internal class MessageDialogFragment2 : DialogFragment
	{
		internal MessageDialogFragment2 (int title)
		{
			RetainInstance = true;
			var args = new Bundle();
			args.PutInt ("title", title);
			Arguments = args;
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var title = Arguments.GetInt ("title");
			// The stored int goes to the resource-id overload of SetMessage, so it must name a
			// string resource; the dialog title is a fixed looked-up string.
			return new AlertDialog.Builder (Activity)
				.SetTitle (ResourceStrings.Lookup (8183))
				.SetMessage (title)
				.SetPositiveButton(ResourceStrings.Lookup (12476),(senderAlert, args) => {	
					Dismiss(); 
				 })
				.Create ();
		}
	}

	/// <summary>
	/// Three fixed GUIDs: the empty one, and two that share every group except the first.
	/// </summary>
	internal static class ServiceGuids
	{
		internal static readonly Guid ZeroGuid = Guid.Empty;
		internal static readonly Guid BaseGuid = new Guid ("00000000-0000-1000-8000-00805F9B34FB");
		internal static readonly Guid AltGuid = new Guid ("00001101-0000-1000-8000-00805F9B34FB");
	}

	internal class ConfirmDialogFragment : DialogFragment
	{
		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			// The body comes from the ClearDTCs layout; the two buttons lead to ConfirmAndDismiss
			// and CancelAndDismiss.
			var v1 = LayoutInflater.From (Activity).Inflate (Resource.Layout.ClearDTCs, null);
			return new AlertDialog.Builder (Activity)
				.SetTitle (Resource.String.clearDtcs_dialog)
				.SetView(v1)
				.SetPositiveButton(Resource.String.clearDtcs_proceed,(senderAlert, args) => {	  ConfirmAndDismiss (); })
				.SetNegativeButton(Resource.String.clearDtcs_cancel,(senderAlert, args) => {  CancelAndDismiss ();})
				.Create ();
		}

		internal void CancelAndDismiss ()
		{
			// The dialog is found by tag through the fragment manager, so it must have been shown
			// under that looked-up tag; if no fragment is found, or its dialog is not showing,
			// nothing happens.
			var fragment = (ConfirmDialogFragment)FragmentManager.FindFragmentByTag (ResourceStrings.Lookup (1397));
			if (fragment != null && fragment.Dialog.IsShowing)
			{
				fragment.Dialog.Dismiss ();
			}
		}

		internal void ConfirmAndDismiss ()
		{
			var fragment = (ConfirmDialogFragment)FragmentManager.FindFragmentByTag (ResourceStrings.Lookup (1397));
			if (fragment != null && fragment.Dialog.IsShowing)
			{
				((MainActivity)Activity).RequestReset ();
				fragment.Dialog.Dismiss ();
			}
		}
	}

	internal class DetailsDialogFragment : DialogFragment
	{
		/// <summary>
		/// Static, so every instance shares them: whichever factory ran last supplies the content,
		/// even for a dialog built later.
		/// </summary>
		private static ErrorEventArgs primaryDetails;
		private static DeviceStatus secondaryDetails;

		internal static DetailsDialogFragment CreateWithPrimaryDetails (ErrorEventArgs details)
		{
			primaryDetails = details;
			return new DetailsDialogFragment { RetainInstance = false };
		}

		internal static DetailsDialogFragment CreateWithSecondaryDetails (DeviceStatus details)
		{
			// Clearing the primary details lets the secondary ones show, because OnCreateDialog
			// checks primary first.
			primaryDetails = null;
			secondaryDetails = details;
			return new DetailsDialogFragment { RetainInstance = false };
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			string title = string.Empty;
			string detail = string.Empty;
			// With neither field set, both texts stay empty. In both branches an empty Value falls
			// back to a looked-up default title, and Key becomes the detail.
			if (primaryDetails != null)
			{
				title = string.IsNullOrEmpty (primaryDetails.Value) ? ResourceStrings.Lookup (1349) : primaryDetails.Value;
				detail = primaryDetails.Key;
			}
			else if (secondaryDetails != null)
			{
				title = !string.IsNullOrEmpty (secondaryDetails.Value) ? secondaryDetails.Value : ResourceStrings.Lookup (1349);
				detail = secondaryDetails.Key;
			}
			// Title and detail fill the device-name and device-address views of the layout.
			var v1 = LayoutInflater.From (Activity).Inflate (Resource.Layout.ConnectionFailureBT, null);
			v1.FindViewById<TextView> (Resource.Id.textview_deviceName).Text = title;
			v1.FindViewById<TextView> (Resource.Id.textview_deviceAddress).Text = detail;
			return new AlertDialog.Builder (Activity)
				.SetTitle (Resource.String.connectionFailure_dialog)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class InfoDialogFragment : DialogFragment
	{
		/// <summary>
		/// Set only by CreateWithInfo; if it is still null, OnCreateDialog throws a
		/// NullReferenceException.
		/// </summary>
		private static FieldRecord fieldRecord;

		internal static InfoDialogFragment CreateWithInfo (FieldRecord record)
		{
			fieldRecord = record;
			return new InfoDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (Resource.Layout.O2SensorItemSummary, null);
			// Six record fields go to six views in this order: Id, Name, Type, Format, Unit,
			// Description; an empty value is shown as it is.
			v1.FindViewById<TextView> (Resource.Id.tid_TextView).Text = fieldRecord.Id;
			v1.FindViewById<TextView> (Resource.Id.description_TextView).Text = fieldRecord.Name;
			v1.FindViewById<TextView> (Resource.Id.value_TextView).Text = fieldRecord.Type;
			v1.FindViewById<TextView> (Resource.Id.units_TextView).Text = fieldRecord.Format;
			v1.FindViewById<TextView> (Resource.Id.minValue_TextView).Text = fieldRecord.Unit;
			v1.FindViewById<TextView> (Resource.Id.maxValue_TextView).Text = fieldRecord.Description;
			return new AlertDialog.Builder (Activity)
				.SetTitle (Resource.String.o2ItemSummaryDialog)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class ReportDialogFragment : DialogFragment
	{
		/// <summary>
		/// Internal as well as static, so other code in the assembly can read or replace the record
		/// between creation and display.
		/// </summary>
		internal static ObdRecord reportModel;

		internal static ReportDialogFragment CreateWithReport (ObdRecord record)
		{
			reportModel = record;
			return new ReportDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (Resource.Layout.OnBoardMonitoringCanItemSummary, null);
			// Detail, Mode, Status, Label and Note fall back to the looked-up placeholder when
			// null or empty; Code, Title, Category, Source and Reading are shown as given.
			v1.FindViewById<TextView> (Resource.Id.obdmid_TextView).Text = reportModel.Code;
			v1.FindViewById<TextView> (Resource.Id.obdmidDescription_TextView).Text = reportModel.Title;
			v1.FindViewById<TextView> (Resource.Id.testID_TextView).Text = reportModel.Category;
			v1.FindViewById<TextView> (Resource.Id.testIDDescription_TextView).Text = reportModel.Source;
			v1.FindViewById<TextView> (Resource.Id.value_TextView).Text = string.IsNullOrEmpty (reportModel.Detail) ? ResourceStrings.Lookup (10560) : reportModel.Detail;
			v1.FindViewById<TextView> (Resource.Id.minValue_TextView).Text = string.IsNullOrEmpty (reportModel.Mode) ? ResourceStrings.Lookup (10560) : reportModel.Mode;
			v1.FindViewById<TextView> (Resource.Id.maxValue_TextView).Text = string.IsNullOrEmpty (reportModel.Status) ? ResourceStrings.Lookup (10560) : reportModel.Status;
			v1.FindViewById<TextView> (Resource.Id.minimumTestValue_TextView).Text = string.IsNullOrEmpty (reportModel.Label) ? ResourceStrings.Lookup (10560) : reportModel.Label;
			v1.FindViewById<TextView> (Resource.Id.maximumTestValue_TextView).Text = string.IsNullOrEmpty (reportModel.Note) ? ResourceStrings.Lookup (10560) : reportModel.Note;
			v1.FindViewById<TextView> (Resource.Id.result_TextView).Text = reportModel.Reading;
			return new AlertDialog.Builder (Activity)
				.SetTitle (Resource.String.onBoardMonitoringCan_ItemSummary_Dialog)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class SummaryDialogFragment : DialogFragment
	{
		/// <summary>
		/// Internal and static, like the report record, so the last assignment before
		/// OnCreateDialog decides the content.
		/// </summary>
		internal static ObdVehicleInfo summaryModel;

		internal static SummaryDialogFragment CreateWithSummary (ObdVehicleInfo info)
		{
			summaryModel = info;
			return new SummaryDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (Resource.Layout.OnBoardMonitoringItemSummary, null);
			v1.FindViewById<TextView> (Resource.Id.tid_TextView).Text = summaryModel.Make;
			v1.FindViewById<TextView> (Resource.Id.componentId_TextView).Text = summaryModel.Year;
			v1.FindViewById<TextView> (Resource.Id.tidDescription_TextView).Text = summaryModel.Model;
			// Engine, Fuel and Transmission fall back to the same placeholder when null or empty,
			// so an Engine of "" shows the looked-up text; Make, Year, Model and Region are shown
			// as given.
			v1.FindViewById<TextView> (Resource.Id.testValue_TextView).Text = string.IsNullOrEmpty (summaryModel.Engine) ? ResourceStrings.Lookup (10560) : summaryModel.Engine;
			v1.FindViewById<TextView> (Resource.Id.minimumValue_TextView).Text = string.IsNullOrEmpty (summaryModel.Fuel) ? ResourceStrings.Lookup (10560) : summaryModel.Fuel;
			v1.FindViewById<TextView> (Resource.Id.maximumValue_TextView).Text = string.IsNullOrEmpty (summaryModel.Transmission) ? ResourceStrings.Lookup (10560) : summaryModel.Transmission;
			v1.FindViewById<TextView> (Resource.Id.result_TextView).Text = summaryModel.Region;
			return new AlertDialog.Builder (Activity)
				.SetTitle (Resource.String.onBoardMonitoring_ItemSummary_Dialog)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}
}
