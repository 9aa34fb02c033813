/*
 * Builds the shared Bluetooth state for derived classes. It resolves the system Bluetooth manager
 * and its adapter, looks up the remote device when an address is given, records the creating
 * thread's synchronization context and creates a new GATT callback handler. Both constructors are
 * protected and both run the same private setup.
 */
using Android.Bluetooth;
using Android.Runtime;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Android.Bluetooth.LE;
using com.cynotec.OBDIIAndroid;


namespace com.cynotec.OBDIIAndroid
{
  public class BluetoothLeClient
  {
    #region 變數定義
      /// <summary>
      /// 藍芽裝置
      /// </summary>
      protected BluetoothDevice Device;

      /// <summary>
      /// 藍芽BLE GATT 連線
      /// </summary>
      protected BluetoothGatt Gatt;

      /// <summary>
      /// GATT 回呼處理
      /// </summary>
      protected BluetoothGattHandler Callback;

      /// <summary>
      /// 呼叫藍芽端同步相關
      /// </summary>
      protected SynchronizationContext SyncContext;

      /// <summary>
      /// 藍芽介面卡
      /// </summary>
      protected BluetoothAdapter Adapter;

      #endregion

      /// <summary>
      /// Passes an empty address, so Device is left null.
      /// </summary>
      protected BluetoothLeClient()
      {
        Construct(string.Empty);
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="bluetoothAddress">藍芽連接地址(Address)</param>
      protected BluetoothLeClient(string bluetoothAddress)
      {
        Construct(bluetoothAddress);
      }

      /// <summary>
      /// 實作建構函式
      /// </summary>
      /// <param name="strAdd">藍芽地址</param>
      private void Construct(string strAdd)
      {
        // The service name is read from StringTable. The cast here and the Adapter read on the
        // next line assume the returned service is a BluetoothManager and is present.
        BluetoothManager manager = (BluetoothManager)Android.App.Application.Context.GetSystemService(StringTable.GetString(15608));
        Adapter = manager.Adapter;
        // A null or empty address skips the lookup and leaves Device null. GetRemoteDevice rejects
        // a malformed address with an exception.
        if (!string.IsNullOrEmpty(strAdd))
        {//假如地址不為空，取得該藍芽設備
          Device = Adapter.GetRemoteDevice(strAdd);
        }
        else
          Device = null;

        // This is captured on whichever thread runs the constructor, so it is null when that
        // thread has no synchronization context.
        SyncContext = SynchronizationContext.Current;

        Callback = new BluetoothGattHandler();
      }

    }
  }
