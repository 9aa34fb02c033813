/*
 * Holds the per-connection state of ObdEventHub: the transport object, PID and parameter
 * collections, status flags, a large set of handler delegate fields, and the properties that
 * expose them. Transport-dependent properties check at runtime which connection interface the
 * transport implements and then cast it to a concrete connection class, so the first matching
 * interface decides which branch is used. PID support queries all look an id up in pidList and
 * treat a null list as "not supported". Setting ReceiveBuffer is the one property here with side
 * effects: it stores the buffer, clears hasFault and then runs UpdateSelectedPids. The static
 * fields and properties are shared by every instance.
 */
using System;
using System.Collections;
using System.Net;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// Being a const, this value is copied into any code that references it, and internal
		/// access limits those references to the same assembly.
		/// </summary>
		internal const string InterpreterName = "Contoso - OBDInterpreter";

		private SwitchState connectionInfo;

		/// <summary>
		/// Typed as object, so every transport-dependent property below has to test it against
		/// IObdConnection, IWifiConnection or IBluetoothConnection. A null value, or one that
		/// implements none of them, makes those properties return their fallback values and ignore
		/// writes.
		/// </summary>
		private object transport;

		private Queue responseQueue;

		/// <summary>
		/// Twenty-two rawFrame/flagBits uint pairs, numbered 01 through 22. Each rawFrame field is
		/// paired with the flagBits field of the same number.
		/// </summary>
		private uint rawFrame01;

		private uint flagBits01;

		private uint rawFrame02;

		private uint flagBits02;

		private uint rawFrame03;

		private uint flagBits03;

		private uint rawFrame04;

		private uint flagBits04;

		private uint rawFrame05;

		private uint flagBits05;

		private uint rawFrame06;

		private uint flagBits06;

		private uint rawFrame07;

		private uint flagBits07;

		private uint rawFrame08;

		private uint flagBits08;

		private uint rawFrame09;

		private uint flagBits09;

		private uint rawFrame10;

		private uint flagBits10;

		private uint rawFrame11;

		private uint flagBits11;

		private uint rawFrame12;

		private uint flagBits12;

		private uint rawFrame13;

		private uint flagBits13;

		private uint rawFrame14;

		private uint flagBits14;

		private uint rawFrame15;

		private uint flagBits15;

		private uint rawFrame16;

		private uint flagBits16;

		private uint rawFrame17;

		private uint flagBits17;

		private uint rawFrame18;

		private uint flagBits18;

		private uint rawFrame19;

		private uint flagBits19;

		private uint rawFrame20;

		private uint flagBits20;

		private uint rawFrame21;

		private uint flagBits21;

		private uint rawFrame22;

		private uint flagBits22;

		/// <summary>
		/// Exposed read-only through Mode, so outside code cannot change the current mode through
		/// this class's properties.
		/// </summary>
		private OBDMode currentMode;

		/// <summary>
		/// Exposed read-only as ErrorMessage.
		/// </summary>
		private string requirementsText;

		private bool isBusy;

		private ObdMessageTable pidNames;

		/// <summary>
		/// Backs ActiveSession and is the lookup table for SupportsPid and the HasPidRange
		/// properties. While it is null, every one of those queries returns false.
		/// </summary>
		private PidDefinitionCollection pidList;

		private PidDefinitionCollection parameterList;

		private PidDefinitionCollection replySession;

		private PidDefinitionList freezeFramePidList;

		private PidDefinitionList freezeFrameList;

		private ParameterDescriptorCollection onboardMonitorTidList;

		private ParameterDescriptorCollection dtcRegistry;

		private ParameterDescriptorCollection onboardMonitoringList;

		private ParameterDescriptorCollection obdFilter;

		private PidDescriptionTable codeTable;

		private ObdParameterCollection codeStore;

		private ObdParameterCollection dataItems;

		private ParameterTables deviceTable;

		private CommandCollection deviceConnection;

		private InfoTypeCollection codeList;

		private InfoTypeCollection headerItems;

		private StatusTable paramNames;

		private MonitorStatus currentFrame;

		/// <summary>
		/// Backs PidList. HasAnyPendingRequest and TotalDataLength iterate over it and treat null
		/// the same as an empty list.
		/// </summary>
		private ReadingCollection commandState;

		private bool hasPendingInit;

		private bool isCancelRequested;

		private bool linkEstablished;

		private bool linkRequested;

		private bool infoTypesSupported;

		private bool isActive;

		private bool canProtocol;

		private int frameIndex;

		private int freezeCursor;

		private int codeIndex;

		/// <summary>
		/// Backs Address, whose setter trims the value before storing it.
		/// </summary>
		private string statusMessage;

		private DateTime lastCommandTime;

		private bool hasDtcs;

		/// <summary>
		/// Exposed read-only as ResponseText.
		/// </summary>
		private string voltageText;

		private bool hasErrors;

		private bool hasWarnings;

		/// <summary>
		/// Backing store for IsRunning.
		/// </summary>
		private bool isActive2;

		/// <summary>
		/// A public field that is also wrapped by the Protocol property, so it can be changed
		/// either way. ProtocolName derives its text from this field on every read.
		/// </summary>
		public ObdProtocol AdapterVersion;

		/// <summary>
		/// Exposed read-only as Options.
		/// </summary>
		private ConnectionType headerMode;

		private ObdNameTable nameTable;

		private bool hasQueuedCompletion;

		/// <summary>
		/// Written only through the write-only ReceiveBuffer property, which also clears hasFault
		/// and calls UpdateSelectedPids.
		/// </summary>
		private byte[] responseBuffer;

		/// <summary>
		/// Returned as-is by ProtocolText. This is separate from ProtocolName, which is computed
		/// from AdapterVersion.
		/// </summary>
		private string protocolName;

		private int frameOffset;

		private byte modeIndex;

		private CodeLabelList modeTable;

		/// <summary>
		/// Static, so one value is shared by all instances. It is exposed read-only through
		/// StartTime.
		/// </summary>
		private static DateTime lastResetTime;

		/// <summary>
		/// Static and shared across instances; exposed read-only through ElapsedTime.
		/// </summary>
		private static double elapsedSeconds;

		private static bool isDebug;

		private int parameterCount;

		/// <summary>
		/// IsQueueEmpty reports only whether this list exists, and QueueCount reads its Count
		/// directly. Callers therefore need the list to be non-null before reading QueueCount, or
		/// the read throws NullReferenceException.
		/// </summary>
		private ArrayList distinctIds;

		private ArrayList canReceiveAddresses;

		private bool isResponseValid;

		private int responseCount;

		/// <summary>
		/// Exposed read-only as Label.
		/// </summary>
		private string obdLinkInfo;

		private bool hasSti;

		private bool hasEndOfData;

		/// <summary>
		/// Cleared each time ReceiveBuffer is assigned, before UpdateSelectedPids runs.
		/// </summary>
		internal bool hasFault;

		internal System.Timers.Timer timer;

		/// <summary>
		/// Exposed read-only through Logger. It has the same type as headerMode, which backs
		/// Options.
		/// </summary>
		internal ConnectionType logger;

		/// <summary>
		/// Assigned from outside through SyncContext and null until then.
		/// </summary>
		private SynchronizationContext syncContext;

		/// <summary>
		/// Static and shared by all instances through ScaleFactor. Like offset, it reads 0.0 until
		/// someone sets it.
		/// </summary>
		private static double scaleFactor;

		private static double offset;

		/// <summary>
		/// A public static field that is also wrapped by the Shared property, so both paths read
		/// and write the same value.
		/// </summary>
		public static KeepAliveState SharedState;

		private AdapterState fuelMode;

		/// <summary>
		/// From here on, each field holds the invocation list for one handler delegate type. Each
		/// stays null until a handler is attached.
		/// </summary>
		private BluetoothConnectionHandler bluetoothConnection;

		private BluetoothLeConnectionHandler bluetoothLeConnection;

		private DataReceivedHandler2 errorRaised;

		private ConnectHandler connectionOpened;

		private AsciiResponseHandler asciiResponse;

		private HexResponseHandler hexResponse;

		private ResponseHandler protocolFailure;

		private ObdDataHandler dataReceivedHandler;

		private CompleteHandler operationCompleted;

		private ResetHandler resetRequested;

		private ConnectionChangedHandler connectionChangedHandler;

		private DataReceivedHandler3 dataReceivedHandler2;

		private CalculatedLoadSensorHandler calculatedLoadSensor;

		private EngineTemperatureSensorHandler engineTemperatureSensor;

		private ResponseParsedHandler responseParsedHandler;

		private LongTermFuelTrimBank1SensorHandler longTermFuelTrimBank1Sensor;

		private ShortTermFuelTrimBank2SensorHandler shortTermFuelTrimBank2Sensor;

		private LongTermFuelTrimBank2SensorHandler longTermFuelTrimBank2Sensor;

		private FuelPressureSensorHandler fuelPressureSensor;

		private IntakeManifoldPressureSensorHandler intakeManifoldPressureSensor;

		private DataReceivedHandler4 dataReceived;

		private StatusChangedHandler2 statusChanged;

		private ErrorHandler3 errorOccurred;

		private AirIntakeTemperatureSensorHandler airIntakeTemperatureSensor;

		private ConnectedHandler connected;

		private AbsoluteThrottlePositionSensorHandler absoluteThrottlePositionSensor;

		private MessageHandler messageReceived;

		private OxygenSensorsLocation13SensorHandler oxygenSensorsLocation13Sensor;

		private O2SensorHandler o2Sensor;

		private ObdRequirementsHandler obdRequirements;

		private AuxiliaryInputStatusHandler auxiliaryInputStatus;

		private OxygenSensorsLocation1DSensorHandler oxygenSensorsLocation1DSensor;

		private ConnectionHandler connectionHandler;

		private DistanceTravelledOnMilHandler distanceTravelledOnMil;

		private FuelPressureRelativeSensorHandler fuelPressureRelativeSensor;

		private FuelRailPressureWideRangeSensorHandler fuelRailPressureWideRangeSensor;

		private CompleteHandler2 completeHandler;

		private CancelHandler cancelHandler;

		private EgrErrorSensorHandler egrErrorSensor;

		private CommandedEvaporativePurgeSensorHandler commandedEvaporativePurgeSensor;

		private DataReceivedHandler5 dataReceivedHandler3;

		private ConnectionChangedHandler2 connectionChangedHandler2;

		private DistanceSinceDtcsClearedSensorHandler distanceSinceDtcsClearedSensor;

		private EvapSystemVapourPressureSensorHandler evapSystemVapourPressureSensor;

		private BarometricPressureSensorHandler barometricPressureSensor;

		private CommandCompletedHandler commandCompletedHandler;

		private CatalystTemperatureSensorHandler catalystTemperatureSensor;

		private ControlModuleVoltageSensorHandler controlModuleVoltageSensor;

		private AbsoluteLoadValueSensorHandler absoluteLoadValueSensor;

		private CommandedEquivalenceRatioSensorHandler commandedEquivalenceRatioSensor;

		private DataReceivedHandler6 dataReceived2;

		private AmbientAirTemperatureSensorHandler ambientAirTemperatureSensor;

		private AbsoluteThrottlePositionBSensorHandler absoluteThrottlePositionBSensor;

		private AbsoluteThrottlePositionCSensorHandler absoluteThrottlePositionCSensor;

		private AcceleratorPedalPositionDSensorHandler acceleratorPedalPositionDSensor;

		private AcceleratorPedalPositionESensorHandler acceleratorPedalPositionESensor;

		private AcceleratorPedalPositionFSensorHandler acceleratorPedalPositionFSensor;

		private CommandSentHandler commandSent;

		private DeviceFoundHandler deviceFound;

		private ShutdownRequestedHandler shutdownRequested;

		private FrameReceivedHandler frameReceived;

		private ConnectedHandler2 connected2;

		private DisconnectedHandler2 disconnected;

		private AlcoholFuelPercentageSensorHandler alcoholFuelPercentageSensor;

		private AbsoluteEvapSystemVaporPressureSensorHandler absoluteEvapSystemVaporPressureSensor;

		private EvapSystemVaporPressureWideRangeSensorHandler evapSystemVaporPressureWideRangeSensor;

		private ResponseReceivedHandler responseReceived;

		private LongTermSecondaryFuelTrimBank1SensorHandler longTermSecondaryFuelTrimBank1Sensor;

		private ShortTermSecondaryFuelTrimBank2SensorHandler shortTermSecondaryFuelTrimBank2Sensor;

		private CompletedHandler completed;

		private AbsoluteFuelRailPressureSensorHandler absoluteFuelRailPressureSensor;

		private DataReceivedHandler7 dataReceived3;

		private ErrorOccurredHandler errorOccurred2;

		private EngineOilTemperatureSensorHandler engineOilTemperatureSensor;

		private FuelInjectionTimingSensorHandler fuelInjectionTimingSensor;

		private EmissionRequirementsSensorHandler emissionRequirementsSensor;

		private DriverRequestedEngineTorqueSensorHandler driverRequestedEngineTorqueSensor;

		private ActualEngineTorqueSensorHandler actualEngineTorqueSensor;

		private DeviceDetectedHandler deviceDetected;

		private EngineTorqueDataSensorHandler engineTorqueDataSensor;

		private AuxiliaryInputsOutputsSensorHandler auxiliaryInputsOutputsSensor;

		private MassAirFlowSensorHandler massAirFlowSensor;

		private EngineCoolantTemperatureSensorHandler engineCoolantTemperatureSensor;

		private ConnectionOpenedHandler connectionOpenedHandler;

		private CommandedEGRandEGRErrorSensorHandler commandedEGRandEGRErrorSensor;

		private ExhaustGasRecirculationTemperatureSensorHandler exhaustGasRecirculationTemperatureSensor;

		private CommandSentHandler2 commandSentHandler;

		private FuelPressureControlSensorHandler fuelPressureControlSensor;

		private BoostPressureControlSensorHandler boostPressureControlSensor;

		private DeviceFoundHandler2 deviceFoundHandler;

		/// <summary>
		/// Ten per-channel handler fields, numbered 1 through 10, each with its own delegate type.
		/// </summary>
		private Channel1Handler channel1Handlers;

		private Channel2Handler channel2Handlers;

		private Channel3Handler channel3Handlers;

		private Channel4Handler channel4Handlers;

		private Channel5Handler channel5Handlers;

		private Channel6Handler channel6Handlers;

		private Channel7Handler channel7Handlers;

		private Channel8Handler channel8Handlers;

		private Channel9Handler channel9Handlers;

		private Channel10Handler channel10Handlers;

		private DtcMilSensorHandler dtcMilSensor;

		private DataReceivedHandler dataReceived4;

		private ErrorRaisedHandler errorRaised2;

		private ConnectionOpenedHandler2 connectionOpened2;

		private ConnectionClosedHandler connectionClosed;

		private HighVoltageSwitchTimeSensorHandler highVoltageSwitchTimeSensor;

		private RichToLeanSwitchTimeSensorHandler richToLeanSwitchTimeSensor;

		private LeanToRichSwitchTimeSensorHandler leanToRichSwitchTimeSensor;

		private MinimumSensorVoltageSensorHandler minimumSensorVoltageSensor;

		private DisconnectedHandler3 disconnected2;

		private ObdDelegateOne firstHandler;

		private ObdDelegateTwo secondHandler;

		private ObdDelegateThree thirdHandler;

		private O2TidSensorHandler fourthHandler;

		private ReadingReceivedHandler clearTroubleCodes;

		private MessageCountVinSensorHandler messageCountVinSensor;

		private ObdDelegateSeven seventhHandler;

		private MessageCountCalIDSensorHandler eighthHandler;

		private CalibrationIdentificationsSensorHandler calibrationIdentificationsSensor;

		private MessageCountCVNSensorHandler messageCountCVNSensor;

		private CalibrationVerificationNumberSensorHandler calibrationVerificationNumberSensor;

		private DisconnectedHandler disconnectedHandler;

		private DataHandler dataHandler;

		private ErrorHandler2 errorHandler;

		private CalibrationIdentificationsCanSensorHandler calibrationIdentificationsCanSensor;

		private CalibrationVerificationNumberCanSensorHandler calibrationVerificationNumberCanSensor;

		private OBDMIDSensorHandler obdmidSensor;

		private ProgressHandler progressHandler;

		private AlertHandler alertHandler;

		private DataChangedHandler closedHandler;

		private EngineFuelRateSensorHandler engineFuelRateSensor;

		private StatusChangedHandler fuelConsumption5eEngineRate;

		/// <summary>
		/// Plain wrapper over isActive2 with no side effects.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				return this.isActive2;
			}
			set
			{
				this.isActive2 = value;
			}
		}

		public object Transport
		{
			get
			{
				return this.transport;
			}
			set
			{
				this.transport = value;
			}
		}

		/// <summary>
		/// The checks run in order and the first match wins, so a transport implementing both
		/// IObdConnection and IWifiConnection reports the Bluetooth-class state. Each branch casts
		/// to a concrete class, so a transport that matches an interface must also be that class or
		/// the cast throws InvalidCastException. A null transport falls through every check and
		/// returns false.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				IObdConnection obdConnection = this.transport as IObdConnection;
				if (obdConnection != null)
				{
					return ((ObdBluetoothConnection)this.transport).IsConnected;
				}
				if (this.transport is IWifiConnection)
				{
					return ((ObdWifiReceiver)this.transport).IsSocketConnected;
				}
				if (this.transport is IBluetoothConnection)
				{
					return ((ObdConnection)this.transport).IsBluetoothConnected;
				}
				return false;
			}
		}

		/// <summary>
		/// The setter calls Trim, so assigning null throws; for example, " abc " is stored as
		/// "abc".
		/// </summary>
		public string Address
		{
			get
			{
				return this.statusMessage;
			}
			set
			{
				this.statusMessage = value.Trim();
			}
		}

		public ConnectionType Options
		{
			get
			{
				return this.headerMode;
			}
		}

		public SwitchState ConnectionInfo
		{
			get
			{
				return this.connectionInfo;
			}
			set
			{
				this.connectionInfo = value;
			}
		}

		public PidDefinitionCollection ActiveSession
		{
			get
			{
				return this.pidList;
			}
			set
			{
				this.pidList = value;
			}
		}

		public string Host
		{
			get
			{
				return this.lastReply;
			}
		}

		public string Port
		{
			get
			{
				return this.deviceModel;
			}
		}

		public string Label
		{
			get
			{
				return this.obdLinkInfo;
			}
		}

		/// <summary>
		/// Recomputed from AdapterVersion by GetProtocolName on every read, whereas ProtocolText
		/// returns the stored protocolName string.
		/// </summary>
		public string ProtocolName
		{
			get
			{
				return GetProtocolName(this.AdapterVersion);
			}
		}

		public string ProtocolText
		{
			get
			{
				return this.protocolName;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return this.requirementsText;
			}
		}

		/// <summary>
		/// Stops at the first reading whose MilOn is set and returns true. A null or empty
		/// commandState returns false.
		/// </summary>
		public bool HasAnyPendingRequest
		{
			get
			{
				if (this.commandState == null)
				{
					return false;
				}
				for (int i = 0; i < this.commandState.Count; i++)
				{
					if (this.commandState[i].MilOn)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Adds up each reading's DtcCount, cast to int. For example, three readings with counts 2,
		/// 0 and 5 give 7; a null list gives 0.
		/// </summary>
		public int TotalDataLength
		{
			get
			{
				int num = 0;
				if (this.commandState == null)
				{
					return num;
				}
				for (int i = 0; i < this.commandState.Count; i++)
				{
					num += (int)this.commandState[i].DtcCount;
				}
				return num;
			}
		}

		public ObdParameterCollection ProtocolState
		{
			get
			{
				return this.codeStore;
			}
		}

		public CommandCollection Commands
		{
			get
			{
				return this.deviceConnection;
			}
		}

		public ReadingCollection PidList
		{
			get
			{
				return this.commandState;
			}
		}

		public InfoTypeCollection Counters
		{
			get
			{
				return this.headerItems;
			}
		}

		public ParameterDescriptorCollection DtcRegistry
		{
			get
			{
				return this.dtcRegistry;
			}
		}

		public PidDefinitionList FreezeFramePids
		{
			get
			{
				return this.freezeFramePidList;
			}
		}

		public ParameterDescriptorCollection OnboardMonitorTids
		{
			get
			{
				return this.onboardMonitorTidList;
			}
		}

		/// <summary>
		/// The getter reads FormattedAddress from whichever connection class matches. Any other
		/// transport, including Wi-Fi or null, gets the string that StringTable returns for id
		/// 14036. The setter writes a device-name property instead (DeviceName or
		/// BluetoothDeviceName), so a value written here is not what the getter reads back. For
		/// other transports the setter is ignored.
		/// </summary>
		public string DeviceAddress
		{
			get
			{
				IObdConnection obdConnection = this.transport as IObdConnection;
				if (obdConnection != null)
				{
					return ((ObdBluetoothConnection)this.transport).FormattedAddress;
				}
				if (this.transport is IBluetoothConnection)
				{
					return ((ObdConnection)this.transport).FormattedAddress;
				}
				return StringTable.GetString(14036);
			}
			set
			{
				IObdConnection obdConnection = this.transport as IObdConnection;
				if (obdConnection != null)
				{
					((ObdBluetoothConnection)this.transport).DeviceName = value;
					return;
				}
				if (this.transport is IBluetoothConnection)
				{
					((ObdConnection)this.transport).BluetoothDeviceName = value;
				}
			}
		}

		/// <summary>
		/// Read-only. The IObdConnection branch returns DeviceName2, the IBluetoothConnection
		/// branch returns DeviceName, and any other transport gets StringTable entry 14033.
		/// </summary>
		public string DeviceName
		{
			get
			{
				IObdConnection obdConnection = this.transport as IObdConnection;
				if (obdConnection != null)
				{
					return ((ObdBluetoothConnection)this.transport).DeviceName2;
				}
				if (this.transport is IBluetoothConnection)
				{
					return ((ObdConnection)this.transport).DeviceName;
				}
				return StringTable.GetString(14033);
			}
		}

		/// <summary>
		/// Reads go through the IWifiConnection interface, but writes cast to ObdWifiReceiver, so a
		/// setter call needs that concrete class. A non-Wi-Fi transport returns null and ignores
		/// writes.
		/// </summary>
		public IPAddress RemoteAddress
		{
			get
			{
				if (this.transport is IWifiConnection)
				{
					return ((IWifiConnection)this.transport).IpAddress;
				}
				return null;
			}
			set
			{
				if (this.transport is IWifiConnection)
				{
					((ObdWifiReceiver)this.transport).IpAddress = value;
				}
			}
		}

		/// <summary>
		/// Returns -1 as a sentinel when the transport is not Wi-Fi. The setter writes PortNumber
		/// on ObdWifiReceiver and is ignored for other transports.
		/// </summary>
		public int RemotePort
		{
			get
			{
				if (this.transport is IWifiConnection)
				{
					return ((IWifiConnection)this.transport).Port;
				}
				return -1;
			}
			set
			{
				if (this.transport is IWifiConnection)
				{
					((ObdWifiReceiver)this.transport).PortNumber = value;
				}
			}
		}

		/// <summary>
		/// Only an IBluetoothConnection transport, cast to ObdConnection, supplies this value,
		/// taken from its ReadText. Any other transport gets an empty string.
		/// </summary>
		public string NetworkName
		{
			get
			{
				if (this.transport is IBluetoothConnection)
				{
					return ((ObdConnection)this.transport).ReadText;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Same dispatch as NetworkName, but reads NotifyText; a non-matching transport gets an
		/// empty string.
		/// </summary>
		public string NetworkPassword
		{
			get
			{
				if (this.transport is IBluetoothConnection)
				{
					return ((ObdConnection)this.transport).NotifyText;
				}
				return string.Empty;
			}
		}

		public string ResponseText
		{
			get
			{
				return this.voltageText;
			}
		}

		/// <summary>
		/// Tests only whether distinctIds is null. An allocated list with zero items still reports
		/// false here.
		/// </summary>
		public bool IsQueueEmpty
		{
			get
			{
				if (this.distinctIds != null)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Reads Count without a null check, so it is only usable while IsQueueEmpty is false.
		/// </summary>
		public int QueueCount
		{
			get
			{
				return this.distinctIds.Count;
			}
		}

		public PidDefinitionCollection ReplySession
		{
			get
			{
				return this.replySession;
			}
			set
			{
				this.replySession = value;
			}
		}

		public SynchronizationContext SyncContext
		{
			get
			{
				return this.syncContext;
			}
			set
			{
				this.syncContext = value;
			}
		}

		public OBDMode Mode
		{
			get
			{
				return this.currentMode;
			}
		}

		public ObdProtocol Protocol
		{
			get
			{
				return this.AdapterVersion;
			}
			set
			{
				this.AdapterVersion = value;
			}
		}

		/// <summary>
		/// A temporary PidDefinition is built only to carry the id into the pidList indexer; a
		/// non-null result means supported. HasPidRange19, HasPidRange29 and HasPidRange79 repeat
		/// this pattern with their own ids.
		/// </summary>
		public bool HasPidRange16
		{
			get
			{
				if (this.pidList != null)
				{
					PidDefinition pidDefinition = new PidDefinition();
					pidDefinition.PidId = 16;
					if (this.pidList[pidDefinition.PidId] != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool HasPidRange19
		{
			get
			{
				if (this.pidList != null)
				{
					PidDefinition pidDefinition = new PidDefinition();
					pidDefinition.PidId = 19;
					if (this.pidList[pidDefinition.PidId] != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool HasPidRange29
		{
			get
			{
				if (this.pidList != null)
				{
					PidDefinition pidDefinition = new PidDefinition();
					pidDefinition.PidId = 29;
					if (this.pidList[pidDefinition.PidId] != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool HasPidRange79
		{
			get
			{
				if (this.pidList != null)
				{
					PidDefinition pidDefinition = new PidDefinition();
					pidDefinition.PidId = 79;
					if (this.pidList[pidDefinition.PidId] != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// The int is cast to byte, which in the default unchecked context wraps modulo 256. For
		/// example, pid 272 becomes 16 and gives the same answer as HasPidRange16.
		/// </summary>
		public bool SupportsPid(int pid)
		{
			if (this.pidList != null)
			{
				PidDefinition pidDefinition = new PidDefinition();
				pidDefinition.PidId = (byte)pid;
				if (this.pidList[pidDefinition.PidId] != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Read-only view of the logger field, which can still be written through its internal
		/// field.
		/// </summary>
		public ConnectionType Logger
		{
			get
			{
				return this.logger;
			}
		}

		/// <summary>
		/// Static, so setting it on any instance's class affects every ObdEventHub.
		/// </summary>
		public static double ScaleFactor
		{
			get
			{
				return ObdEventHub.scaleFactor;
			}
			set
			{
				ObdEventHub.scaleFactor = value;
			}
		}

		/// <summary>
		/// Static companion to ScaleFactor, shared across all instances.
		/// </summary>
		public static double Offset
		{
			get
			{
				return ObdEventHub.offset;
			}
			set
			{
				ObdEventHub.offset = value;
			}
		}

		public static KeepAliveState Shared
		{
			get
			{
				return ObdEventHub.SharedState;
			}
			set
			{
				ObdEventHub.SharedState = value;
			}
		}

		/// <summary>
		/// Plain read/write wrapper over fuelMode.
		/// </summary>
		public AdapterState FuelMode
		{
			get
			{
				return this.fuelMode;
			}
			set
			{
				this.fuelMode = value;
			}
		}

		/// <summary>
		/// Write-only. The buffer is stored and hasFault cleared before UpdateSelectedPids runs, so
		/// that method sees the new buffer with the flag already reset. Assigning the same array
		/// again still triggers the update.
		/// </summary>
		public byte[] ReceiveBuffer
		{
			set
			{
				this.responseBuffer = value;
				this.hasFault = false;
				this.UpdateSelectedPids();
			}
		}

		/// <summary>
		/// No setter is exposed, so lastResetTime can only change inside the class.
		/// </summary>
		public static DateTime StartTime
		{
			get
			{
				return ObdEventHub.lastResetTime;
			}
		}

		/// <summary>
		/// Read-only, like StartTime; elapsedSeconds is changed only inside the class.
		/// </summary>
		public static double ElapsedTime
		{
			get
			{
				return ObdEventHub.elapsedSeconds;
			}
		}

		/// <summary>
		/// Static flag shared by all instances; false until set.
		/// </summary>
		public static bool IsDebug
		{
			get
			{
				return ObdEventHub.isDebug;
			}
			set
			{
				ObdEventHub.isDebug = value;
			}
		}
	}
}
