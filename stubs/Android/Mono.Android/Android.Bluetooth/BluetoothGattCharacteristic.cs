// Stand-in for Mono.Android: Android.Bluetooth.BluetoothGattCharacteristic, a value of a GATT service.
using System.Collections.Generic;

namespace Android.Bluetooth
{
    public partial class BluetoothGattCharacteristic : Java.Lang.Object
    {
        readonly List<BluetoothGattDescriptor> descriptors = new List<BluetoothGattDescriptor>();
        byte[] value;

        internal BluetoothGattCharacteristic(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }

        public byte[] GetValue()
        {
            return value;
        }

        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }

        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid)
        {
            return descriptors.Find(d => d.Uuid.Equals(uuid));
        }

        internal void Add(BluetoothGattDescriptor descriptor)
        {
            descriptors.Add(descriptor);
        }
    }
}
