/*
 * Event data about a Bluetooth device: a name and MAC address pair, a success flag, an optional
 * exception, and a profile state with a GATT status. The strings, the flag and the exception are
 * fixed at construction. The profile state and GATT status can also be changed later through their
 * setters. Each constructor fills only some of these fields, and the rest keep their defaults of
 * null, false or the zero enum value.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class ProfileEventArgs : System.EventArgs
    {
        private System.String _deviceName;
        private System.String _deviceMacAddress;
        private System.Boolean _isConnected;
        private System.Exception _exception;
        private Android.Bluetooth.ProfileState _a2DPProfileState;
        private Android.Bluetooth.GattStatus _gattStatus;
        /// <summary>
        /// Key returns the device name and Value returns the MAC address, both as given to the
        /// constructor.
        /// </summary>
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
        public Android.Bluetooth.ProfileState Profile
        {
            get { return _a2DPProfileState; }
            set { _a2DPProfileState = value; }
        }
        public Android.Bluetooth.GattStatus Status
        {
            get { return _gattStatus; }
            set { _gattStatus = value; }
        }
        /// <summary>
        /// Profile and Status keep their default enum values here, and Error stays null.
        /// </summary>
        public ProfileEventArgs(System.String deviceName, System.String deviceMacAddress, System.Boolean isConnected)
        {
            this._deviceName = deviceName;
            this._deviceMacAddress = deviceMacAddress;
            this._isConnected = isConnected;
        }
        public ProfileEventArgs(System.String deviceName, System.String deviceMacAddress, System.Boolean isConnected, Android.Bluetooth.ProfileState profileState, Android.Bluetooth.GattStatus gattStatus)
        {
            this._deviceName = deviceName;
            this._deviceMacAddress = deviceMacAddress;
            this._isConnected = isConnected;
            this._a2DPProfileState = profileState;
            this._gattStatus = gattStatus;
        }
        /// <summary>
        /// Error-only form: Key and Value return null, and Profile and Status keep their defaults.
        /// </summary>
        public ProfileEventArgs(System.Boolean isConnected, System.Exception exception)
        {
            this._isConnected = isConnected;
            this._exception = exception;
        }
    }
}
