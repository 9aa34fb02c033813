/*
 * Reads one byte as a code and maps it to a bank label. Codes 14, 15 and 16 give banks 2 to 4, and
 * any other code, including 0, gives Bank 1.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class StatusReading2 : SensorReading
	{
		public StatusReading2(byte[] data) : base(data)
		{
			this.displayName = "";
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = (int)data[1];
			this.unitSymbol = "";
			this.rawValue = this.dataByteA;
		}

		public StatusReading2(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = "";
			this.unitSymbol = "";
		}

		internal string LookupStatusText(int code)
		{
			switch (code)
			{
				case 14:
					return "Bank 2";
				case 15:
					return "Bank 3";
				case 16:
					return "Bank 4";
	            default:
		            return "Bank 1";
			}
		}

		public string StatusText
		{
			get
			{
				// In the byte-array constructor, rawValue comes from data[1].
				var result = this.LookupStatusText(this.rawValue);
				return result;
			}
		}
	}
}
