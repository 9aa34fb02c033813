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

		public ReadingEventArgs(int testId, byte componentId, byte valueHigh, byte valueLow, byte limitHigh, byte limitLow)
		{
			this.testId = testId;
			this.componentId = componentId;
			this.testValue = (valueHigh << 8) + valueLow;
			this.testLimit = (limitHigh << 8) + limitLow;
		}
	}
}
