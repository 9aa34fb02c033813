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

		public PidDataEventArgs(byte[] frame)
		{
			this.frame = frame;
		}
	}
}
