/*
 * Drives the adapter's polling and setup steps by setting flags and timestamps and then raising a
 * mode-change event. Separate handlers respond to each mode; almost every step calls StopKeepAlive
 * before raising its event. The version checks all parse a short slice of lastReply into a number
 * and compare it with a threshold. The transport and device-event handlers either forward
 * connection events or fill deviceConnection from bit masks. UpdateSelectedPids rebuilds
 * parameterList from the PID bytes in responseBuffer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Android.OS;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		public void RunPollLoop()
		{
			// When isActive2 is set and the adapter reports Can11Bit500 or higher, reading is
			// postponed: the hub switches to CAN headers and asks for SET_HEADERS_ON instead, and
			// ResetReadState is not reached on that path.
			if (this.isActive2)
			{
				if (this.AdapterVersion >= ObdProtocol.Can11Bit500)
				{
					this.StopKeepAlive();
					this.headerMode = ConnectionType.Can;
					this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
					return;
				}
				this.StopKeepAlive();
			}
			this.ResetReadState();
		}

		/// <summary>
		/// Restarts a sensor read from the first parameter. The static reset time and elapsed
		/// counter are shared by every hub instance, so calling this on one instance resets them
		/// for all.
		/// </summary>
		private void ResetReadState()
		{
			ObdEventHub.lastResetTime = DateTime.Now;
			ObdEventHub.elapsedSeconds = 0.0;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.isActive = true;
			this.parameterIndex = 0;
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_SENSORS));
		}

		public void CancelRead()
		{
			// isCancelRequested is set together with clearing isActive, so the READ_CANCEL handler
			// sees both flags.
			this.isActive = false;
			this.isCancelRequested = true;
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_CANCEL));
		}

		/// <summary>
		/// Rebuilds parameterList from the PID numbers in responseBuffer. If the buffer is null,
		/// only hasFault is cleared and the existing flags and list stay as they are.
		/// </summary>
		private void UpdateSelectedPids()
		{
			this.hasFault = false;
			if (this.responseBuffer == null)
			{
				return;
			}
			// Every entry is cleared first, so PIDs missing from the current buffer drop out of
			// the rebuilt list.
			for (int i = 0; i < this.pidList.Count; i++)
			{
				this.pidList[i].IsSupported = false;
			}
			for (int j = 0; j < this.responseBuffer.Length; j++)
			{
				byte pid = this.responseBuffer[j];
				// Any byte of 100 or more marks hasFault but is still used as a PID index below.
				if (pid >= 100)
				{
					this.hasFault = true;
				}
				// A zero byte is skipped, so zero can pad the buffer. For example, a buffer of {5,
				// 0, 12} marks entries 5 and 12 as supported.
				if (this.pidList != null && pid != 0 && this.pidList[pid] != null)
				{
					this.pidList[pid].IsSupported = true;
				}
			}
			// The list is rebuilt in pidList order, not buffer order. With the example above,
			// entry 5 comes before entry 12.
			this.parameterList = new PidDefinitionCollection();
			for (int k = 0; k < this.pidList.Count; k++)
			{
				if (this.pidList[k].IsSupported)
				{
					this.parameterList.Add(this.pidList[k]);
				}
			}
		}

		/// <summary>
		/// The version checks follow the same steps. Each uppercases lastReply and removes one
		/// token. It then looks for a marker string and takes three characters from where a second
		/// marker starts. Those characters are parsed with a culture format whose decimal separator
		/// has been replaced. A missing marker or a failed parse gives false.
		/// </summary>
		public bool IsVersion13()
		{
			string text = "";
			bool result;
			if (!string.IsNullOrEmpty(this.lastReply) && this.lastReply != null)
			{
				string text2 = this.lastReply.ToUpper().Replace(StringTable.GetString(12329), string.Empty);
				if (text2.IndexOf(StringTable.GetString(12327)) >= 0)
				{
					int num = text2.IndexOf(StringTable.GetString(12340));
					if (num != -1)
					{
						text = text2.Substring(num, 3);
						System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
						numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
						try
						{
							// This is an exact comparison, so only a parsed value of exactly 1.3
							// passes. A value of 1.4 gives false.
							result = (double.Parse(text, numberFormat) == 1.3);
						}
						catch
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool IsVersionAtLeast13()
		{
			string text = "";
			bool result;
			if (!string.IsNullOrEmpty(this.lastReply) && this.lastReply != null)
			{
				string text2 = this.lastReply.ToUpper().Replace(StringTable.GetString(12329), string.Empty);
				// A reply that contains the marker used by IsVersion13 is rejected here outright,
				// before any version number is parsed.
				if (text2.IndexOf(StringTable.GetString(12327)) >= 0)
				{
					result = false;
				}
				else
				{
					if (text2.IndexOf(StringTable.GetString(12337)) >= 0)
					{
						int num = text2.IndexOf(StringTable.GetString(12340));
						if (num != -1)
						{
							text = text2.Substring(num, 3);
							System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
							numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
							try
							{
								result = (double.Parse(text, numberFormat) >= 1.3);
								return result;
							}
							catch
							{
								result = false;
								return result;
							}
						}
						// A second marker is tried only when the first one is absent, and it uses
						// the higher 2.1 threshold. For example, a slice parsed as 2.0 passes the
						// first branch at 1.3 or above but fails this one.
						num = text2.IndexOf(StringTable.GetString(12744));
						if (num != -1)
						{
							text = text2.Substring(num, 3);
							System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
							numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
							try
							{
								result = (double.Parse(text, numberFormat) >= 2.1);
								return result;
							}
							catch
							{
								result = false;
								return result;
							}
						}
					}
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool IsVersionAtLeast2()
		{
			string text = "";
			bool result;
			if (!string.IsNullOrEmpty(this.lastReply) && this.lastReply != null)
			{
				string text2 = this.lastReply.ToUpper().Replace(StringTable.GetString(12329), string.Empty);
				if (text2.IndexOf(StringTable.GetString(12743)) < 0)
				{
					result = false;
				}
				else
				{
					int num = text2.IndexOf(StringTable.GetString(12340));
					if (num != -1)
					{
						text = text2.Substring(num, 3);
						System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
						numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
						try
						{
							result = (double.Parse(text, numberFormat) >= 1.3);
							return result;
						}
						catch
						{
							result = false;
							return result;
						}
					}
					num = text2.IndexOf(StringTable.GetString(12744));
					if (num != -1)
					{
						text = text2.Substring(num, 3);
						System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
						numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
						try
						{
							// This branch uses the same second marker but a lower threshold of 2.0
							// instead of 2.1.
							result = (double.Parse(text, numberFormat) >= 2.0);
							return result;
						}
						catch
						{
							result = false;
							return result;
						}
					}
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool IsVersionAtLeast21()
		{
			string text = "";
			bool result;
			// The logic matches IsVersionAtLeast13 except for the gate marker. There is no early
			// rejection, and the branches use if/else instead of early returns.
			if (!string.IsNullOrEmpty(this.lastReply) && this.lastReply != null)
			{
				string text2 = this.lastReply.ToUpper().Replace(StringTable.GetString(12329), string.Empty);
				if (text2.IndexOf(StringTable.GetString(12767)) < 0)
				{
					result = false;
				}
				else
				{
					int num = text2.IndexOf(StringTable.GetString(12340));
					if (num != -1)
					{
						text = text2.Substring(num, 3);
						System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
						numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
						try
						{
							result = (double.Parse(text, numberFormat) >= 1.3);
						}
						catch
						{
							result = false;
						}
					}
					else
					{
						num = text2.IndexOf(StringTable.GetString(12744));
						if (num != -1)
						{
							text = text2.Substring(num, 3);
							System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
							numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
							try
							{
								result = (double.Parse(text, numberFormat) >= 2.1);
							}
							catch
							{
								result = false;
							}
						}
						else
						{
							result = false;
						}
					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool IsVersion11()
		{
			string text = "";
			bool result;
			if (!string.IsNullOrEmpty(this.lastReply) && this.lastReply != null)
			{
				int num;
				// Unlike the other checks, this searches lastReply without uppercasing or removing
				// the token. It also takes four characters instead of three before comparing for
				// exactly 1.1.
				if (this.lastReply.IndexOf(StringTable.GetString(12758)) < 0)
				{
					result = false;
				}
				else
				{
					num = this.lastReply.IndexOf(StringTable.GetString(12340));
					if (num != -1)
					{
						text = this.lastReply.Substring(num, 4);
						System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo(StringTable.GetString(12346), false).NumberFormat;
						numberFormat.NumberDecimalSeparator = StringTable.GetString(12339);
						try
						{
							result = (double.Parse(text, numberFormat) == 1.1);
						}
						catch
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public void InitializeAdapter()
		{
			// hasQueuedCompletion and canProtocol are set before the event is raised, so the
			// SET_HEADERS_ON handler can read them.
			this.hasQueuedCompletion = true;
			this.canProtocol = true;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
		}

		private void RequestEcuInfo()
		{
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ECUINFORMATION));
		}

		public void DisableSpaces()
		{
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_ELMSPACES_OFF));
		}

		private void HandleTextReceived(object sender, MessageEventArgs3 e)
		{
			this.StopKeepAlive();
			// Each message is queued before ProcessResponses runs, so replies are handled in the
			// order they arrive.
			this.responseQueue.Enqueue(e.Message);
			if (this.responseQueue.Count > 0)
			{
				this.ProcessResponses();
			}
		}

		private void HandleBluetoothConnection(object sender, ResultEventArgs e)
		{
			this.OnBluetoothConnectionReceived(e);
		}

		private void HandleBluetoothLeConnection(object sender, ProfileEventArgs e)
		{
			this.OnBluetoothLeConnectionReceived(e);
		}

		private void HandleWifiConnection(object sender, SocketEventArgs e)
		{
			this.OnWifiConnectionReceived(e);
		}

		/// <summary>
		/// The device status and sensor data events are received but ignored.
		/// </summary>
		private void HandleDeviceStatus(object sender, StatusEventArgs e)
		{
		}

		private void HandleSensorData(object sender, MessageEventArgs3 e)
		{
		}

		/// <summary>
		/// Tests bits 1, 2, 4 up to 64, which covers the low seven bits; bit 128 and above are
		/// never checked. For example, Bits = 5 looks up keys 1 and 4 in PrimaryTable. Each key
		/// that is present adds its entry to deviceConnection and writes a timestamped log line.
		/// </summary>
		private void HandleDeviceEvent(object sender, PidSupportReading e)
		{
			int b = e.Bits;
			int b2 = 1;
			while (b2 < 128)
			{
				if ((b & b2) != 0)
				{
					int num = this.deviceTable.PrimaryTable.IndexOfKey(b2);
					if (num != -1)
					{
						CommandEntry commandEntry = (CommandEntry)this.deviceTable.PrimaryTable.GetByIndex(num);
						this.deviceConnection.Add(commandEntry);
						string message = StringTable.GetString(12753) + commandEntry.ShortName;
						DateTime now = DateTime.Now;
						FileLogger.LogEntry(message, now.ToString(StringTable.GetString(14309)));
					}
				}
				b2 *= 2;
			}
		}

		/// <summary>
		/// Same bit walk as HandleDeviceEvent, but it reads from SecondaryTable and logs with a
		/// different prefix string.
		/// </summary>
		private void HandleSecondaryEvent(object sender, ReadinessReading e)
		{
			int b = e.Bits;
			int b2 = 1;
			while (b2 < 128)
			{
				if ((b & b2) != 0)
				{
					int num = this.deviceTable.SecondaryTable.IndexOfKey(b2);
					if (num != -1)
					{
						CommandEntry commandEntry = (CommandEntry)this.deviceTable.SecondaryTable.GetByIndex(num);
						this.deviceConnection.Add(commandEntry);
						string message = StringTable.GetString(12793) + commandEntry.ShortName;
						DateTime now = DateTime.Now;
						FileLogger.LogEntry(message, now.ToString(StringTable.GetString(14309)));
					}
				}
				b2 *= 2;
			}
		}
	}
}
