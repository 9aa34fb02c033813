/*
 * Manages a Bluetooth Low Energy link to an OBD adapter: it opens a GATT connection, finds the
 * adapter's characteristics, sends ASCII commands and turns incoming data into complete reply
 * strings. Setup runs as a chain of GATT callbacks: connect, discover services, read two info
 * characteristics, enable control notifications, then enable data notifications, and finally raise
 * BluetoothConnectionChanged. Each step starts only from the callback of the one before, because
 * Android's GATT client handles one request at a time. Replies are gathered in a shared buffer
 * until a '>' arrives, then posted to SyncContext for subscribers.
 */
namespace com.cynotec.OBDIIAndroid
{
    using Android.App;
    using Android.Bluetooth;
    using Android.OS;
    using Android.Util;
    using System;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    public class ObdConnection : BluetoothLeClient, IBluetoothConnection
    {
        private readonly string logTag;
        /// <summary>
        /// Service, characteristic and descriptor UUIDs are shared by all instances and set once in
        /// the static constructor.
        /// </summary>
        private static Java.Util.UUID infoServiceUuid;
        private static Java.Util.UUID firstInfoUuid;
        private static Java.Util.UUID secondInfoUuid;
        private static Java.Util.UUID obdServiceUuid;
        private static Java.Util.UUID writeUuid;
        private static Java.Util.UUID dataUuid;
        private static Java.Util.UUID controlUuid;
        private static Java.Util.UUID clientConfigUuid;
        /// <summary>
        /// These stay null until OnServicesDiscovered finds matching characteristics, so commands
        /// and notifications need discovery to have finished first.
        /// </summary>
        private BluetoothGattCharacteristic firstInfoCharacteristic;
        private BluetoothGattCharacteristic secondInfoCharacteristic;
        private BluetoothGattCharacteristic writeCharacteristic;
        private BluetoothGattCharacteristic dataCharacteristic;
        private BluetoothGattCharacteristic controlCharacteristic;
        /// <summary>
        /// Text read from the first info characteristic during setup.
        /// </summary>
        private string readText;
        /// <summary>
        /// Text read from the second info characteristic during setup.
        /// </summary>
        private string notifyText;
        private bool isConnected;
        /// <summary>
        /// While set, incoming data chunks are dropped before reaching replyBuffer.
        /// </summary>
        private bool discardReplies;
        private string deviceAddress;
        /// <summary>
        /// Holds partial reply text across notifications until a chunk containing '&gt;' completes
        /// the reply.
        /// </summary>
        private StringBuilder replyBuffer;
        public event DataReceivedHandler2 BluetoothReplyReceived;
        public event BluetoothLeConnectionHandler BluetoothConnectionChanged;
        public string ReadText =>
            readText;
        public string NotifyText =>
            notifyText;
        public bool IsBluetoothConnected
        {
            get =>
                isConnected;
            set =>
                isConnected = value;
        }
        /// <summary>
        /// Always reads Device.Address, so Device must be set first.
        /// </summary>
        public string FormattedAddress =>
            FormatAddress(Device.Address);
        public string DeviceName
        {
            get
            {
                if (Device == null)
                {
                    return "";
                }
                return Device.Name;
            }
        }
        /// <summary>
        /// The getter returns the device's address, not its name; the setter looks up the remote
        /// device only when the address differs from the current one, so setting the same address
        /// again keeps the existing Device.
        /// </summary>
        public string BluetoothDeviceName
        {
            get =>
                Device.Address;
            set
            {
                deviceAddress = value;
                if (Device == null || Device.Address != deviceAddress)
                {
                    Device = Adapter.GetRemoteDevice(deviceAddress);
                }
            }
        }

        public ObdConnection()
        {
            this.logTag = "ObdTool - OBDReceiverBLE";
            this.AttachCallbackHandlers();
        }

        /// <summary>
        /// Event wiring is taken as written: the callback's CharacteristicRead event reaches
        /// OnCharacteristicWrite, which handles info reads, and CharacteristicChanged
        /// (notifications) reaches OnCharacteristicRead, which handles reply data.
        /// </summary>
        private void AttachCallbackHandlers()
        {
            this.replyBuffer = new StringBuilder();
            this.Callback.Disconnected += new EventHandler<ConnectionStateChangeEventArgs>(this.OnDisconnected);
            this.Callback.StateChanged += new EventHandler<ConnectionStateChangeEventArgs>(this.OnConnected);
            this.Callback.ServicesDiscovered += new EventHandler<StatusEventArgs2>(this.OnServicesDiscovered);
            this.Callback.DescriptorWritten += new EventHandler<DescriptorWriteEventArgs>(this.OnDescriptorWrite);
            this.Callback.DescriptorRead += new EventHandler<DescriptorReadEventArgs>(this.OnDescriptorRead);
            this.Callback.CharacteristicRead += new EventHandler<CharacteristicWriteEventArgs>(this.OnCharacteristicWrite);
            this.Callback.CharacteristicWritten += new EventHandler<CharacteristicChangedEventArgs>(this.OnCharacteristicChanged);
            this.Callback.CharacteristicChanged += new EventHandler<CharacteristicReadEventArgs>(this.OnCharacteristicRead);
        }

        /// <summary>
        /// Only a successful change to Connected starts discovery; other states and failed statuses
        /// are ignored here.
        /// </summary>
        private void OnConnected(object sender, ConnectionStateChangeEventArgs e)
        {
            if (e.Status == GattStatus.Success)
            {
                if (e.State == ProfileState.Connected)
                {
                    this.isConnected = true;
                    this.Gatt.DiscoverServices();
                }
            }
        }

        /// <summary>
        /// isConnected is set to false inside the posted delegate, so it changes only when
        /// SyncContext runs it. The Gatt is closed and cleared straight away, so the next
        /// ConnectBluetooth builds a new one.
        /// </summary>
        private void OnDisconnected(object sender, ConnectionStateChangeEventArgs e)
        {
            this.SyncContext.Post(state =>
            {
                this.BluetoothConnectionChanged?.Invoke(this, new ProfileEventArgs(this.Device.Address, this.Device.Name, this.isConnected = false, e.State, e.Status));
            }, null);
            this.Gatt.Close();
            this.Gatt = null;
        }

        /// <summary>
        /// Info characteristics are optional to this check; setup continues only when all three OBD
        /// characteristics were found, otherwise it stops after logging.
        /// </summary>
        private void OnServicesDiscovered(object sender, StatusEventArgs2 e)
        {
            foreach (BluetoothGattService service in this.Gatt.Services)
            {
                if (infoServiceUuid.Equals(service.Uuid))
                {
                    foreach (BluetoothGattCharacteristic current in service.Characteristics)
                    {
                        if (firstInfoUuid.Equals(current.Uuid))
                        {
                            this.firstInfoCharacteristic = current;
                        }
                        else if (secondInfoUuid.Equals(current.Uuid))
                        {
                            this.secondInfoCharacteristic = current;
                        }
                    }
                }
                if (obdServiceUuid.Equals(service.Uuid))
                {
                    foreach (BluetoothGattCharacteristic current in service.Characteristics)
                    {
                        if (writeUuid.Equals(current.Uuid))
                        {
                            this.writeCharacteristic = current;
                        }
                        else if (dataUuid.Equals(current.Uuid))
                        {
                            this.dataCharacteristic = current;
                        }
                        else if (controlUuid.Equals(current.Uuid))
                        {
                            this.controlCharacteristic = current;
                        }
                    }
                }
            }
            if (((this.writeCharacteristic == null) || (this.dataCharacteristic == null)) || (this.controlCharacteristic == null))
            {
                Log.Verbose(this.logTag, "unable to find obdii/bt services/characteristics");
            }
            else
            {
                this.ReadFirstInfo();
            }
        }

        /// <summary>
        /// Only notifications from the data characteristic feed the reply buffer.
        /// </summary>
        private void OnCharacteristicRead(object sender, CharacteristicReadEventArgs e)
        {
            if (dataUuid.Equals(e.Characteristic.Uuid))
            {
                this.HandleReplyData(e.Characteristic);
            }
        }

        private void OnCharacteristicChanged(object sender, CharacteristicChangedEventArgs e)
        {
        }

        /// <summary>
        /// Routes info read results to the handlers that carry the setup chain forward.
        /// </summary>
        private void OnCharacteristicWrite(object sender, CharacteristicWriteEventArgs e)
        {
            if (firstInfoUuid.Equals(e.Characteristic.Uuid))
            {
                this.HandleFirstInfo(e.Characteristic);
            }
            else if (secondInfoUuid.Equals(e.Characteristic.Uuid))
            {
                this.HandleSecondInfo(e.Characteristic);
            }
        }

        /// <summary>
        /// Finishing the control descriptor write starts the data descriptor write; finishing the
        /// data one ends setup by reporting the connection on SyncContext.
        /// </summary>
        private void OnDescriptorWrite(object sender, DescriptorWriteEventArgs e)
        {
            if (controlUuid.Equals(e.Descriptor.Characteristic.Uuid))
            {
                this.EnableDataNotification();
            }
            else if (dataUuid.Equals(e.Descriptor.Characteristic.Uuid))
            {
                this.SyncContext.Post(new SendOrPostCallback(this.RaiseConnected), null);
            }
        }

        private void OnDescriptorRead(object sender, DescriptorReadEventArgs e)
        {
            Log.Verbose(this.logTag, "write descriptor status - " + e.Descriptor.Uuid);
        }

        /// <summary>
        /// Disconnecting alone is enough; OnDisconnected then closes and clears the Gatt.
        /// </summary>
        public void FlushBluetooth()
        {
            this.DisconnectGatt();
        }

        /// <summary>
        /// autoConnect is false, so Android makes a direct connection attempt. The result arrives
        /// via Callback.StateChanged. Any exception is swallowed and leaves Gatt as it was.
        /// </summary>
        public void ConnectBluetooth()
        {
            try
            {
                // The overload that takes a transport needs API level 23 (0x17); it forces the LE
                // transport.
                if ((int) Build.VERSION.SdkInt >= 0x17)
                {
                    this.Gatt = this.Device.ConnectGatt(Application.Context, false, this.Callback, BluetoothTransports.Le);
                }
                else
                {
                    this.Gatt = this.Device.ConnectGatt(Application.Context, false, this.Callback);
                }
            }
            catch (Exception)
            {
            }
        }
        public void DisconnectGatt()
        {
            if (this.Gatt == null)
            {
                Log.Debug(this.logTag, "disconnect called but gatt is null");
            }
            else
            {
                Log.Debug(this.logTag, "disconnect called");
                this.Gatt.Disconnect();
            }
        }

        public void DisconnectBluetooth()
        {
        }

        public void InitializeBluetooth()
        {
        }

        public void ResetBluetooth()
        {
        }

        /// <summary>
        /// Encoding.ASCII turns non-ASCII characters into '?'. An empty command sends nothing.
        /// Needs writeCharacteristic from discovery and a live Gatt.
        /// </summary>
        public void SendBluetoothCommand(string command)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(command);
            if (bytes.Length != 0)
            {
                this.writeCharacteristic.SetValue(bytes);
                this.Gatt.WriteCharacteristic(this.writeCharacteristic);
            }
        }

