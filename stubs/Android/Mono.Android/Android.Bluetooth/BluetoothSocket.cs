// Stand-in for Mono.Android: Android.Bluetooth.BluetoothSocket, an RFCOMM (serial port profile) connection, carried over TCP to the ELM327 stand-in on the device's loopback port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothSocket : Java.Lang.Object
    {
        TcpClient client;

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

        /// <summary>Connects to the device's service; fails with an IOException, as on Android, when the radio is off,
        /// the device is not a paired classic one offering that service, or nothing listens on its port.</summary>
        public async Task ConnectAsync()
        {
            StandIn.PairedDevice paired = RemoteDevice.Paired;
            bool offered = false;
            foreach (Android.OS.ParcelUuid service in RemoteDevice.GetUuids() ?? new Android.OS.ParcelUuid[0])
            {
                offered |= service.Uuid.Equals(ServiceUuid);
            }
            if (!StandIn.Bluetooth.RadioOn || paired == null || !offered)
            {
                throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");
            }
            var tcp = new TcpClient { NoDelay = true };
            try
            {
                await tcp.ConnectAsync(IPAddress.Loopback, paired.Port);
            }
            catch (SocketException e)
            {
                tcp.Dispose();
                throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1 (" + e.Message + ")");
            }
            client = tcp;
            var stream = new RfcommStream(this, tcp.GetStream());
            InputStream = stream;
            OutputStream = stream;
            IsConnected = true;
        }

        public void Close()
        {
            IsConnected = false;
            client?.Dispose();
        }

        // the socket's streams: a closed link ends a read or write with Java's IOException
        sealed class RfcommStream : Stream
        {
            readonly BluetoothSocket socket;
            readonly NetworkStream inner;

            public RfcommStream(BluetoothSocket socket, NetworkStream inner)
            {
                this.socket = socket;
                this.inner = inner;
            }

            public override bool CanRead => true;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            public override long Length => throw new NotSupportedException();

            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int read;
                try
                {
                    read = inner.Read(buffer, offset, count);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
                {
                    socket.IsConnected = false;
                    throw new Java.IO.IOException("bt socket closed, read return: -1 (" + e.Message + ")");
                }
                if (read == 0)
                {
                    socket.IsConnected = false;
                    throw new Java.IO.IOException("bt socket closed, read return: -1");
                }
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                try
                {
                    inner.Write(buffer, offset, count);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
                {
                    socket.IsConnected = false;
                    throw new Java.IO.IOException("Broken pipe (" + e.Message + ")");
                }
            }

            public override void Flush()
            {
            }

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}
