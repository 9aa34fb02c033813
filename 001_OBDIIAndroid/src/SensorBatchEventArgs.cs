/*
 * Converts a raw buffer into a collection of named parameters, one per four-byte group, each
 * holding the group's bytes formatted with a string-table format and uppercased. The buffer must
 * hold at least len * 4 bytes, because offset advances through it without gaps across groups.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class SensorBatchEventArgs : EventArgs
    {
        private Sensor pid;
        private string name;
        private HttpParameterCollection results;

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

        public HttpParameterCollection Results
        {
            get
            {
                return this.results;
            }
        }

        public SensorBatchEventArgs(Sensor pid, byte[] buffer, string name, int len)
        {
            HttpParameter parameter;
            int[] temp;
            StringBuilder sb;
            int offset = 0;

            this.pid = pid;
            // Label comes from the string table rather than the name argument; that argument
            // instead names every parameter.
            this.name = StringTable.GetString(15686);
            results = new HttpParameterCollection();

            // For len 2, bytes 0 to 3 make the first parameter and bytes 4 to 7 the second.
            for (int i = 0; i < len; i++)
            {
                temp = new int[4];
                sb = new StringBuilder();

                for (int j = 0; j < 4; j++)
                {
                    temp[j] = buffer[offset];
                    // Each byte is formatted on its own and appended, so a group's value is four
                    // formatted bytes joined together.
                    sb.Append(temp[j].ToString(StringTable.GetString(15269)));
                    offset++;
                }

                parameter = new HttpParameter();
                parameter.Value = sb.ToString().ToUpper();
                parameter.Name = name;
                results.Add(parameter);
            }
        }
    }
}
