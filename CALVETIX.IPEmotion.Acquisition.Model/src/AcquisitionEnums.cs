using System;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  #region enums
  /// <summary>
  /// States of the acquisition. Values 0 to 4 are consecutive, and UNDEFINED is set apart at 65535.
  /// </summary>
  public enum AcquisitionMode
  {
    /// <summary>
    /// measurement off
    /// </summary>
    ACQUISITION_MODE_OFF = 0,
    /// <summary>
    /// test mode
    /// </summary>
    ACQUISITION_MODE_TEST,
    /// <summary>
    /// measurement and display
    /// </summary>
    ACQUISITION_MODE_DISPLAYING,
    /// <summary>
    /// measurement and storage
    /// </summary>
    ACQUISITION_MODE_STORAGE,
    /// <summary>
    /// simulation mode
    /// </summary>
    ACQUISITION_MODE_SIMULATION,
    /// <summary>
    /// undefined mode
    /// </summary>
    ACQUISITION_MODE_UNDEFINED = ushort.MaxValue
  }

  /// <summary>
  /// Groups of acquisition nodes.
  /// </summary>
  [Flags]
  public enum AcquisitionNodeGroups : uint
  {
    /// <summary>
    /// Single-bit groups can be combined. The composite values below overlap them.
    /// </summary>
    MalNode = 0x00000001,
    Channel = 0x00000002,
    MeasurePointNode = 0x00000004,
    /// <summary>
    /// 0x9 also sets the MalNode bit 0x1, so a MalSystem test by bit also matches any MalNode.
    /// </summary>
    MalSystem = 0x00000009,
    Calculation = 0x00000010,
    Storage = 0x00000020,
    ChannelLink = 0x00000040,
    MalConfiguration = 0x00008000,
    Limit = 0x00010000,
    Variable = 0x00020000,
    Fft = 0x00040000,
    FunctionGenerator = 0x00080000,
    PidController = 0x00100000,
    Range = 0x00200000,
    SequenceControl = 0x00400000,
    Router = 0x00800000,
    Classification = 0x01000000,
    TrafficSimulation = 0x02000000,
    ProfileGenerator = 0x04000000,
    Undefined = 0x80000000,
    /// <summary>
    /// Combination 0x001F8053: MalNode, Channel, Calculation, ChannelLink, MalConfiguration, Limit,
    /// Variable, Fft, FunctionGenerator and PidController.
    /// </summary>
    ChannelContainer = 0x001F8053,
    All = 0xFFFFFFFF,
    None = 0x00000000
  }

  /// <summary>
  /// Types of the acquisition nodes.
  /// </summary>
  public enum AcquisitionNodeType
  {
    /// <summary>
    /// Values are implicit and consecutive, so inserting a member shifts every later number.
    /// </summary>
    NODE_TYPE_UNDEFINED = 0,
    NODE_TYPE_CONFIGURATION,
    NODE_TYPE_HARDWARE_CONFIGURATION,
    NODE_TYPE_MAL_CONFIGURATION,
    NODE_TYPE_MAL_SYSTEM,
    NODE_TYPE_MAL_SYSTEM_ACQUISITION,
    NODE_TYPE_MAL_SYSTEM_LOGGER,
    NODE_TYPE_MAL_SLOT,
    NODE_TYPE_MAL_DEVICE,
    NODE_TYPE_MAL_CONNECTOR,
    NODE_TYPE_MAL_SERVICE,
    NODE_TYPE_MAL_SERVICE_XCP,
    NODE_TYPE_MAL_MODULE,
    NODE_TYPE_MAL_FEATURE,
    NODE_TYPE_MAL_DAQ_LIST,
    NODE_TYPE_MAL_ODT,
    NODE_TYPE_MAL_ODT_ENTRY,
    NODE_TYPE_MAL_PACKET,
    NODE_TYPE_MAL_SIGNAL,
    NODE_TYPE_MAL_CHANNEL_LINK_CONTAINER,
    NODE_TYPE_MAL_CHANNEL_LINK,
    NODE_TYPE_MAL_ECU_CONFIGURATION,
    NODE_TYPE_MAL_ECU,
    NODE_TYPE_MAL_PROTOCOL,
    NODE_TYPE_MAL_PROTOCOL_FREERUNNING,
    NODE_TYPE_MAL_PROTOCOL_KWP,
    NODE_TYPE_MAL_PROTOCOL_CCP,
    NODE_TYPE_MAL_PROTOCOL_LIN,
    NODE_TYPE_MAL_PROTOCOL_XCP,
    NODE_TYPE_MAL_PROTOCOL_UDS,
    NODE_TYPE_MAL_PROTOCOL_FLEXRAY,
    NODE_TYPE_MAL_PROTOCOL_J1939,
    NODE_TYPE_MAL_PROTOCOL_GM_LAN,
    NODE_TYPE_MAL_MESSAGE_LIST,
    NODE_TYPE_MAL_MESSAGE,
    NODE_TYPE_MAL_DIAGNOSIS,
    NODE_TYPE_MEASURE_POINT_CONFIGURATION,
    NODE_TYPE_MEASURE_POINT_GROUP,
    NODE_TYPE_MEASURE_POINT,
    NODE_TYPE_SYSTEM_CONFIGURATION,
    NODE_TYPE_CALCULATION_CONFIGURATION,
    NODE_TYPE_FORMULA_CONFIGURATION,
    NODE_TYPE_SCALING_CONFIGURATION,
    NODE_TYPE_CHANNEL_FORMULA,
    NODE_TYPE_CHANNEL_SCALING,
    NODE_TYPE_VARIABLE_CONFIGURATION,
    NODE_TYPE_VARIABLE_DOUBLE_CONFIGURATION,
    NODE_TYPE_VARIABLE_STATUS_CONFIGURATION,
    NODE_TYPE_VARIABLE_TEXT_CONFIGURATION,
    NODE_TYPE_CHANNEL_VARIABLE,
    NODE_TYPE_STORAGE_CONFIGURATION,
    NODE_TYPE_STORAGE_GROUP,
    NODE_TYPE_STORAGE_TRIGGER,
    NODE_TYPE_STORAGE_ARRAY,
    NODE_TYPE_STORAGE,
    NODE_TYPE_MONITORING_CONFIGURATION,
    NODE_TYPE_LIMIT_CONFIGURATION,
    NODE_TYPE_LIMIT,
    NODE_TYPE_ANALYSIS_CONFIGURATION,
    NODE_TYPE_FFT_CONFIGURATION,
    NODE_TYPE_FFT,
    NODE_TYPE_SPECTRUM,
    NODE_TYPE_CONTROL_CONFIGURATION,
    NODE_TYPE_FUNCTION_GENERATOR,
    NODE_TYPE_FUNCTION_GENERATOR_CONFIGURATION,
    NODE_TYPE_PID_CONTROLLER,
    NODE_TYPE_PID_CONTROLLER_CONFIGURATION,
    NODE_TYPE_SEQUENCE_CONTROL,
    NODE_TYPE_SEQUENCE_CONTROL_STEP,
    NODE_TYPE_SEQUENCE_CONTROL_CONFIGURATION,
    NODE_TYPE_SEQUENCE_CONTROL_BLOCK_CONFIGURATION,
    NODE_TYPE_SEQUENCE_CONTROL_BLOCK,
    NODE_TYPE_RANGE,
    NODE_TYPE_RANGE_CONFIGURATION,
    NODE_TYPE_ROUTER,
    NODE_TYPE_ROUTER_ELEMENT,
    NODE_TYPE_ROUTER_CONFIGURATION,
    NODE_TYPE_CLASSIFICATION_CONFIGURATION,
    NODE_TYPE_CLASSIFICATION,
    NODE_TYPE_CLASSIFICATION_CHANNEL,
    NODE_TYPE_MAL_CALIBRATION,
    NODE_TYPE_TRAFFIC_SIMULATION_CONFIGURATION,
    NODE_TYPE_TRAFFIC_SIMULATION,
    NODE_TYPE_MAL_SUBPLUGIN_SYSTEM,
    NODE_TPE_PROFILE_GENERATOR_CONFIGURATION,
    NODE_TPE_PROFILE_GENERATOR
  }

  /// <summary>
  /// Byte order shown in the user interface.
  /// </summary>
  public enum ByteOrderUi
  {
    /// <summary>
    /// Numbering starts at 1, so 0 is not a defined byte order.
    /// </summary>
    INTEL = 1,
    MOTOROLA_BACKWARD,
    MOTOROLA_FORWARD
  }

  public enum ComparisonOperator
  {
    Less,
    LessOrEqual,
    Equal,
    Unequal,
    LargerOrEqual,
    Larger,
  };

  /// <summary>
  /// Actions caused by a configuration change.
  /// </summary>
  [Flags]
  public enum ConfigurationActions : uint
  {
    /// <summary>
    /// The high bits 0x80000000 (RtInit) and 0x40000000 (OnlineView) are shared by many composite
    /// actions. For example, NameChanged 0xC0010001 includes RtInit, OnlineView and Configured.
    /// </summary>
    Nothing = 0x00000000,
    Configured = 0x00000001,
    ConfiguredRtInit = 0x80000001,
    NameChanged = 0xC0010001,
    ActivityChanged = 0xC0060001,
    StatusChanged = 0xC0040000,
    SampleRateChanged = 0x80080001,
    DisplaySettingsChanged = 0xC0100001,
    VisibilityChanged = 0x00200001,
    GlobalLocalChanged = 0x40400001,
    PhysicalRangeChanged = 0x80800001,
    ReferenceChanged = 0xC1000001,
    Created = 0x80000002,
    Deleted = 0xC0000004,
    OnlineView = 0x40000000,
    RtInit = 0x80000000,
    All = 0xFFFFFFFF,
    /// <summary>
    /// Mask of the Created bit 0x2 and the Deleted bit 0x4, used to test for either.
    /// </summary>
    CheckCreatedOrDeleted = 0x00000006,
    /// <summary>
    /// Combination 0x01FB0007 covers Configured, Created, Deleted and the bits of the individual
    /// change flags, but not the RtInit or OnlineView bits.
    /// </summary>
    Modified = 0x01FB0007
  }

  /// <summary>
  /// Signal types of the function generator.
  /// </summary>
  public enum FunctionGeneratorSignalType
  {
    Sine,
    Sawtooth,
    Rectangle,
    Ramp,
    File
  }

  /// <summary>
  /// States of a limit check.
  /// </summary>
  public enum LimitState : byte
  {
    Possible = 0,
    Starting,
    Running,
    Waiting,
    /// <summary>
    /// 255 marks the undefined state, set apart from the consecutive states 0 to 3.
    /// </summary>
    Undefined = byte.MaxValue
  }

  /// <summary>
  /// Tabs of the mal node dialog.
  /// </summary>
  public enum MalNodeDialogTabType
  {
    DIALOG_TAB_MAL_NODE_GENERAL = 0,
    DIALOG_TAB_CHANNEL_FORMAT,
    DIALOG_TAB_CHANNEL_SCALING,
    DIALOG_TAB_CHANNEL_TERMINAL,
    DIALOG_TAB_CHANNEL_OUTPUT,
    DIALOG_TAB_CHANNEL_DISPLAY,
    DIALOG_TAB_SERVICE_XCP_ON_ETHERNET,
    DIALOG_TAB_CONNECTOR_CAN,
    DIALOG_TAB_CONNECTOR_LIN,
    DIALOG_TAB_PROTOCOL_KWP_ON_CAN,
    DIALOG_TAB_PROTOCOL_CCP,
    DIALOG_TAB_PROTOCOL_XCP,
    /// <summary>
    /// Count of the tabs, not a tab itself. It must stay last.
    /// </summary>
    DIALOG_TAB_COUNT
  }

  /// <summary>
  /// Places where a message is put out.
  /// </summary>
  [Flags]
  public enum MessageOutputPlaces
  {
    Nowhere = 0x0000,
    MessageWindow = 0x0001,
    OutputChannel = 0x0002,
    PopupWindow = 0x0004,
    /// <summary>
    /// 0x8000 is kept separate from the output places in the low bits.
    /// </summary>
    UserInterface = 0x8000
  }

  /// <summary>
  /// Types of the profile generator.
  /// </summary>
  public enum ProfileGeneratorType
  {
    Step,
    File
  }

  /// <summary>
  /// Tolerance modes of a profile.
  /// </summary>
  public enum ProfileToleranceMode
  {
    Fixed,
    Percentual
  }

  /// <summary>
  /// Protocol byte order shown in the user interface.
  /// </summary>
  public enum ProtocolByteOrderUi
  {
    INTEL = 1,
    MOTOROLA
  }

  /// <summary>
  /// Output modes of a set channel step.
  /// </summary>
  public enum StepSetChannelOutputMode
  {
    Value,
    Formula
  }

  /// <summary>
  /// Types of a sequence control step.
  /// </summary>
  public enum StepType
  {
    BlockLink,
    SetChannel,
    RunScript,
    CheckChannel,
    ReferenceValue
  }

  /// <summary>
  /// States of a storage group.
  /// </summary>
  public enum StorageGroupState : byte
  {
    Waiting = 0,
    Storing,
    /// <summary>
    /// 255 marks offline, set apart from the active states 0 and 1.
    /// </summary>
    Offline = byte.MaxValue
  }

  /// <summary>
  /// Storage modes.
  /// </summary>
  public enum StorageMode : ushort
  {
    /// <summary>
    /// Undefined is 65535, while the defined modes count up from 0.
    /// </summary>
    STORAGE_MODE_UNDEFINED = ushort.MaxValue,
    STORAGE_MODE_ONE_FILE = 0,
    STORAGE_MODE_NEW_FILE_EACH,
    STORAGE_MODE_TRIGGER
  }

  /// <summary>
  /// Types of a spectrum.
  /// </summary>
  public enum TypeOfSpectrum
  {
    Amplitude,
    Power,
    Phase
  }
  #endregion

  #region delegates
  /// <summary>
  /// Handler for the event raised when the acquisition configuration changed.
  /// </summary>
  public delegate void AcquisitionConfigurationChangedEventHandler(object sender, AcquisitionConfigurationChangedEventArgs e);
  /// <summary>
  /// Handler for the event raised before the acquisition configuration changes.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  public delegate void AcquisitionConfigurationChangingEventHandler(object sender, EventArgs e);
  /// <summary>
  /// Handler for the event raised when an acquisition node changed.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  public delegate void AcquisitionNodeChangedEventHandler(object sender, AcquisitionNodeChangedEventArgs e);
  #endregion

}
