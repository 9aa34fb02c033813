/*
 * Starts OBD diagnostic reads by preparing session fields and raising an OBDMode change, and sends
 * and logs byte commands as text. Most Start methods compare AdapterVersion with FirstCanProtocol.
 * Below it, headerMode becomes None, canProtocol is false and the read begins at once. At or above
 * it, headerMode records which read is wanted, canProtocol is set and SET_HEADERS_ON is raised
 * instead of the read. The Read methods filter a source list into a fresh working list, zero its
 * cursor, stamp lastCommandTime and stop the keep-alive before raising their read mode.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// AdapterVersion values below this take the headerless path; values equal or higher turn
		/// headers on first.
		/// </summary>
		private const int FirstCanProtocol = 6;

		/// <summary>
		/// Formats each of the first length bytes with the same format string, adds a carriage
		/// return and sends the result. length must not exceed data.Length or the loop throws. With
		/// length 0 the command sent is just the carriage return and the logged packet is empty.
		/// </summary>
		private void LogBytesWithCarriageReturn(byte[] data, int length)
		{
			StringBuilder builder = new StringBuilder();
			for (int index = 0; index < length; ++index)
				builder.Append(data[index].ToString(StringTable.GetString(14238)));

			builder.Append('\r');
			SendCommand(builder.ToString());
			// Drops the last character, the carriage return added above, so the log entry holds
			// only the payload.
			string txpacket = builder.ToString().Remove(builder.Length - 1, 1);
			DateTime now = DateTime.Now;
			FileLogger.LogEntry(txpacket, now.ToString(StringTable.GetString(14309)));
		}

		/// <summary>
		/// Works like LogBytesWithCarriageReturn but appends a separator string before the carriage
		/// return. Only the carriage return is trimmed, so the separator appears in the logged
		/// text.
		/// </summary>
		private void LogBytesWithSeparator(byte[] data, int length)
		{
			StringBuilder builder = new StringBuilder();
			for (int index = 0; index < length; ++index)
				builder.Append(data[index].ToString(StringTable.GetString(14238)));

			builder.Append(StringTable.GetString(12356));
			builder.Append('\r');
			SendCommand(builder.ToString());
			string txpacket = builder.ToString().Remove(builder.Length - 1, 1);
			DateTime now = DateTime.Now;
			FileLogger.LogEntry(txpacket, now.ToString(StringTable.GetString(14309)));
		}

		private void ReportStatus()
		{
			// The default is stored back into statusMessage, so later calls reuse it until the
			// field is changed.
			if (string.IsNullOrEmpty(this.statusMessage))
				this.statusMessage = StringTable.GetString(12354);
			this.SendCommand(string.Format(StringTable.GetString(12353), this.statusMessage));
		}

		/// <summary>
		/// An inactive connection resets to ready. With errors on an adapter at or above
		/// FirstCanProtocol, it raises SET_CANRECEIVEADDRESS_NULL instead of resetting. With errors
		/// on an older adapter it resets and leaves hasErrors set.
		/// </summary>
		private void CheckConnectionStatus()
		{
			if (!this.isActive2)
			{
				this.ResetState();
				return;
			}
			if (this.hasErrors && (int)this.AdapterVersion >= FirstCanProtocol)
			{
				// Cleared before the event, so the next call with the connection still active
				// resets to ready unless hasErrors is set again.
				this.hasErrors = false;
				this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_CANRECEIVEADDRESS_NULL));
				return;
			}
			this.ResetState();
		}

		/// <summary>
		/// Only delegates to SetReady.
		/// </summary>
		private void ResetState()
		{
			this.SetReady();
		}

		public void StartSession()
		{
			if ((int)this.AdapterVersion < FirstCanProtocol)
			{
				this.headerMode = ConnectionType.None;
				this.canProtocol = false;
				this.ReadStoredTroubleCodes();
				return;
			}
			// The stored-code read is not started here; headerMode records that it is the pending
			// request once headers are on.
			this.headerMode = ConnectionType.StoredTroubleCodes;
			this.canProtocol = true;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
		}

		private void ReadStoredTroubleCodes()
		{
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODES03));
		}

		/// <summary>
		/// Unlike StartSession, older adapters get no fallback: the method returns and changes
		/// nothing.
		/// </summary>
		public void StartHeadersSession()
		{
			if ((int)this.AdapterVersion < FirstCanProtocol)
				return;
			this.headerMode = ConnectionType.PendingTroubleCodes;
			this.canProtocol = true;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
		}

		private void ReadPendingTroubleCodes()
		{
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODES0A));
		}

		/// <summary>
		/// sensorIndex selects an entry of deviceConnection. Every codeStore entry whose DataFormat
		/// equals that entry's CommandId is kept. Each DataFormat is also used as an index into
		/// deviceConnection for logging, so each one must be in range. Example: CommandId 0x14 with
		/// formats 0x14, 0x15, 0x14 keeps the two 0x14 entries.
		/// </summary>
		public void ReadOxygenSensors(int sensorIndex)
		{
			this.dataItems = new ObdParameterCollection();
			this.frameIndex = sensorIndex;
			string ttxpacket = StringTable.GetString(12372) + this.codeStore.Count.ToString();
			FileLogger.LogEntry(ttxpacket, DateTime.Now.ToString(StringTable.GetString(14309)));
			for (int index = 0; index < this.codeStore.Count; ++index)
			{
				byte command = this.codeStore[index].DataFormat;
				FileLogger.Log(StringTable.GetString(12410) + this.codeStore[index].DataFormat.ToString(StringTable.GetString(14238)) + StringTable.GetString(12302) + this.deviceConnection[command].Name);
				if (this.codeStore[index].DataFormat == this.deviceConnection[sensorIndex].CommandId)
					this.dataItems.Add(this.codeStore[index]);
			}
			// With no matches and no handler registered, execution falls through and raises
			// READ_O2SENSORS with an empty dataItems.
			if (this.dataItems.Count == 0 && this.dataReceivedHandler != null)
			{
				this.dataReceivedHandler(this, new MessageEventArgs3(this.deviceConnection[sensorIndex].Name));
				this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORSCOMPLETE));
				return;
			}
			string ttxpacket2 = StringTable.GetString(12298) + this.dataItems.Count.ToString();
			FileLogger.LogEntry(ttxpacket2, DateTime.Now.ToString(StringTable.GetString(14309)));
			for (int itemIndex = 0; itemIndex < this.dataItems.Count; ++itemIndex)
			{
				int index = (int)this.dataItems[itemIndex].DataFormat;
				FileLogger.Log(StringTable.GetString(12410) + this.dataItems[itemIndex].DataFormat.ToString(StringTable.GetString(14238)) + StringTable.GetString(12309) + this.deviceConnection[index].Name);
			}
			// dataIndex restarts at the first matched item, while frameIndex keeps the requested
			// sensorIndex.
			this.dataIndex = 0;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORS));
		}

		public void ClearTroubleCodes()
		{
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.CLEAR_TROUBLECODES));
		}

		public void ReadMilStatus()
		{
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_DTCSMIL));
		}

		public void StartOnboardMonitoring()
		{
			if ((int)this.AdapterVersion < FirstCanProtocol)
			{
				this.headerMode = ConnectionType.None;
				this.canProtocol = false;
				this.ReadOnboardMonitoring();
				return;
			}
			headerMode = ConnectionType.OnboardMonitoring;
			this.canProtocol = true;
			this.lastCommandTime = DateTime.Now;
			StopKeepAlive();
			OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
		}

		private void ReadOnboardMonitoring()
		{
			this.onboardMonitoringList = new ParameterDescriptorCollection();
			for (int index = 0; index < this.onboardMonitorTidList.Count; ++index)
			{
				// Entries need a nonzero ServiceMode and a Label that differs from string.Empty. A
				// null Label passes this check.
				if (this.onboardMonitorTidList[index].ServiceMode > 0U && this.onboardMonitorTidList[index].Label != string.Empty)
					this.onboardMonitoringList.Add(this.onboardMonitorTidList[index]);
			}
			this.monitorCursor = 0;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORING));
		}

		public void StartFreezeFrame()
		{
			// No adapter version check here: the freeze-frame read starts directly, keeping PIDs
			// with a positive PidId and a non-empty Command.
			this.freezeFrameList = new PidDefinitionList();
			for (int index = 0; index < this.freezeFramePidList.Count; ++index)
			{
				if (this.freezeFramePidList[index].PidId > 0 && this.freezeFramePidList[index].Command != string.Empty)
					this.freezeFrameList.Add(this.freezeFramePidList[index]);
			}
			this.freezeCursor = 0;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAME));
		}

		public void StartInfoTypes()
		{
			if ((int)this.AdapterVersion < FirstCanProtocol)
			{
				this.headerMode = ConnectionType.None;
				this.canProtocol = false;
				this.ReadInfoTypes();
				return;
			}
			this.headerMode = ConnectionType.InfoTypes;
			this.canProtocol = true;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ON));
		}

		private void ReadInfoTypes()
		{
			// Filters headerItems on a nonzero InfoTypeId and a Description that differs from
			// string.Empty, then restarts codeIndex at zero.
			this.codeList = new InfoTypeCollection();
			for (int index = 0; index < this.headerItems.Count; ++index)
			{
				if (this.headerItems[index].InfoTypeId > 0U && this.headerItems[index].Description != string.Empty)
					this.codeList.Add(this.headerItems[index]);
			}
			this.codeIndex = 0;
			this.lastCommandTime = DateTime.Now;
			this.StopKeepAlive();
			OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES));
		}

		private void ReadOnboardMonitoringTests()
		{
			// Filters dtcRegistry by the same ServiceMode and Label rule as ReadOnboardMonitoring,
			// with its own cursor, monitorTestCursor.
			this.obdFilter = new ParameterDescriptorCollection();
			for (int index = 0; index < this.dtcRegistry.Count; ++index)
			{
				if (this.dtcRegistry[index].ServiceMode > 0U && this.dtcRegistry[index].Label != string.Empty)
					this.obdFilter.Add(this.dtcRegistry[index]);
			}
			this.monitorTestCursor = 0;
			this.lastCommandTime = DateTime.Now;
			StopKeepAlive();
			OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTESTS));
		}
	}
}
