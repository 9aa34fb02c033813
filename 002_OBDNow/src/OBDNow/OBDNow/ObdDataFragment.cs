using System;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        private void ParseResponseFrame(byte[] frame)
        {
            int length = frame.Length;
            if (length <= 0)
            {
                return;
            }
            int offset = 0;
            byte mode = frame[offset];
            if (mode != 65)
            {
                return;
            }
            if (length < 3)
            {
                return;
            }
            byte pid = frame[offset + 1];
            switch (pid)
            {
                case 32:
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
        private uint ReadBigEndianUInt32(byte[] data, int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                byte[] buffer = new byte[] { 0x00, 0x00, 0x00, data[offset] };
                buffer[0x02] = data[offset + 1];
                buffer[1] = data[offset + 2];
                buffer[0] = data[offset + 3];
                return BitConverter.ToUInt32(buffer, 0);
            }
            return BitConverter.ToUInt32(data, offset);
        }
        private uint DecodeSupportedPidsBlock1(uint bitmap)
        {
            uint supported = 0;
            for (int index = 0x00; index < 0x20; ++index)
            {
                uint mask = 1u << (0x20 - this.ByteBlockOne[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockOne[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.gmp = this.ByteBlockOne[index];
                        request.gmq = (string)this.Catalog.Messages.GetByIndex(position);
                        request.gms = true;
                        if (null == this.Adapter.get_ecu(request.gmp))
                        {
                            this.Adapter.tri(request);
                        }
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
                uint mask = 1u << (0x40 - this.ByteBlockTwo[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockTwo[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.gmp = this.ByteBlockTwo[index];
                        request.gmq = (string)this.Catalog.Messages.GetByIndex(position);
                        request.gms = true;
                        if (null == this.Adapter.get_ecu(request.gmp))
                        {
                            this.Adapter.tri(request);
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
                uint mask = 1u << (0x60 - this.ByteBlockThree[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockThree[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.gmp = this.ByteBlockThree[index];
                        request.gmq = (string)this.Catalog.Messages.GetByIndex(position);
                        request.gms = true;
                        if (null == this.Adapter.get_ecu(request.gmp))
                        {
                            this.Adapter.tri(request);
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
                uint mask = 1u << (0x80 - this.ByteBlockFour[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockFour[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.gmp = this.ByteBlockFour[index];
                        request.gmq = (string)this.Catalog.Messages.GetByIndex(position);
                        request.gms = true;
                        if (null == this.Adapter.get_ecu(request.gmp))
                        {
                            this.Adapter.tri(request);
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
                uint mask = 1u << (0xa0 - this.ByteBlockFive[index]);
                if ((0x00 != (bitmap & mask)))
                {
                    int position = this.Catalog.Messages.IndexOfKey((int)this.ByteBlockFive[index]);
                    if (position != -0x01)
                    {
                        EcuRequest request = new EcuRequest();
                        request.gmp = this.ByteBlockFive[index];
                        request.gmq = (string)this.Catalog.Messages.GetByIndex(position);
                        request.gms = true;
                        if (null == this.Adapter.get_ecu(request.gmp))
                        {
                            this.Adapter.tri(request);
                        }
                        supported |= mask;
                    }
                }
            }
            return supported;
        }
        private void OnDeviceError(object sender, ErrorEventArgs2 e)
        {
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.cee);
            this.ReportSink.UpsertItem(item);
        }
        private void OnStatusChanged(object sender, EngineLoadEventArgs e)
        {
            string first = EngineLoadEventArgs.iqd.ToString();
            string second = EngineLoadEventArgs.iqc.ToString();
            string third = EngineLoadEventArgs.iqe.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.iqf, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnAlarmRaised(object sender, AlarmKind e)
        {
            string first = AlarmKind.mqv.ToString();
            string second = AlarmKind.mqu.ToString();
            string third = AlarmKind.mqw.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.mqx, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnWarningRaised(object sender, ReadingData05 e)
        {
            string first = ReadingData05.jhk.ToString();
            string second = ReadingData05.jhj.ToString();
            string third = ReadingData05.jhl.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.jhg, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnFaultRaised(object sender, FaultEventArgs e)
        {
            string first = FaultEventArgs.fks.ToString();
            string second = FaultEventArgs.fkr.ToString();
            string third = FaultEventArgs.fkt.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.fko, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnValueChanged(object sender, ReadingData07 e)
        {
            string first = ReadingData07.mil.ToString();
            string second = ReadingData07.mik.ToString();
            string third = ReadingData07.mim.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.mih, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnThresholdReached(object sender, ReadingData08 e)
        {
            string first = ReadingData08.utt.ToString();
            string second = ReadingData08.uts.ToString();
            string third = ReadingData08.utu.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.utp, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
        internal void OnLimitExceeded(object sender, DiagnosticArgs e)
        {
            string first = DiagnosticArgs.nga.ToString();
            string second = DiagnosticArgs.nfz.ToString();
            string third = DiagnosticArgs.ngb.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.wvq.ToString(), e.wvr, e.wvs, e.nfv, first, second, third);
            this.ReportSink.UpsertItem(item);
        }
    }
}
