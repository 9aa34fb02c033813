namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The chosen adapter link, the state of that link, and the state of the phone's network.
    /// </summary>
    public enum ConnectionState
    {
        Default, Bluetooth, BluetoothLe, Wifi, OBD2, OBD3, OBD4, Classic, BLE, BluetoothLowEnergy,
        Connected, Disconnected, ConnectedBluetooth, ConnectedBle, ConnectedWifi,
        Unavailable, Disabled, FAIL_TO_CONNECT,
        HAS_CONNECTION_WITH_INTERNET, HAS_CONNECTION_WITH_LIMITED_INTERNET, HAS_CONNECTION_WITH_NO_INTERNET
    }

    /// <summary>
    /// How the connection was asked for.
    /// </summary>
    internal class ConnectionArgs
    {
    }
}
