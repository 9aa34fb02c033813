/*
 * Keeps a TCP connection to an OBD device over Wi-Fi and runs a dedicated thread that reads from
 * it and raises ReplyReceived with each complete reply. ConnectSocketAsync must run first to
 * create TcpConnection. OpenStream then starts the thread with the captured synchronization
 * context, and CloseStream sets StopRequested, closes the client and joins the thread. ReceiveGate
 * is shared between callers and the thread: ClearSocketBuffer resets it so the loop blocks before
 * its next read, and FlushSocket sets it again. Connection results and replies are posted to a
 * captured context, while other status events are raised directly on whichever thread met the
 * error.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Util;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// Represents a Wi-Fi OBD receiver.
    /// </summary>
    public class ObdWifiReceiver : IWifiConnection
    {
        /// <summary>
        /// Log/debug tag used by this component.
        /// </summary>
        internal const string ReceiverName = "Sample - OBDReceiverWifi";

        internal IPAddress IpAddress2;
        internal int PortNumber;
        internal TcpClient TcpConnection;
        internal Thread ReceiveThread;
        /// <summary>
        /// Carries the context captured when the receiver was built; OpenStream passes it to the
        /// thread, which installs it and posts replies through it.
        /// </summary>
        internal SyncContextHolder ContextHolder;
        /// <summary>
        /// Starts signalled so the receive loop runs at once; while reset, the loop blocks at
        /// WaitOne before each read.
        /// </summary>
        internal ManualResetEvent ReceiveGate = new ManualResetEvent(initialState: true);
        /// <summary>
        /// Set by CloseStream before the client is closed, so the loop stops reading and its
        /// exception handlers return without reporting the errors the close causes.
        /// </summary>
        internal bool StopRequested;
        /// <summary>
        /// Collects received text across reads until a chunk holds the terminator; only the receive
        /// thread writes it.
        /// </summary>
        internal StringBuilder ReceiveBuffer;

        /// <summary>
        /// Raised when data is received from the device.
        /// </summary>
        public event DataReceivedHandler2 ReplyReceived
        {
            add
            {
                dataReceivedHandler += value;
            }
            remove
            {
                dataReceivedHandler -= value;
            }
        }

        /// <summary>
        /// Raised when the connection state changes or an error occurred.
        /// </summary>
        public event CompleteHandler ConnectionChanged
        {
            add
            {
                statusHandler += value;
            }
            remove
            {
                statusHandler -= value;
            }
        }

        /// <summary>
        /// Gets or sets the address of the device.
        /// </summary>
        public IPAddress IpAddress
        {
            get
            {
                return IpAddress2;
            }
            set
            {
                IpAddress2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the port used to communicate with the device.
        /// </summary>
        public int Port
        {
            get
            {
                return PortNumber;
            }
            set
            {
                PortNumber = value;
            }
        }
        /// <summary>
        /// Never assigned here, so it stays false and every delivered reply is cut at its last
        /// terminator.
        /// </summary>
        private bool keepTerminator;

        /// <summary>
        /// Set only after ConnectAsync ends with a connected client; cleared by a new attempt, a
        /// failed attempt or CloseStream.
        /// </summary>
        private bool isConnected;

        private DataReceivedHandler2 dataReceivedHandler;

        private CompleteHandler statusHandler;

        /// <summary>
        /// Gets a value indicating whether we are connected to the device.
        /// </summary>
        public bool IsSocketConnected
        {
            get
            {
                return isConnected;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObdWifiReceiver"/> class.
        /// </summary>
        public ObdWifiReceiver()
        {
            // With no endpoint given, IpAddress and Port must be set before ConnectSocketAsync.
            IpAddress2 = null;
            PortNumber = 0;
            InitializeReceiver();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObdWifiReceiver"/> class.
        /// </summary>
        /// <param name="address">The address of the device.</param>
        /// <param name="port">The port to use to connect to the device.</param>
        public ObdWifiReceiver(IPAddress address, int port)
        {
            IpAddress2 = address;
            ContextHolder = new SyncContextHolder(SynchronizationContext.Current);
            PortNumber = port;
            ReceiveBuffer = new StringBuilder();
            InitializeReceiver();
        }

        private void InitializeReceiver()
        {
            // Replies posted through this context run on the context of the thread that built the
            // receiver.
            ContextHolder = new SyncContextHolder(SynchronizationContext.Current);
            CreateReceiveThread();
            ReceiveBuffer = new StringBuilder();
        }

        // a thread runs once: each opening of the stream takes a new one
        private void CreateReceiveThread()
        {
            // SendOverSocket is the receive loop and expects a SyncContextHolder as its start
            // argument.
            ReceiveThread = new Thread(SendOverSocket);
            ReceiveThread.Name = StringTable.GetString(6799);
            ReceiveThread.Priority = ThreadPriority.Normal;
        }

        /// <summary>
        /// Tries to connect to the device.
        /// Raises the <see cref="ConnectionChanged"/> event to indicate that the connection attempt succeeded or failed.
        /// </summary>
        public async Task ConnectSocketAsync()
        {
            // The earlier client is closed before its replacement is made; a receive thread
            // already running still holds the old socket.
            if (TcpConnection != null)
            {
                TcpConnection.Close();
            }
            StopRequested = false;
            isConnected = false;
            TcpConnection = new TcpClient();
            TcpConnection.NoDelay = true;
            // Captured before the hop to the pool thread, where Current differs, so both success
            // and failure are posted back to the caller's context.
            SynchronizationContext context = SynchronizationContext.Current;
            try
            {
                // Only SocketException is caught, so other failures reach the caller; a connect
                // that ends without Connected raises no event.
                await Task.Run(async delegate
                {
                    await TcpConnection.ConnectAsync(IpAddress2, PortNumber);
                    if (TcpConnection.Connected)
                    {
                        isConnected = true;
                        context.Post(delegate
                        {
                            statusHandler?.Invoke(this, new SocketEventArgs(TcpConnection.Client.RemoteEndPoint, TcpConnection.Connected));
                        }, null);
                    }
                });
            }
            catch (SocketException ex)
            {
                // The message joins the error code's name, its numeric value formatted with a
                // table string, and the exception text.
                string message = StringTable.GetString(5529) + ex.SocketErrorCode.ToString() + StringTable.GetString(5621) + ex.SocketErrorCode.ToString(StringTable.GetString(5616)) + StringTable.GetString(5518) + ex.Message;
                isConnected = false;
                context.Post(delegate
                {
                    statusHandler?.Invoke(this, new SocketEventArgs(TcpConnection.Connected, message));
                }, null);
            }
        }

        /// <summary>
        /// Starts the data reception thread.
        /// </summary>
        public void OpenStream()
        {
            // Calling this while the thread is alive stops it rather than starting a second one.
            if (ReceiveThread.IsAlive)
            {
                Android.Util.Log.Verbose(StringTable.GetString(5175), StringTable.GetString(6737));
                CloseStream();
            }
            else
            {
                Android.Util.Log.Verbose(StringTable.GetString(5175), StringTable.GetString(6825));
                // A thread that has run can't be restarted, so a finished one is replaced; the
                // unstarted one from the constructor is reused.
                if ((ReceiveThread.ThreadState & ThreadState.Unstarted) == 0)
                {
                    CreateReceiveThread();
                }
                // TcpConnection must already exist here, since the loop reads its Client first.
                ReceiveThread.Start(ContextHolder);
            }
        }

        /// <summary>
        /// Stops the data reception thread.
        /// </summary>
        public void CloseStream()
        {
            if (ReceiveThread.IsAlive)
            {
                // The gate is opened first so a paused loop wakes, sees StopRequested and exits.
                ReceiveGate.Set();
                StopRequested = true;
                try
                {
                    if (TcpConnection != null && TcpConnection.Connected)
                    {
                        // Closing makes the loop's Connected test fail or its pending call throw
                        // ObjectDisposedException, and either ends the thread.
                        TcpConnection.Close();
                        this.isConnected = false;
                    }
                }
                catch (Exception ex)
                {
                    this.statusHandler?.Invoke(this, new SocketEventArgs(this.isConnected, ex.Message));
                    Android.Util.Log.Verbose(StringTable.GetString(5175), StringTable.GetString(5569));
                }
                // Join(-1) waits without limit, so the caller blocks until the loop returns; the
                // final event then carries isConnected.
                if (ReceiveThread.Join(-1))
                {
                    this.statusHandler?.Invoke(this, new SocketEventArgs(this.isConnected));
                    Android.Util.Log.Verbose(StringTable.GetString(5175), StringTable.GetString(6710) + StopRequested);
                }
            }
        }

        /// <summary>
        /// Pauses the data reception thread.
        /// </summary>
        public void ClearSocketBuffer()
        {
            // While reset, the loop blocks at its next WaitOne; incoming data waits in the socket
            // and is read after FlushSocket.
            ReceiveGate.Reset();
        }

        /// <summary>
        /// Resumes the data reception thread after a pause.
        /// </summary>
        public void FlushSocket()
        {
            ReceiveGate.Set();
        }

        /// <summary>
        /// Sends data to the device.
        /// </summary>
        /// <param name="data">The data to send.</param>
        public void SendSocketCommand(string data)
        {
            // ASCII encoding turns characters above 127 into '?'; an empty string sends nothing.
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            if (bytes.Length == 0)
            {
                return;
            }
            // TcpConnection must exist; a client that reports not connected makes the send do
            // nothing and raise no event.
            Socket client = TcpConnection.Client;
            try
            {
                if (client.Connected)
                {
                    // This returns once the bytes are handed to the socket; the device's answer
                    // arrives through the receive loop.
                    client.Send(bytes, 0, bytes.Length, SocketFlags.None);
                }
            }
            catch (SocketException socketEx)
            {
                string message = StringTable.GetString(5602) + socketEx.SocketErrorCode.ToString() + StringTable.GetString(5621) + socketEx.SocketErrorCode.ToString(StringTable.GetString(5616)) + StringTable.GetString(5518) + socketEx.Message;
                this.statusHandler?.Invoke(this, new SocketEventArgs(TcpConnection.Connected, message));
            }
            catch (System.IO.IOException ex)
            {
                // IOExceptions with no inner SocketException are dropped without an event.
                if (!(ex.InnerException is SocketException innerEx))
                {
                    return;
                }
                string message = StringTable.GetString(5602) + innerEx.SocketErrorCode.ToString() + StringTable.GetString(5621) + innerEx.SocketErrorCode.ToString(StringTable.GetString(5616)) + StringTable.GetString(5518) + innerEx.Message;
                this.statusHandler?.Invoke(this, new SocketEventArgs(TcpConnection.Connected, message));
            }
        }

        /// <summary>
        /// Determines whether the socket is connected to a remote host.
        /// </summary>
        /// <param name="socket">The socket being checked.</param>
        /// <returns><c>true</c> if the socket was connected to a remote resource as of the most recent operation; otherwise, <c>false</c>.</returns>
        internal bool IsSocketAlive(Socket socket)
        {
            // Poll with 1000 microseconds also reports readable when the peer has closed, so
            // readable with zero bytes available counts as disconnected.
            bool flag = socket.Poll(1000, SelectMode.SelectRead);
            if (flag && socket.Available == 0)
            {
                return false;
            }
            return socket.Connected;
        }

        public void SendOverSocket(object state)
        {
            // The cast needs the SyncContextHolder passed by OpenStream; the context is installed
            // on this thread and read back for posting.
            SynchronizationContext synchronizationContext = ((SyncContextHolder)state).SyncContext;
            SynchronizationContext.SetSynchronizationContext(synchronizationContext);
            SynchronizationContext current = SynchronizationContext.Current;
            Socket socket = TcpConnection.Client;
            // At most 1024 bytes come per call; longer replies are assembled over several
            // iterations in ReceiveBuffer.
            byte[] buffer = new byte[1024];
            ASCIIEncoding encoding = new ASCIIEncoding();
            try
            {
                // The loop ends once the socket reports disconnected, as after CloseStream closes
                // it.
                while (socket != null && socket.Connected)
                {
                    ReceiveGate.WaitOne();
                    // Testing Available first keeps Receive from blocking, so the loop re-checks
                    // the gate and StopRequested between reads.
                    if (!StopRequested && socket.Available > 0)
                    {
                        string text = string.Empty;
                        int count = socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        // A zero count adds nothing and goes back to the loop test.
                        if (count == 0)
                        {
                            continue;
                        }
                        text = encoding.GetString(buffer, 0, count);
                        ReceiveBuffer.Append(text);
                        if (string.IsNullOrEmpty(text))
                        {
                            continue;
                        }
                        // Only a chunk holding the terminator completes a reply. Example: a reply
                        // split over two reads is kept after the first and delivered once, joined,
                        // after the second.
                        if (!text.Contains(StringTable.GetString(7151)))
                        {
                            continue;
                        }
                        string received = ReceiveBuffer.ToString();
                        if (!keepTerminator)
                        {
                            // Cutting at the last terminator drops it and whatever follows it in
                            // the buffer, which is then cleared.
                            int index = received.LastIndexOf(StringTable.GetString(7151));
                            received = received.Substring(0, index);
                        }
                        ReceiveBuffer.Clear();
                        // received is a new local for each message, so each posted delegate keeps
                        // its own text after the buffer is cleared.
                        current.Post(delegate
                        {
                            dataReceivedHandler?.Invoke(this, new MessageEventArgs3(received));
                        }, null);
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                // Errors caused by CloseStream closing the socket go unreported.
                if (StopRequested)
                {
                    return;
                }
                if (!(ex.InnerException is SocketException innerEx))
                {
                    return;
                }
                string message = StringTable.GetString(5517) + innerEx.SocketErrorCode.ToString() + StringTable.GetString(5621) + innerEx.SocketErrorCode.ToString(StringTable.GetString(5616)) + StringTable.GetString(5518) + innerEx.Message;
                if (statusHandler != null)
                {
                    statusHandler?.Invoke(this, new SocketEventArgs(TcpConnection.Connected, message));
                }
            }
            catch (SocketException socketEx)
            {
                if (StopRequested)
                {
                    return;
                }
                string message = StringTable.GetString(5517) + socketEx.SocketErrorCode.ToString() + StringTable.GetString(5621) + socketEx.SocketErrorCode.ToString(StringTable.GetString(5616)) + StringTable.GetString(5518) + socketEx.Message;
                // Raised directly on the receive thread, not posted to the captured context.
                statusHandler?.Invoke(this, new SocketEventArgs(socket.Connected, message));
            }
            catch (ObjectDisposedException)
            {
                // CloseStream closed the socket while the thread was reading: it ends here
            }
        }
    }
}
