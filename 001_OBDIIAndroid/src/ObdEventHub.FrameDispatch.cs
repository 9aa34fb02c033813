/*
 * Turns raw byte frames from a vehicle diagnostic link into stored bit masks, log entries and
 * raised events. ProcessReceivedFrame is keyed on the first byte and a sub-selector in the second
 * byte. Sub-selector values that step by 32 carry a four-byte mask, which is read big-endian and
 * OR-ed into a matching flagBits field. Any other sub-selector stamps lastCommandTime and hands
 * the frame to a type-specific parser. DispatchFrame routes frames whose first byte is a length,
 * keyed on the second byte, to parsers that check that length before copying a payload out and
 * raising a sensor event. Small helpers split adapter text into lines, read the newest status
 * measurement, find a code-frame marker and name a protocol.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Every recognised frame type returns from inside the outer switch, so nothing runs after
        /// it. Mask frames update a rawFrameNN field, which holds only the latest mask. They also
        /// update a flagBitsNN field, which keeps the union of every mask seen, so a later frame
        /// can add bits but never clear them.
        /// </summary>
        private void ProcessReceivedFrame(byte[] frame)
        {
            int length = frame.Length;
            int i = 0;
            int offset;
            // An empty frame is dropped before frame[0] is read.
            if (length == 0)
            {
                return;
            }
            byte num = frame[i];
            // Subtracting 65 turns the first byte into a small case number: 65 becomes case 0, 66
            // case 1, and so on up to 73 as case 8. Bytes below 65 give a negative number and land
            // in default, as do bytes above 73.
            switch (num - 65)
            {
                case 0:
                    // Three bytes is the minimum for this branch. The mask sub-selectors below
                    // then demand six bytes: two header bytes plus the four-byte mask read from
                    // index 2.
                    if (length < 3)
                    {
                        return;
                    }
                    byte num2 = frame[i + 1];
                    // Values 0, 32, 64, 96 and 128 are 32 apart, matching the 32 bits each mask
                    // covers. Any other value, including a mask selector in a frame that is too
                    // short, either returns or falls through to DecodeFrame.
                    switch (num2)
                    {
                        case 0:
                            if (length < 6)
                            {
                                return;
                            }
                            rawFrame01 = ReadUInt32BigEndian(frame, i + 2);
                            flagBits01 |= AddSupportedPidsBlock1(rawFrame01);
                            FileLogger.LogEntry(StringTable.GetString(10697), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 1:
                            // A four-byte buffer is always built, so the big-endian read has four
                            // bytes even when the frame carries only three after the header.
                            // Missing bytes are padded with zero.
                            if (length < 5)
                            {
                                return;
                            }
                            byte[] pidBytes = new byte[4];
                            if (length == 5 && AdapterVersion >= ObdProtocol.Can11Bit500)
                            {
                                pidBytes[0] = frame[i + 2];
                                pidBytes[1] = frame[i + 3];
                                pidBytes[2] = frame[i + 4];
                                pidBytes[3] = 0;
                            }
                            else
                            {
                                pidBytes[0] = frame[i + 2];
                                pidBytes[1] = frame[i + 3];
                                pidBytes[2] = frame[i + 4];
                                pidBytes[3] = (i + 5 < length) ? frame[i + 5] : (byte)0;
                            }
                            // Example: frame 65 1 0x81 0x07 0x65, five bytes long, gives pidBytes
                            // 81 07 65 00 and pidData 0x81076500 before it reaches
                            // ProcessResponse.
                            uint pidData = ReadUInt32BigEndian(pidBytes, 0);
                            ProcessResponse(pidData);
                            return;
                        case 32:
                            if (length < 6)
                            {
                                return;
                            }
                            rawFrame02 = ReadUInt32BigEndian(frame, i + 2);
                            flagBits02 |= AddSupportedPidsBlock2(rawFrame02);
                            FileLogger.LogEntry(StringTable.GetString(10711), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 64:
                            if (length < 6)
                            {
                                return;
                            }
                            rawFrame03 = ReadUInt32BigEndian(frame, i + 2);
                            flagBits03 |= AddSupportedPidsBlock3(rawFrame03);
                            FileLogger.LogEntry(StringTable.GetString(10725), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 96:
                            if (length < 6)
                            {
                                return;
                            }
                            rawFrame04 = ReadUInt32BigEndian(frame, i + 2);
                            flagBits04 |= AddSupportedPidsBlock4(rawFrame04);
                            FileLogger.LogEntry(StringTable.GetString(10739), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 128:
                            if (length < 6)
                            {
                                return;
                            }
                            rawFrame05 = ReadUInt32BigEndian(frame, i + 2);
                            flagBits05 |= AddSupportedPidsBlock5(rawFrame05);
                            FileLogger.LogEntry(StringTable.GetString(10625), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    // Only the non-mask path refreshes lastCommandTime; mask frames leave it
                    // unchanged.
                    lastCommandTime = DateTime.Now;
                    DecodeFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(10671), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                // Here the mask starts at offset 3, so the byte at index 2 is skipped, unlike case
                // 0, which reads from index 2. No length check is made before the read.
                case 1:
                    num = frame[i + 1];
                    switch (num)
                    {
                        case 0:
                            rawFrame18 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits18 |= DecodePids1To32(rawFrame18);
                            FileLogger.LogEntry(StringTable.GetString(10687), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 32:
                            rawFrame20 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits20 |= DecodePids33To64(rawFrame20);
                            FileLogger.LogEntry(StringTable.GetString(10561), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 64:
                            rawFrame21 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits21 |= DecodePids65To96(rawFrame21);
                            FileLogger.LogEntry(StringTable.GetString(10595), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    lastCommandTime = DateTime.Now;
                    ParseLiveDataFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(10501), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                // First bytes 67, 71 and 74 share one parser; ClassifyFrame and DispatchFrame
                // treat the same three values as one group.
                case 2:
                case 6:
                case 9:
                    ParseDtcFrame(frame, length);
                    return;
                case 3:
                    // Success is signalled only by a frame that is exactly this one byte; a longer
                    // frame starting with 68 is ignored.
                    if (length != 1)
                    {
                        return;
                    }
                    // The event is raised before the counters and commandState are reset, so
                    // handlers still see the values from before the clear.
                    OnClearTroubleCodesReceived(new ConnectionStateEventArgs(true));
                    responseCount = 0;
                    isResponseValid = false;
                    commandState.Clear();
                    return;
                case 4:
                    num = frame[i + 1];
                    switch (num)
                    {
                        case 0:
                            // Seven bytes are needed: header, selector, the extra byte at index 2
                            // (also passed to each block method), then four mask bytes from index
                            // 3.
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame06 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits06 |= AddSupportedParametersBlock6(rawFrame06, frame[2]);
                            // Each accepted mask also appends a StatusFlags to measurements, which
                            // GetLastMeasurementFlag reads back.
                            measurements.Add(new StatusFlags(rawFrame06));
                            FileLogger.LogEntry(StringTable.GetString(10536), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 32:
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame07 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits07 |= AddSupportedParametersBlock7(rawFrame07, frame[2]);
                            measurements.Add(new StatusFlags(rawFrame07));
                            FileLogger.LogEntry(StringTable.GetString(10550), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 64:
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame08 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits08 |= AddSupportedParametersBlock8(rawFrame08, frame[2]);
                            measurements.Add(new StatusFlags(rawFrame08));
                            FileLogger.LogEntry(StringTable.GetString(10948), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 96:
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame09 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits09 |= ReadPidMask96To127A(rawFrame09, frame[2]);
                            measurements.Add(new StatusFlags(rawFrame09));
                            FileLogger.LogEntry(StringTable.GetString(10962), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 128:
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame10 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits10 |= ReadPidMask128To159A(rawFrame10, frame[2]);
                            measurements.Add(new StatusFlags(rawFrame10));
                            FileLogger.LogEntry(StringTable.GetString(10976), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 160:
                            if (length < 7)
                            {
                                return;
                            }
                            rawFrame11 = ReadUInt32BigEndian(frame, i + 3);
                            flagBits11 |= ReadPidMask160To191A(rawFrame11, frame[2]);
                            measurements.Add(new StatusFlags(rawFrame11));
                            FileLogger.LogEntry(StringTable.GetString(10894), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    lastCommandTime = DateTime.Now;
                    ParseO2VoltageFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(10908), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                case 5:
                    // The mask position depends on the frame length. With six bytes, such as 70 0
                    // AA BB CC DD, it starts at index 2. With any other length, such as 70 0 xx AA
                    // BB CC DD, it starts at index 3.
                    offset = ((length == 6) ? 2 : 3);
                    num = frame[i + 1];
                    switch (num)
                    {
                        case 0:
                            rawFrame12 = ReadUInt32BigEndian(frame, offset);
                            flagBits12 |= ReadPidMask0To31(rawFrame12);
                            FileLogger.LogEntry(StringTable.GetString(10923), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 32:
                            rawFrame13 = ReadUInt32BigEndian(frame, offset);
                            flagBits13 |= ReadPidMask32To63(rawFrame13);
                            FileLogger.LogEntry(StringTable.GetString(10823), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 64:
                            rawFrame14 = ReadUInt32BigEndian(frame, offset);
                            flagBits14 |= ReadPidMask64To95(rawFrame14);
                            FileLogger.LogEntry(StringTable.GetString(10851), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 96:
                            rawFrame15 = ReadUInt32BigEndian(frame, offset);
                            flagBits15 |= ReadPidMask96To127B(rawFrame15);
                            FileLogger.LogEntry(StringTable.GetString(10783), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 128:
                            rawFrame16 = ReadUInt32BigEndian(frame, offset);
                            flagBits16 |= ReadPidMask128To159B(rawFrame16);
                            FileLogger.LogEntry(StringTable.GetString(10811), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 160:
                            rawFrame17 = ReadUInt32BigEndian(frame, offset);
                            flagBits17 |= ReadPidMask160To191B(rawFrame17);
                            FileLogger.LogEntry(StringTable.GetString(11223), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    lastCommandTime = DateTime.Now;
                    ParseTidFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(11251), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                case 7:
                    // Uses the same length rule as case 5. Sub-selector 32 is only logged and
                    // stores no mask. Non-mask frames go to ParseTidFrame, as in case 5.
                    offset = length == 6 ? 2 : 3;
                    num = frame[i + 1];
                    switch (num)
                    {
                        case 0:
                            rawFrame19 = ReadUInt32BigEndian(frame, offset);
                            flagBits19 |= DecodeDtcPids(rawFrame19);
                            FileLogger.LogEntry(StringTable.GetString(11153), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 32:
                            FileLogger.LogEntry(StringTable.GetString(11081), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    lastCommandTime = DateTime.Now;
                    ParseTidFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(11105), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                case 8:
                    // The test here is the reverse of cases 5 and 7: only a frame of exactly seven
                    // bytes reads from index 3, and every other length reads from index 2. A
                    // six-byte frame and an eight-byte frame therefore both use index 2.
                    offset = ((frame.Length == 7) ? 3 : 2);
                    num = frame[i + 1];
                    switch (num)
                    {
                        case 0:
                            rawFrame22 = ReadUInt32BigEndian(frame, offset);
                            flagBits22 |= DecodeParamPids1To32(rawFrame22);
                            FileLogger.LogEntry(StringTable.GetString(11035), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                        case 32:
                            FileLogger.LogEntry(StringTable.GetString(11042), DateTime.Now.ToString(StringTable.GetString(14309)));
                            return;
                    }
                    lastCommandTime = DateTime.Now;
                    ParseVehicleInfoFrame(frame, i, length);
                    FileLogger.LogEntry(StringTable.GetString(9421), DateTime.Now.ToString(StringTable.GetString(14309)));
                    return;
                default:
                    // The default branch accepts only a frame that starts with 127 and has 4 as
                    // its second byte. It raises the same event as case 3, with false and the
                    // first three bytes, so it forms the failure pair to that single-byte success
                    // frame.
                    if (num != 127)
                    {
                        return;
                    }
                    if (frame[i + 1] != 4)
                    {
                        return;
                    }
                    OnClearTroubleCodesReceived(new ConnectionStateEventArgs(false, frame[i], frame[i + 1], frame[i + 2]));
                    return;
            }
        }

        /// <summary>
        /// Keys on frame[1] because frame[0] holds a length count, which the parsers below check.
        /// Unlisted values are silently ignored.
        /// </summary>
        private void DispatchFrame(byte[] frame, string ecuAddress)
        {
            switch (frame[1])
            {
                case 65:
                    DecodeBuffer(frame);
                    break;
                case 72:
                    // HandleEmptyFrame has an empty body, so frames with second byte 72 are
                    // consumed without effect.
                    HandleEmptyFrame(frame, ecuAddress);
                    break;
                case 70:
                    ParseMidSensorFrame(frame, ecuAddress);
                    break;
                case 74:
                case 67:
                case 71:
                    ParseStoredDtcs(frame, ecuAddress);
                    break;
                case 73:
                    ParseCalibrationFrame(frame, ecuAddress);
                    break;
            }
        }

        /// <summary>
        /// Splits only on carriage return, so any '\n' stays inside the pieces. The text must not
        /// be null, because Split is called on it directly.
        /// </summary>
        private string[] SplitNonEmptyLines(string text)
        {
            string[] array = text.Split('\r');
            int num = array.Length;
            int num2 = 0;
            string[] array2;
            // Two passes are made: the first counts non-empty pieces to size the result exactly,
            // and the second copies them in order. For example, "41 00\r\r>" gives the array "41
            // 00", ">". An empty string gives an empty array.
            for (int i = 0; i < array.Length; i++)
            {
                if (string.IsNullOrEmpty(array[i]))
                {
                    num--;
                }
            }
            array2 = new string[num];
            for (int i = 0; i < array.Length; i++)
            {
                if (string.IsNullOrEmpty(array[i]))
                {
                    continue;
                }
                array2[num2] = array[i];
                num2++;
            }
            return array2;
        }

        /// <summary>
        /// Returns false when measurements is null or empty. Otherwise it reports the flag from the
        /// most recently appended StatusFlags, which is the last mask frame accepted in case 4.
        /// </summary>
        private bool GetLastMeasurementFlag()
        {
            if (measurements != null && measurements.Count > 0)
            {
                return measurements[measurements.Count - 1].IsLowBitSet;
            }
            return false;
        }

        /// <summary>
        /// Returns the byte after the first 67, 71 or 74 that is not the final byte. For example,
        /// bytes 5, 67, 2, ... give 2. It returns 0 when no marker is found, which cannot be told
        /// apart from a marker followed by a zero byte.
        /// </summary>
        private int ClassifyFrame(byte[] frame)
        {
            int result = 0;
            for (int i = 0; i < frame.Length; i++)
            {
                if ((frame[i] == 67 || frame[i] == 71 || frame[i] == 74) && i + 1 < frame.Length)
                {
                    result = frame[i + 1];
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Covers nine protocol values, each mapped to its own table string; any other value yields
        /// string.Empty.
        /// </summary>
        private string GetProtocolName(ObdProtocol protocol)
        {
            string result = string.Empty;
            if (protocol == ObdProtocol.J1850Pwm)
            {
                result = StringTable.GetString(9426);
            }
            else if (protocol == ObdProtocol.J1850Vpw)
            {
                result = StringTable.GetString(9465);
            }
            else if (protocol == ObdProtocol.Iso9141)
            {
                result = StringTable.GetString(9372);
            }
            else if (protocol == ObdProtocol.Kwp5Baud)
            {
                result = StringTable.GetString(9401);
            }
            else if (protocol == ObdProtocol.KwpFast)
            {
                result = StringTable.GetString(9327);
            }
            else if (protocol == ObdProtocol.Can11Bit500)
            {
                result = StringTable.GetString(9223);
            }
            else if (protocol == ObdProtocol.Can29Bit500)
            {
                result = StringTable.GetString(9278);
            }
            else if (protocol == ObdProtocol.Can11Bit250)
            {
                result = StringTable.GetString(9689);
            }
            else if (protocol == ObdProtocol.Can29Bit250)
            {
                result = StringTable.GetString(9712);
            }
            return result;
        }

        /// <summary>
        /// Requires at least four bytes and a non-zero count in frame[0]. The count decides how
        /// many bytes are copied, starting at index 2, so the copied value begins with the selector
        /// byte held in mid.
        /// </summary>
        public void ParseMidSensorFrame(byte[] frame, string ecuAddress)
        {
            if (frame == null || frame.Length < 4 || frame[0] < 1)
            {
                return;
            }
            int frameLength = frame[0];
            byte mid = frame[2];
            byte b2 = frame[3];
            // Example: frame 5, 70, 1, a, b, c gives frameLength 5, a four-byte value, and a copy
            // of indices 2 to 5, so value is 1, a, b, c.
            byte[] value = new byte[frameLength - 1];
            try
            {
                // Only selector values inside these ranges produce an event; any other value is
                // dropped without logging.
                bool isKnownMid = (mid >= 1 && mid <= 16)
                    || (mid >= 33 && mid <= 36)
                    || (mid >= 49 && mid <= 52)
                    || (mid >= 57 && mid <= 61)
                    || (mid >= 65 && mid <= 80)
                    || (mid >= 97 && mid <= 100)
                    || (mid >= 113 && mid <= 116)
                    || (mid >= 129 && mid <= 132)
                    || (mid >= 161 && mid <= 173);
                if (isKnownMid)
                {
                    Array.Copy(frame, 2, value, 0, frameLength - 1);
                    OnOBDMIDSensorReceived(new FrameParsedEventArgs(value));
                }
            }
            catch (ArgumentException ex)
            {
                string message = ex.Message;
                FileLogger.LogEntry(message, DateTime.Now.ToString(StringTable.GetString(14309)));
                FileLogger.LogEntry(StringTable.GetString(9643), DateTime.Now.ToString(StringTable.GetString(14309)));
                string str = ToHexString(frame);
                FileLogger.LogEntry(str, DateTime.Now.ToString(StringTable.GetString(14309)));
            }
        }

        /// <summary>
        /// Receives frames DispatchFrame routes on second byte 72 and does nothing with them.
        /// </summary>
        public void HandleEmptyFrame(byte[] frame, string ecuAddress)
        {
        }

        /// <summary>
        /// frame[2] selects the event to raise and frame[3] rides along with selectors 4 and 6. The
        /// payload copied into array is everything from index 4 up to the count in frame[0].
        /// </summary>
        private void ParseCalibrationFrame(byte[] frame, string ecuAddress)
        {
            // The guard keeps the copy in range: it reads frame[0] minus 3 bytes from index 4,
            // ending at index frame[0], which must exist. Example: frame[0] = 7 on an eight-byte
            // frame copies indices 4 to 7. A count of 3 gives an empty payload.
            if (frame == null || frame.Length < 4 || frame[0] < 3 || frame[0] + 1 > frame.Length)
            {
                return;
            }
            int num = frame[0];
            byte b = frame[2];
            byte verification_NumberCAN_ = frame[3];
            byte[] array = new byte[num - 3];
            try
            {
                // Only selectors 2, 4 and 6 raise an event; any other value allocates the array
                // and returns silently.
                switch (b)
                {
                    case 2:
                        Array.Copy(frame, 4, array, 0, num - 3);
                        OnVehicleIdentificationCanNumberSensorReceived(new SensorTextEventArgs(Sensor.x02, array));
                        break;
                    case 4:
                        Array.Copy(frame, 4, array, 0, num - 3);
                        OnCalibrationIdentificationsCanSensorReceived(new SensorRecordEventArgs(Sensor.x04, array, ecuAddress, verification_NumberCAN_));
                        break;
                    case 6:
                        Array.Copy(frame, 4, array, 0, num - 3);
                        OnCalibrationVerificationNumberCanSensorReceived(new SensorBatchEventArgs(Sensor.x06, array, ecuAddress, verification_NumberCAN_));
                        break;
                }
            }
            catch (ArgumentException)
            {
                throw;
            }
        }
    }
}
