using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Elm327;
using Xunit;

namespace OBDNow.Tests.Connection
{
    // The engine created and connected as the app's service and main activity do, over each transport, to the ELM327 stand-in
    [Collection("Android host")]
    public class ConnectionTests : IDisposable
    {
        const string ClassicAddress = "00:1D:A5:00:00:01";
        const string LeAddress = "00:1D:A5:00:00:02";
        const int Timeout = 20000;

        static readonly string CarFile = Path.Combine(AppContext.BaseDirectory, "Connection", "petrol-can.car");

        Elm327Server adapter;
        ObdEventHub engine;
        readonly TaskCompletionSource<bool> ready = new TaskCompletionSource<bool>();
        readonly TaskCompletionSource<StatusEventArgs> failure = new TaskCompletionSource<StatusEventArgs>();
        readonly TaskCompletionSource<string> refused = new TaskCompletionSource<string>();

        public ConnectionTests()
        {
            Host.StartUiThread();
            Android.App.Application.Context ??= new Android.App.Application();
        }

        public void Dispose()
        {
            Host.Run(() => engine?.CloseConnection());
            adapter?.Dispose();
            Bluetooth.Unpair(ClassicAddress);
            Bluetooth.Unpair(LeAddress);
        }

        // the service creates the engine; the activity chooses the transport, sets the address, hooks the result, connects,
        // and on success starts the initialisation
        void Connect(ConnectionType transport, string vehicle = "", bool listening = true)
        {
            adapter = new Elm327Server(File.ReadAllText(CarFile) + vehicle);
            adapter.Start();
            if (!listening)
            {
                adapter.Stop();
            }
            Bluetooth.Pair("OBDII", ClassicAddress, BluetoothKind.Classic, adapter.Port);
            Bluetooth.Pair("OBDII BLE", LeAddress, BluetoothKind.Le, adapter.Port);
            Host.Run(() =>
            {
                engine = new ObdEventHub();
                engine.CreateTransport(transport);
                if (transport == ConnectionType.Wifi)
                {
                    engine.RemoteAddress = IPAddress.Loopback;
                    engine.RemotePort = adapter.Port;
                    engine.OperationCompleted += (s, e) => { if (e.Connected) engine.StartInitialization(); else refused.TrySetResult(e.Reason); };
                }
                else
                {
                    engine.DeviceAddress = transport == ConnectionType.Bluetooth ? ClassicAddress : LeAddress;
                    engine.ReadingReceived += (s, e) => { if (e.Success) engine.StartInitialization(); else refused.TrySetResult(e.Error?.GetType().FullName); };
                    engine.StatusChanged += (s, e) => { if (e.Success) engine.StartInitialization(); else refused.TrySetResult("GATT " + (int)e.Status); };
                }
                engine.ConnectionOpened += (s, e) => { if (e.Mode == OBDMode.PIDS_HAVEBEENREAD) ready.TrySetResult(true); };
                engine.ResponseReceived += (s, e) => failure.TrySetResult(e);
                _ = engine.ConnectAsync();
            });
        }

        [Theory]
        [InlineData(ConnectionType.Bluetooth)]
        [InlineData(ConnectionType.BluetoothLe)]
        [InlineData(ConnectionType.Wifi)]
        public void EngineInitialisesTheAdapterToReady(ConnectionType transport)
        {
            Connect(transport);
            Assert.True(ready.Task.Wait(Timeout), string.Join(" ", adapter.Commands));
            Assert.Equal("ELM327 v1.5", engine.Host);
            Assert.True(engine.IsRunning);
            Assert.Equal(ObdProtocol.Can11Bit500, engine.Protocol);
            Assert.Equal("ISO 15765-4 CAN (11 bit ID, 500 Kbaud)", engine.ProtocolName);
            Assert.Equal(new byte[] { 0x01, 0x04, 0x05, 0x0C, 0x0D, 0x0F, 0x10, 0x11, 0x13, 0x1C, 0x20, 0x2F, 0x40, 0x42, 0x5C },
                engine.ActiveSession.Cast<PidDefinition>().Select(p => p.PidId));
        }

        // once ready the app starts its queries: the engine collects the ECUs that answer; without them it flags a clone (the app's gwl)
        [Fact]
        public void QueriesAfterReadyCollectTheEcus()
        {
            Connect(ConnectionType.Wifi);
            Assert.True(ready.Task.Wait(Timeout));
            var collected = new TaskCompletionSource<bool>();
            Host.Run(() =>
            {
                engine.ConnectionOpened += (s, e) => { if (e.Mode == OBDMode.READ_ECUINFORMATION_COMPLETED) collected.TrySetResult(true); };
                engine.InitializeAdapter();
            });
            Assert.True(collected.Task.Wait(Timeout), string.Join(" ", adapter.Commands));
            Assert.False(engine.IsQueueEmpty);
            Assert.Equal(1, engine.QueueCount);
        }

        // the failed connection comes back on the transport's result event, with what the app shows of it
        [Theory]
        [InlineData(ConnectionType.Bluetooth, "Java.IO.IOException")]
        [InlineData(ConnectionType.BluetoothLe, "GATT 133")]
        [InlineData(ConnectionType.Wifi, "Connect failed: ConnectionRefused (10061) ")]
        public void AdapterNotListeningFailsTheConnection(ConnectionType transport, string shown)
        {
            Connect(transport, listening: false);
            Assert.True(refused.Task.Wait(Timeout));
            Assert.StartsWith(shown, refused.Task.Result);
            Assert.False(engine.IsConnected);
        }

        // below v1.3 the engine flags the adapter (the app's gvj): the app then refuses every request
        [Fact]
        public void AdapterOlderThanVersion13IsFlagged()
        {
            Connect(ConnectionType.Bluetooth, "\nbanner ELM327 v1.2\n");
            Assert.True(ready.Task.Wait(Timeout), string.Join(" ", adapter.Commands));
            Assert.Equal("ELM327 v1.2", engine.Host);
            Assert.False(engine.IsRunning);
        }

        // no answer to the reset before the keep-alive time runs out: the adapter is reported lost (the app's qbi)
        [Fact]
        public void AdapterThatNeverAnswersIsReportedLost()
        {
            Connect(ConnectionType.Bluetooth, "\nsilent\n");
            Assert.True(failure.Task.Wait(Timeout));
            Assert.Equal(OBDMode.RESET, failure.Task.Result.Mode);
            Assert.Equal(new[] { "ATZ" }, adapter.Commands);
            Assert.False(ready.Task.IsCompleted);
        }
    }
}
