/*
 * Keeps a Bluetooth RFCOMM link to an OBD-II adapter, sends ASCII commands over it, and collects
 * the text it sends back into whole replies. The constructors get the adapter and capture the
 * building thread's SynchronizationContext, and ConnectAsync opens the socket. StartReceiving then
 * runs a reader thread that buffers chunks until the StringTable 7151 marker appears and posts
 * each reply to the captured context, which raises ReplyReceived. ConnectionChanged reports
 * connects, closes and I/O errors; some paths post it to a context and others call it on the
 * calling thread. ConnectAsync has to finish before StartReceiving, because the reader takes
 * socket.InputStream as it starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Java.Util;
using System.IO;
using System.Runtime.CompilerServices;
using Java.IO;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// OBDII bluetooth receiver object, receives data from the OBD dongle.
    /// </summary>
    public class ObdBluetoothConnection : IObdConnection
    {
        private const string tag = "ObdTool - OBDReceiverBT";
        BluetoothAdapter bluetoothAdapter = null;
        BluetoothSocket socket = null;
        BluetoothDevice device = null;

        /// <summary>
        /// The reader waits on this gate before each read. It starts open; ResetAdapter closes it,
        /// and ClearBuffer and StopReceiving open it.
        /// </summary>
        private ManualResetEvent readGate = new ManualResetEvent(true);
        /// <summary>
        /// GetRemoteDevice in ConnectAsync uses this. It is set by the constructors or by the
        /// DeviceName setter.
        /// </summary>
        string address = "";
        private Stream outputStream;
        private Stream inputStream;
        /// <summary>
        /// Passed to the reader thread as its start state so the thread can post events back to the
        /// constructing thread's context.
        /// </summary>
        SyncContextHolder syncContextHolder = null;
        Thread readerThread = null;
        /// <summary>
        /// Holds partial reads until the marker arrives and is cleared after each reply is posted;
        /// only the reader thread touches it.
        /// </summary>
        StringBuilder responseBuffer;

        bool connected = false; //bluetooth status
        bool stopRequested = false; //stop requested
        /// <summary>
        /// When true, the whole buffered text, marker included, is passed on.
        /// </summary>
        bool trimmingOff = false; //trimming returned responses off?

        /// <summary>
        /// Backing delegate for ReplyReceived; DataLineContext reads it directly.
        /// </summary>
        private DataReceivedHandler2 dataReceivedHandler;
        /// <summary>
        /// Event handler which is fired when we receive a response from the dongle.
        /// </summary>
        public event DataReceivedHandler2 ReplyReceived
        {
            // Lock-free subscribe: combine with a snapshot and publish with CompareExchange. If
            // another thread changed the field in between, the exchange returns a different value
            // and the loop retries with the fresh one.
            add
            {
                DataReceivedHandler2 oldHandler;
                DataReceivedHandler2 newHandler;

                do
                {
                    oldHandler = dataReceivedHandler;
                    newHandler = (DataReceivedHandler2)Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref dataReceivedHandler, newHandler, oldHandler) != oldHandler);

                return;
            }
            // Same retry loop using Delegate.Remove; removing a handler that was never added
            // leaves the list as it was.
            remove
            {
                DataReceivedHandler2 oldHandler;
                DataReceivedHandler2 newHandler;

                do
                {
                    oldHandler = dataReceivedHandler;
                    newHandler = (DataReceivedHandler2)Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref dataReceivedHandler, newHandler, oldHandler) != oldHandler);

                return;
            }
        }

        /// <summary>
        /// Backing delegate for ConnectionChanged, invoked from several methods and from
        /// ConnectErrorNotifier.
        /// </summary>
        private BluetoothConnectionHandler connectionHandler;
        /// <summary>
        /// Event handler which is fired when the connection state has changed.
        /// </summary>
        public event BluetoothConnectionHandler ConnectionChanged
        {
            // Same compare-exchange retry pattern as ReplyReceived.
            add
            {
                BluetoothConnectionHandler oldHandler;
                BluetoothConnectionHandler newHandler;

                do
                {
                    oldHandler = connectionHandler;
                    newHandler = (BluetoothConnectionHandler)Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref connectionHandler, newHandler, oldHandler) != oldHandler);

                return;
            }
            remove
            {
                BluetoothConnectionHandler oldHandler;
                BluetoothConnectionHandler newHandler;

                do
                {
                    oldHandler = connectionHandler;
                    newHandler = (BluetoothConnectionHandler)Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref connectionHandler, newHandler, oldHandler) != oldHandler);

                return;
            }
        }

        /// <summary>
        /// Bluetooth MAC address.
        /// </summary>
        public string DeviceName { get { return device.Address; } set { address = value; } }
        /// <summary>
        /// Like the DeviceName getter, these read device, which is assigned only in ConnectAsync,
        /// so they rely on it having run.
        /// </summary>
        public string FormattedAddress { get { return FormatMacAddress(device.Address); } }
        public string DeviceName2 { get { return device.Name; } }
        /// <summary>
        /// Set true only after the socket reports connected in ConnectAsync, and false on close or
        /// connect failure.
        /// </summary>
        public bool IsConnected { get { return connected; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObdBluetoothConnection"/> class.
        /// </summary>
        /// 
        public ObdBluetoothConnection()
        {
            // No address yet; one has to be set through DeviceName before ConnectAsync.
            this.address = "";
            trimmingOff = false;

            initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObdBluetoothConnection"/> class.
        /// </summary>
        /// <param name="bluetoothAddress">Bluetooth address.</param>
        public ObdBluetoothConnection(string bluetoothAddress)
        {
            this.address = bluetoothAddress;
            trimmingOff = false;

            initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObdBluetoothConnection"/> class.
        /// </summary>
        /// <param name="bluetoothAddress">Bluetooth address.</param>
        /// <param name="trimmingOff">If set to <c>true</c> the returned response is passed on untrimmed; otherwise it is cut off at the last sequence end marker.</param>
        public ObdBluetoothConnection(string bluetoothAddress, bool trimmingOff)
        {
            this.address = bluetoothAddress;
            this.trimmingOff = trimmingOff;

            initialize();
        }

        /// <summary>
        /// Shared by all constructors. It gets the adapter from the system BluetoothManager,
        /// captures the constructing thread's context, prepares an unstarted reader thread and
        /// stops any device discovery in progress.
        /// </summary>
        void initialize()
        {
            BluetoothManager manager = (BluetoothManager)Application.Context.GetSystemService("bluetooth");
            bluetoothAdapter = manager.Adapter;
            syncContextHolder = new SyncContextHolder(SynchronizationContext.Current);

            CreateReaderThread();

            //cancel discovery if it is doing it in the background
            bluetoothAdapter.CancelDiscovery();

            responseBuffer = new StringBuilder();
        }

        // a thread runs once: each start of the receiver takes a new one
        void CreateReaderThread()
        {
            // Send is the thread entry; Start(object) hands it the SyncContextHolder.
            readerThread = new Thread(Send);
            readerThread.Priority = ThreadPriority.Normal;
            readerThread.Name = "OBD READER";
        }

        /// <summary>
        /// Starts the receiver.
        /// </summary>
        public void StartReceiving()
        {
            // If a reader is still alive, this call stops it instead of starting one; a later call
            // then starts a fresh thread.
            if (readerThread.IsAlive)
            {
                Android.Util.Log.Verbose(tag, "Can't Start, already running");
                StopReceiving();
            }
            else
            {
                Android.Util.Log.Verbose(tag, "Starting");
                // A thread that has already run can't be started again, so one that is no longer
                // Unstarted is replaced.
                if ((readerThread.ThreadState & System.Threading.ThreadState.Unstarted) == 0)
                {
                    CreateReaderThread();
                }
                // Cleared before Start so the new reader doesn't inherit the previous run's stop
                // flag.
                stopRequested = false;
                readerThread.Start(syncContextHolder);
            }
        }

        /// <summary>
        /// Stops the receier.
        /// </summary>
        public void StopReceiving()
        {
            // Does nothing when no reader is running.
            if (readerThread.IsAlive)
            {
                // Opening the gate frees a reader paused by ResetAdapter, so it can notice the
                // stop and leave its loop; otherwise the Join below could wait indefinitely.
                readGate.Set();
                stopRequested = true;

                try
                {
                    if (socket.IsConnected)
                    {
                        // Closing the socket ends the reader's loop, either through a failing Read
                        // or through IsConnected turning false; stopRequested keeps that failure
                        // from being reported as an error.
                        socket.Close();
                        connected = false;
                    }
                }
                catch (Exception ex)
                {
                    // A close failure is reported right away on the caller's thread, with the
                    // socket state and the exception.
                    if (connectionHandler != null)
                    {
                        ResultEventArgs e = new ResultEventArgs(socket.IsConnected, ex);
                        connectionHandler(this, e);
                        Android.Util.Log.Verbose(tag, "Returned error in closing");
                    }
                }

                // Join(-1) waits with no timeout, so it returns true once the reader has exited;
                // the notification then reports the device and its connected state.
                if (readerThread.Join(-1)) //timeout duration
                {
                    if (connectionHandler != null)
                    {
                        connectionHandler(this, new ResultEventArgs(device.Address, device.Name, connected));
                        Android.Util.Log.Verbose(tag, StringTable.GetString(6710) + stopRequested.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The reader blocks at WaitOne before its next read; a read already in progress finishes
        /// first.
        /// </summary>
        public void ResetAdapter()
        {
            //pause this thread briefly
            readGate.Reset();
        }

        /// <summary>
        /// Reopens the gate so reading resumes; responseBuffer is left as it is.
        /// </summary>
        public void ClearBuffer()
        {
            readGate.Set();
        }

        /// <summary>
        /// Connect this instance.
        /// </summary>
        public async Task ConnectAsync()
        {
            // Android rejects a malformed address here with an exception.
            device = bluetoothAdapter.GetRemoteDevice(address);

            try
            {
                // The socket targets the service record of GattUuids.ServiceUuid. A failure is
                // only logged, so socket keeps its old value, and on a first call the connect step
                // below is skipped.
                socket = device.CreateRfcommSocketToServiceRecord(GattUuids.ServiceUuid);
            }
            catch (Java.IO.IOException ex)
            {
                Log.Error(tag, "Connect to Device Failed -- {0}", new object[] { ex });
            }

            connected = false;

            if (socket != null)
            {
                // Captured before Task.Run so notifications return to the caller's context and not
                // to a pool thread.
                SynchronizationContext context = SynchronizationContext.Current;

                try
                {
                    // The connect runs on a pool thread; awaiting Task.Run rethrows its
                    // IOException here, where it is caught.
                    await Task.Run(async () =>
                    {
                        await socket.ConnectAsync();
                        if (socket.IsConnected == true)
                        {
                            connected = true;
                            // OnConnected raises ConnectionChanged on the caller's context.
                            context.Post(OnConnected, null);
                        }
                    });
                }
                catch (Java.IO.IOException ex)
                {
                    connected = false;
                    // The failure is also posted to the caller's context, with connected false and
                    // the exception.
                    context.Post(delegate { if (connectionHandler != null) connectionHandler(this, new ResultEventArgs(device.Address, device.Name, connected, ex)); }, null);
                    Log.Error(tag, "Connection Failed -- {0}", new object[] { ex });
                }
            }
        }

        /// <summary>
        /// Writes the data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SendCommand(string data)
        {
            // Every occurrence of StringTable string 12329 is removed. Encoding.ASCII then turns
            // any non-ASCII character into '?'.
            data = data.Replace(StringTable.GetString(12329), string.Empty);

            byte[] writeData = System.Text.Encoding.ASCII.GetBytes(data);

            // On a disconnected socket the command is dropped without any notice.
            if (socket.IsConnected)
            {
                outputStream = socket.OutputStream;

                // A command left empty after stripping writes nothing.
                if (writeData.Length > 0)
                {
                    try
                    {
                        outputStream.Write(writeData, 0, writeData.Length);
                        // Flushes so the bytes go out now; a write error is reported synchronously
                        // to ConnectionChanged handlers.
                        outputStream.Flush();
                    }
                    catch (Java.IO.IOException ex)
                    {
                        if (connectionHandler != null)
                            connectionHandler(this, new ResultEventArgs(socket.IsConnected, ex));
                    }
                }
            }
        }

        /// <summary>
        /// Receiver thread procedure.
        /// </summary>
        public void Send(object state)
        {
            // Installs the captured context as this thread's own, so Current returns it and every
            // reply or error is posted through it.
            SynchronizationContext.SetSynchronizationContext(((SyncContextHolder)state).SyncContext);
            SynchronizationContext context = SynchronizationContext.Current;

            // The stream is taken once at start; if the socket isn't connected yet, the loop below
            // ends at once.
            inputStream = socket.InputStream;

            Encoding ascii = new ASCIIEncoding();
            int bytes;
            byte[] buffer = new byte[1024];
            string val;

            try
            {
                // The loop ends when the socket reports disconnected or a read throws an
                // IOException.
                while (socket.IsConnected)
                {
                    // Blocks here while ResetAdapter has the gate closed.
                    readGate.WaitOne();

                    // Once a stop is requested no more reads happen; the loop only continues until
                    // the socket closes.
                    if (!stopRequested)
                    {
                        // Read blocks until data arrives and returns at most 1024 bytes, so one
                        // reply can come in several chunks.
                        if ((bytes = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            val = ascii.GetString(buffer, 0, bytes);

                            //need to buffer these messages because I don't know if the receiver is going to 
                            //get the full message in one go or if it'll be split up

                            //add to StringBuilder string and determine if there is a prompt char at the end
                            //of the content. If there is, then fail the message up to the main activity
                            this.responseBuffer.Append(val);

                            // Only the chunk just read is searched, as earlier chunks had no
                            // marker. E.g. reads "41 0C " then "1A F8" plus the marker give one
                            // reply, "41 0C 1A F8", after trimming.
                            if (!string.IsNullOrEmpty(val) && val.Contains(StringTable.GetString(7151)))
                            {
                                // Each reply gets its own object, so the posted callback keeps its
                                // text after the buffer is cleared and reused.
                                var lineContext = new DataLineContext();
                                int index;

                                lineContext.Connection = this;
                                lineContext.Line = this.responseBuffer.ToString();

                                if (!trimmingOff)
                                {
                                    // Cut at the last marker: it and anything after it are
                                    // dropped, and several replies in one batch stay together in
                                    // this single line.
                                    index = lineContext.Line.LastIndexOf(StringTable.GetString(7151));
                                    //since the last one is sitting in the content after the last CR, 
                                    //then String.Length can be used
                                    lineContext.Line = lineContext.Line.Substring(0, index);
                                }

                                this.responseBuffer.Clear();
                                // The handler runs later on the captured context, not on this
                                // thread.
                                context.Post(lineContext.RaiseDataReceived, null);
                            }
                        }
                    }
                }
            }
            catch (Java.IO.IOException ex)
            {
                // An I/O error ends the reader. It is reported only when no stop was requested,
                // since StopReceiving's close causes an expected exception.
                var notifier = new ConnectErrorNotifier();
                notifier.Connection = this;
                notifier.error = ex;

                if (!stopRequested)
                {
                    context.Post(notifier.RaiseConnectionError, null);
                }
            }
        }

        /// <summary>
        /// 12 characters become colon-separated pairs, e.g. "abcdefghijkl" gives
        /// "ab:cd:ef:gh:ij:kl"; no colon follows the sixth pair because i is then 17. 17 characters
        /// come back unchanged, and any other length gives an empty string.
        /// </summary>
        string FormatMacAddress(string ms)
        {
            char[] values = new char[17];

            if (ms.Length == 12)
            {
                int i = 0;

                //insert colons
                for (int j = 0; j < ms.Length; j += 2)
                {
                    values[i++] = ms[j];
                    values[i++] = ms[j + 1];

                    if (i < values.Length)
                        values[i++] = ':';
                }

                return new string(values, 0, values.Length);
            }
            else if (ms.Length == 17)
                return ms;
            else
                return string.Empty;
        }

        /// <summary>
        /// Posted from ConnectAsync; state is unused.
        /// </summary>
        void OnConnected(object state)
        {
            if (connectionHandler != null)
                connectionHandler(this, new ResultEventArgs(device.Address, device.Name, connected));
        }

        /// <summary>
        /// Carries one reply and its connection; RaiseDataReceived is the callback the reader posts
        /// to the context.
        /// </summary>
        private sealed class DataLineContext
        {
            public string Line;
            public ObdBluetoothConnection Connection;

            internal void RaiseDataReceived(object state)
            {
                if (Connection.dataReceivedHandler != null)
                    Connection.dataReceivedHandler(Connection, new MessageEventArgs3(Line));
            }
        }

        /// <summary>
        /// Carries a read exception; the callback reports it with the socket's current state and
        /// logs StringTable string 7061.
        /// </summary>
        private sealed class ConnectErrorNotifier
        {
            public Java.IO.IOException error;
            public ObdBluetoothConnection Connection;

            internal void RaiseConnectionError(object state)
            {
                if (Connection.connectionHandler != null)
                    Connection.connectionHandler(Connection, new ResultEventArgs(Connection.socket.IsConnected, error));
                Android.Util.Log.Verbose(tag, StringTable.GetString(7061));
            }
        }
    }
}
