namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The chosen adapter link (numbered as the engine's ConnectionType), the state of that link,
    /// and the state of the phone's network.
    /// </summary>
    public enum ConnectionState
    {
        Default, Bluetooth, BluetoothLe, Wifi,
        OBD2 = Bluetooth, Classic = Bluetooth, OBD4 = BluetoothLe, BLE = BluetoothLe, BluetoothLowEnergy = BluetoothLe, OBD3 = Wifi,
        ConnectedBluetooth, ConnectedBle, ConnectedWifi,
        HAS_CONNECTION_WITH_INTERNET, HAS_CONNECTION_WITH_LIMITED_INTERNET, HAS_CONNECTION_WITH_NO_INTERNET, FAIL_TO_CONNECT,
        Connected = HAS_CONNECTION_WITH_INTERNET, Disconnected = FAIL_TO_CONNECT, Unavailable = Default, Disabled = HAS_CONNECTION_WITH_NO_INTERNET
    }

    /// <summary>
    /// How the connection was asked for.
    /// </summary>
    internal class ConnectionArgs
    {
    }
}
