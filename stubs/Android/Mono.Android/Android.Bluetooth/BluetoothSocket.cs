// Stand-in for Mono.Android: Android.Bluetooth.BluetoothSocket, an RFCOMM (serial port profile) connection.
using System.IO;
using System.Threading.Tasks;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothSocket : Java.Lang.Object
    {
        internal BluetoothSocket(BluetoothDevice device, Java.Util.UUID uuid)
        {
            RemoteDevice = device;
            ServiceUuid = uuid;
        }

        public BluetoothDevice RemoteDevice { get; }

        internal Java.Util.UUID ServiceUuid { get; }

        public bool IsConnected { get; private set; }

        public Stream InputStream { get; private set; }

        public Stream OutputStream { get; private set; }

        public Task ConnectAsync()
        {
            return Task.CompletedTask;
        }

        public void Close()
        {
            IsConnected = false;
        }
    }
}
