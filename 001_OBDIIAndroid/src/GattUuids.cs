/*
 * Holds the service UUID as a static field, parsed from a StringTable entry during type
 * initialization.
 */
using Android.Bluetooth;
using System.Text;
using Java.Util;

namespace com.cynotec.OBDIIAndroid
{
  public static class GattUuids
  {
    #region  共用變數定義
    public static readonly UUID ServiceUuid = UUID.FromString(StringTable.GetString(15502));
    public static readonly UUID CharacteristicUuid;
      #endregion
  }
}
