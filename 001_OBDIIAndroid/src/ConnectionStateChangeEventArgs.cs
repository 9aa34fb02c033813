/*
 * Bundles the three values of a GATT connection-state callback into one event argument: the remote
 * device, the operation status and the new profile state. All three properties are readable and
 * writable.
 */
using Android.Bluetooth;
using Android.Runtime;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Android.Bluetooth.LE;

namespace com.cynotec.OBDIIAndroid
{
  public class ConnectionStateChangeEventArgs : EventArgs
  {
    private BluetoothDevice _bluetoothDevice;
    private GattStatus _status;
    private ProfileState _profileState;

    public BluetoothDevice Device
    {
      get { return _bluetoothDevice; }
      set { _bluetoothDevice = value; }
    }

    public GattStatus Status
    {
      get { return _status; }
      set { _status = value; }
    }

    public ProfileState State
    {
      get { return _profileState; }
      set { _profileState = value; }
    }

    /// <summary>
    /// The GeneratedEnum attributes mark these parameters as bound Android enumeration values. Each
    /// argument is stored through its property setter in the order device, status, state.
    /// </summary>
    public ConnectionStateChangeEventArgs(BluetoothDevice device, [GeneratedEnum]GattStatus status, [GeneratedEnum] ProfileState state)
    {
      Device = device;
      Status = status;
      State = state;
    }
  }//結束Class ConnectionStateChangeEventArgs 
}
