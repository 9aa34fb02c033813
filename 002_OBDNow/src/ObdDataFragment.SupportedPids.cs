/*
 * Turns OBD-II supported-PID response frames into EcuRequest entries in the adapter, and turns
 * sensor event arguments into ItemDetails rows for the report sink. ParseResponseFrame checks the
 * frame header, picks one of five decode methods by the PID byte, and passes it the next four
 * bytes read as a big-endian word. Each decode method walks its own 32-entry PID table and tests
 * the matching bitmap bit for each entry. When the bit is set and Catalog.Messages knows the PID,
 * it adds a request built from the catalog command, unless the adapter already holds one. The
 * event handlers share one pattern: build a labelled row from the event and hand it to
 * ReportSink.UpsertItem.
 */
using System;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Validates a raw response frame step by step and routes it to one decoder; any frame that
        /// fails a check is dropped silently, with no error raised.
        /// </summary>
        private void ParseResponseFrame(byte[] frame)
        {
            int length = frame.Length;
            // An empty frame has no mode byte to read, so it is ignored.
            if (length <= 0)
            {
                return;
            }
            int offset = 0;
            byte mode = frame[offset];
            // 65 is 0x41, the positive reply to an OBD-II service 01 request; replies for other
            // services are not handled here.
            if (mode != 65)
            {
                return;
            }
            // At least the mode byte, the PID byte and one data byte must be present before the
            // PID byte is read.
            if (length < 3)
            {
                return;
            }
            byte pid = frame[offset + 1];
            // Only PIDs 0, 32, 64, 96 and 128 (0x00 to 0x80 in steps of 0x20) are supported-PID
            // queries, each with a 32-bit bitmap; any other PID falls through the switch and is
            // ignored.
            switch (pid)
            {
                case 32:
                    // Six bytes are two header bytes plus four bitmap bytes, which guarantees that
                    // ReadBigEndianUInt32 reads offsets 2 to 5 inside the frame.
                    if (length < 6)
                    {
                        return;
                    }
                    uint blockTwo = this.ReadBigEndianUInt32(frame, offset + 2);
                    this.DecodeSupportedPidsBlock2(blockTwo);
                    break;
                case 64:
                    if (length < 6)
                    {
                        return;
                    }
                    uint blockThree = this.ReadBigEndianUInt32(frame, offset + 2);
                    this.DecodeSupportedPidsBlock3(blockThree);
                    break;
                case 96:
                    if (length < 6)
                    {
                        return;
                    }
                    uint blockFour = this.ReadBigEndianUInt32(frame, offset + 2);
                    this.DecodeSupportedPidsBlock4(blockFour);
                    break;
                case 128:
                    if (length < 6)
                    {
                        return;
                    }
                    uint blockFive = this.ReadBigEndianUInt32(frame, offset + 2);
                    this.DecodeSupportedPidsBlock5(blockFive);
                    break;
                // Case order has no effect, so block one is handled correctly here even though it
                // is listed last.
                case 0:
                    if (length < 6)
                    {
                        return;
                    }
                    uint blockOne = this.ReadBigEndianUInt32(frame, offset + 2);
                    this.DecodeSupportedPidsBlock1(blockOne);
                    break;
            }
        }
        /// <summary>
        /// Reads four bytes starting at offset as a big-endian unsigned integer, whatever the byte
        /// order of the host; the caller must ensure offset+3 is inside the array.
        /// </summary>
        private uint ReadBigEndianUInt32(byte[] data, int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                // On a little-endian host the bytes are stored in reverse order, so data[offset]
                // becomes the most significant byte; for example, bytes BE 1F A8 13 yield
                // 0xBE1FA813.
                byte[] buffer = new byte[] { 0x00, 0x00, 0x00, data[offset] };
                buffer[0x02] = data[offset + 1];
                buffer[1] = data[offset + 2];
                buffer[0] = data[offset + 3];
                return BitConverter.ToUInt32(buffer, 0);
            }
            // On a big-endian host the native layout already matches, so the bytes are read in
            // place.
            return BitConverter.ToUInt32(data, offset);
        }
        /// <summary>
        /// Returns a mask of the bitmap bits that were set and had a catalog entry, and adds
        /// requests to the adapter as a side effect.
        /// </summary>
        private uint DecodeSupportedPidsBlock1(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                // The bit for an entry p is 32 - p, so an entry of 1 tests bit 31, the first bit
                // on the wire, and an entry of 32 tests bit 0.
                uint mask = 1u << (0x20 - this.ByteBlockOne[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    // IndexOfKey returns -1 when the catalog has no command for this PID; such
                    // PIDs are skipped even when the ECU reports them.
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockOne[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.PidId = this.ByteBlockOne[index];
                        request.Command = (string)this.Catalog.Messages.GetByIndex(position);
                        request.IsEnabled = true;
                        // The adapter indexer returns null when no request exists for this PID, so
                        // repeated frames do not add duplicates.
                        if (null == this.Adapter[request.PidId])
                        {
                            this.Adapter.Add(request);
                        }
                        // The bit is recorded even when the request already existed, so the result
                        // reflects catalog coverage, not just new additions.
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        private uint DecodeSupportedPidsBlock2(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                // In this block the bit is 64 - p, so an entry of 0x21 tests bit 31 and an entry
                // of 0x40 tests bit 0.
                uint mask = 1u << (0x40 - this.ByteBlockTwo[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockTwo[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.PidId = this.ByteBlockTwo[index];
                        request.Command = (string)this.Catalog.Messages.GetByIndex(position);
                        request.IsEnabled = true;
                        if (null == this.Adapter[request.PidId])
                        {
                            this.Adapter.Add(request);
                        }
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        private uint DecodeSupportedPidsBlock3(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                // The bit is 96 - p, so entries 0x41 to 0x60 map to bits 31 down to 0.
                uint mask = 1u << (0x60 - this.ByteBlockThree[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockThree[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.PidId = this.ByteBlockThree[index];
                        request.Command = (string)this.Catalog.Messages.GetByIndex(position);
                        request.IsEnabled = true;
                        if (null == this.Adapter[request.PidId])
                        {
                            this.Adapter.Add(request);
                        }
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        private uint DecodeSupportedPidsBlock4(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                // The bit is 128 - p, so entries 0x61 to 0x80 map to bits 31 down to 0.
                uint mask = 1u << (0x80 - this.ByteBlockFour[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockFour[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.PidId = this.ByteBlockFour[index];
                        request.Command = (string)this.Catalog.Messages.GetByIndex(position);
                        request.IsEnabled = true;
                        if (null == this.Adapter[request.PidId])
                        {
                            this.Adapter.Add(request);
                        }
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        private uint DecodeSupportedPidsBlock5(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                // The bit is 160 - p, so entries 0x81 to 0xA0 map to bits 31 down to 0.
                uint mask = 1u << (0xa0 - this.ByteBlockFive[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockFive[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.PidId = this.ByteBlockFive[index];
                        request.Command = (string)this.Catalog.Messages.GetByIndex(position);
                        request.IsEnabled = true;
                        if (null == this.Adapter[request.PidId])
                        {
                            this.Adapter.Add(request);
                        }
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        /// <summary>
        /// Builds a row that carries a status summary instead of max, min and average texts.
        /// </summary>
        private void OnDeviceError(object sender, ErrorEventArgs2 e)
        {
            // The label is a resource string followed by the sensor value, the same prefix every
            // handler below uses.
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.StatusSummary);
            this.ReportSink.UpsertItem(item);
        }
        private void OnStatusChanged(object sender, EngineLoadEventArgs e)
        {
            // The max, min and average texts come from static members of the argument type, not
            // from the event instance, so every event of this type shows the same values.
            string first = EngineLoadEventArgs.PercentMaximumText.ToString();
            string second = EngineLoadEventArgs.PercentMinimumText.ToString();
            string third = EngineLoadEventArgs.PercentAverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern for a temperature reading, using its display text as the
        /// current value.
        /// </summary>
        internal void OnAlarmRaised(object sender, AlarmKind e)
        {
            string first = AlarmKind.TemperatureMaximumText.ToString();
            string second = AlarmKind.TemperatureMinimumText.ToString();
            string third = AlarmKind.TemperatureAverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.TemperatureDisplayText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern for a short-term trim reading.
        /// </summary>
        internal void OnWarningRaised(object sender, ReadingData05 e)
        {
            string first = ReadingData05.ShortTermTrimMaximumText.ToString();
            string second = ReadingData05.ShortTermTrimMinimumText.ToString();
            string third = ReadingData05.ShortTermTrimAverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.ShortTermTrimText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern for a long-term trim reading.
        /// </summary>
        internal void OnFaultRaised(object sender, FaultEventArgs e)
        {
            string first = FaultEventArgs.LongTermTrimMaximumText.ToString();
            string second = FaultEventArgs.LongTermTrimMinimumText.ToString();
            string third = FaultEventArgs.LongTermTrimAverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LongTermTrimText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern, showing the percent text with the type-level max, min and
        /// average.
        /// </summary>
        internal void OnValueChanged(object sender, ReadingData07 e)
        {
            string first = ReadingData07.MaxText.ToString();
            string second = ReadingData07.MinText.ToString();
            string third = ReadingData07.AverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern for the long percent reading.
        /// </summary>
        internal void OnThresholdReached(object sender, ReadingData08 e)
        {
            string first = ReadingData08.LongMaxText.ToString();
            string second = ReadingData08.LongMinText.ToString();
            string third = ReadingData08.LongAverageText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LongPercentText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        /// <summary>
        /// Follows the same pattern for a pressure reading, using its localized text as the current
        /// value.
        /// </summary>
        internal void OnLimitExceeded(object sender, DiagnosticArgs e)
        {
            string first = DiagnosticArgs.MaxPressureText.ToString();
            string second = DiagnosticArgs.MinPressureText.ToString();
            string third = DiagnosticArgs.AveragePressureText.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LocalizedPressureText, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
    }
}
