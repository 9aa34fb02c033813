/*
 * Event data holding a device name, a MAC address, a success flag and an optional exception, all
 * read-only once constructed. The constructors differ only in which of these they set, and the
 * rest stay null or false.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class ResultEventArgs : System.EventArgs
    {
        private System.String _deviceName;
        private System.String _deviceMacAddress;
        private System.Boolean _isConnected;
        private System.Exception _exception;
        public System.String Key
        {
            get
            {
                return _deviceName;
            }
        }
        public System.String Value
        {
            get
            {
                return _deviceMacAddress;
            }
        }
        /// <summary>
        /// Returns the isConnected argument passed to whichever constructor was used.
        /// </summary>
        public System.Boolean Success
        {
            get
            {
                return _isConnected;
            }
        }
        public System.Exception Error
        {
            get
            {
                return _exception;
            }
        }
        /// <summary>
        /// Error stays null here; the four-argument form attaches an exception along with the
        /// device name and address.
        /// </summary>
        public ResultEventArgs(System.String deviceName, System.String deviceMacAddress, System.Boolean isConnected)
        {
            this._deviceName = deviceName;
            this._deviceMacAddress = deviceMacAddress;
            this._isConnected = isConnected;
        }
        public ResultEventArgs(System.String deviceName, System.String deviceMacAddress, System.Boolean isConnected, System.Exception exception)
        {
            this._deviceName = deviceName;
            this._deviceMacAddress = deviceMacAddress;
            this._isConnected = isConnected;
            this._exception = exception;
        }
        /// <summary>
        /// Sets only the flag and the exception, so Key and Value return null.
        /// </summary>
        public ResultEventArgs(System.Boolean isConnected, System.Exception exception)
        {
            this._isConnected = isConnected;
            this._exception = exception;
        }
    }
}
