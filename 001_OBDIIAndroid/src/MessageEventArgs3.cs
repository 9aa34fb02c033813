/*
 * Carries one read-only string as event data; it is set once by the constructor and returned
 * unchanged by Message.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class MessageEventArgs3 : System.EventArgs
    {
        private System.String _deviceName;
        public System.String Message
        {
            get
            {
                return _deviceName;
            }
        }
        public MessageEventArgs3(System.String deviceName)
        {
            this._deviceName = deviceName;
        }
    }
}
