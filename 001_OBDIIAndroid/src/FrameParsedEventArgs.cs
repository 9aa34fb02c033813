/*
 * Event-argument types for OBD data. FrameParsedEventArgs decodes a raw buffer of fixed 9-byte
 * records into an ObdReadingList, and ObdModeEventArgs carries a requested OBDMode with a settable
 * acceptance flag. All parsing happens in the constructor, so Records is complete as soon as the
 * object exists.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
    public class FrameParsedEventArgs : System.EventArgs
    {
        private ObdReadingList _result;
        public ObdReadingList Records
        {
            get { return _result; }
        }

        public FrameParsedEventArgs(byte[] buffer)
        {
            int loop;
            int count;
            int i;

            _result = new ObdReadingList();
            // Each record is three header bytes followed by three big-endian 16-bit values.
            // Leftover bytes beyond a multiple of 9 are ignored, so a 20-byte buffer yields 2
            // records.
            count = buffer.Length / 9;
            loop = 0;
            i = 0;
            
            while (i < count)
            {
                byte inputByte0, inputByte1, inputByte2;
                ObdReading reading;

                inputByte0 = buffer[loop++];
                inputByte1 = buffer[loop++];
                inputByte2 = buffer[loop++];

                // A third header byte of 0x80 or above marks the three values as signed 16-bit.
                // Below that, they stay unsigned in the range 0 to 65535.
                if (inputByte2 < 0x80)
                {
                    int value0, value1, value2;

                    value0 = buffer[loop++] << 8;
                    value0 += buffer[loop++];
                    value1 = buffer[loop++] << 8;
                    value1 += buffer[loop++];
                    value2 = buffer[loop++] << 8;
                    value2 += buffer[loop++];

                    reading = new ObdReading(inputByte0, inputByte1, inputByte2, value0, value1, value2);
                    _ = reading.Status;
                    _ = reading.FormattedCurrentValue;
                    _ = reading.FormattedMinValue;
                    _ = reading.FormattedMaxValue;
                    _result.AddReading(reading);
                }
                else
                {
                    uint temp0, temp1, temp2;

                    temp0 = (uint)buffer[loop++] << 8;
                    temp0 += buffer[loop++];
                    temp1 = (uint)buffer[loop++] << 8;
                    temp1 += buffer[loop++];
                    temp2 = (uint)buffer[loop++] << 8;
                    temp2 += buffer[loop++];

                    reading = new ObdReading(inputByte0, inputByte1, inputByte2, getSigned(temp0), getSigned(temp1), getSigned(temp2));
                    _result.AddReading(reading);
                }
                ++i;
            }
        }

        private int getSigned(uint value)
        {
            // Two's-complement conversion. For example, 0xFFFE is 65534, and 65534 - 32768 - 32767
            // - 1 = -2.
            if (value <= 0x7FFF) return (int)value;
            else return (int)value - 0x8000 - 0x7FFF - 1;
        }
    }

    public class ObdModeEventArgs : System.EventArgs
    {
        private OBDMode _RequestedMode;
        private bool _accepted;
      
        public OBDMode Mode
        {
            get { return _RequestedMode; }
        }

        public bool Enabled
        {
            get { return _accepted; }
            set { _accepted = value; }
        }

        public ObdModeEventArgs(OBDMode mode)
        {
            _RequestedMode = mode; 
            // A new request starts out accepted, and Enabled stays true unless a handler sets it
            // to false.
            _accepted = true;
        }
    }
}
