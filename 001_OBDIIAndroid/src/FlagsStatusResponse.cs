/*
 * Decodes a two-byte status reply. In the first data byte, bits 0 to 4 say whether each of four
 * tests and a readiness code is supported. The second data byte holds each supported test's result
 * in bits 0 to 3 and a code in its upper four bits. Unsupported items return one shared table
 * string; supported tests return one of two strings each, and the code is returned as a number.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class FlagsStatusResponse : SensorReading
    {
        /// <summary>
        /// Bits 0 to 3 gate Test1Status to Test4Status in order, and bit 4 gates ReadinessCode.
        /// </summary>
        public bool IsBit0Set
        {
            get
            {
                if ((dataByteA & 0x01) == 0x01) { return true; }
                else { return false; }
            }
        }

        public bool IsBit1Set
        {
            get
            {
                if ((dataByteA & 0x02) == 0x02) { return true; }
                else { return false; }
            }
        }

        public bool IsBit2Set
        {
            get
            {
                if ((dataByteA & 0x04) == 0x04) { return true; }
                else { return false; }
            }
        }

        public bool IsBit3Set
        {
            get
            {
                if ((dataByteA & 0x08) == 0x08) { return true; }
                else { return false; }
            }
        }

        public bool IsBit4Set
        {
            get
            {
                if ((dataByteA & 0x10) == 0x10) { return true; }
                else { return false; }
            }
        }

        public string Test1Status
        {
            get
            {
                // The support bit is checked before the result bit, so an unsupported test yields
                // the same text whatever the second data byte holds.
                if (!IsBit0Set) { return StringTable.GetString(15434); }
                if ((dataByteB & 0x01) == 0x01) { return StringTable.GetString(3148); }
                return StringTable.GetString(407);
            }
        }

        public string Test2Status
        {
            get
            {
                if (!IsBit1Set) { return StringTable.GetString(15434); }
                if ((dataByteB & 0x02) == 0x02) { return StringTable.GetString(416); }
                return StringTable.GetString(426);
            }
        }

        public string Test3Status
        {
            get
            {
                if (!IsBit2Set) { return StringTable.GetString(15434); }
                if ((dataByteB & 0x04) == 0x04) { return StringTable.GetString(330); }
                return StringTable.GetString(434);
            }
        }

        public string Test4Status
        {
            get
            {
                if (!IsBit3Set) { return StringTable.GetString(15434); }
                if ((dataByteB & 0x08) == 0x08) { return StringTable.GetString(322); }
                return StringTable.GetString(4272);
            }
        }

        public string ReadinessCode
        {
            get
            {
                // Stays 0 when the upper nibble is zero, since no branch matches it.
                int result = 0;
                if (!IsBit4Set) { return StringTable.GetString(15434); }
                // Only the upper nibble of the second data byte counts. Nibbles 1 to 6 give 1 to
                // 6, 8 to E give 7 to 13, 7 gives 14 and F gives 15; for example 0xA3 masks to
                // 0xA0 and yields "9".
                if ((dataByteB & 0xF0) == 0x10)
                { result = 1; }
                else if ((dataByteB & 0xF0) == 0x20)
                { result = 2; }
                else if ((dataByteB & 0xF0) == 0x30)
                { result = 3; }
                else if ((dataByteB & 0xF0) == 0x40)
                { result = 4; }
                else if ((dataByteB & 0xF0) == 0x50)
                { result = 5; }
                else if ((dataByteB & 0xF0) == 0x60)
                { result = 6; }
                else if ((dataByteB & 0xF0) == 0x80)
                { result = 7; }
                else if ((dataByteB & 0xF0) == 0x90)
                { result = 8; }
                else if ((dataByteB & 0xF0) == 0xA0)
                { result = 9; }
                else if ((dataByteB & 0xF0) == 0xB0)
                { result = 10; }
                else if ((dataByteB & 0xF0) == 0xC0)
                { result = 11; }
                else if ((dataByteB & 0xF0) == 0xD0)
                { result = 12; }
                else if ((dataByteB & 0xF0) == 0xE0)
                { result = 13; }
                else if ((dataByteB & 0xF0) == 0x70)
                { result = 14; }
                else if ((dataByteB & 0xF0) == 0xF0)
                { result = 15; }
                // Returned as a decimal string, so callers get "0" to "15" here but the table
                // string when bit 4 is clear.
                return result.ToString();
            }
        }

        #region Constructor
        ///<summary>
        ///Interpretate PID reply.
        ///</summary>
        public FlagsStatusResponse(byte[] pid)
            : base(pid)
        {
            // Needs at least three reply bytes; no third data byte is read.
            sensor = (Sensor)(pid[0] - 1);
            displayName = StringTable.GetString(321);
            unitSymbol = string.Empty;
            dataByteA = pid[1];
            dataByteB = pid[2];
        }
        #endregion
    }
}
