/*
 * Turns Android's GATT callbacks into C# events. The platform calls each override, which runs the
 * base implementation and then raises the matching event for subscribers. The RSSI, MTU and
 * reliable-write callbacks only log. Connection changes go to one of two events, chosen by the new
 * profile state. An event with no subscribers is skipped by the null-conditional invoke, and the
 * instance keeps no state besides its log tag.
 */
using System;
using Android;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace com.cynotec.OBDIIAndroid
{
    public class BluetoothGattHandler : BluetoothGattCallback
    {
        /// <summary>
        /// Raised only when the new state is Connected; in-between states such as Connecting raise
        /// neither this event nor Disconnected.
        /// </summary>
        public event EventHandler<ConnectionStateChangeEventArgs> StateChanged;
        public event EventHandler<ConnectionStateChangeEventArgs> Disconnected;
        /// <summary>
        /// Subscribers get a newly built argument object; the GattStatus given to the callback is
        /// not passed on.
        /// </summary>
        public event EventHandler<StatusEventArgs2> ServicesDiscovered;
        /// <summary>
        /// A handler must take the argument type declared on each of these events; each one wraps
        /// only the characteristic that the callback received.
        /// </summary>
        public event EventHandler<CharacteristicWriteEventArgs> CharacteristicRead;
        public event EventHandler<CharacteristicChangedEventArgs> CharacteristicWritten; 
        public event EventHandler<CharacteristicReadEventArgs> CharacteristicChanged; 
        public event EventHandler<DescriptorReadEventArgs> DescriptorRead; 
        public event EventHandler<DescriptorWriteEventArgs> DescriptorWritten;


        /// <summary>
        /// Every log line from this class is written under this tag.
        /// </summary>
        readonly string TAG = "IV-A"; 
        public BluetoothGattHandler() 
        {
            Log.Verbose(TAG, "IV instantiated"); }
            /// <summary>
            /// JNI constructor taking a native handle and its ownership, which the Xamarin runtime
            /// uses when it wraps an existing Java object.
            /// </summary>
            public BluetoothGattHandler(IntPtr bn, JniHandleOwnership bo) : base(bn, bo) 
            {
                Log.Verbose(TAG, "IV instantiated");
        }
        public override void OnConnectionStateChange(BluetoothGatt bluetoothGatt, GattStatus status, ProfileState newState)
        {
            base.OnConnectionStateChange(bluetoothGatt, status, newState);
            // The status goes along with the state but is never checked, so any status, failures
            // included, raises the event for the matching state.
            if (newState == ProfileState.Connected)
            {
                StateChanged?.Invoke(this, new ConnectionStateChangeEventArgs(bluetoothGatt.Device, status, newState)); 
            }
            else if (newState == ProfileState.Disconnected)
            {
                Disconnected?.Invoke(this, new ConnectionStateChangeEventArgs(bluetoothGatt.Device, status, newState)); 
            }
        }
        public override void OnServicesDiscovered(BluetoothGatt bluetoothGatt, GattStatus status)
        {
            base.OnServicesDiscovered(bluetoothGatt, status);
            ServicesDiscovered?.Invoke(this, new StatusEventArgs2()); 
        }

        public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {
            base.OnCharacteristicRead(gatt, characteristic, status);
            // Only the characteristic reaches subscribers; gatt and status are dropped.
            CharacteristicRead?.Invoke(this, new CharacteristicWriteEventArgs(characteristic)); 
        }
        public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
        {
            base.OnCharacteristicWrite(gatt, characteristic, status);
            CharacteristicWritten?.Invoke(this, new CharacteristicChangedEventArgs(characteristic)); 
        }
        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            base.OnCharacteristicChanged(gatt, characteristic);
            CharacteristicChanged?.Invoke(this, new CharacteristicReadEventArgs(characteristic)); 
        }
        public override void OnDescriptorRead(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
        {
            base.OnDescriptorRead(gatt, descriptor, status);
            // Descriptor callbacks pass on the descriptor alone, without the status.
            DescriptorRead?.Invoke(this, new DescriptorReadEventArgs(descriptor)); 
        }
        public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
        {
            base.OnDescriptorWrite(gatt, descriptor, status);
            DescriptorWritten?.Invoke(this, new DescriptorWriteEventArgs(descriptor)); 
        }
        public override void OnReadRemoteRssi(BluetoothGatt gatt, int rssi, GattStatus status)
        {
            // The RSSI value is only logged; no event exposes it to callers.
            Log.Verbose(TAG, "RSSI is " + rssi.ToString()); 
            base.OnReadRemoteRssi(gatt, rssi, status);
        }
        public override void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status)
        {
            Log.Verbose(TAG, "MTU changed to " + mtu.ToString()); 
            base.OnMtuChanged(gatt, mtu, status);
        }
        public override void OnReliableWriteCompleted(BluetoothGatt gatt, GattStatus status)
        {
            Log.Verbose(TAG, "Reliable write complete "+status.ToString()); 
            base.OnReliableWriteCompleted(gatt, status);
        }
    }
}
