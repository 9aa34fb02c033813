// Stand-in for Mono.Android: Android.Bluetooth.BluetoothGatt, a GATT (Bluetooth LE) connection to a device: a BLE serial module whose
// transparent UART service carries the bytes over TCP to the ELM327 stand-in on the device's loopback port.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothGatt : Java.Lang.Object
    {
        // the module's services: Device Information (manufacturer name, model number) and the transparent UART
        // (data to the phone by notification, data from the phone by write, and a control point)
        const string DeviceInformationService = "0000180a-0000-1000-8000-00805f9b34fb";
        const string ManufacturerNameUuid = "00002a29-0000-1000-8000-00805f9b34fb";
        const string ModelNumberUuid = "00002a24-0000-1000-8000-00805f9b34fb";
        const string UartService = "49535343-fe7d-4ae5-8fa9-9fafd205e455";
        const string UartTxUuid = "49535343-1e4d-4bd9-ba61-23c647249616";
        const string UartRxUuid = "49535343-8841-43f4-a8d4-ecbe34729bb3";
        const string UartControlUuid = "49535343-4c8a-39b3-2f49-511cff073b7e";
        const string ClientConfigUuid = "00002902-0000-1000-8000-00805f9b34fb";

        // a notification carries at most the default ATT MTU (23) less 3 bytes
        const int NotificationSize = 20;

        // time Android takes to set up an LE connection before the first callback
        const int ConnectDelayMillis = 50;

        const GattStatus GattError = (GattStatus)133;

        const GattStatus TerminatedByPeer = (GattStatus)19;

        readonly List<BluetoothGattService> services = new List<BluetoothGattService>();
        readonly BlockingCollection<Action> callbacks = new BlockingCollection<Action>();
        readonly HashSet<BluetoothGattCharacteristic> notifying = new HashSet<BluetoothGattCharacteristic>();
        TcpClient client;
        BluetoothGattCharacteristic uartTx;

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            Callback = callback;
            // callbacks come one after another on a thread of their own, as Android's binder thread delivers them
            new Thread(() =>
            {
                foreach (Action next in callbacks.GetConsumingEnumerable())
                {
                    try
                    {
                        next();
                    }
                    catch (Exception e)
                    {
                        StandIn.Host.Crash(e);
                    }
                }
            }) { Name = "GattCallback", IsBackground = true }.Start();
        }

        public BluetoothDevice Device { get; }

        internal BluetoothGattCallback Callback { get; }

        public IList<BluetoothGattService> Services => services;

        // connects to a paired LE device; anything else fails with GATT error 133, as Android reports it
        internal void Connect()
        {
            Post(() =>
            {
                Thread.Sleep(ConnectDelayMillis);
                StandIn.PairedDevice paired = Device.Paired;
                if (StandIn.Bluetooth.RadioOn && paired != null && paired.Kind == StandIn.BluetoothKind.Le)
                {
                    var tcp = new TcpClient { NoDelay = true };
                    try
                    {
                        tcp.Connect(IPAddress.Loopback, paired.Port);
                        client = tcp;
                        new Thread(Receive) { Name = "GattReceive", IsBackground = true }.Start(tcp);
                        Callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected);
                        return;
                    }
                    catch (SocketException)
                    {
                        tcp.Dispose();
                    }
                }
                Callback.OnConnectionStateChange(this, GattError, ProfileState.Disconnected);
            });
        }

        public bool DiscoverServices()
        {
            if (client == null)
            {
                return false;
            }
            Post(() =>
            {
                services.Clear();
                var information = new BluetoothGattService(Java.Util.UUID.FromString(DeviceInformationService));
                information.Add(new BluetoothGattCharacteristic(Java.Util.UUID.FromString(ManufacturerNameUuid)));
                information.Add(new BluetoothGattCharacteristic(Java.Util.UUID.FromString(ModelNumberUuid)));
                var uart = new BluetoothGattService(Java.Util.UUID.FromString(UartService));
                uartTx = new BluetoothGattCharacteristic(Java.Util.UUID.FromString(UartTxUuid));
                uartTx.Add(new BluetoothGattDescriptor(Java.Util.UUID.FromString(ClientConfigUuid), uartTx));
                var control = new BluetoothGattCharacteristic(Java.Util.UUID.FromString(UartControlUuid));
                control.Add(new BluetoothGattDescriptor(Java.Util.UUID.FromString(ClientConfigUuid), control));
                uart.Add(uartTx);
                uart.Add(new BluetoothGattCharacteristic(Java.Util.UUID.FromString(UartRxUuid)));
                uart.Add(control);
                services.Add(information);
                services.Add(uart);
                Callback.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        public bool ReadCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            if (client == null || characteristic == null)
            {
                return false;
            }
            Post(() =>
            {
                string uuid = characteristic.Uuid.ToString();
                string text = uuid == ManufacturerNameUuid ? Device.Paired.Manufacturer : uuid == ModelNumberUuid ? Device.Paired.Model : null;
                if (text == null)
                {
                    Callback.OnCharacteristicRead(this, characteristic, GattStatus.ReadNotPermitted);
                    return;
                }
                characteristic.SetValue(Encoding.ASCII.GetBytes(text));
                Callback.OnCharacteristicRead(this, characteristic, GattStatus.Success);
            });
            return true;
        }

        /// <summary>Writes the characteristic's value: written to the UART's receive characteristic, the bytes go to the adapter.</summary>
        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            TcpClient link = client;
            if (link == null || characteristic == null)
            {
                return false;
            }
            byte[] value = characteristic.GetValue() ?? new byte[0];
            Post(() =>
            {
                if (characteristic.Uuid.ToString() != UartRxUuid)
                {
                    Callback.OnCharacteristicWrite(this, characteristic, GattStatus.WriteNotPermitted);
                    return;
                }
                try
                {
                    link.GetStream().Write(value, 0, value.Length);
                }
                catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    Callback.OnCharacteristicWrite(this, characteristic, GattStatus.Failure);
                    return;
                }
                Callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
            });
            return true;
        }

        /// <summary>Lets changes of the characteristic reach OnCharacteristicChanged (the device notifies once its descriptor allows it).</summary>
        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            lock (notifying)
            {
                if (enable)
                {
                    notifying.Add(characteristic);
                }
                else
                {
                    notifying.Remove(characteristic);
                }
            }
            return true;
        }

        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            if (client == null || descriptor == null)
            {
                return false;
            }
            byte[] value = descriptor.GetValue();
            Post(() =>
            {
                descriptor.Written = value;
                Callback.OnDescriptorWrite(this, descriptor, GattStatus.Success);
            });
            return true;
        }

        public void Disconnect()
        {
            Post(() =>
            {
                if (Drop())
                {
                    Callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected);
                }
            });
        }

        public void Close()
        {
            Drop();
            callbacks.CompleteAdding();
        }

        // the adapter's bytes, as notifications of the UART's transmit characteristic in pieces of at most 20 bytes
        void Receive(object state)
        {
            var tcp = (TcpClient)state;
            byte[] buffer = new byte[256];
            try
            {
                NetworkStream stream = tcp.GetStream();
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int start = 0; start < read; start += NotificationSize)
                    {
                        byte[] piece = new byte[Math.Min(NotificationSize, read - start)];
                        Array.Copy(buffer, start, piece, 0, piece.Length);
                        Post(() => Notify(piece));
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            // the device went away: Android reports the link terminated by the peer
            Post(() =>
            {
                if (client == tcp && Drop())
                {
                    Callback.OnConnectionStateChange(this, TerminatedByPeer, ProfileState.Disconnected);
                }
            });
        }

        void Notify(byte[] piece)
        {
            BluetoothGattCharacteristic tx = uartTx;
            bool enabled;
            lock (notifying)
            {
                enabled = tx != null && notifying.Contains(tx);
            }
            BluetoothGattDescriptor config = tx?.GetDescriptor(Java.Util.UUID.FromString(ClientConfigUuid));
            if (!enabled || config.Written == null || config.Written.Length == 0 || (config.Written[0] & 1) == 0)
            {
                return;
            }
            tx.SetValue(piece);
            Callback.OnCharacteristicChanged(this, tx);
        }

        bool Drop()
        {
            TcpClient link = Interlocked.Exchange(ref client, null);
            link?.Dispose();
            return link != null;
        }

        void Post(Action action)
        {
            try
            {
                callbacks.Add(action);
            }
            catch (InvalidOperationException)
            {
                // closed: Android delivers nothing more
            }
        }
    }
}
