namespace com.cynotec.OBDIIAndroid
{
	public class PercentPidReading : SensorReading
	{
		internal int Channel3Raw;
		internal int StatusCode;

		/// <summary>
		/// Gets whether bit 0x01 of the first data byte is set.
		/// </summary>
		public bool PercentCapability1 {
			get {
				if ((dataByteA & 0x01) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x02 of the first data byte is set.
		/// </summary>
		public bool PercentCapability2 {
			get {
				if ((dataByteA & 0x02) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x04 of the first data byte is set.
		/// </summary>
		public bool PercentCapability4 {
			get {
				if ((dataByteA & 0x04) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x08 of the first data byte is set.
		/// </summary>
		public bool PercentCapability8 {
			get {
				if ((dataByteA & 0x08) == 0)
					return false;
				return true;

			}
		}

		/// <summary>
		/// Gets whether bit 0x10 of the first data byte is set.
		/// </summary>
		public bool PercentCapability16 {
			get {
				if ((dataByteA & 0x10) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x20 of the first data byte is set.
		/// </summary>
		public bool PercentCapability32 {
			get {
				if ((dataByteA & 0x20) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets the test value in percent.
		/// </summary>
		/// <value>The current value.</value>
		internal int Channel0Percent {
			get {
				return 100 * dataByteB / 0xff;
			}
		}

		/// <summary>
		/// Gets the test value in percent.
		/// </summary>
		/// <value>The current value.</value>
		internal int Channel1Percent {
			get {
				return 100 * dataByteC / 0xff;
			}
		}

		/// <summary>
		/// Gets the test value in percent.
		/// </summary>
		/// <value>The current value.</value>
		internal int Channel2Percent {
			get {
				return 100 * dataByteD / 0xff;
			}
		}

		/// <summary>
		/// Gets the test value in percent.
		/// </summary>
		/// <value>The current value.</value>
		internal int Channel3Percent {
			get {
				return 100 * Channel3Raw / 0xff;
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel0PercentText {
			get {
				if (this.PercentCapability1) {
					return string.Format (StringTable.GetString (5797), this.Channel0Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel1PercentText {
			get {
				if (this.PercentCapability2) {
					return string.Format (StringTable.GetString (5797), this.Channel1Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel2PercentText {
			get {
				if (this.PercentCapability8) {
					return string.Format (StringTable.GetString (5797), this.Channel2Percent);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel3PercentText {
			get {
				if (this.PercentCapability16) {
					return string.Format (StringTable.GetString (5797), this.Channel3Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel0ValueText {
			get {
				if (this.PercentCapability1) {
					return string.Format (StringTable.GetString (5638), this.Channel0Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel1ValueText {
			get {
				if (this.PercentCapability2) {
					return string.Format (StringTable.GetString (5638), this.Channel1Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel2ValueText {
			get {
				if (this.PercentCapability8) {
					return string.Format (StringTable.GetString (5638), this.Channel2Percent);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Channel3ValueText {
			get {
				if (this.PercentCapability16) {
					return string.Format (StringTable.GetString (5638), this.Channel3Percent);
				} else {
					return StringTable.GetString (15434);
				}
			}
		}

		/// <summary>
		/// Gets the status text.
		/// </summary>
		/// <value>The text for the status code.</value>
		public string StatusDescription {
			get {
				if (this.PercentCapability4) {
					if ((StatusCode & 0x03) == 0x00) {
						return StringTable.GetString (684);
					} else if ((StatusCode & 0x03) == 0x01) {
						return StringTable.GetString (5872);
					} else if ((StatusCode & 0x03) == 0x02) {
						return StringTable.GetString (5775);
					} else if ((StatusCode & 0x03) == 0x03) {
						return StringTable.GetString (605);
					} else {
						return StringTable.GetString (693);
					}
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the extended status text.
		/// </summary>
		/// <value>The text for the status code.</value>
		public string ExtendedStatusDescription {
			get {
				if (this.PercentCapability32) {
					if ((StatusCode & 0x0C) == 0x00) {
						return StringTable.GetString (684);
					} else if ((StatusCode & 0x0C) == 0x04) {
						return StringTable.GetString (5872);
					} else if ((StatusCode & 0x0C) == 0x08) {
						return StringTable.GetString (5775);
					} else if ((StatusCode & 0x0C) == 0x0C) {
						return StringTable.GetString (694);
					} else {
						return StringTable.GetString (693);
					}
				}
				return StringTable.GetString (15434);
			}
		}

		public PercentPidReading (byte[] data) : base(data)
		{
			this.sensor = (Sensor)(data [0] - 0x01);
			this.displayName = StringTable.GetString (600);
			this.unitSymbol = StringTable.GetString (5698);
			this.dataByteA = data [0x01];
			this.dataByteB = data [0x02];
			this.dataByteC = data [0x03];
			this.dataByteD = data [0x04];
			this.Channel3Raw = data [0x05];
			this.StatusCode = data [0x06];
		}
	}
}
