/*
 * Labels a sensor reading as a status and exposes the number field inherited from SensorCommand as
 * Level.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class StatusResponse : SensorCommand
    {
        public int Level
        {
            get
            {
                return number;
            }
        }

        public StatusResponse(Sensor pid, int value) : base(pid, value)
        {
            label = StringTable.GetString(15748);
        }
    }
}
