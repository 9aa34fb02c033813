/*
 * Holds a name and an address as the read-only Key and Label, plus a writable Note backed by the
 * rssi field. The internal fields stay writable to code in the same assembly.
 */
using Android.Bluetooth;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Android.Bluetooth.LE;
using com.cynotec.OBDIIAndroid;


namespace com.cynotec.OBDIIAndroid
{
  public class KeyValueRecord
  {
    internal string name;
    internal string address;
    internal string rssi;

    public string Key
    {
      get { return name; }
    }

    public string Label
    {
      get { return address; }
    }

    public string Note
    {
      get { return rssi; }
      set { rssi = value; }
    }

    public KeyValueRecord(string strName, string strAdd)
    {
      name = strName;
      address = strAdd;
      // Note starts as an empty string, not null, until a caller sets it.
      rssi = string.Empty;
    }
  }
}
