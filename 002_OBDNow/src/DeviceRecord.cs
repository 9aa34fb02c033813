/*
 * Plain data holder pairing a device's display name with its Guid.
 */
using System;

namespace com.cynotec.OBDNow
{
    class DeviceRecord
    {
        public string DeviceName
        {
            get;
            set;
        }

        public Guid DeviceId
        {
            get;
            set;
        }
    }
}
