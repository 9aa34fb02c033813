/*
 * Declares the shared vocabulary of the OBD-II adapter code: enums for the adapter's communication
 * stages, sensor slots, protocols, connection kinds, severities and field positions, plus three
 * connection interfaces and many event-handler delegates. Nothing here runs; other code switches
 * on these enum values and raises events typed by these delegates. All three connection interfaces
 * type their reply event as DataReceivedHandler2, so one handler with a MessageEventArgs3
 * parameter can listen to any of them. Most enums use implicit numbering, so inserting or
 * reordering a member shifts the integer value of every member after it.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Bluetooth;
using Java.Util;


namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// Named stages of adapter communication, numbered implicitly from 0 in declaration order. The
	/// names group into families such as setup commands, PID-support blocks in 0x20 steps,
	/// trouble-code reads, baud-rate negotiation and keep-alive. No member has an explicit value,
	/// so adding one in the middle renumbers the rest, which matters to any code that stores,
	/// compares or casts the integer value.
	/// </summary>
	public enum OBDMode
	{
		/// <summary>
		/// Value 0, so this is what a new OBDMode field or default(OBDMode) holds before any stage
		/// is assigned; it is an ordinary enum member, not a null reference.
		/// </summary>
		NULL,
		INIT,
		SET_PROTOCOL,
		SET_HEADERS_ON,
		SET_HEADERS_ONCOMPLETE,
		SET_HEADERS_OFF,
		SET_HEADERS_OFFCOMPLETE,
		DESCRIBE_PROTOCOL,
		DESCRIBE_PROTOCOL_BYNUMBER,
		ECHO_OFF,
		LINEFEED_OFF,
		SET_TIMEOUT,
		READ_ELMVOLTAGE,
		READ_MANUFACTURER,
		/// <summary>
		/// READ_PIDS_0x20 through READ_PIDS_0xA0 are five consecutive values, 14 through 18, so
		/// their relative order here is what any range or stepping comparison over them depends on.
		/// </summary>
		READ_PIDS_0x20,
		READ_PIDS_0x40,
		READ_PIDS_0x60,
		READ_PIDS_0x80,
		READ_PIDS_0xA0,
		PIDS_HAVEBEENREAD,
		OBD_READY,
		READ_CANCEL,
		READ_STOP,
		READ_SENSORS,
		READ_DTCSMIL,
		READ_DTCSMIL_WHILEINITIALIZING,
		PROCESSED_DTCSMIL,
		/// <summary>
		/// The three trouble-code read stages are consecutive values, 27 to 29, and only the 0A one
		/// has a completion member of its own on the next line.
		/// </summary>
		READ_TROUBLESCODES03,
		READ_TROUBLESCODES07,
		READ_TROUBLESCODES0A,
		READ_TROUBLESCODES_0A_READCOMPLETE,
		READ_TROUBLESCODESREADCOMPLETE,
		READ_TROUBLESCODESREADCOMPLETE_CAN,
		READ_QUERY_O2TIDS,		
		READ_TIDS_0x20,
		READ_TIDS_0x40,
		READ_TIDS_0x60,
		READ_O2SENSORLOCATION,
		READ_O2SENSORS,
		READ_O2SENSORSCOMPLETE,
		READ_OBDREQUIREMENTS,
		READ_ONBOARDMONITORINGTIDS_0x20,
		READ_ONBOARDMONITORINGTIDS_0x40,
		READ_ONBOARDMONITORINGTIDS_0x60,
		READ_ONBOARDMONITORINGTIDS_0x80,
		READ_ONBOARDMONITORINGTIDS_0xA0,
		READ_ONBOARDMONITORINGTIDS_0xC0,
		READ_ONBOARDMONITORING,
		READ_ONBOARDMONITORINGCOMPLETE,
		READ_ONBOARDSYSTEMTEST_0x20,
		READ_ONBOARDMONITORINGTESTS,		
		READ_ONBOARDMONITORINGTESTSCOMPLETE,		
		CLEAR_TROUBLECODES,
		OBD_TROUBLECODESCLEARED,
		READ_FREEZEFRAMEPIDS_0x20,
		READ_FREEZEFRAMEPIDS_0x40,
		READ_FREEZEFRAMEPIDS_0x60,
		READ_FREEZEFRAME,
		READ_FREEZEFRAMECOMPLETE,
		READ_INFOTYPES_0x20,
		READ_INFOTYPES_0x40,		
		READ_INFOTYPES,
		READ_INFOTYPESCOMPLETE,
		READ_TERMINAL,
		READ_TERMINALCOMPLETE,
		READ_WAKEUP,
		/// <summary>
		/// Baud-rate negotiation appears as two runs of members: a general one ending in
		/// BAUDCHANGECOMPLETED and one carrying the OBDPRO suffix. Each run is named from attempt,
		/// through waiting for an identity string, to a final OK.
		/// </summary>
		ATTEMPT_BAUDCHANGE,
		SET_BAUDRATETIMEOUT,
		WAIT_FOR_IDENTITY_STRING,
		WAIT_FOR_BAUDCHANGE_FINAL_OK,
		BAUDCHANGECOMPLETED,
		AUTODISCOVERY,
		AUTODISCOVERY_FOUND,
		AUTODISCOVERY_NOTFOUND,
		ATTEMPT_BAUDCHANGE_OBDPRO,
		BAUDCHANGE_OBDPRO_SEND_ATI,
		OBDPRO_WAIT_FOR_IDENTITY_STRING,
		WAIT_FOR_BAUDCHANGE_OBDPRO_OK,
		SET_ELMSPACES_OFF,
		SET_ELMSPACES_OFF_COMPLETED,
		READ_ECUINFORMATION,
		READ_ECUINFORMATION_COMPLETED,
		SET_CANRECEIVEADDRESS,
		SET_CANRECEIVEADDRESS_COMPLETED,
		SET_NON_CANRECEIVEADDRESS,
		SET_NON_CANRECEIVEADDRESS_COMPLETED,
		/// <summary>
		/// The _NULL variants are separate from the plain receive-address members, and each has its
		/// own _COMPLETED partner. This lets a sending stage and its completion be told apart for
		/// the CAN and non-CAN cases alike.
		/// </summary>
		SET_CANRECEIVEADDRESS_NULL,
		SET_CANRECEIVEADDRESS_NULL_COMPLETED,
		SET_NON_CANRECEIVEADDRESS_NULL,
		SET_NON_CANRECEIVEADDRESS_NULL_COMPLETED,
		READ_OBDLINK_STI,
		READ_DEVICE_IDENTIFIER,
		START_KEEP_ALIVE,
		KEEP_ALIVE,
		END_KEEP_ALIVE,
		/// <summary>
		/// Last of the 96 members, so its value is 95; a member appended after it would take 96
		/// without renumbering anything earlier.
		/// </summary>
		RESET,
	};

    /// <summary>
    /// One member per sensor slot, named x01 through xA2, with SENSORMAX last. Numbering starts at
    /// 0, so each member's integer value is one less than the hex number in its name. For example,
    /// (int)Sensor.x0C is 11, not 12, and (int)Sensor.xA2 is 161.
    /// </summary>
    public enum Sensor
    {
		x01,
		x02,
		x03,
		x04,
		x05,
		x06,
		x07,
		x08,
		x09,
		x0A,
		x0B,
		x0C,
		x0D,
		x0E,
		x0F,
		x10,
		x11,
		x12,
		x13,
		x14,
		x15,
		x16,
		x17,
		x18,
		x19,
		x1A,
		x1B,
		x1C,
		x1D,
		x1E,
		x1F,
		x20,
		x21,
		x22,
		x23,
		x24,
		x25,
		x26,
		x27,
		x28,
		x29,
		x2A,
		x2B,
		x2C,
		x2D,
		x2E,
		x2F,
		x30,
		x31,
		x32,
		x33,
		x34,
		x35,
		x36,
		x37,
		x38,
		x39,
		x3A,
		x3B,
		x3C,
		x3D,
		x3E,
		x3F,
		x40,
		x41,
		x42,
		x43,
		x44,
		x45,
		x46,
		x47,
		x48,
		x49,
		x4A,
		x4B,
		x4C,
		x4D,
		x4E,
		x4F,
		x50,
		x51,
		x52,
		x53,
		x54,
		x55,
		x56,
		x57,
		x58,
		x59,
		x5A,
		x5B,
		x5C,
		x5D,
		x5E,
		x5F,
		x60,
		x61,
		x62,
		x63,
		x64,
		x65,
		x66,
		x67,
		x68,
		x69,
		x6A,
		x6B,
		x6C,
		x6D,
		x6E,
		x6F,
		x70,
		x71,
		x72,
		x73,
		x74,
		x75,
		x76,
		x77,
		x78,
		x79,
		x7A,
		x7B,
		x7C,
		x7D,
		x7E,
		x7F,
		x80,
		x81,
		x82,
		x83,
		x84,
		x85,
		x86,
		x87,
		x88,
		x89,
		x8A,
		x8B,
		x8C,
		x8D,
		x8E,
		x8F,
		x90,
		x91,
		x92,
		x93,
		x94,
		x95,
		x96,
		x97,
		x98,
		x99,
		x9A,
		x9B,
		x9C,
		x9D,
		/// <summary>
		/// Spelled with a capital X, unlike its neighbours; C# names are case-sensitive, so
		/// references must use X9E exactly. Its value, 157, still follows the
		/// one-less-than-the-name rule, since 0x9E is 158.
		/// </summary>
		X9E,
		x9F,
		xA0,
		xA1,
		xA2,
		/// <summary>
		/// Value 162, equal to the count of members before it, so an array of this length has
		/// exactly one slot per member, at indices 0 through 161.
		/// </summary>
		SENSORMAX
    };

	/// <summary>
	/// Any method taking (object, ConnectionStateEventArgs) and returning void can be attached to
	/// an event of this type, whatever the method is named.
	/// </summary>
	public delegate void ReadingReceivedHandler(object sender, ConnectionStateEventArgs e);

	/// <summary>
	/// Implicit values run Verbose=0 to Error=4, so a test such as level &gt;= LogLevel.Warning
	/// matches only Warning (3) and Error (4).
	/// </summary>
	public enum LogLevel
	{
		Verbose,
		Debug,
		Info,
		Warning,
		Error,
	}

	/// <summary>
	/// Every member has an explicit value, so 0 through 10 stay fixed even if members are
	/// reordered. An int converts by cast, for example (ObdProtocol)6 is Can11Bit500. A cast from
	/// an int outside 0-10 still succeeds in C# and yields an unnamed value, which Enum.IsDefined
	/// can detect.
	/// </summary>
	public enum ObdProtocol
	{
		Automatic = 0,
		J1850Pwm = 1,
		J1850Vpw = 2,
		Iso9141 = 3,
		Kwp5Baud = 4,
		KwpFast = 5,
		Can11Bit500 = 6,
		Can29Bit500 = 7,
		Can11Bit250 = 8,
		Can29Bit250 = 9,
		J1939 = 10,
	}

	/// <summary>
	/// Besides members named for link types such as Bluetooth, Wifi, Usb and Can, this enum also
	/// holds members named for reading categories, such as OnboardMonitoring and
	/// StoredTroubleCodes. None is 0 and is therefore the default.
	/// </summary>
	public enum ConnectionType
	{
		None,
		Bluetooth,
		BluetoothLe,
		Wifi,
		Usb,
		Serial,
		Demo,
		OnboardMonitoring,
		InfoTypes,
		OnboardMonitoringTests,
		StoredTroubleCodes,
		PendingTroubleCodes,
		Can,
	}

	/// <summary>
	/// Off is 0 and is therefore what an unassigned SwitchState holds.
	/// </summary>
	public enum SwitchState
	{
		Off,
		On,
	}

	/// <summary>
	/// Like the other field enums below, this has 33 members, Field0 through Field32, each with the
	/// value of the number in its name. For example, (int)DiagnosticField.Field7 is 7.
	/// </summary>
	public enum DiagnosticField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Same layout with Group names: Group0 is 0 and Group32 is 32, 33 members in all.
	/// </summary>
	public enum ParameterGroup
	{
		Group0,
		Group1,
		Group2,
		Group3,
		Group4,
		Group5,
		Group6,
		Group7,
		Group8,
		Group9,
		Group10,
		Group11,
		Group12,
		Group13,
		Group14,
		Group15,
		Group16,
		Group17,
		Group18,
		Group19,
		Group20,
		Group21,
		Group22,
		Group23,
		Group24,
		Group25,
		Group26,
		Group27,
		Group28,
		Group29,
		Group30,
		Group31,
		Group32,
	}

	/// <summary>
	/// Same 0-32 layout as DiagnosticField, but the enums are distinct types. A FreezeFrameField
	/// value therefore needs an explicit cast wherever another field enum is expected, even though
	/// the numbers match.
	/// </summary>
	public enum FreezeFrameField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Comparing a MonitorField with a member of another field enum needs both cast to int first,
	/// because C# defines == and &lt; only between values of the same enum type.
	/// </summary>
	public enum MonitorField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Field32 is the largest value, 32. A loop over every member can run from Field0 to Field32
	/// inclusive, or use Enum.GetValues to avoid hard-coding the bound.
	/// </summary>
	public enum TestResultField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Field0 is 0 and is therefore what an unassigned InfoTypeField holds, so it cannot be told
	/// apart from a deliberate Field0 by value alone.
	/// </summary>
	public enum InfoTypeField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// ToString() on a member returns its name, for example "Field12", while a cast to int gives
	/// 12; code that displays or stores these must pick one form consistently.
	/// </summary>
	public enum TroubleCodeField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Enum.Parse(typeof(EcuField), "Field5") returns Field5. An int outside 0-32 cast to EcuField
	/// gives an unnamed value rather than an error.
	/// </summary>
	public enum EcuField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Same 33-member, 0-32 layout; the names carry no information beyond their position.
	/// </summary>
	public enum O2SensorField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Same 0-32 layout. Appending Field33 would not change any existing value, whereas inserting a
	/// member earlier would.
	/// </summary>
	public enum SensorDataField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// Same 0-32 layout as the other field enums, independent of them as a type.
	/// </summary>
	public enum VoltageField
	{
		Field0,
		Field1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9,
		Field10,
		Field11,
		Field12,
		Field13,
		Field14,
		Field15,
		Field16,
		Field17,
		Field18,
		Field19,
		Field20,
		Field21,
		Field22,
		Field23,
		Field24,
		Field25,
		Field26,
		Field27,
		Field28,
		Field29,
		Field30,
		Field31,
		Field32,
	}

	/// <summary>
	/// The seven base members take implicit values None=0 through Fatal=6. The rest are aliases
	/// that reuse those numbers, for example Stage4 = High = Warning = 3. Because aliases share
	/// values, ToString() returns only one name for such a value, and a switch cannot hold separate
	/// case labels for two names of the same number. No alias maps to Error (4).
	/// </summary>
	public enum ErrorSeverity
	{
		None,
		Info,
		Notice,
		Warning,
		Error,
		Critical,
		Fatal,
		Low = Info,
		Medium = Notice,
		High = Warning,
		/// <summary>
		/// Stage1 is None (0), so Stage2 lands on 1 (Info) and Stage4 on 3; the Stage names then
		/// jump from 3 to Critical (5), skipping 4.
		/// </summary>
		Stage1 = None,
		Stage2 = Low,
		Stage3 = Medium,
		Stage4 = High,
		Stage5 = Critical,
		Stage6 = Fatal,
	}

	/// <summary>
	/// Implicit values Disconnected=0 through Faulted=5; Disconnected is the default for an
	/// unassigned field.
	/// </summary>
	public enum AdapterState
	{
		Disconnected,
		Connecting,
		Connected,
		Initializing,
		Ready,
		Faulted,
	}

	/// <summary>
	/// Stopped is 0, so an unassigned KeepAliveState reads as Stopped.
	/// </summary>
	public enum KeepAliveState
	{
		Stopped,
		Running,
	}

	/// <summary>
	/// These three delegates, like many below, tie a handler's parameter to the args class in the
	/// signature, not to what the delegate name suggests. StatusChangedHandler, for example,
	/// carries FuelEconomyArgs, and ErrorHandler carries InstantFuelArgs.
	/// </summary>
	public delegate void StatusChangedHandler(object sender, FuelEconomyArgs e);
	public delegate void DataChangedHandler(object sender, FuelFlowArgs e);
	public delegate void ErrorHandler(object sender, InstantFuelArgs e);

	//Connection to the adapter, whatever the transport
	public interface IObdConnection
	{
		/// <summary>
		/// Same delegate type as the reply events of IWifiConnection and IBluetoothConnection, so
		/// one handler taking MessageEventArgs3 fits all three.
		/// </summary>
		event DataReceivedHandler2 ReplyReceived;
		/// <summary>
		/// Its handler receives ResultEventArgs, whereas the Wi-Fi and Bluetooth interfaces use
		/// CompleteHandler (SocketEventArgs) and BluetoothLeConnectionHandler (ProfileEventArgs). A
		/// connection-change handler written for one interface does not fit the others.
		/// </summary>
		event BluetoothConnectionHandler ConnectionChanged;
		string DeviceName { get; set; }
		bool IsConnected { get; }
		Task ConnectAsync();
		void StartReceiving();
		void StopReceiving();
		void ResetAdapter();
		void ClearBuffer();
		/// <summary>
		/// Send takes object while SendCommand takes string, so Send accepts any payload type and
		/// leaves its interpretation to the implementing class.
		/// </summary>
		void Send(object data);
		void SendCommand(string command);
	}

	//Interface For TCP Communication
	public interface IWifiConnection
	{
		event DataReceivedHandler2 ReplyReceived;
		event CompleteHandler ConnectionChanged;
		/// <summary>
		/// IpAddress and Port are get-only, so the target endpoint has to be set by the
		/// implementing class; this interface offers no way to change it.
		/// </summary>
		IPAddress IpAddress { get; }
		int Port { get; }
		bool IsSocketConnected { get; }
		/// <summary>
		/// Only this interface and IObdConnection connect through a Task; the Bluetooth interface
		/// below connects through a void method.
		/// </summary>
		Task ConnectSocketAsync();
		void OpenStream();
		void CloseStream();
		void ClearSocketBuffer();
		void FlushSocket();
		void SendOverSocket(object data);
		void SendSocketCommand(string command);
	}

	//Interface For Bluetooth Adapter
	public interface IBluetoothConnection
	{
		/// <summary>
		/// Named BluetoothReplyReceived rather than ReplyReceived. A class implementing both this
		/// and IObdConnection can therefore expose two separate reply events without explicit
		/// interface implementation.
		/// </summary>
		event DataReceivedHandler2 BluetoothReplyReceived;
		event BluetoothLeConnectionHandler BluetoothConnectionChanged;
		/// <summary>
		/// Likewise distinct from IObdConnection.DeviceName, so one class can keep the two names
		/// separately.
		/// </summary>
		string BluetoothDeviceName { get; set; }
		bool IsBluetoothConnected { get; }
		/// <summary>
		/// Returns void, unlike ConnectAsync and ConnectSocketAsync, so callers cannot await
		/// completion through this interface.
		/// </summary>
		void ConnectBluetooth();
		void SendBluetoothCommand(string command);
		void DisconnectBluetooth();
		void InitializeBluetooth();
		void ResetBluetooth();
		void FlushBluetooth();
	}

	/// <summary>
	/// Each delegate from here on returns void and takes (object sender, args), the usual .NET
	/// event shape. The args type alone decides which methods can be attached.
	/// </summary>
	public delegate void AirDensityHandler(object sender, AirDensityEventArgs e);
	public delegate void DtcMilSensorHandler(object sender, ProtocolEventArgs e);
	/// <summary>
	/// Carries MessageEventArgs, while AsciiResponseHandler and DataReceivedHandler2 below carry
	/// MessageEventArgs2 and MessageEventArgs3. The three are not interchangeable.
	/// </summary>
	public delegate void DataReceivedHandler(object sender, MessageEventArgs e);
	public delegate void AlertHandler(object sender, FuelEconomyEventArgs e);
	public delegate void MessageCountVinSensorHandler(object sender, ValueSensor e);
	public delegate void ObdDelegateSeven(object sender, PackedSensor e);
	public delegate void MessageCountCalIDSensorHandler(object sender, IndexedSensor e);
	public delegate void CalibrationIdentificationsSensorHandler(object sender, HexDataResponse e);
	public delegate void MessageCountCVNSensorHandler(object sender, BlockCountResponse e);
	public delegate void CalibrationVerificationNumberSensorHandler(object sender, DecimalDataResponse e);
	public delegate void DisconnectedHandler(object sender, StatusResponse e);
	public delegate void DataHandler(object sender, DeviceInfoResponse e);
	/// <summary>
	/// ErrorHandler, ErrorHandler2 and ErrorHandler3 are three unrelated types, taking
	/// InstantFuelArgs, SensorTextEventArgs and SparkAdvanceSensor.
	/// </summary>
	public delegate void ErrorHandler2(object sender, SensorTextEventArgs e);
	public delegate void CalibrationIdentificationsCanSensorHandler(object sender, SensorRecordEventArgs e);
	public delegate void CalibrationVerificationNumberCanSensorHandler(object sender, SensorBatchEventArgs e);
	public delegate void AsciiResponseHandler(object sender, MessageEventArgs2 e);
	public delegate void HexResponseHandler(object sender, ResponseEventArgs e);
	public delegate void ResponseHandler(object sender, StatusEventArgs e);
	public delegate void OBDMIDSensorHandler(object sender, FrameParsedEventArgs e);
	public delegate void ConnectHandler(object sender, ObdModeEventArgs e);
	public delegate void DataReceivedHandler2(object sender, MessageEventArgs3 e);
	public delegate void BluetoothConnectionHandler(object sender, ResultEventArgs e);
	public delegate void CompleteHandler(object sender, SocketEventArgs e);
	public delegate void BluetoothLeConnectionHandler(object sender, ProfileEventArgs e);
	/// <summary>
	/// Despite its name, ResetHandler's argument type is SampleRate.
	/// </summary>
	public delegate void ResetHandler(object sender, SampleRate e);
	public delegate void ConnectionChangedHandler(object sender, TroubleCodeReading e);
	public delegate void DataReceivedHandler3(object sender, FuelSystemReading e);
	public delegate void CalculatedLoadSensorHandler(object sender, PercentReading e);
	public delegate void EngineTemperatureSensorHandler(object sender, TemperatureReading e);
	public delegate void ResponseParsedHandler(object sender, ShortTermTrimReading e);
	public delegate void LongTermFuelTrimBank1SensorHandler(object sender, LongTermTrimReading e);
	public delegate void ShortTermFuelTrimBank2SensorHandler(object sender, ShortTermFuelTrim e);
	public delegate void LongTermFuelTrimBank2SensorHandler(object sender, LongTermFuelTrim e);
	public delegate void FuelPressureSensorHandler(object sender, FuelPressure e);
	public delegate void IntakeManifoldPressureSensorHandler(object sender, ManifoldPressure e);
	public delegate void DataReceivedHandler4(object sender, EngineRpm e);
	public delegate void StatusChangedHandler2(object sender, SpeedSensor e);
	public delegate void ErrorHandler3(object sender, SparkAdvanceSensor e);
	public delegate void AirIntakeTemperatureSensorHandler(object sender, TemperatureSensor e);
	public delegate void ConnectedHandler(object sender, PressureSensor e);
	public delegate void AbsoluteThrottlePositionSensorHandler(object sender, PercentSensor e);
	public delegate void MessageHandler(object sender, FlagsReading e);
	public delegate void OxygenSensorsLocation13SensorHandler(object sender, PidSupportReading e);
	public delegate void O2SensorHandler(object sender, OxygenSensorReading e);
	public delegate void ObdRequirementsHandler(object sender, FuelTypeReading e);
	public delegate void AuxiliaryInputStatusHandler(object sender, StateReading e);
	public delegate void OxygenSensorsLocation1DSensorHandler(object sender, ReadinessReading e);
	public delegate void ConnectionHandler(object sender, DurationReading e);
	public delegate void DistanceTravelledOnMilHandler(object sender, SpeedReading e);
	public delegate void FuelPressureRelativeSensorHandler(object sender, PressureReading e);
	public delegate void FuelRailPressureWideRangeSensorHandler(object sender, PressureReading2 e);
	/// <summary>
	/// Carries DualWordReading; handlers are matched by this type, not by the Complete in the name.
	/// </summary>
	public delegate void CompleteHandler2(object sender, DualWordReading e);
	public delegate void CancelHandler(object sender, PercentReading2 e);
	public delegate void EgrErrorSensorHandler(object sender, TrimReading e);
	public delegate void CommandedEvaporativePurgeSensorHandler(object sender, LoadReading e);
	public delegate void DataReceivedHandler5(object sender, PercentageReading e);
	public delegate void ConnectionChangedHandler2(object sender, IntegerReading e);
	public delegate void DistanceSinceDtcsClearedSensorHandler(object sender, DistanceReading e);
	public delegate void EvapSystemVapourPressureSensorHandler(object sender, FuelPressureReading e);
	public delegate void BarometricPressureSensorHandler(object sender, ManifoldPressureReading e);
	public delegate void CommandCompletedHandler(object sender, ExtendedReading e);
	public delegate void CatalystTemperatureSensorHandler(object sender, TemperatureSensor2 e);
	public delegate void ControlModuleVoltageSensorHandler(object sender, VoltageSensor e);
	public delegate void AbsoluteLoadValueSensorHandler(object sender, PercentSensor2 e);
	public delegate void CommandedEquivalenceRatioSensorHandler(object sender, PressureSensor2 e);
	public delegate void DataReceivedHandler6(object sender, ThrottleSensor e);
	public delegate void AmbientAirTemperatureSensorHandler(object sender, TemperatureReading2 e);
	public delegate void AbsoluteThrottlePositionBSensorHandler(object sender, PercentSensorReading e);
	public delegate void AbsoluteThrottlePositionCSensorHandler(object sender, ScaledPercentReading e);
	public delegate void AcceleratorPedalPositionDSensorHandler(object sender, ByteRatioReading e);
	public delegate void AcceleratorPedalPositionESensorHandler(object sender, LevelPercentReading e);
	public delegate void AcceleratorPedalPositionFSensorHandler(object sender, PercentageGauge e);
	/// <summary>
	/// CommandSentHandler and CommandSentHandler2 take PercentReading3 and PercentReading4
	/// respectively, so a method written for one cannot subscribe to the other.
	/// </summary>
	public delegate void CommandSentHandler(object sender, PercentReading3 e);
	public delegate void DeviceFoundHandler(object sender, DurationReading2 e);
	public delegate void ShutdownRequestedHandler(object sender, ClockReading e);
	public delegate void FrameReceivedHandler(object sender, ScaledReading e);
	public delegate void ConnectedHandler2(object sender, WordReading e);
	public delegate void DisconnectedHandler2(object sender, StatusReading e);
	public delegate void AlcoholFuelPercentageSensorHandler(object sender, LevelReading e);
	public delegate void AbsoluteEvapSystemVaporPressureSensorHandler(object sender, PressureReading3 e);
	public delegate void EvapSystemVaporPressureWideRangeSensorHandler(object sender, SignedReading e);
	public delegate void ResponseReceivedHandler(object sender, OffsetReading e);
	public delegate void LongTermSecondaryFuelTrimBank1SensorHandler(object sender, FuelTrimShortB1 e);
	public delegate void ShortTermSecondaryFuelTrimBank2SensorHandler(object sender, FuelTrimLongB1 e);
	public delegate void CompletedHandler(object sender, FuelTrimShortB2 e);
	public delegate void AbsoluteFuelRailPressureSensorHandler(object sender, FuelPressureSensor e);
	public delegate void DataReceivedHandler7(object sender, ThrottlePositionSensor e);
	public delegate void ErrorOccurredHandler(object sender, EngineLoadSensor e);
	public delegate void EngineOilTemperatureSensorHandler(object sender, AirTemperatureSensor e);
	public delegate void FuelInjectionTimingSensorHandler(object sender, FuelRailPressureSensor e);
	public delegate void EngineFuelRateSensorHandler(object sender, FuelConsumption e);
	public delegate void EmissionRequirementsSensorHandler(object sender, StatusReading2 e);
	public delegate void DriverRequestedEngineTorqueSensorHandler(object sender, TemperatureReading3 e);
	public delegate void ActualEngineTorqueSensorHandler(object sender, IntakeTemperatureReading e);
	public delegate void DeviceDetectedHandler(object sender, EngineReferenceTorqueReading e);
	public delegate void EngineTorqueDataSensorHandler(object sender, SensorValueSet e);
	public delegate void AuxiliaryInputsOutputsSensorHandler(object sender, FlagsStatusResponse e);
	public delegate void MassAirFlowSensorHandler(object sender, DualUnitReadingResponse e);
	public delegate void EngineCoolantTemperatureSensorHandler(object sender, DualTemperatureResponse e);
	public delegate void ConnectionOpenedHandler(object sender, MultiTemperatureResponse e);
	public delegate void CommandedEGRandEGRErrorSensorHandler(object sender, PercentageFlagsResponse e);
	public delegate void ExhaustGasRecirculationTemperatureSensorHandler(object sender, TemperatureReading4 e);
	/// <summary>
	/// Second CommandSent delegate, bound to PercentReading4.
	/// </summary>
	public delegate void CommandSentHandler2(object sender, PercentReading4 e);
	public delegate void FuelPressureControlSensorHandler(object sender, ObdDataFrameA e);
	public delegate void BoostPressureControlSensorHandler(object sender, ObdDataFrameB e);
	public delegate void DeviceFoundHandler2(object sender, PercentPidReading e);
	public delegate void Channel1Handler(object sender, TemperaturePidReading e);
	public delegate void Channel2Handler(object sender, ScaledWidePidReading e);
	public delegate void Channel3Handler(object sender, ScaledWidePidReadingAlt e);
	public delegate void Channel4Handler(object sender, PressureFrame e);
	public delegate void Channel5Handler(object sender, RailPressureFrame e);
	public delegate void Channel6Handler(object sender, QuadValueFrame e);
	public delegate void Channel7Handler(object sender, EngineRuntimeFrame e);
	public delegate void Channel8Handler(object sender, SensorReadingFrame e);
	public delegate void Channel9Handler(object sender, StatusMessage e);
	public delegate void Channel10Handler(object sender, EngineDataMessage e);
	public delegate void ErrorRaisedHandler(object sender, VoltageReading e);
	public delegate void ConnectionOpenedHandler2(object sender, PressureReading5 e);
	public delegate void ConnectionClosedHandler(object sender, TemperatureReading5 e);
	public delegate void HighVoltageSwitchTimeSensorHandler(object sender, RatioReading e);
	/// <summary>
	/// The RichToLean, LeanToRich, MinimumSensorVoltage, DisconnectedHandler3, ObdDelegateOne and
	/// ObdDelegateTwo delegates each take a different Packed reading type. Each needs its own
	/// handler signature.
	/// </summary>
	public delegate void RichToLeanSwitchTimeSensorHandler(object sender, PackedReading004 e);
	public delegate void LeanToRichSwitchTimeSensorHandler(object sender, PackedReadingSecond004 e);
	public delegate void MinimumSensorVoltageSensorHandler(object sender, PackedReading005 e);
	public delegate void DisconnectedHandler3(object sender, PackedReadingSecond005 e);
	public delegate void ObdDelegateOne(object sender, PackedReading04 e);
	public delegate void ObdDelegateTwo(object sender, PackedReadingSecond04 e);
	/// <summary>
	/// Carries ReadingEventArgs, unlike ObdDelegateOne and ObdDelegateTwo above, which take packed
	/// reading types.
	/// </summary>
	public delegate void ObdDelegateThree(object sender, ReadingEventArgs e);
	public delegate void O2TidSensorHandler(object sender, PidDataEventArgs e);
	public delegate void ProgressHandler(object sender, SensorDataEventArgs e);
	/// <summary>
	/// Same signature as DataReceivedHandler2 but a distinct type. A method group converts to
	/// either, but an instance of one cannot be assigned to a variable of the other without
	/// wrapping it.
	/// </summary>
	public delegate void ObdDataHandler(object sender, MessageEventArgs3 e);
}
