// Stand-in for Mono.Android: Android.Bluetooth.BluetoothGattDescriptor, a descriptor of a GATT characteristic.
using System.Collections.Generic;

namespace Android.Bluetooth
{
    public partial class BluetoothGattDescriptor : Java.Lang.Object
    {
        byte[] value;

        public static IList<byte> EnableNotificationValue => new byte[] { 0x01, 0x00 };

        internal BluetoothGattDescriptor(Java.Util.UUID uuid, BluetoothGattCharacteristic characteristic)
        {
            Uuid = uuid;
            Characteristic = characteristic;
        }

        public Java.Util.UUID Uuid { get; }

        public BluetoothGattCharacteristic Characteristic { get; }

        // the value the device holds, once written through BluetoothGatt.WriteDescriptor
        internal byte[] Written { get; set; }

        public byte[] GetValue()
        {
            return value;
        }

        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }
}
