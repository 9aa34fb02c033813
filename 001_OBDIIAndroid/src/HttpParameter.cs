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
  /// <summary>
  /// Holds two strings exposed as Name and Value, stored in fields that call them a characteristic
  /// UUID and a characteristic value.
  /// </summary>
  public class HttpParameter
  {
    private string _CharUUID;
    private string _CharValue;

    //Class建構子
    public HttpParameter()
    { }

    //Class建構子
    public HttpParameter(string UUID, string CharValue)
    {
      // UUID becomes Name and CharValue becomes Value. The parameterless constructor leaves both
      // null.
      _CharUUID = UUID;
      _CharValue = CharValue;
    }

    public string Name
    {
      get { return _CharUUID; }
      set { _CharUUID = value; }
    }

    public string Value
    {
      get { return _CharValue; }
      set { _CharValue = value; }
    }

  } //結束Class HttpParameter
}
