/*
 * Passes the descriptor involved in a write to event handlers. The descriptor is set through the
 * writable property, so a handler can swap it.
 */
using Android.Bluetooth;
using Android.Runtime;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Android.Bluetooth.LE;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDIIAndroid
{
  public class DescriptorWriteEventArgs : EventArgs
  {
    private BluetoothGattDescriptor _Descriptor;

    public DescriptorWriteEventArgs(BluetoothGattDescriptor descriptor)
    {
      Descriptor = descriptor;
    }

    public BluetoothGattDescriptor Descriptor
    {
      get { return _Descriptor; }
      set { _Descriptor = value; }
    }
  }
}
