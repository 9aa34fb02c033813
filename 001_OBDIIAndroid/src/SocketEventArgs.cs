/*
 * Event data for a socket connection change: a connected flag, plus either the remote endpoint or
 * a reason text, depending on which constructor is used.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class SocketEventArgs : System.EventArgs
    {
        internal System.Net.IPEndPoint RemoteEndPoint;
        internal System.Boolean IsConnected;
        internal System.String ReasonText;
        public System.Boolean Connected
        {
            get
            {
                return IsConnected;
            }
        }
        public System.String Reason
        {
            get
            {
                return ReasonText;
            }
        }
        public SocketEventArgs(System.Net.EndPoint remoteEP, System.Boolean isConnected)
        {
            // The cast throws InvalidCastException when remoteEP is not an IPEndPoint, while a
            // null remoteEP is stored as null.
            this.RemoteEndPoint = (System.Net.IPEndPoint)remoteEP;
            this.IsConnected = isConnected;
        }
        /// <summary>
        /// The string argument is stored as ReasonText and read back through Reason.
        /// </summary>
        public SocketEventArgs(System.Boolean isConnected, System.String exception)
        {
            this.IsConnected = isConnected;
            this.ReasonText = exception;
        }
        public SocketEventArgs(System.Boolean isConnected)
        {
            this.IsConnected = isConnected;
        }
    }
}
