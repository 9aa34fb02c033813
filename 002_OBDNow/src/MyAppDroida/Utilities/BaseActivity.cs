using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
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
			return new AlertDialog.Builder (Activity)
				.SetTitle (ResourceStrings.Lookup (8183))
				.SetMessage (title)
				.SetPositiveButton(ResourceStrings.Lookup (12476),(senderAlert, args) => {	
					Dismiss(); 
				 })
				.Create ();
		}
	}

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
			var v1 = LayoutInflater.From (Activity).Inflate (2130968612, null);
			return new AlertDialog.Builder (Activity)
				.SetTitle (2131361926)
				.SetView(v1)
				.SetPositiveButton(2131361927,(senderAlert, args) => {	  ConfirmAndDismiss (); })
				.SetNegativeButton(2131361928,(senderAlert, args) => {  CancelAndDismiss ();})
				.Create ();
		}

		internal void CancelAndDismiss ()
		{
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
		private static ErrorEventArgs primaryDetails;
		private static DeviceStatus secondaryDetails;

		internal static DetailsDialogFragment CreateWithPrimaryDetails (ErrorEventArgs details)
		{
			primaryDetails = details;
			return new DetailsDialogFragment { RetainInstance = false };
		}

		internal static DetailsDialogFragment CreateWithSecondaryDetails (DeviceStatus details)
		{
			primaryDetails = null;
			secondaryDetails = details;
			return new DetailsDialogFragment { RetainInstance = false };
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			string title = string.Empty;
			string detail = string.Empty;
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
			var v1 = LayoutInflater.From (Activity).Inflate (2130968616, null);
			v1.FindViewById<TextView> (2131493070).Text = title;
			v1.FindViewById<TextView> (2131493072).Text = detail;
			return new AlertDialog.Builder (Activity)
				.SetTitle (2131361899)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class InfoDialogFragment : DialogFragment
	{
		private static FieldRecord fieldRecord;

		internal static InfoDialogFragment CreateWithInfo (FieldRecord record)
		{
			fieldRecord = record;
			return new InfoDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (2130968698, null);
			v1.FindViewById<TextView> (2131493203).Text = fieldRecord.Id;
			v1.FindViewById<TextView> (2131493083).Text = fieldRecord.Name;
			v1.FindViewById<TextView> (2131493084).Text = fieldRecord.Type;
			v1.FindViewById<TextView> (2131493204).Text = fieldRecord.Format;
			v1.FindViewById<TextView> (2131493207).Text = fieldRecord.Unit;
			v1.FindViewById<TextView> (2131493208).Text = fieldRecord.Description;
			return new AlertDialog.Builder (Activity)
				.SetTitle (2131361934)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class ReportDialogFragment : DialogFragment
	{
		internal static ObdRecord reportModel;

		internal static ReportDialogFragment CreateWithReport (ObdRecord record)
		{
			reportModel = record;
			return new ReportDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (2130968703, null);
			v1.FindViewById<TextView> (2131493212).Text = reportModel.Code;
			v1.FindViewById<TextView> (2131493213).Text = reportModel.Title;
			v1.FindViewById<TextView> (2131493214).Text = reportModel.Category;
			v1.FindViewById<TextView> (2131493215).Text = reportModel.Source;
			v1.FindViewById<TextView> (2131493084).Text = string.IsNullOrEmpty (reportModel.Detail) ? ResourceStrings.Lookup (10560) : reportModel.Detail;
			v1.FindViewById<TextView> (2131493207).Text = string.IsNullOrEmpty (reportModel.Mode) ? ResourceStrings.Lookup (10560) : reportModel.Mode;
			v1.FindViewById<TextView> (2131493208).Text = string.IsNullOrEmpty (reportModel.Status) ? ResourceStrings.Lookup (10560) : reportModel.Status;
			v1.FindViewById<TextView> (2131493217).Text = string.IsNullOrEmpty (reportModel.Label) ? ResourceStrings.Lookup (10560) : reportModel.Label;
			v1.FindViewById<TextView> (2131493218).Text = string.IsNullOrEmpty (reportModel.Note) ? ResourceStrings.Lookup (10560) : reportModel.Note;
			v1.FindViewById<TextView> (2131493216).Text = reportModel.Reading;
			return new AlertDialog.Builder (Activity)
				.SetTitle (2131361932)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}

	internal class SummaryDialogFragment : DialogFragment
	{
		internal static ObdVehicleInfo summaryModel;

		internal static SummaryDialogFragment CreateWithSummary (ObdVehicleInfo info)
		{
			summaryModel = info;
			return new SummaryDialogFragment ();
		}

		public override Android.App.Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			var v1 = LayoutInflater.From (Activity).Inflate (2130968705, null);
			v1.FindViewById<TextView> (2131493203).Text = summaryModel.Make;
			v1.FindViewById<TextView> (2131493219).Text = summaryModel.Year;
			v1.FindViewById<TextView> (2131493220).Text = summaryModel.Model;
			v1.FindViewById<TextView> (2131493221).Text = string.IsNullOrEmpty (summaryModel.Engine) ? ResourceStrings.Lookup (10560) : summaryModel.Engine;
			v1.FindViewById<TextView> (2131493205).Text = string.IsNullOrEmpty (summaryModel.Fuel) ? ResourceStrings.Lookup (10560) : summaryModel.Fuel;
			v1.FindViewById<TextView> (2131493206).Text = string.IsNullOrEmpty (summaryModel.Transmission) ? ResourceStrings.Lookup (10560) : summaryModel.Transmission;
			v1.FindViewById<TextView> (2131493216).Text = summaryModel.Region;
			return new AlertDialog.Builder (Activity)
				.SetTitle (2131361933)
				.SetView(v1)
				.SetPositiveButton (Android.Resource.String.Ok, (senderAlert, args) => {
					Dismiss();
				})
				.Create ();
		}
	}
}
