/*
 * Splits a raw buffer into 16-byte records and turns each into a header, under the given name,
 * whose value is the record's nonzero characters up to 127. Records are read back to back, so the
 * buffer needs at least len * 16 bytes. Records that yield no characters are left out, so Results
 * may hold fewer than len entries.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class SensorRecordEventArgs : EventArgs
    {
        private Sensor pid;
        private string name;
        private HttpHeaderCollection userDTC;

        public Sensor SourceSensor
        {
            get
            {
                return pid;
            }
        }

        public string Label
        {
            get
            {
                return name;
            }
        }

        public HttpHeaderCollection Results
        {
            get
            {
                return this.userDTC;
            }
        }

        public SensorRecordEventArgs(Sensor pid, byte[] buffer, string name, int len)
        {
            HttpHeader dtc;
            byte[] temp;
            string sValue;
            char ch;
            int offset = 0;

            this.pid = pid;
            // Label comes from the string table; the name argument names each header instead.
            this.name = StringTable.GetString(15778);
            userDTC = new HttpHeaderCollection();

            for (int i = 0; i < len; i++)
            {
                temp = new byte[16];
                for (int j = 0; j < 16; j++)
                {
                    temp[j] = buffer[offset];
                    offset++;
                }

                sValue = string.Empty;

                for (int j = 0; j < 16; j++)
                {
                    ch = (char)temp[j];
                    // Keeps only nonzero bytes up to 127: bytes 'O', 'K', 0, 200 yield "OK".
                    if (ch != 0 && isASCII(ch))
                        sValue += ch;
                }

                // An all-zero record, or one with only bytes above 127, adds no header.
                if (sValue != string.Empty)
                {
                    dtc = new HttpHeader();
                    dtc.Name = name;
                    dtc.Value = sValue;
                    userDTC.Add(dtc);
                }
            }
        }

        private bool isASCII(char c)
        {
            return ((int)c) <= 127;
        }
    }
}
