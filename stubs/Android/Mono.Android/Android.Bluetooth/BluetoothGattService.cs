// Stand-in for Mono.Android: Android.Bluetooth.BluetoothGattService, a service offered by a GATT server.
using System.Collections.Generic;

namespace Android.Bluetooth
{
    public partial class BluetoothGattService : Java.Lang.Object
    {
        readonly List<BluetoothGattCharacteristic> characteristics = new List<BluetoothGattCharacteristic>();

        internal BluetoothGattService(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }

        public IList<BluetoothGattCharacteristic> Characteristics => characteristics;

        internal void Add(BluetoothGattCharacteristic characteristic)
        {
            characteristics.Add(characteristic);
        }
    }
}
