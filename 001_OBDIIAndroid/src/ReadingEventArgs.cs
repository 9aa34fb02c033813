using System;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Result of an on-board monitoring test ($06, not CAN): test ID, component ID, test value and limit
	//
	public class ReadingEventArgs : EventArgs
	{
		private int testId;

		private byte componentId;

		private int testValue;

		private int testLimit;

		public int TestId
		{
			get
			{
				return testId;
			}
		}

		public byte ComponentId
		{
			get
			{
				return componentId;
			}
		}

		public int TestValue
		{
			get
			{
				return testValue;
			}
		}

		public int TestLimit
		{
			get
			{
				return testLimit;
			}
		}

		// bit 7 of the component ID: the limit is a minimum (set) or a maximum (clear)
		private bool IsMinimumLimit
		{
			get
			{
				return (componentId & 0x80) != 0;
			}
		}

		// the test as shown: test ID, component ID, description, value, the limit on its side, result
		public string Make
		{
			get
			{
				return "TID: " + testId.ToString("X2");
			}
		}

		public string Year
		{
			get
			{
				return "CID: " + (componentId & 0x7F).ToString("X2");
			}
		}

		public string Model
		{
			get
			{
				return ObdReading.DescriptionOf(testId);
			}
		}

		public string Engine
		{
			get
			{
				return testValue.ToString();
			}
		}

		public string Fuel
		{
			get
			{
				return IsMinimumLimit ? testLimit.ToString() : string.Empty;
			}
		}

		public string Transmission
		{
			get
			{
				return IsMinimumLimit ? string.Empty : testLimit.ToString();
			}
		}

		public string Region
		{
			get
			{
				return ObdReading.ResultText(IsMinimumLimit ? testValue >= testLimit : testValue <= testLimit);
			}
		}

		public ReadingEventArgs(int testId, byte componentId, byte valueHigh, byte valueLow, byte limitHigh, byte limitLow)
		{
			this.testId = testId;
			this.componentId = componentId;
			this.testValue = (valueHigh << 8) + valueLow;
			this.testLimit = (limitHigh << 8) + limitLow;
		}
	}
}