        private void ReadFirstInfo()
        {
            this.Gatt.ReadCharacteristic(this.firstInfoCharacteristic);
        }

        private void ReadSecondInfo()
        {
            this.Gatt.ReadCharacteristic(this.secondInfoCharacteristic);
        }

        /// <summary>
        /// SetCharacteristicNotification only enables local delivery; writing
        /// EnableNotificationValue to the client configuration descriptor makes the device send
        /// notifications. Completion comes back through OnDescriptorWrite.
        /// </summary>
        private void EnableControlNotification()
        {
            this.controlCharacteristic.SetValue(new byte[] { 1 });
            BluetoothGattDescriptor descriptor = this.controlCharacteristic.GetDescriptor(clientConfigUuid);
            this.Gatt.SetCharacteristicNotification(this.controlCharacteristic, true);
            descriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray<byte>());
            this.Gatt.WriteDescriptor(descriptor);
        }

        private void EnableDataNotification()
        {
            this.dataCharacteristic.SetValue(new byte[] { 1 });
            BluetoothGattDescriptor descriptor = this.dataCharacteristic.GetDescriptor(clientConfigUuid);
            this.Gatt.SetCharacteristicNotification(this.dataCharacteristic, true);
            descriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray<byte>());
            this.Gatt.WriteDescriptor(descriptor);
        }

        /// <summary>
        /// Chunks collect until one contains '&gt;'; the buffer is then cut at its last '&gt;' and
        /// cleared. For example, chunks "41 0D 00\r" and "\r&gt;" produce "41 0D 00\r\r". Any text
        /// after that last '&gt;' is dropped with the cleared buffer.
        /// </summary>
        private void HandleReplyData(BluetoothGattCharacteristic characteristic)
        {
            string str = string.Empty;
            byte[] value = characteristic.GetValue();
            if (((value != null) && (value.Length != 0)) && (!this.discardReplies && !string.IsNullOrEmpty(str = Encoding.ASCII.GetString(value, 0, value.Length))))
            {
                this.replyBuffer.Append(str);
                if (str.Contains(">"))
                {
                    string s = this.replyBuffer.ToString();
                    int num = s.LastIndexOf(">");
                    s = s.Substring(0, num);
                    this.replyBuffer.Clear();
                    // The reply is raised from a thread-pool task after a 5 ms delay, then posted
                    // so subscribers run on SyncContext rather than the GATT callback thread.
                    Task.Run(async delegate {
                        await Task.Delay(5);
                        this.SyncContext.Post(state =>
                        {
                            this.BluetoothReplyReceived?.Invoke(this, new MessageEventArgs3(s));
                        }, null);
                    });
                }
            }
        }

        /// <summary>
        /// If the value is null or empty, nothing further is requested from this branch.
        /// </summary>
        private void HandleFirstInfo(BluetoothGattCharacteristic characteristic)
        {
            if (characteristic == null)
            {
                this.ReadSecondInfo();
            }
            else
            {
                byte[] value = characteristic.GetValue();
                if ((value != null) && (value.Length != 0))
                {
                    this.readText = Encoding.ASCII.GetString(value, 0, value.Length);
                    this.ReadSecondInfo();
                }
            }
        }

        /// <summary>
        /// As with the first info, an empty value stops the chain here, before notifications are
        /// enabled.
        /// </summary>
        private void HandleSecondInfo(BluetoothGattCharacteristic characteristic)
        {
            if (characteristic == null)
            {
                this.EnableControlNotification();
            }
            else
            {
                byte[] value = characteristic.GetValue();
                if ((value != null) && (value.Length != 0))
                {
                    this.notifyText = Encoding.ASCII.GetString(value, 0, value.Length);
                    this.EnableControlNotification();
                }
            }
        }

        /// <summary>
        /// A 17-character address is returned as is; a 12-character one becomes six pairs joined by
        /// five colons (12 + 5 = 17 characters). Any other length gives an empty string.
        /// </summary>
        private string FormatAddress(string address)
        {
            if (address.Length == 0x11)
            {
                return address;
            }
            if (address.Length != 12)
            {
                return "";
            }
            char[] chArray = new char[0x11];
            int index = 0;
            for (int i = 0; i < address.Length; i += 2)
            {
                string a = address.Substring(i, 2);
                for (int j = 0; j < a.Length; j++)
                {
                    chArray[index] = a[j];
                    index++;
                }
                if (i < (address.Length - 2))
                {
                    chArray[index] = ':';
                    index++;
                }
            }
            return new string(chArray, 0, chArray.Length);
        }

        /// <summary>
        /// Reports the value set true in OnConnected.
        /// </summary>
        private void RaiseConnected(object state)
        {
            this.BluetoothConnectionChanged?.Invoke(this, new ProfileEventArgs(this.Device.Address, this.Device.Name, this.isConnected));
        }

        /// <summary>
        /// The UUID strings come from StringTable entries and are parsed once for the type.
        /// </summary>
        static ObdConnection()
        {
            infoServiceUuid = Java.Util.UUID.FromString(StringTable.GetString(5333));
            firstInfoUuid = Java.Util.UUID.FromString(StringTable.GetString(5188));
            secondInfoUuid = Java.Util.UUID.FromString(StringTable.GetString(5291));
            obdServiceUuid = Java.Util.UUID.FromString(StringTable.GetString(15951));
            writeUuid = Java.Util.UUID.FromString(StringTable.GetString(5262));
            dataUuid = Java.Util.UUID.FromString(StringTable.GetString(5146));
            controlUuid = Java.Util.UUID.FromString(StringTable.GetString(5217));
            clientConfigUuid = Java.Util.UUID.FromString(StringTable.GetString(14786));
        }
    }
}
