/*
 * Builds small request byte arrays and passes each one, with its length, to
 * LogBytesWithCarriageReturn or LogBytesWithSeparator. The fixed senders build the same bytes on
 * every call. The list-driven senders take one entry per call from a list selected by a cursor
 * field, advance that cursor, and write a FileLogger entry stamped with DateTime.Now. Cursors are
 * only moved forward here, so repeated calls walk through a list one item at a time and send
 * nothing once the cursor reaches the list's count; only ProcessParameterList wraps back to zero.
 * The Report methods pass StringTable text to SendCommand instead.
 */
using System;
using System.Collections.Generic;

namespace com.cynotec.OBDIIAndroid;

public partial class ObdEventHub
{
	/// <summary>
	/// SendSetupSequenceA, B and C share the first byte 6 and differ only in the second byte.
	/// </summary>
	private void SendSetupSequenceA()
	{
		byte[] array = new byte[2];
		array[0] = 6;
		array[1] = 96;
		LogBytesWithCarriageReturn(array, 2);
	}

	private void SendSetupSequenceB()
	{
		byte[] array = new byte[2];
		array[0] = 6;
		array[1] = 128;
		LogBytesWithCarriageReturn(array, 2);
	}

	private void SendSetupSequenceC()
	{
		byte[] array = new byte[2];
		array[0] = 6;
		array[1] = 160;
		LogBytesWithCarriageReturn(array, 2);
	}

	/// <summary>
	/// Sends one three-byte frame per call and then advances modeIndex. Once modeIndex reaches the
	/// modeTable item count, it returns without sending or logging. With an empty deviceConnection,
	/// it only logs a StringTable message.
	/// </summary>
	private void BuildAndLogFrame(int value)
	{
		byte[] array = new byte[3];
		if (deviceConnection.Count > 0)
		{
			if (modeIndex >= ((ICollection<CodeLabel>)modeTable.Items).Count)
			{
				return;
			}
			array[0] = 5;
			array[1] = modeTable.Items[(int)modeIndex].Code;
			array[2] = deviceConnection[frameOffset].CommandId;
			LogBytesWithCarriageReturn(array, 3);
			// Both variable bytes are formatted with the same StringTable format string, joined by
			// a StringTable separator.
			string str = StringTable.GetString(14331) + array[1].ToString(StringTable.GetString(14238)) + StringTable.GetString(14237) + array[2].ToString(StringTable.GetString(14238));
			DateTime dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
			modeIndex++;
			return;
		}
		string str2 = StringTable.GetString(14226);
		DateTime dateTime2 = DateTime.Now;
		FileLogger.LogEntry(str2, dateTime2.ToString(StringTable.GetString(14309)));
	}

	private void SendSetupSequenceD()
	{
		byte[] array = new byte[2];
		array[0] = 1;
		array[1] = 28;
		LogBytesWithCarriageReturn(array, 2);
	}

	/// <summary>
	/// Replaces commandState with a new ReadingCollection before sending, so readings held earlier
	/// in that field are dropped.
	/// </summary>
	private void ResetCommandState()
	{
		commandState = new ReadingCollection();
		byte[] array = new byte[2];
		array[0] = 1;
		array[1] = 1;
		LogBytesWithCarriageReturn(array, 2);
	}

	/// <summary>
	/// E, F and G send three bytes that differ only in the middle byte, each with a trailing zero.
	/// </summary>
	private void SendSetupSequenceE()
	{
		byte[] array = new byte[3];
		array[0] = 2;
		array[1] = 0;
		array[2] = 0;
		LogBytesWithCarriageReturn(array, 3);
	}

	private void SendSetupSequenceF()
	{
		byte[] array = new byte[3];
		array[0] = 2;
		array[1] = 32;
		array[2] = 0;
		LogBytesWithCarriageReturn(array, 3);
	}

	private void SendSetupSequenceG()
	{
		byte[] array = new byte[3];
		array[0] = 2;
		array[1] = 64;
		array[2] = 0;
		LogBytesWithCarriageReturn(array, 3);
	}

