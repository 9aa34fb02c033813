/*
 * Wraps a byte buffer as text for a sensor, copying each byte into a fixed 17-character array and
 * building the string from the whole array. The label is a fixed string-table entry.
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
    public class SensorTextEventArgs : EventArgs
    {
        private Sensor pid;
        private string name;
        /// <summary>
        /// Slots past the buffer's length stay '\0', so a 10-byte buffer gives a 17-character
        /// string ending in seven null characters; Text therefore never returns an empty string.
        /// </summary>
        private char[] ca = new char[17];
        private string sValue = string.Empty;

        public SensorTextEventArgs(Sensor pid, byte[] buffer)
        {
            this.pid = pid;
            this.name = StringTable.GetString(15409);
            int i = 0;

            for (i = 0; i < buffer.Length; i++)
            {
                ca[i] = (char)buffer[i];
            }

            sValue = new string(ca);
        }

        public string Text
        {
            get
            {
                if (this.sValue != string.Empty)
                    return this.sValue;
                else
                    return string.Empty;
            }
        }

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
    }
}
