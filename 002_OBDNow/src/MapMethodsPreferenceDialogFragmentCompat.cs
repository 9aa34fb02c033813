/*
 * Edits the two comma-joined values of MapMethodsDialogPreference in an alert dialog with two text
 * fields. OnBindDialogView splits the stored string to fill the fields. Once the dialog exists,
 * OnResume makes it non-cancelable and hooks a validating handler to its OK button. That handler
 * marks empty fields with errors and only closes the dialog, through OnClick with the positive
 * button, when both fields have text. OnDialogClosed then joins and persists the values and sets
 * the summary, and typing in a field clears that field's error.
 */
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;

namespace com.cynotec.OBDNow
{
	public class MapMethodsPreferenceDialogFragmentCompat : PreferenceDialogFragmentCompat
	{
		internal readonly string logTag = "MapMethodsPrefDialogFrag";
		internal EditText hostEditText;
		internal EditText portEditText;
		internal TextInputLayout hostLayout;
		internal TextInputLayout portLayout;
		internal Button positiveButton;
		internal AlertDialog alertDialog;

		/// <summary>
		/// The value goes into the fragment's arguments bundle under a key looked up from
		/// ResourceStrings.
		/// </summary>
		internal static MapMethodsPreferenceDialogFragmentCompat NewInstance(string value)
		{
			MapMethodsPreferenceDialogFragmentCompat d = new MapMethodsPreferenceDialogFragmentCompat() { Arguments = new Bundle() };
			d.Arguments.PutString(ResourceStrings.Lookup(14120), value);
			return d;
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Android.Util.Log.Debug(logTag, "OnCreateDialog");
			var a = base.OnCreateDialog(savedInstanceState);
			Android.Util.Log.Debug(logTag, "Dialog created.");
			return a;
		}

		protected override View OnCreateDialogView(Context context)
		{
			Android.Util.Log.Debug(logTag, "OnCreateDialogView");
			return base.OnCreateDialogView(context);
		}

		protected override void OnBindDialogView(View view)
		{
			hostEditText = view.FindViewById<EditText>(Resource.Id.txtEngineCapacityFactor);
			portEditText = view.FindViewById<EditText>(Resource.Id.txtVolumetricEfficiency);
			// Each handler clears its own field's error as soon as the user types.
			hostEditText.AfterTextChanged += TxtEngineCapicityFactor_AfterTextChanged;
			portEditText.AfterTextChanged += TxtVolumetricEfficiency_AfterTextChanged;

			hostLayout = view.FindViewById<TextInputLayout>(Resource.Id.textInputLayoutCapacityFactor);
			hostLayout.Hint = view.Context.Resources.GetString(Resource.String.MMEngineCapacity);

			portLayout = view.FindViewById<TextInputLayout>(Resource.Id.textInputLayoutEfficiency);
			portLayout.Hint = view.Context.Resources.GetString(Resource.String.MMVolumetricEfficiency);

			var pref = Preference as MapMethodsDialogPreference;
			if (pref != null)
			{
				var result = pref.EngineCapacityVolumetricEfficiency;
				if (!string.IsNullOrEmpty(result))
				{
					// The split is at the first comma: "1600,85" fills the fields with "1600" and
					// "85", and "1600,85,9" puts "85,9" in the second field. A value with no comma
					// leaves both fields untouched.
					var indexOfDividor = result.IndexOf(",");
					var dividorIndex = indexOfDividor;
					if (dividorIndex != -1)
					{
						hostEditText.Text = result.Substring(0, dividorIndex);
						portEditText.Text = result.Substring(dividorIndex + 1);
					}
				}
			}
		}

		protected override void OnPrepareDialogBuilder(AlertDialog.Builder builder)
		{
			Android.Util.Log.Debug(logTag, "OnPrepareDialogBuilder");
			base.OnPrepareDialogBuilder(builder);
			// The empty handlers only make the buttons appear. The positive button also gets its
			// own Click handler in OnResume, because it can only be fetched after the dialog
			// exists.
			builder.SetNegativeButton(global::Android.Resource.String.Cancel, (s, e) => { });
			builder.SetPositiveButton(global::Android.Resource.String.Ok, (s, e) => { });
		}

		public override void OnResume()
		{
			base.OnResume();
			// Dialog can be null, so the button wiring below is skipped in that case.
			alertDialog = (AlertDialog)Dialog;
			if (alertDialog != null)
			{
				alertDialog.SetCanceledOnTouchOutside(false);
				positiveButton = alertDialog.GetButton((int)DialogButtonType.Positive);
				// Back presses and outside touches no longer close the dialog, so the buttons are
				// the only way out.
				alertDialog.SetCancelable(false);

				positiveButton.Click += buttonOk_Click;
			}
		}

		public override void OnDialogClosed(bool positiveResult)
		{
			// This is true after buttonOk_Click calls OnClick with the positive button, and false
			// for Cancel.
			if (positiveResult)
			{
				var pref = Preference as MapMethodsDialogPreference;
				if (pref != null)
				{
					var engineCapicityValue = hostEditText.Text;

					var volumetricEfficiencyValue = portEditText.Text;

					if (!string.IsNullOrEmpty(engineCapicityValue) && !string.IsNullOrEmpty(volumetricEfficiencyValue))
					{
						var fullValue = engineCapicityValue + "," + volumetricEfficiencyValue;

						pref.Persist(fullValue);
						// For "1600" and "85" the summary reads "Engine Capacity: 1600 CC,
						// Volumetric: 85%".
						pref.Summary = "Engine Capacity: " + engineCapicityValue + " CC, Volumetric: " + volumetricEfficiencyValue + "%";
					}
					else
					{
						// If either field is empty, nothing is persisted and only the summary
						// changes.
						pref.Summary = ResourceStrings.Lookup(25335);
					}
				}
			}
		}

		void buttonOk_Click(object sender, EventArgs e)
		{
			if (IsHostValid() && IsPortValid())
			{
				hostLayout.Error = string.Empty;
				portLayout.Error = string.Empty;
				// OnClick records the positive button so that OnDialogClosed receives true, and
				// Dismiss then closes the dialog.
				OnClick(Dialog, (int)DialogButtonType.Positive);
				Dismiss();
				return;
			}

			// Both fields are checked separately so that both errors can show at once.
			var isValid = IsHostValid();
			if (isValid == false)
			{
				hostLayout.Error = ResourceStrings.Lookup(25127);
			}
			else
			{
				hostLayout.Error = string.Empty;
			}

			var isValidEfficiency = IsPortValid();
			if (isValidEfficiency == false)
			{
				portLayout.Error = ResourceStrings.Lookup(25111);
			}
			else
			{
				portLayout.Error = string.Empty;
			}
		}

		/// <summary>
		/// Only emptiness is checked, so any non-empty text passes, numeric or not.
		/// </summary>
		internal bool IsHostValid()
		{
			var engineCapicityValue = hostLayout.EditText.Text;

			if (string.IsNullOrEmpty(engineCapicityValue))
				return false;

			return true;
		}

		internal bool IsPortValid()
		{
			var volumetricEfficiencyValue = portLayout.EditText.Text;

			if (string.IsNullOrEmpty(volumetricEfficiencyValue))
				return false;

			return true;
		}

		void TxtVolumetricEfficiency_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			portLayout.Error = string.Empty;
		}

		void TxtEngineCapicityFactor_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
		{
			hostLayout.Error = string.Empty;
		}
	}
}
