/*
 * Reports whether a connection is up, through the read-only IsConnected flag. The longer
 * constructor also keeps three integer values that only IsConnected-free code inside the class can
 * reach.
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
  public class ConnectionStateEventArgs : EventArgs
  {
    private bool _connected;
    private int status;
	private int newState;
    private int extraValue;

    public bool IsConnected
    {
      get { return _connected; }
    }

    /// <summary>
    /// With this constructor the three integer fields stay at zero.
    /// </summary>
    public ConnectionStateEventArgs(bool connected)
    {
      _connected = connected;
    }

    public ConnectionStateEventArgs(bool connected, int value1, int value2, int value3)
    {
      _connected = connected;
      // The integers are stored in argument order: first as status, second as newState, third as
      // extraValue.
      this.status = value1;
      this.newState = value2;
      this.extraValue = value3;
    }
  }
}
