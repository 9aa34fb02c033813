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
  /// Pairs two strings exposed as Name and Value, while the backing fields and constructor
  /// parameters call them a UUID and a service type.
  /// </summary>
  public class HttpHeader
  {
    private string _UUID;
    private string _ServiceType;

    //建構子
    public HttpHeader()
    { }

    //初始化實體建構子
    public HttpHeader(string UUID, string ServiceType)
    {
      // The first argument becomes Name and the second becomes Value. The parameterless
      // constructor leaves both null.
      _UUID = UUID;
      _ServiceType = ServiceType;
    }

    public string Name
    {
      get { return _UUID; }
      set { _UUID = value; }
    }

    public string Value
    {
      get { return _ServiceType; }
      set { _ServiceType = value; }
    }

  } //結束Class HttpHeader
}