	/// <summary>
	/// Sends at most one parameter request per call, resuming at parameterIndex and leaving it one
	/// past the entry sent, so the next call moves on.
	/// </summary>
	private void ProcessParameterList()
	{
		PidDefinition pid = null;
		byte[] array = new byte[2];
		DateTime dateTime;
		if (parameterList == null)
		{
			string str = StringTable.GetString(14161);
			dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
			return;
		}
		// parameterCount is re-read from the list on each call, so a change in the list's length
		// takes effect on the next call.
		parameterCount = parameterList.Count;
		// Null entries and entries whose PidId is zero or less are skipped. The loop ends only by
		// returning after a send, or when isActive is false.
		while (isActive)
		{
			// Wraps to the start once the index reaches the count; for example, with three entries
			// an index of 3 becomes 0, so the list is cycled.
			parameterIndex = parameterIndex >= parameterCount ? 0 : parameterIndex;
			pid = parameterList[parameterIndex];
			if (pid == null)
			{
				string str2 = StringTable.GetString(14172);
				dateTime = DateTime.Now;
				FileLogger.LogEntry(str2, dateTime.ToString(StringTable.GetString(14309)));
				parameterIndex++;
				continue;
			}
			if (parameterList[parameterIndex].PidId <= 0)
			{
				parameterIndex++;
				continue;
			}
			array[0] = 1;
			array[1] = parameterList[parameterIndex].PidId;
			// Picks the terminator. A carriage return is used when neither isActive2 nor
			// IsVersion13() holds. Below AdapterVersion 6, the separator is used only when
			// distinctIds has exactly one element. From version 6, the separator is used for PidId
			// below 100. The non-short-circuit | calls IsVersion13() even when isActive2 is true.
			if (!(isActive2 | IsVersion13()))
			{
				LogBytesWithCarriageReturn(array, 2);
			}
			else if ((int)AdapterVersion < 6)
			{
				if (distinctIds.Count == 1)
				{
					LogBytesWithSeparator(array, 2);
				}
				else
				{
					LogBytesWithCarriageReturn(array, 2);
				}
			}
			else if (pid.PidId < 100)
			{
				LogBytesWithSeparator(array, 2);
			}
			else
			{
				LogBytesWithCarriageReturn(array, 2);
			}
			parameterIndex++;
			// elapsedSeconds grows by 1.0 for each request sent here.
			elapsedSeconds += 1.0;
			string str3 = StringTable.GetString(14260) + array[1].ToString(StringTable.GetString(14238));
			dateTime = DateTime.Now;
			FileLogger.LogEntry(str3, dateTime.ToString(StringTable.GetString(14309)));
			return;
		}
	}

	/// <summary>
	/// Sends the freezeFrameList entry at freezeCursor, padded with a trailing zero, then advances
	/// the cursor.
	/// </summary>
	private void SendSensorRequests()
	{
		byte[] array = new byte[3];
		if (freezeCursor < freezeFrameList.Count)
		{
			array[0] = 2;
			array[1] = freezeFrameList[freezeCursor].PidId;
			array[2] = 0;
			LogBytesWithCarriageReturn(array, 3);
			freezeCursor++;
			string str = StringTable.GetString(14192) + array[1].ToString(StringTable.GetString(14238));
			DateTime dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
		}
	}

	private void SendStartupHeader()
	{
		byte[] array = new byte[1];
		array[0] = 3;
		LogBytesWithCarriageReturn(array, 1);
	}

	private void SendKeepAlive()
	{
		byte[] array = new byte[1];
		array[0] = 7;
		LogBytesWithCarriageReturn(array, 1);
	}

	private void SendDtcRequest()
	{
		byte[] array = new byte[1];
		array[0] = 10;
		LogBytesWithCarriageReturn(array, 1);
	}

	private void SendVinRequest()
	{
		byte[] array = new byte[1];
		array[0] = 4;
		LogBytesWithCarriageReturn(array, 1);
	}

	private void SendEcuQuery()
	{
		byte[] array = new byte[2];
		array[0] = 1;
		array[1] = 19;
		LogBytesWithCarriageReturn(array, 2);
	}

	private void SendTimingConfig()
	{
		byte[] array = new byte[2];
		array[0] = 1;
		array[1] = 29;
		LogBytesWithCarriageReturn(array, 2);
	}

	/// <summary>
	/// Sends one three-byte frame per call from the dataItems entry at dataIndex and the
	/// deviceConnection entry at frameIndex. A null list only logs a message, and an exhausted
	/// index sends nothing.
	/// </summary>
	private void SendDataItemRequests()
	{
		byte[] array = new byte[3];
		if (dataItems == null)
		{
			string str2 = StringTable.GetString(14125);
			DateTime dateTime2 = DateTime.Now;
			FileLogger.LogEntry(str2, dateTime2.ToString(StringTable.GetString(14309)));
			return;
		}
		if (dataIndex >= dataItems.Count)
		{
			return;
		}
		array[0] = 5;
		array[1] = dataItems[dataIndex].ServiceMode;
		array[2] = deviceConnection[frameIndex].CommandId;
		LogBytesWithCarriageReturn(array, 3);
		dataIndex++;
		// Logs the connection entry's Name, where BuildAndLogFrame logs the numeric byte instead.
		string str = StringTable.GetString(14331) + array[1].ToString(StringTable.GetString(14238)) + StringTable.GetString(14237) + deviceConnection[frameIndex].Name;
		DateTime dateTime = DateTime.Now;
		FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
	}

