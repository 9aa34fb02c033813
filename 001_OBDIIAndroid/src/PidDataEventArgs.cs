using System;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Result of an oxygen sensor monitoring test ($05, not CAN): 45 <test ID> <O2 sensor> <value> [<minimum> <maximum>]
	//
	public class PidDataEventArgs : EventArgs
	{
		private byte[] frame;

		public byte TestId
		{
			get
			{
				return frame[1];
			}
		}

		public byte SensorId
		{
			get
			{
				return frame[2];
			}
		}

		public byte[] Data
		{
			get
			{
				byte[] data = new byte[frame.Length - 3];
				Array.Copy(frame, 3, data, 0, data.Length);
				return data;
			}
		}

		private static PidCollection unitsAndScaling;

		// the test as shown: title, test name, value, unit, minimum, maximum; a test the library has no
		// reading for comes as a raw value (unit and scaling ID 01)
		public string name
		{
			get
			{
				return "TID: " + TestId.ToString("X2");
			}
		}

		public string unit
		{
			get
			{
				return ObdReading.DescriptionOf(TestId);
			}
		}

		public string value
		{
			get
			{
				return ByteText(3);
			}
		}

		public string format
		{
			get
			{
				if (unitsAndScaling == null)
					unitsAndScaling = new PidCollection();
				return unitsAndScaling[(byte)0x01].MetricUnit;
			}
		}

		public string rangeMin
		{
			get
			{
				return ByteText(4);
			}
		}

		public string rangeMax
		{
			get
			{
				return ByteText(5);
			}
		}

		private string ByteText(int index)
		{
			return index < frame.Length ? frame[index].ToString() : string.Empty;
		}

		public PidDataEventArgs(byte[] frame)
		{
			this.frame = frame;
		}
	}
}
