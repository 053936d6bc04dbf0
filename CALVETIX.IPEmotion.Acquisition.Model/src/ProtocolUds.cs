namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Collections.Generic;
  using System;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.IPEmotion.Base;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.SensorDatabase;
  using CALVETIX.Shared.Types;
  using CALVETIX.Acquisition.Model;
  using CALVETIX.IPEmotion.DataPool;

  using CALVETIX.Shared;

  /// <summary>
  /// Klasse ProtocolUds
  /// <summary/>
  [Serializable()]
  public class ProtocolUds : Protocol, IUdsProtocol, IMalProtocolUds
  {
    #region Fields / properties

    private const string PARAMETER_ADDRESSING_MODE = "addressingMode";
    private const string PARAMETER_DIAGNOSTIC_MODE = "diagnosticMode";
    private const string PARAMETER_ECU_ADDRESS = "ecuAddress";
    private const string PARAMETER_EXT_RESPONSE_TIMEOUT = "extReponseTimeout";
    private const string PARAMETER_REPEAT_REQUEST_TIME = "repeatRequestTime";
    private const string PARAMETER_REQUEST_DELAY = "noRequestDelay";
    private const string PARAMETER_RESPONSE_TIMEOUT = "responseTimeout";
    private const string PARAMETER_TESTER_ADDRESS = "testerAddress";
    private const string PARAMETER_TESTER_RX_CAN_ID = "testerRxCanId";
    private const string PARAMETER_TESTER_TX_CAN_ID = "testerTxCanId";
    private const string PARAMETER_USE_EPK = "useEpk";
    private const string PARAMETER_USE_MEMORY_TYPE_IDENTIFIER = "useMemoryTypeIdentifier";
    private const string PARAMETER_START_DIAGNOSTIC_SESSION = "useStartDiagnosticSession";
    private const string PARAMETER_USE_TESTER_PRESENT = "useTesterPresent";
    private const string PARAMETER_VERSION = "version";
    private const string PARAMETER_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID = "firstDynamicallyDefinableLocalId";
    private const string PARAMETER_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS = "maxDynamicallyDefinableLocalIds";
    private const string PARAMETER_MAX_SIGNAL_COUNT_IN_LOCAL_ID = "maxSignalCountInLocalId";
    private const string PARAMETER_READ_MEMORY_BY_ADDRESS_SUPPORTED = "readMemoryByAddressSupported";

    // diagnostic mode 0x86
    private const byte defaultDiagnosticMode = 0x86;

    #endregion Fields / properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProtocolUds"/> class.
    /// </summary>
    public ProtocolUds()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProtocolUds"/> class.
    /// </summary>
    /// <param name="idServer">The id server.</param>
    public ProtocolUds(IDServer idServer)
      : base(idServer)
    {
    }

    #endregion Constructors

    /// <summary>
    /// Gets the type of the acquisition node.
    /// </summary>
    /// <value>The type of the acquisition node.</value>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_UDS;
      }
    }

    /// <summary>
    /// Shown in sytem configuration as tree node
    /// </summary>
    /// <returns></returns>
    public override int ShownInSetupTree()
    {
      // Returns the value 21 (7 + 2 * 7).
      return (7 + (2 * 7));
    }

    #region IFormattedNode Members

    /// <summary>
    /// Paste content of a node to this node
    /// </summary>
    /// <param name="sourceNode">node to copy content from</param>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      //alle Daten vom Quellknoten holen
      base.EditPaste(sourceNode, insertIndex);
      // Only another ProtocolUds supplies the UDS-specific values. For other node types the base
      // paste is all that happens.
      ProtocolUds node = sourceNode as ProtocolUds;
      if (node == null)
      {
        return;
      }

      // A failure while copying is only traced. Properties assigned before the failure keep their
      // new values, so a paste can be partial.
      try
      {
        this.AddressingMode = node.AddressingMode;
        this.DiagnosticMode = node.DiagnosticMode;
        this.EcuAddr = node.EcuAddr;
        this.ExtResponseTimeoutMs = node.ExtResponseTimeoutMs;
        this.NegativeResponseBusyRepeatWaitTimeMs = node.NegativeResponseBusyRepeatWaitTimeMs;
        this.RequestDelay = node.RequestDelay;
        this.ResponseTimeoutMs = node.ResponseTimeoutMs;
        this.TesterAddr = node.TesterAddr;
        this.TesterRxCanID = node.TesterRxCanID;
        this.TesterTxCanID = node.TesterTxCanID;
        this.UseEpk = node.UseEpk;
        this.UseMemoryTypeIdentifier = node.UseMemoryTypeIdentifier;
        this.UseStartDiagnosticSession = node.UseStartDiagnosticSession;
        this.UseTesterPresent = node.UseTesterPresent;
        // Each assignment fires its own node change. The setters with an equality guard skip
        // unchanged values.
        this.Version = node.Version;
        this.FirstDynamicallyDefinableLocalId = node.FirstDynamicallyDefinableLocalId;
        this.MaxDynamicallyDefinableLocalIds = node.MaxDynamicallyDefinableLocalIds;
        this.MaxSignalCountInLocalId = node.MaxSignalCountInLocalId;
        this.ReadMemoryByAddressSupported = node.ReadMemoryByAddressSupported;
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-ProtocolUds {0}: {1}", this.Name, e.ToString());
      }
    }

    #endregion

    #region compare methods

    /// <summary>
    /// Compare protocol with another ipeMotionnode.
    /// </summary>
    /// <param name="compareNode">Compare node has to IPE.tec node with a .Name property.</param>
    /// <param name="differenceList">this list will be expanded with the differences found from
    /// comparison with the compare node. If list contains entries from other nodes, list will
    /// be expanded.</param>
    public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
    {
      // Base differences are appended first, so this node's entries follow them in the list.
      base.CompareNode(compareNode, differenceList);

      ProtocolUds node = compareNode as ProtocolUds;
      if (node == null)
      {
        return;
      }

      // Only these five options are compared. Addresses, CAN identifiers and timeouts produce no
      // difference entries here.
      if (this.UseStartDiagnosticSession != node.UseStartDiagnosticSession)
      {
        NodeDifference difference = new NodeDifference();
        difference.ObjectId = this.Name;
        difference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_START_DIAGNOSTIC_SESSION;
        difference.Difference = DifferenceType.ParameterChange;
        difference.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseStartDiagnosticSession);
        difference.ComparisonValue = ConvertTool.ConvertBooleanToString(node.UseStartDiagnosticSession);
        differenceList.Add(difference);
      }

      if (this.DiagnosticMode != node.DiagnosticMode)
      {
        NodeDifference difference = new NodeDifference();
        difference.ObjectId = this.Name;
        difference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.DIAGNOSTIC_MODE;
        difference.Difference = DifferenceType.ParameterChange;
        difference.OriginalValue = this.DiagnosticMode.ToString();
        difference.ComparisonValue = node.DiagnosticMode.ToString();
        differenceList.Add(difference);
      }

      if (this.UseTesterPresent != node.UseTesterPresent)
      {
        NodeDifference difference = new NodeDifference();
        difference.ObjectId = this.Name;
        difference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_TESTER_PRESENT;
        difference.Difference = DifferenceType.ParameterChange;
        difference.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseTesterPresent);
        difference.ComparisonValue = ConvertTool.ConvertBooleanToString(node.UseTesterPresent);
        differenceList.Add(difference);
      }

      if (this.UseEpk != node.UseEpk)
      {
        NodeDifference difference = new NodeDifference();
        difference.ObjectId = this.Name;
        difference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_EPK;
        difference.Difference = DifferenceType.ParameterChange;
        difference.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseEpk);
        difference.ComparisonValue = ConvertTool.ConvertBooleanToString(node.UseEpk);
        differenceList.Add(difference);
      }

      if (this.UseMemoryTypeIdentifier != node.UseMemoryTypeIdentifier)
      {
        NodeDifference difference = new NodeDifference();
        difference.ObjectId = this.Name;
        difference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_MEMORY_TYPE_IDENTIFIER;
        difference.Difference = DifferenceType.ParameterChange;
        difference.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseMemoryTypeIdentifier);
        difference.ComparisonValue = ConvertTool.ConvertBooleanToString(node.UseMemoryTypeIdentifier);
        differenceList.Add(difference);
      }
    }

    #endregion compare methods

    /// <summary>
    /// GetIsDiagnosticUnitContainer
    /// </summary>
    /// <returns>true, if this node is flagged as DiagnosticUnitContainer</returns>
    public override bool IsDiagnosticUnitContainer()
    {
      // The container flag depends only on whether a DiagnosticJob child exists. The true argument
      // is passed through to GetChildWithType.
      return (this.GetChildWithType(typeof(DiagnosticJob), true) != null ? true : false);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="ecu"></param>
    public override void InitNonImportMembers(Ecu ecu)
    {
      // not defined in ECU file
      if (!this.HasValue(ProtocolUds.PARAMETER_USE_EPK))
      {
        // Only fills options the ECU data left unset. An EPK address of zero turns EPK off.
        this.SetOrAddValue(ProtocolUds.PARAMETER_USE_EPK, ecu.EpkAddress != 0);
      }
      if (!this.HasValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER))
      {
        // The memory type identifier is turned on only when the EPK address needs more than three
        // bytes. For example, 0x1000000 gives true and 0xFFFFFF gives false.
        this.SetOrAddValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, ecu.EpkAddress > 0xffffff);
      }
    }

    /// <summary>
    /// Sets all properties derived from the default node.
    /// </summary>
    /// <param name="defaultNode">The default node to derive from.</param>
    protected override void SetFromDefault(MalNode defaultNode)
    {
      // Each option is copied only when the default node holds a value for it. Options missing
      // there keep their current values on this node.
      if (defaultNode.HasValue(ProtocolUds.PARAMETER_USE_EPK))
      {
        this.SetOrAddValue(ProtocolUds.PARAMETER_USE_EPK, defaultNode.GetValue(ProtocolUds.PARAMETER_USE_EPK));
      }

      if (defaultNode.HasValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER))
      {
        this.SetOrAddValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, defaultNode.GetValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER));
      }

      if (defaultNode.HasValue(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION))
      {
        this.SetOrAddValue(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION, defaultNode.GetValue(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION));
      }

      if (defaultNode.HasValue(ProtocolUds.PARAMETER_DIAGNOSTIC_MODE))
      {
        this.SetOrAddValue(ProtocolUds.PARAMETER_DIAGNOSTIC_MODE, defaultNode.GetValue(ProtocolUds.PARAMETER_DIAGNOSTIC_MODE));
      }

      if (defaultNode.HasValue(ProtocolUds.PARAMETER_USE_TESTER_PRESENT))
      {
        this.SetOrAddValue(ProtocolUds.PARAMETER_USE_TESTER_PRESENT, defaultNode.GetValue(ProtocolUds.PARAMETER_USE_TESTER_PRESENT));
      }
    }

    public override void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
    {
      // Only the Rx identifier, paired with the ECU address, is reported for conflict checking.
      // The Tx identifier is never added to this list.
      canIdsForCheck.Add(new ProtocolRessource(this.TesterRxCanID, ProtocolTypes.UDS, this.EcuAddr));
    }
    #region IUdsProtocol members

    /// <summary>
    /// Gets or sets the addressing mode.
    /// </summary>
    /// <value>The addressing mode.</value>
    public uint AddressingMode
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_ADDRESSING_MODE, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_ADDRESSING_MODE, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the diagnostic mode.
    /// </summary>
    /// <value>The diagnostic mode.</value>
    [MalPropertyPublicUInt8(MalPropertyTarget.External | MalPropertyTarget.Internal)]
    public byte DiagnosticMode
    {
      get
      {
        // Falls back to defaultDiagnosticMode when no value is stored, so a fresh node reports
        // that mode rather than zero.
        return (byte)this.GetValue(PARAMETER_DIAGNOSTIC_MODE, defaultDiagnosticMode);
      }
      set
      {
        // Equal values return early, so no recordable value is written and no node change is
        // fired.
        if (value == this.DiagnosticMode)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_DIAGNOSTIC_MODE, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the ECU address
    /// </summary>
    /// <value>The ECU address.</value>
    public uint EcuAddr
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_ECU_ADDRESS, 0u);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_ECU_ADDRESS, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the extended response timeout in ms.
    /// </summary>
    /// <value>The extended response timeout ms.</value>
    public uint ExtResponseTimeoutMs
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_EXT_RESPONSE_TIMEOUT, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_EXT_RESPONSE_TIMEOUT, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the negative response busy repeat wait time.
    /// </summary>
    /// <value>The negative response busy repeat wait time.</value>
    public uint NegativeResponseBusyRepeatWaitTimeMs
    {
      get
      {
        // With no value of its own stored, this falls back to the current extended response
        // timeout. Changing ExtResponseTimeoutMs therefore also changes this value until it is set
        // explicitly.
        return (uint)this.GetValue(ProtocolUds.PARAMETER_REPEAT_REQUEST_TIME, this.ExtResponseTimeoutMs);
      }
      set
      {
        // The comparison is against the effective value, including the fallback. Setting it to the
        // current extended timeout stores nothing, so it keeps following that timeout.
        if (value == this.NegativeResponseBusyRepeatWaitTimeMs)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_REPEAT_REQUEST_TIME, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the no missing response for re initialization.
    /// This is a "dummy" property since the IE-export plugin expects it;
    /// however it's value is always fixed to "3".
    /// property raises an exception.
    /// </summary>
    /// <value></value>
    public uint NoMissingResponseForReInit
    {
      get
      {
        return 3;
      }
      set
      {
        // Assigning this property always throws; reading it always returns 3.
        throw new Exception("The method or operation is not implemented.");
      }
    }

    /// <summary>
    /// Gets or sets the request delay.
    /// </summary>
    /// <value>The request delay.</value>
    public uint RequestDelay
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_REQUEST_DELAY, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_REQUEST_DELAY, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the ResponseTimeoutMs.
    /// </summary>
    /// <value>The ResponseTimeoutMs.</value>
    public uint ResponseTimeoutMs
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_RESPONSE_TIMEOUT, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_RESPONSE_TIMEOUT, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the repeat request time ms.
    /// </summary>
    /// <value>The repeat request time ms.</value>
    public uint RepeatRequestTimeMs
    {
      get
      {
        // Alias of NegativeResponseBusyRepeatWaitTimeMs. Both names share one stored parameter and
        // the same fallback.
        return this.NegativeResponseBusyRepeatWaitTimeMs;
      }
      set
      {
        this.NegativeResponseBusyRepeatWaitTimeMs = value;
      }
    }

    /// <summary>
    /// Gets or sets the tester addr.
    /// </summary>
    /// <value>The tester addr.</value>
    public uint TesterAddr
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_TESTER_ADDRESS, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_TESTER_ADDRESS, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the tester rx CAN ID.
    /// </summary>
    /// <value>The tester rx can id.</value>
    public uint TesterRxCanID
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_TESTER_RX_CAN_ID, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_TESTER_RX_CAN_ID, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the tester tx CAN ID.
    /// </summary>
    /// <value>The tester tx can id.</value>
    public uint TesterTxCanID
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_TESTER_TX_CAN_ID, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_TESTER_TX_CAN_ID, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the trace format.
    /// This is a "dummy" property since the IE-export plugin expects it;
    /// however it's value is always fixed to "standard".
    /// </summary>
    /// <value>The trace format.</value>
    public UDSTraceFormat TraceFormat
    {
      get
      {
        return UDSTraceFormat.standard;
      }
      set
      {
        // Assigning this property always throws; reading it always returns standard.
        throw new Exception("The method or operation is not implemented.");
      }
    }

    /// <summary>
    /// Gets or sets the trace mode.
    /// This is a "dummy" property since the IE-export plugin expects it;
    /// however it's value is always fixed to "0".
    /// </summary>
    /// <value>The trace mode.</value>
    public uint TraceMode
    {
      get
      {
        return 0;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use epk].
    /// </summary>
    /// <value><c>true</c> if [use epk]; otherwise, <c>false</c>.</value>
    [MalPropertyPublicBoolean(MalPropertyTarget.External | MalPropertyTarget.Internal)]
    public bool UseEpk
    {
      get
      {
        return (bool)this.GetValue(ProtocolUds.PARAMETER_USE_EPK, false);
      }
      set
      {
        if (value == this.UseEpk)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_USE_EPK, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use memory type identifier].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [use memory type identifier]; otherwise, <c>false</c>.
    /// </value>
    [MalPropertyPublicBoolean(MalPropertyTarget.External | MalPropertyTarget.Internal)]
    public bool UseMemoryTypeIdentifier
    {
      get
      {
        return (bool)this.GetValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, false);
      }
      set
      {
        if (value == this.UseMemoryTypeIdentifier)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use start diagnostic session].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [use start diagnostic session]; otherwise, <c>false</c>.
    /// </value>
    [MalPropertyPublicBoolean(MalPropertyTarget.External | MalPropertyTarget.Internal)]
    public bool UseStartDiagnosticSession
    {
      get
      {
        return (bool)this.GetValue(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION, false);
      }
      set
      {
        if (value == this.UseStartDiagnosticSession)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [use tester present].
    /// </summary>
    /// <value><c>true</c> if [use tester present]; otherwise, <c>false</c>.</value>
    [MalPropertyPublicBoolean(MalPropertyTarget.External | MalPropertyTarget.Internal)]
    public bool UseTesterPresent
    {
      get
      {
        return (bool)this.GetValue(ProtocolUds.PARAMETER_USE_TESTER_PRESENT, false);
      }
      set
      {
        if (value == this.UseTesterPresent)
        {
          return;
        }

        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_USE_TESTER_PRESENT, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the version.
    /// </summary>
    /// <value>The version.</value>
    public int Version
    {
      get
      {
        return (int)this.GetValue(ProtocolUds.PARAMETER_VERSION, 0);
      }
      set
      {
        this.SetOrAddRecordableValue(ProtocolUds.PARAMETER_VERSION, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    #endregion IUdsProtocol members

    /// <summary>
    /// 
    /// </summary>
    /// <param name="signal"></param>
    public void AddSignal(IKwpOnCanSignal signal)
    {
      this.AddChild(signal);

      // Only a protocol attached to a configuration registers the signal as a variable. Logger
      // channels are made local before that registration.
      if (this.Configuration != null)
      {
        // when the protocol has a configuration (it belongs to the experiment/sensor db)
        // local signals are in the Framework/RunTime namespace
        this.MakeLoggerChannelsLocal();
        this.Configuration.SetVariable(signal as Signal);
      }

      (signal as SignalKwpOnCan).FireNodeChange(ConfigurationActions.Created);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="signal"></param>
    public void AddSignal(IUdsSignal signal)
    {
      // Same sequence as the KWP-on-CAN overload, for UDS signals.
      this.AddChild(signal);

      if (this.Configuration != null)
      {
        // when the protocol has a configuration (it belongs to the experiment/sensor db)
        // local signals are in the Framework/RunTime namespace
        this.MakeLoggerChannelsLocal();
        this.Configuration.SetVariable(signal as Signal);
      }

      (signal as SignalUds).FireNodeChange(ConfigurationActions.Created);
    }

    /// <summary>
    /// Get all mal signals on this bus.
    /// </summary>
    public ISignalList SignalList
    {
      get
      {
        SignalList signalList = new SignalList();

        // Only UDS and KWP-on-CAN children are collected, in child order. Any other child types
        // are left out.
        foreach (AcquisitionNode child in this.childList)
        {
          if (child is SignalUds)
          {
            signalList.Add(child as SignalUds);
          }
          else if (child is SignalKwpOnCan)
          {
            signalList.Add(child as SignalKwpOnCan);
          }
        }

        return signalList;
      }
    }

    /// <summary>  
    /// 
    /// </summary>
    /// <param name="signal"></param>
    public void RemoveSignal(IKwpOnCanSignal signal)
    {
      (signal as SignalKwpOnCan).PrepareRemove();
      this.RemoveChild(signal);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="signal"></param>
    public void RemoveSignal(IUdsSignal signal)
    {
      (signal as SignalUds).PrepareRemove();
      this.RemoveChild(signal);
    }

    /// <summary>
    /// Gets or sets the first number of available (free) dynamic local ids.
    /// </summary>
    /// <value>The first dynamically definable local id.</value>
    public uint FirstDynamicallyDefinableLocalId
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID, 0u);
      }
      set
      {
        if (value == this.FirstDynamicallyDefinableLocalId)
        {
          return;
        }

        // Stored with SetOrAddValue rather than the recordable variant that the IUdsProtocol
        // properties use. The same applies to the three properties that follow.
        this.SetOrAddValue(ProtocolUds.PARAMETER_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the max number of available (free) dynamic local ids.
    /// </summary>
    /// <value>The max dynamically definable local ids.</value>
    public uint MaxDynamicallyDefinableLocalIds
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS, 0u);
      }
      set
      {
        if (value == this.MaxDynamicallyDefinableLocalIds)
        {
          return;
        }

        this.SetOrAddValue(ProtocolUds.PARAMETER_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the max signal count in local id.
    /// </summary>
    /// <value>The max signal count in local id.</value>
    public uint MaxSignalCountInLocalId
    {
      get
      {
        return (uint)this.GetValue(ProtocolUds.PARAMETER_MAX_SIGNAL_COUNT_IN_LOCAL_ID, 0u);
      }
      set
      {
        if (value == this.MaxSignalCountInLocalId)
        {
          return;
        }

        this.SetOrAddValue(ProtocolUds.PARAMETER_MAX_SIGNAL_COUNT_IN_LOCAL_ID, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [read memory by address supported].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [read memory by address supported]; otherwise, <c>false</c>.
    /// </value>
    public bool ReadMemoryByAddressSupported
    {
      get
      {
        return (bool)this.GetValue(ProtocolUds.PARAMETER_READ_MEMORY_BY_ADDRESS_SUPPORTED, false);
      }
      set
      {
        if (value == this.ReadMemoryByAddressSupported)
        {
          return;
        }

        this.SetOrAddValue(ProtocolUds.PARAMETER_READ_MEMORY_BY_ADDRESS_SUPPORTED, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets or sets the diagnostic unit.
    /// </summary>
    /// <value>The diagnostic unit.</value>
    public IDiagnostic DiagnosticUnit
    {
      get
      {
        return (IDiagnostic)this.GetChildWithType(typeof(IDiagnostic));
      }
      set
      {
        // The previous unit is prepared and detached before the new one is attached. The parent is
        // set before InitAfterCreation runs.
        if (this.DiagnosticUnit != null)
        {
          // remove old
          (this.DiagnosticUnit as DiagnosticUnit).PrepareRemove();
          this.RemoveChild(this.DiagnosticUnit);
        }

        // add new
        value.Parent = this;
        (value as DiagnosticUnit).InitAfterCreation();

        // The Created notification fires only after the unit is in the child list.
        this.AddChild(value);

        (value as DiagnosticUnit).FireNodeChange(ConfigurationActions.Created);
      }
    }


    #region IMalProtocolUds Members

    /// <summary>
    /// Gets the signal kwp on can list.
    /// </summary>
    /// <value>The signal KWP on can list.</value>
    public List<IMalSignalKwpOnCan> SignalKwpOnCanList
    {
      get
      {
        List<IMalSignalKwpOnCan> signalList = new List<IMalSignalKwpOnCan>();
        foreach (AcquisitionNode child in this.childList)
        {
          if (child is SignalKwpOnCan)
          {
            signalList.Add(child as SignalKwpOnCan);
          }
        }

        return signalList;
      }
    }

    /// <summary>
    /// Gets the signal uds list.
    /// </summary>
    /// <value>The signal uds list.</value>
    public List<IMalSignalUds> SignalUdsList
    {
      get
      {
        List<IMalSignalUds> signalList = new List<IMalSignalUds>();
        foreach (AcquisitionNode child in this.childList)
        {
          if (child is SignalUds)
          {
            signalList.Add(child as SignalUds as IMalSignalUds);
          }
        }

        return signalList;
      }
    }

    /// <summary>
    /// Gets the diag.
    /// </summary>
    /// <value>The diag.</value>
    public IMalDiagnosticUnit Diagnostic
    {
      get
      {
        return (IMalDiagnosticUnit)this.GetChildWithType(typeof(IMalDiagnosticUnit));
      }
    }

    #endregion

    #region script recording

    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The dictionary is static and built once for all instances, starting from the base
        // class's entries. The four local-id entries have no script name.
        if (commandListInited == false)
        {
          // Add throws if the base entries already contain one of these keys.
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands.Add(ProtocolUds.PARAMETER_ADDRESSING_MODE, "AddressingMode");
          commands.Add(ProtocolUds.PARAMETER_DIAGNOSTIC_MODE, "DiagnosticMode");
          commands.Add(ProtocolUds.PARAMETER_ECU_ADDRESS, "EcuAddr");
          commands.Add(ProtocolUds.PARAMETER_EXT_RESPONSE_TIMEOUT, "ExtResponseTimeoutMs");
          commands.Add(ProtocolUds.PARAMETER_REQUEST_DELAY, "RequestDelay");
          commands.Add(ProtocolUds.PARAMETER_RESPONSE_TIMEOUT, "ResponseTimeoutMs");
          commands.Add(ProtocolUds.PARAMETER_TESTER_ADDRESS, "TesterAddr");
          commands.Add(ProtocolUds.PARAMETER_TESTER_RX_CAN_ID, "TesterRxCanId");
          commands.Add(ProtocolUds.PARAMETER_TESTER_TX_CAN_ID, "TesterTxCanId");
          commands.Add(ProtocolUds.PARAMETER_USE_EPK, "UseEpk");
          commands.Add(ProtocolUds.PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, "UseMemoryTypeIdentifier");
          commands.Add(ProtocolUds.PARAMETER_START_DIAGNOSTIC_SESSION, "UseStartDiagnosticSession");
          commands.Add(ProtocolUds.PARAMETER_USE_TESTER_PRESENT, "UseTesterPresent");
          commands.Add(ProtocolUds.PARAMETER_VERSION, "Version");
          commands.Add(ProtocolUds.PARAMETER_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID, "");
          commands.Add(ProtocolUds.PARAMETER_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS, "");
          commands.Add(ProtocolUds.PARAMETER_MAX_SIGNAL_COUNT_IN_LOCAL_ID, "");
          commands.Add(ProtocolUds.PARAMETER_READ_MEMORY_BY_ADDRESS_SUPPORTED, "");
          commandListInited = true;
        }
        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string scriptCode = string.Empty;
      IParamObject parent = this.Parent;

      if (parent != null)
      {
        // Only VBScript produces a path. For any other language, or when the parent yields no
        // path, the result is empty.
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            scriptCode = (parent as IMacroRecording).HierarchieToScriptCode();
            if (scriptCode.Length > 0)
            {
              scriptCode += ".ProtocolUDS";
            }
            break;
        }
      }

      return scriptCode;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // No command is turned into script code for this node; the result is always empty.
      string script = string.Empty;

      return script;
    }

    #endregion script recording

    #region IpeMotionNode

    public override string ProtocolTypeName
    {
      get
      {
        return "UDS";
      }
    }

    public override bool HasDialogTab(int tabIndex)
    {
      // Tab 9 is always shown for this protocol. Every other tab is decided by the base class.
      if (tabIndex == 9)
      {
        return true;
      }

      return base.HasDialogTab(tabIndex);
    }

    private static IpeMotionNodePropertySet propertySetProtocolUds = null;
    public override IpeMotionNodePropertySet GetPropertySet()
    {
      // The property set is static and built once, then shared by all instances.
      if (ProtocolUds.propertySetProtocolUds == null)
      {
        //Structure
        ProtocolUds.propertySetProtocolUds = new IpeMotionNodePropertySet("ProtocolUds");

        //UI Group ECU
        IpeMotionNodePropertyGroup ecuGroup = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_ECU, Properties.Resources.GROUP_ECU);
        ecuGroup.AddNode(new IpeMotionNodeProperty("ProtocolTypeName", Properties.Resources.PROPERTY_PROTOCOL_TYPE, Properties.Resources.PROPERTY_PROTOCOL_TYPE));

        // These entries bind to the *Ui wrappers, so edits made in the editor pass through their
        // range checks.
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("TesterAddr", "TesterAddrUi", Properties.Resources.PROPERTY_TESTER_ADDRESS, Properties.Resources.PROPERTY_DESCRIPTION_TESTER_ADDRESS, ControlType.IntegerEdit));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("TesterTxCanID", "TesterTxCanIDUi", Properties.Resources.PROPERTY_TX_CAN_ID, Properties.Resources.PROPERTY_DESCRIPTION_TX_CAN_ID, ControlType.IntegerEdit));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("TesterRxCanID", "TesterRxCanIDUi", Properties.Resources.PROPERTY_RX_CAN_ID, Properties.Resources.PROPERTY_DESCRIPTION_RX_CAN_ID, ControlType.IntegerEdit));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("EcuAddr", "EcuAddrUi", Properties.Resources.PROPERTY_ECU_ADDRESS, Properties.Resources.PROPERTY_DESCRIPTION_ECU_ADDRESS, ControlType.IntegerEdit));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("AddressingMode", Properties.Resources.PROPERTY_ADDRESSING_MODE, Properties.Resources.PROPERTY_DESCRIPTION_ADDRESSING_MODE));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("RequestDelay", Properties.Resources.PROPERTY_REQUEST_DELAY, Properties.Resources.PROPERTY_DESCRIPTION_REQUEST_DELAY));

        ecuGroup.AddNode(new IpeMotionNodePropertySetable("ResponseTimeoutMs", Properties.Resources.PROPERTY_RESPONSE_TIMEOUT, Properties.Resources.PROPERTY_DESCRIPTION_RESPONSE_TIMEOUT));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("ExtResponseTimeoutMs", Properties.Resources.PROPERTY_EXT_RESPONSE_TIMEOUT, Properties.Resources.PROPERTY_DESCRIPTION_EXT_RESPONSE_TIMEOUT));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("NegativeResponseBusyRepeatWaitTimeMs", Properties.Resources.PROPERTY_REPEAT_REQUEST_TIME, Properties.Resources.PROPERTY_DESCRIPTION_REPEAT_REQUEST_TIME));
        ecuGroup.AddNode(new IpeMotionNodePropertySetable("Version", Properties.Resources.PROPERTY_VERSION, Properties.Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));

        //PropertySet
        ProtocolUds.propertySetProtocolUds.AddGroup(ecuGroup);

        //Init (for StringConvert-Called Properties) must be last Call!
        ProtocolUds.propertySetProtocolUds.Init();
      }
      return ProtocolUds.propertySetProtocolUds;
    }

    public uint TesterAddrUi
    {
      get { return TesterAddr; }
      set
      {
        // The editor uses a single-byte hex control, so any value above 255 is rejected before it
        // is stored.
        if (value > Byte.MaxValue)
          throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);

        TesterAddr = value;

        // After the address is stored, the enclosing bus re-checks its protocols for conflicts.
        // Without a bus ancestor the check is skipped.
        MalConnectorBus bus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        if (bus != null)
          bus.CheckForConflicts();
      }
    }

    public uint TesterTxCanIDUi
    {
      get { return TesterTxCanID; }
      set
      {
        // Bit 31 marks an extended (29-bit) identifier. With it set, the remaining bits must stay
        // below 0x20000000. For example, 0x9FFFFFFF passes and 0xA0000000 is rejected.
        if ((value & 0x80000000) != 0)
        {
          if ((value & 0x7FFFFFFF) >= 0x20000000)
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }
        else
        {
          // Without bit 31 the value is a standard 11-bit identifier, so it must stay below 0x800.
          // For example, 0x7FF passes and 0x800 is rejected.
          if (value >= 0x800)
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }

        TesterTxCanID = value;

        MalConnectorBus bus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        if (bus != null)
          bus.CheckForConflicts();
      }
    }

    public uint TesterRxCanIDUi
    {
      get { return TesterRxCanID; }
      set
      {
        // Same range rule as TesterTxCanIDUi: bit 31 selects a 29-bit identifier, and without it
        // the value must fit in 11 bits. Like the Tx setter, this setter runs the bus conflict
        // check afterwards.
        if ((value & 0x80000000) != 0)
        {
          if ((value & 0x7FFFFFFF) >= 0x20000000)
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }
        else
        {
          if (value >= 0x800)
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }
        TesterRxCanID = value;

        MalConnectorBus bus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        if (bus != null)
          bus.CheckForConflicts();
      }
    }

    public uint EcuAddrUi
    {
      get { return EcuAddr; }
      set
      {
        // Limited to one byte like TesterAddrUi. No bus conflict check runs here, although the ECU
        // address is part of the resource list reported by GetCanIdsForConflictCheck.
        if (value > Byte.MaxValue)
          throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        EcuAddr = value;
      }
    }

    #endregion IpeMotionNode

    public byte BlockSize
    {
      get { return (byte)GetValue("blockSize", (byte)0); }
      set { SetOrAddRecordableValue("blockSize", value); }
    }

    public ushort BlockSizeOverride
    {
      get { return (ushort)GetValue("blockSizeOverride", (ushort)0); }
      set { SetOrAddRecordableValue("blockSizeOverride", value); }
    }

    public bool MaxDlcRequired
    {
      get { return (bool)GetValue("maxDlcRequired", false); }
      set { SetOrAddRecordableValue("maxDlcRequired", value); }
    }
  }
}
