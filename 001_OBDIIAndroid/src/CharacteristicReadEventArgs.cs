/*
 * Wraps the characteristic from a completed read so a handler can inspect it. The constructor
 * stores the reference through the writable property with no null check.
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
  public class CharacteristicReadEventArgs : EventArgs
  {
    private BluetoothGattCharacteristic _characteristic;

    public CharacteristicReadEventArgs(BluetoothGattCharacteristic characteristic)
    {
      Characteristic = characteristic;
    }

    public BluetoothGattCharacteristic Characteristic
    {
      get { return _characteristic; }
      set { _characteristic = value; }
    }
  }
}
