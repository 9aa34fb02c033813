/*
 * Holds five raw bytes from data[1] through data[5] and exposes each minus 125 as an integer and
 * as text. data[0] gives the sensor id, one above its Sensor value. Every offset and text property
 * is recomputed from the stored bytes on each read. No statistics or scale are set.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class SensorValueSet : SensorReading
	{
		public SensorValueSet(byte[] data) : base(data)
		{
			// data must hold at least six bytes, since indices 0 through 5 are read.
			this.sensor = (Sensor)(data[0] - 1);
			this.displayName = "Celsius";
			this.unitSymbol = "C";
			this.dataByteA = (int)data[1];
			this.dataByteB = (int)data[2];
			this.dataByteC = (int)data[3];
			this.dataByteD = (int)data[4];
			this.FifthRawByte = (int)data[5];
		}

		/// <summary>
		/// A byte of 150 gives 25, so each offset value lies in -125..130.
		/// </summary>
		internal int FirstOffsetValue
		{
			get
			{
				return this.dataByteA - 125;
			}
		}

		internal int SecondOffsetValue
		{
			get
			{
				return this.dataByteB - 125;
			}
		}

		internal int ThirdOffsetValue
		{
			get
			{
				return this.dataByteC - 125;
			}
		}

		internal int FourthOffsetValue
		{
			get
			{
				return this.dataByteD - 125;
			}
		}

		internal int FifthOffsetValue
		{
			get
			{
				return this.FifthRawByte - 125;
			}
		}

		public string FirstOffsetText
		{
			get
			{
				return string.Format("{0}", this.FirstOffsetValue);
			}
		}

		public string SecondOffsetText
		{
			get
			{
				return string.Format("{0}", this.SecondOffsetValue);
			}
		}

		public string ThirdOffsetText
		{
			get
			{
				return string.Format("{0}", this.ThirdOffsetValue);
			}
		}

		public string FourthOffsetText
		{
			get
			{
				return string.Format("{0}", this.FourthOffsetValue);
			}
		}

		public string FifthOffsetText
		{
			get
			{
				return string.Format("{0}", this.FifthOffsetValue);
			}
		}

		public string FirstValueText
		{
			get
			{
				// Formatting an int with 0.00 appends two zero decimals. For example, 25 prints as
				// 25.00 here but as 25 in FirstOffsetText.
				return string.Format("{0:0.00}", this.FirstOffsetValue);
			}
		}

		public string SecondValueText
		{
			get
			{
				return string.Format("{0:0.00}", this.SecondOffsetValue);
			}
		}

		public string ThirdValueText
		{
			get
			{
				return string.Format("{0:0.00}", this.ThirdOffsetValue);
			}
		}

		public string FourthValueText
		{
			get
			{
				return string.Format("{0:0.00}", this.FourthOffsetValue);
			}
		}

		public string FifthValueText
		{
			get
			{
				return string.Format("{0:0.00}", this.FifthOffsetValue);
			}
		}

		/// <summary>
		/// Holds data[5], the fifth reading byte, alongside the four inherited dataByte fields.
		/// </summary>
		internal int FifthRawByte;
	}
}