	private void SendResponseRequests()
	{
		byte[] array = new byte[2];
		if (monitorCursor < onboardMonitoringList.Count)
		{
			array[0] = 6;
			array[1] = onboardMonitoringList[monitorCursor].ServiceMode;
			LogBytesWithCarriageReturn(array, 2);
			monitorCursor++;
			string str = StringTable.GetString(14135) + array[1].ToString(StringTable.GetString(14238));
			DateTime dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
		}
	}

	/// <summary>
	/// Each call sends the InfoTypeId of the next codeList entry after the first byte 9, then
	/// advances codeIndex.
	/// </summary>
	private void SendCodeRequests()
	{
		byte[] array = new byte[2];
		if (codeIndex < codeList.Count)
		{
			array[0] = 9;
			array[1] = codeList[codeIndex].InfoTypeId;
			LogBytesWithCarriageReturn(array, 2);
			codeIndex++;
			string str = StringTable.GetString(12511) + array[1].ToString(StringTable.GetString(14238));
			DateTime dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
		}
	}

	private void SendAdapterReset()
	{
		byte[] array = new byte[2];
		array[0] = 9;
		array[1] = 0;
		LogBytesWithCarriageReturn(array, 2);
	}

	private void SendExtendedSetup()
	{
		byte[] array = new byte[7];
		array[0] = 8;
		array[1] = 0;
		array[2] = 0;
		array[3] = 0;
		array[4] = 0;
		array[5] = 0;
		array[6] = 0;
		LogBytesWithCarriageReturn(array, 7);
	}

	/// <summary>
	/// Pads the obdFilter entry's ServiceMode with five zero bytes, reaching the same seven-byte
	/// length that SendExtendedSetup uses.
	/// </summary>
	private void SendSecondaryRequests()
	{
		byte[] array = new byte[7];
		if (monitorTestCursor < obdFilter.Count)
		{
			array[0] = 8;
			array[1] = obdFilter[monitorTestCursor].ServiceMode;
			array[2] = 0;
			array[3] = 0;
			array[4] = 0;
			array[5] = 0;
			array[6] = 0;
			LogBytesWithCarriageReturn(array, 7);
			monitorTestCursor++;
			string str = StringTable.GetString(12543) + array[1].ToString(StringTable.GetString(14238));
			DateTime dateTime = DateTime.Now;
			FileLogger.LogEntry(str, dateTime.ToString(StringTable.GetString(14309)));
		}
	}

	private void ReportUnsupportedMode()
	{
		SendCommand(StringTable.GetString(12462));
	}

	private void RunDefaultSequence()
	{
		RequestPids20();
	}

	/// <summary>
	/// Only the first element of canReceiveAddresses is used. It is cast to string, formatted into
	/// a StringTable template, and hasErrors is set.
	/// </summary>
	private void ReportWarnings()
	{
		string str = null;
		if (canReceiveAddresses != null)
		{
			str = (string)canReceiveAddresses[0];
			SendCommand(string.Format(StringTable.GetString(12456), str));
			hasErrors = true;
		}
	}

	/// <summary>
	/// Only the first element of distinctIds is used. It is formatted into a StringTable template,
	/// and hasWarnings is set.
	/// </summary>
	private void ReportErrors()
	{
		string str = null;
		if (distinctIds != null)
		{
			str = (string)distinctIds[0];
			SendCommand(string.Format(StringTable.GetString(12478), str));
			hasWarnings = true;
		}
	}

	private void ReportBusError()
	{
		SendCommand(StringTable.GetString(12471));
	}

	/// <summary>
	/// Sends the same StringTable message as ReportBusError.
	/// </summary>
	private void ReportBusyError()
	{
		SendCommand(StringTable.GetString(12471));
	}

	private void ReportNoData()
	{
		SendCommand(StringTable.GetString(12465));
	}

	private void ReportInvalidResponse()
	{
		SendCommand(StringTable.GetString(12362));
	}

	/// <summary>
	/// Builds the same bytes as SendSetupSequenceD but passes them to LogBytesWithSeparator. It is
	/// internal, so other code in the assembly can call it.
	/// </summary>
	internal void SendHeaderSetup()
	{
		byte[] array = new byte[2];
		array[0] = 1;
		array[1] = 28;
		LogBytesWithSeparator(array, 2);
	}
}
