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
			definition.PrimaryValue = (value * definition.MinValue) + definition.MaxValue;
			string unit = (RegionInfo.CurrentRegion.IsMetric || string.IsNullOrEmpty(definition.ImperialUnit)) ? definition.MetricUnit : definition.ImperialUnit;
			return (definition.PrimaryText + " " + unit);
		}
	}
}
