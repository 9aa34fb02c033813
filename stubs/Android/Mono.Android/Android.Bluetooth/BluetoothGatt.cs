// Stand-in for Mono.Android: Android.Bluetooth.BluetoothGatt, a GATT (Bluetooth LE) connection to a device.
using System.Collections.Generic;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothGatt : Java.Lang.Object
    {
        readonly List<BluetoothGattService> services = new List<BluetoothGattService>();

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            Callback = callback;
        }

        public BluetoothDevice Device { get; }

        internal BluetoothGattCallback Callback { get; }

        public IList<BluetoothGattService> Services => services;

        public bool DiscoverServices()
        {
            return true;
        }

        public bool ReadCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            return true;
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            return true;
        }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            return true;
        }

        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            return true;
        }

        public void Disconnect()
        {
        }

        public void Close()
        {
        }
    }
}
