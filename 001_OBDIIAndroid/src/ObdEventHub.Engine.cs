using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		// time the adapter has to answer the keep-alive request
		private const double KeepAliveTimeout = 5000.0;

		// PID numbers of the supported-PID bit masks, the first PID on the highest bit
		private static readonly byte[] block1Map = PidNumbers(0x01);

		private static readonly byte[] block2Map = PidNumbers(0x21);

		private static readonly byte[] block3Map = PidNumbers(0x41);

		private static readonly byte[] block4Map = PidNumbers(0x61);

		private static readonly byte[] block5Map = PidNumbers(0x81);

		// test ID numbers of the supported-TID bit masks
		private static readonly byte[] block6Map = PidNumbers(0x01);

		private static readonly byte[] block7Map = PidNumbers(0x21);

		private static readonly byte[] block8Map = PidNumbers(0x41);

		private static readonly byte[] pidKeys128 = PidNumbers(0x61);

		private static readonly byte[] pidKeys160 = PidNumbers(0x81);

		private static readonly byte[] pidKeys192 = PidNumbers(0xA1);

		// the adapter's answer to ATZ (its identification)
		private string lastReply;

		// the adapter's answer to the manufacturer request
		private string deviceModel;

		// which supported-TID block of the O2 sensor is asked next
		private ErrorSeverity o2QueryState;

		// the supported-TID masks of the O2 sensors, as they come
		private List<StatusFlags> measurements;

		private int dataIndex;

		private int monitorCursor;

		private int monitorTestCursor;

		private int parameterIndex;

		public ObdEventHub()
		{
			this.responseQueue = new Queue();
			this.syncContext = SynchronizationContext.Current;
			this.pidNames = new ObdMessageTable();
			this.codeTable = new PidDescriptionTable();
			this.paramNames = new StatusTable();
			this.deviceTable = new ParameterTables();
			this.modeTable = new CodeLabelList();
			this.pidList = new PidDefinitionCollection();
			this.freezeFramePidList = new PidDefinitionList();
			this.onboardMonitorTidList = new ParameterDescriptorCollection();
			this.dtcRegistry = new ParameterDescriptorCollection();
			this.codeStore = new ObdParameterCollection();
			this.deviceConnection = new CommandCollection();
			this.headerItems = new InfoTypeCollection();
			this.commandState = new ReadingCollection();
			this.measurements = new List<StatusFlags>();
			this.connectionOpened += new ConnectHandler(this.ExecuteCurrentMode);
			this.asciiResponse += new AsciiResponseHandler(this.ParseReply);
			this.hexResponse += new HexResponseHandler(this.ParseProtocolNumber);
			this.dtcMilSensor += new DtcMilSensorHandler(this.HandleDataReceived);
			this.protocolFailure += new ResponseHandler(this.HandleDeviceStatus);
			this.dataReceivedHandler += new ObdDataHandler(this.HandleSensorData);
			this.oxygenSensorsLocation13Sensor += new OxygenSensorsLocation13SensorHandler(this.HandleDeviceEvent);
			this.oxygenSensorsLocation1DSensor += new OxygenSensorsLocation1DSensorHandler(this.HandleSecondaryEvent);
		}

		/// <summary>
		/// Creates the transport to the adapter: Bluetooth (serial port profile), Bluetooth LE or Wi-Fi.
		/// Its address is set afterwards through DeviceAddress, or RemoteAddress and RemotePort.
		/// </summary>
		public void CreateTransport(ConnectionType connectionType)
		{
			this.logger = connectionType;
			if (connectionType == ConnectionType.Bluetooth)
			{
				ObdBluetoothConnection connection = new ObdBluetoothConnection();
				connection.ReplyReceived += new DataReceivedHandler2(this.HandleTextReceived);
				connection.ConnectionChanged += new BluetoothConnectionHandler(this.HandleBluetoothConnection);
				this.transport = connection;
			}
			else if (connectionType == ConnectionType.BluetoothLe)
			{
				ObdConnection connection = new ObdConnection();
				connection.BluetoothReplyReceived += new DataReceivedHandler2(this.HandleTextReceived);
				connection.BluetoothConnectionChanged += new BluetoothLeConnectionHandler(this.HandleBluetoothLeConnection);
				this.transport = connection;
			}
			else if (connectionType == ConnectionType.Wifi)
			{
				ObdWifiReceiver connection = new ObdWifiReceiver();
				connection.ReplyReceived += new DataReceivedHandler2(this.HandleTextReceived);
				connection.ConnectionChanged += new CompleteHandler(this.HandleWifiConnection);
				this.transport = connection;
			}
		}

		/// <summary>
		/// Connects the transport; its result comes as the ReadingReceived (Bluetooth), StatusChanged (Bluetooth LE)
		/// or OperationCompleted (Wi-Fi) event.
		/// </summary>
		public async Task ConnectAsync()
		{
			if (this.transport is IObdConnection)
			{
				await ((IObdConnection)this.transport).ConnectAsync();
			}
			else if (this.transport is IWifiConnection)
			{
				await ((IWifiConnection)this.transport).ConnectSocketAsync();
			}
			else if (this.transport is IBluetoothConnection)
			{
				((IBluetoothConnection)this.transport).ConnectBluetooth();
			}
		}

		/// <summary>
		/// Once connected: starts reading the adapter's replies and initializes the adapter (ATZ, ATSP0, ATE0 ...).
		/// </summary>
		public void StartInitialization()
		{
			if (this.transport is IObdConnection)
			{
				((IObdConnection)this.transport).StartReceiving();
			}
			else if (this.transport is IWifiConnection)
			{
				((IWifiConnection)this.transport).OpenStream();
			}
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.RESET));
		}

		/// <summary>
		/// Stops reading and closes the connection to the adapter.
		/// </summary>
		public void CloseConnection()
		{
			this.isActive = false;
			this.StopKeepAlive();
			if (this.transport is IObdConnection)
			{
				((IObdConnection)this.transport).StopReceiving();
			}
			else if (this.transport is IWifiConnection)
			{
				((IWifiConnection)this.transport).CloseStream();
			}
			else if (this.transport is IBluetoothConnection)
			{
				((IBluetoothConnection)this.transport).FlushBluetooth();
			}
		}

		/// <summary>
		/// Sends a command or request, as it is written, to the adapter.
		/// </summary>
		public void SendCommand(string command)
		{
			if (this.transport is IObdConnection)
			{
				((IObdConnection)this.transport).SendCommand(command);
			}
			else if (this.transport is IWifiConnection)
			{
				((IWifiConnection)this.transport).SendSocketCommand(command);
			}
			else if (this.transport is IBluetoothConnection)
			{
				((IBluetoothConnection)this.transport).SendBluetoothCommand(command);
			}
		}

		/// <summary>
		/// Resets the adapter (ATZ); it has to answer before the keep-alive timer runs out, else it is reported lost.
		/// </summary>
		public void ResetAdapter()
		{
			this.SendCommand("ATZ\r");
			this.StartKeepAlive();
		}

		/// <summary>
		/// Initializes the adapter again, from its reset on (ATZ, ATSP0, ATE0 ...).
		/// </summary>
		public void RetryConnection()
		{
			this.OnOBDModeChanged(new ObdModeEventArgs(OBDMode.RESET));
		}

		// the operation is complete: the engine waits for the next request
		private void SetReady()
		{
			this.currentMode = OBDMode.OBD_READY;
		}

		// the keep-alive request must be answered before the timer runs out, else the adapter is reported lost
		private void StartKeepAlive()
		{
			if (this.timer == null)
			{
				this.timer = new System.Timers.Timer(KeepAliveTimeout);
				this.timer.AutoReset = false;
				this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.KeepAliveElapsed);
			}
			this.timer.Start();
		}

		private void StopKeepAlive()
		{
			if (this.timer != null)
			{
				this.timer.Stop();
			}
		}

		private void KeepAliveElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			StatusEventArgs failure = new StatusEventArgs(string.Empty, this.currentMode);
			if (this.syncContext != null)
			{
				this.syncContext.Post(state => this.OnOBDProtocolFailureReceived(failure), null);
				return;
			}
			this.OnOBDProtocolFailureReceived(failure);
		}

		private void RequestPids20()
		{
			byte[] array = new byte[2];
			array[0] = 1;
			array[1] = 0;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestPids40()
		{
			byte[] array = new byte[2];
			array[0] = 1;
			array[1] = 32;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestPids60()
		{
			byte[] array = new byte[2];
			array[0] = 1;
			array[1] = 64;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestPids80()
		{
			byte[] array = new byte[2];
			array[0] = 1;
			array[1] = 96;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestPidsA0()
		{
			byte[] array = new byte[2];
			array[0] = 1;
			array[1] = 128;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestMonitoringTids20()
		{
			byte[] array = new byte[2];
			array[0] = 6;
			array[1] = 0;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestMonitoringTids40()
		{
			byte[] array = new byte[2];
			array[0] = 6;
			array[1] = 32;
			LogBytesWithCarriageReturn(array, 2);
		}

		private void RequestMonitoringTids60()
		{
			byte[] array = new byte[2];
			array[0] = 6;
			array[1] = 64;
			LogBytesWithCarriageReturn(array, 2);
		}

		private static byte[] PidNumbers(int first)
		{
			byte[] numbers = new byte[32];
			for (int index = 0; index < 32; index++)
			{
				numbers[index] = (byte)(first + index);
			}
			return numbers;
		}
	}
}
