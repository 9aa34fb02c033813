/*
 * Turns sensor reading events into list items. Each handler has the (sender, args) event shape,
 * writes seven fields of the fragment's Display member and then passes Display to
 * AddItemToAdapter, so all assignments must come before that call. Title, Subtitle and Summary are
 * filled the same way everywhere, while Detail takes a text property that differs per args type.
 * Only BindModeState and BindPidState fill Unit, Code and Note, using static maximum, minimum and
 * average texts; every other handler empties them.
 */
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
	internal partial class SensorFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// The three texts are read from static members of MafArgs, not from args, so they are the
		/// same for every event. Only Sensor, Name, Unit and GaugePercentText come from this
		/// reading.
		/// </summary>
		internal void BindModeState(object sender, MafArgs args)
		{
			string label = MafArgs.MaxGaugePercentText.ToString();
			string unit = MafArgs.MinGaugePercentText.ToString();
			string status = MafArgs.AverageGaugePercentText.ToString();

			// Sensor's ToString result is appended directly after the looked-up resource text with
			// no separator, so a sensor printing as X gives a title of that text followed
			// immediately by X.
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.GaugePercentText;
			// Whatever the locals are called, maximum goes to Unit, minimum to Code and average to
			// Note, which is the same order BindPidState uses.
			Display.Unit = label;
			Display.Code = unit;
			Display.Note = status;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Follows the same pattern as BindModeState, but the extra slots come from
		/// FourthReadingArgs statics and Detail comes from ValueText.
		/// </summary>
		internal void BindPidState(object sender, FourthReadingArgs args)
		{
			string label = FourthReadingArgs.MaximumText.ToString();
			string status = FourthReadingArgs.MinimumText.ToString();
			string unit = FourthReadingArgs.AverageText.ToString();

			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ValueText;
			Display.Unit = label;
			// The local named status holds MinimumText, so Code gets the minimum here as well.
			Display.Code = status;
			Display.Note = unit;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail here comes from LongTimeText.
		/// </summary>
		internal void BindSpeedState(object sender, ReadingData47 args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.LongTimeText;
			// Display is the member BindModeState and BindPidState also write, so these blanks
			// stop their maximum, minimum and average texts from still being on it when it is
			// added.
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from LongClockText.
		/// </summary>
		internal void BindRpmState(object sender, ReadingData48 args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.LongClockText;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from Description.
		/// </summary>
		internal void BindCoolantState(object sender, CoolantChangedArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.Description;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from ValueText.
		/// </summary>
		internal void BindThrottleState(object sender, FifthReadingArgs2 args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ValueText;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from the ShortDisplayText of AmbientTempArgs.
		/// </summary>
		internal void BindOxygenState(object sender, AmbientTempArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ShortDisplayText;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Uses ShortDisplayText like BindOxygenState, but from BarometricPressureArgs.
		/// </summary>
		internal void BindMafState(object sender, BarometricPressureArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ShortDisplayText;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from ValueText of EvapPressureArgs.
		/// </summary>
		internal void BindTimingState(object sender, EvapPressureArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ValueText;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from TrimLabel.
		/// </summary>
		internal void BindLoadState(object sender, FuelPressureArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.TrimLabel;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from LongTrimLabel.
		/// </summary>
		internal void BindFuelState(object sender, FuelChangedArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.LongTrimLabel;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from ShortBank2Label.
		/// </summary>
		internal void BindIntakeState(object sender, IntakeChangedArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ShortBank2Label;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from PressureLabel.
		/// </summary>
		internal void BindVoltageState(object sender, ReadingData57 args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.PressureLabel;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from ThrottleLabel.
		/// </summary>
		internal void BindEngineState(object sender, DistanceArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.ThrottleLabel;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}

		/// <summary>
		/// Detail comes from EngineLoadLabel of ObdEventArgs.
		/// </summary>
		internal void BindTripState(object sender, ObdEventArgs args)
		{
			Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
			Display.Subtitle = args.Name;
			Display.Summary = args.Unit;
			Display.Detail = args.EngineLoadLabel;
			Display.Unit = string.Empty;
			Display.Code = string.Empty;
			Display.Note = string.Empty;
			AddItemToAdapter(Display);
		}
	}
}
