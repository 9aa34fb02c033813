using System;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Result of an on-board system test ($08, not CAN): the test and its five data bytes
	//
	public class SensorDataEventArgs : EventArgs
	{
		private Sensor test;

		private byte[] data;

		public Sensor Test
		{
			get
			{
				return test;
			}
		}

		public byte[] Data
		{
			get
			{
				return data;
			}
		}

		public SensorDataEventArgs(Sensor test, byte dataA, byte dataB, byte dataC, byte dataD, byte dataE)
		{
			this.test = test;
			this.data = new byte[] { dataA, dataB, dataC, dataD, dataE };
		}
	}
}
