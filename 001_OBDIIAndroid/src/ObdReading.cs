using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	//
	// One on-board monitoring test result ($06, CAN): monitor ID, test ID, unit and scaling ID,
	// test value and its limits, shown in the unit the scaling ID names
	//
	public class ObdReading
	{
		private static PidCollection unitsAndScaling;

		private static PidDescriptionTable descriptions;

		private byte monitorId;

		private byte testId;

		private byte unitAndScalingId;

		private int testValue;

		private int minimumValue;

		private int maximumValue;

		public ObdReading(byte monitorId, byte testId, byte unitAndScalingId, int testValue, int minimumValue, int maximumValue)
		{
			this.monitorId = monitorId;
			this.testId = testId;
			this.unitAndScalingId = unitAndScalingId;
			this.testValue = testValue;
			this.minimumValue = minimumValue;
			this.maximumValue = maximumValue;
		}

		public byte MonitorId
		{
			get { return (monitorId); }
		}

		public byte TestId
		{
			get { return (testId); }
		}

		// monitor ID and test ID as shown, with their descriptions from the engine's table of test IDs
		// (the engine names the monitor IDs a vehicle supports from the same table)
		public string Code
		{
			get { return ("MID: " + monitorId.ToString("X2")); }
		}

		public string Title
		{
			get { return (DescriptionOf(monitorId)); }
		}

		public string Category
		{
			get { return ("TID: " + testId.ToString("X2")); }
		}

		public string Source
		{
			get { return (DescriptionOf(testId)); }
		}

		public string Reading
		{
			get { return (ResultText(Status)); }
		}

		// the unit and scaling of the test: its range (PrimaryValue to SecondaryValue); null if the ID is unknown
		public PidDefinition2 Info
		{
			get
			{
				if (unitsAndScaling == null)
					unitsAndScaling = new PidCollection();
				return (unitsAndScaling[unitAndScalingId]);
			}
		}

		// test passed: the value lies within its limits
		public bool Status
		{
			get { return (testValue >= minimumValue && testValue <= maximumValue); }
		}

		public string FormattedCurrentValue
		{
			get { return (Format(testValue)); }
		}

		public string FormattedMinValue
		{
			get { return (Format(minimumValue)); }
		}

		public string FormattedMaxValue
		{
			get { return (Format(maximumValue)); }
		}

		// scale the raw value as its unit and scaling ID says (MinValue is the resolution, MaxValue the offset)
		private string Format(int value)
		{
			if (unitsAndScaling == null)
				unitsAndScaling = new PidCollection();
			PidDefinition2 definition = unitsAndScaling[unitAndScalingId];
			if (definition == null)
				return (value.ToString());
			// scaled in a copy: the table's PrimaryValue holds the low end of the range (Info)
			PidDefinition2 scaled = new PidDefinition2();
			scaled.Scale = definition.Scale;
			scaled.Offset = definition.Offset;
			scaled.PrimaryValue = (value * definition.MinValue) + definition.MaxValue;
			string unit = (RegionInfo.CurrentRegion.IsMetric || string.IsNullOrEmpty(definition.ImperialUnit)) ? definition.MetricUnit : definition.ImperialUnit;
			return (scaled.PrimaryText + " " + unit);
		}

		// description of a test (or monitor) ID from the engine's table; empty if it has none
		internal static string DescriptionOf(int id)
		{
			if (descriptions == null)
				descriptions = new PidDescriptionTable();
			return ((string)descriptions.Descriptions[id] ?? string.Empty);
		}

		internal static string ResultText(bool passed)
		{
			return (passed ? "Passed" : "Failed");
		}
	}
}
