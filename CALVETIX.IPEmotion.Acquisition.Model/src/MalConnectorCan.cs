/*
 * Models a CAN bus connector node: it keeps the baud rate, acknowledge, extended-ID and acceptance
 * settings as named node values and copies, compares and scripts them. It also works out from its
 * template which protocols and imports the connector supports. The export path walks the active
 * channels and turns each channel's byte order, data type, scaling and verbal table into CAN
 * database signals. Those signals are grouped into messages by CAN ID and written as a text or XML
 * CAN database file. Each setter that has a template property validates the value, stores it as
 * recordable, notifies the property, then raises a runtime-init node change.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Export.CanDB;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// The settings live in the node's value store under the PARAMETER_* keys, so the getters supply
  /// defaults when no value has been stored yet.
  /// </summary>
  public class MalConnectorCan : MalConnectorBus, ICanConnector, IBusConnector, IConnector, ISignalList, IParamObject, System.Collections.IEnumerable, CALVETIX.Shared.Types.ISerializable, ITraversable, ICloneableWithID, INamedObject, IMLogConnector, IBusConnectorParameter, IMalConnectorCan, IMalConnectorBus, IMalNode
  {
    public const string PARAMETER_BAUDRATE = "baudRate";
    public const string PARAMETER_USE_EXTENDED_IDS = "useExtendedIds";
    public const string PARAMETER_USE_ACKNOWLEDGE = "useAcknowledge";
    public const string PARAMETER_ACCEPTANCE_MASK = "acceptanceMask";
    public const string PARAMETER_ACCEPTANCE_CODE = "acceptanceCode";
    /// <summary>
    /// Cache of the script-command map built by KnownProperties; it is static, so every instance of
    /// this class shares one map.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, string> commands;
    /// <summary>
    /// Set once the cache has been filled, so later calls return the same dictionary without
    /// rebuilding it.
    /// </summary>
    private static bool commandListInited;

    /// <summary>
    /// Raised by IsProtocolCombintationAllowed so that subscribers can veto a protocol combination.
    /// </summary>
    public event ProtocolCombinationChangingEventHandler ProtocolCombinationChanging;

    public string ExportToCanDb(string fileName)
    {
      return this.DoExportToCanDb(fileName);
    }

    public string ExportToXMLCanDb(string fileName)
    {
      return this.DoExportToCanDb(fileName);
    }

    /// <summary>
    /// Returns null on success, or a formatted error text if any step throws, so callers test the
    /// result rather than catching exceptions.
    /// </summary>
    private string DoExportToCanDb(string fileName)
    {
      try
      {
        // The dictionary finds the message for a CAN ID, while the list keeps messages in the
        // order their first signal was met, and that list is the order handed to the node.
        System.Collections.Generic.Dictionary<uint, CanMessage> messagesById = new System.Collections.Generic.Dictionary<uint, CanMessage>();
        System.Collections.Generic.List<CanMessage> list = new System.Collections.Generic.List<CanMessage>();
        System.Collections.Generic.List<IMalChannel> activeChannelList = this.GetActiveChannelList();
        foreach (IMalChannel malChannel in activeChannelList)
        {
          // The export data comes either from the channel itself or from its Extension; a channel
          // offering neither is skipped.
          IMalCanDbExportExtension canDbExportExtension = malChannel as IMalCanDbExportExtension;
          if (canDbExportExtension == null)
          {
            if (malChannel.Extension == null)
              continue;
            canDbExportExtension = malChannel.Extension as IMalCanDbExportExtension;
          }
          if (canDbExportExtension != null)
          {
            CALVETIX.Export.CanDB.DataType type;
            CALVETIX.Export.CanDB.ByteOrder byteOrder;
            switch (canDbExportExtension.ByteOrder)
            {
              case Shared.Types.ByteOrder.MOTOROLA:
                byteOrder = CALVETIX.Export.CanDB.ByteOrder.MOTOROLA;
                break;
              case Shared.Types.ByteOrder.INTEL:
                byteOrder = CALVETIX.Export.CanDB.ByteOrder.INTEL;
                break;
              // Byte orders other than Motorola and Intel cannot be exported, so the channel is
              // dropped.
              default:
                continue;
            }
            bool signed = true;
            // Factor 1 and offset 0 stay in place for the 64-bit and float types, which get no
            // sensor-range scaling below.
            double adcFactor = 1.0;
            double adcOffset = 0.0;
            switch (malChannel.DataType)
            {
              // The sensor range is spread over the full raw range of the type. For example, with
              // SensorMin 0 and SensorMax 255, INT8 gives factor 255/255 = 1 and offset 0 - (-128
              // * 1) = 128, so raw -128 maps to 0 and raw 127 maps to 255.
              case Shared.Types.DataType.INT8:
                type = CALVETIX.Export.CanDB.DataType.INT8;
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / byte.MaxValue;
                adcOffset = malChannel.SensorMin - sbyte.MinValue * adcFactor;
                break;
              case Shared.Types.DataType.U_INT8:
                type = CALVETIX.Export.CanDB.DataType.UINT8;
                signed = false;
                // For unsigned types the raw minimum is 0, so the offset is just SensorMin; for
                // example, UINT8 with range 0..255 gives factor 1 and offset 0.
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / byte.MaxValue;
                adcOffset = malChannel.SensorMin - 0.0 * adcFactor;
                break;
              case Shared.Types.DataType.INT16:
                type = CALVETIX.Export.CanDB.DataType.INT16;
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / ushort.MaxValue;
                adcOffset = malChannel.SensorMin - short.MinValue * adcFactor;
                break;
              case Shared.Types.DataType.U_INT16:
                type = CALVETIX.Export.CanDB.DataType.UINT16;
                signed = false;
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / ushort.MaxValue;
                adcOffset = malChannel.SensorMin - 0.0 * adcFactor;
                break;
              case Shared.Types.DataType.INT32:
                type = CALVETIX.Export.CanDB.DataType.INT32;
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / uint.MaxValue;
                adcOffset = malChannel.SensorMin - int.MinValue * adcFactor;
                break;
              case Shared.Types.DataType.U_INT32:
                type = CALVETIX.Export.CanDB.DataType.UINT32;
                signed = false;
                adcFactor = (malChannel.SensorMax - malChannel.SensorMin) / uint.MaxValue;
                adcOffset = malChannel.SensorMin - 0.0 * adcFactor;
                break;
              case Shared.Types.DataType.INT64:
                type = CALVETIX.Export.CanDB.DataType.INT64;
                break;
              case Shared.Types.DataType.U_INT64:
                type = CALVETIX.Export.CanDB.DataType.UINT64;
                signed = false;
                break;
              case Shared.Types.DataType.FLOAT32:
                type = CALVETIX.Export.CanDB.DataType.IEEEFLOAT32;
                break;
              case Shared.Types.DataType.FLOAT64:
                type = CALVETIX.Export.CanDB.DataType.IEEEFLOAT64;
                break;
              default:
                // Any other data type has no CAN database equivalent here, and the channel is
                // skipped.
                continue;
            }
            CALVETIX.Export.CanDB.Range valueRange = new CALVETIX.Export.CanDB.Range(malChannel.DisplayMin, malChannel.DisplayMax);
            // Convert.ToUInt32 throws for negative start bits or bit counts; that exception ends
            // the whole export through the outer catch.
            DataFormat format = new DataFormat(Convert.ToUInt32(canDbExportExtension.StartBit), type, Convert.ToUInt32(canDbExportExtension.BitCount), signed);
            FactorOffsetScaling physicalScaling = new FactorOffsetScaling(malChannel.ScalingFactor, malChannel.ScalingOffset);
            // Stays null unless the channel uses a verbal table, so ordinary channels carry only
            // the physical factor/offset scaling.
            VTabScaling adcScaling = null;
            switch (malChannel.TransformationMode)
            {
              case Shared.Types.TransformationMode.VerbalTable:
              case Shared.Types.TransformationMode.VerbalTableRange:
                // The verbal table ranges sit on top of the raw-to-sensor scaling computed above,
                // and each table point adds one range with its text.
                adcScaling = new VTabScaling(format.DataType, new FactorOffsetScaling(adcFactor, adcOffset));
                int verbalTableSize = malChannel.VerbalTableSize;
                for (int index = 0; index < verbalTableSize; ++index)
                {
                  double physValue;
                  double physMax;
                  string text;
                  malChannel.GetVerbalTablePoint(index, out physValue, out physMax, out text);
                  adcScaling.AddRange(physValue, physMax, text);
                }
                break;
            }
            // Stays null for channels that are neither a multiplexer ("M") nor a multiplexed
            // signal ("m").
            string multiplexerType = null;
            switch (canDbExportExtension.MultiplexerType)
            {
              case MultiplexerType.Multiplexer:
                multiplexerType = "M";
                break;
              case MultiplexerType.MultiplexedSignal:
                multiplexerType = "m";
                break;
            }
            CanDBSignal canSignal = new CanDBSignal(malChannel.Name, malChannel.Comment, malChannel.PhysicalUnit, canDbExportExtension.CanId, byteOrder, valueRange, format, physicalScaling, malChannel.SampleRate, adcScaling, multiplexerType, canDbExportExtension.MultiplexValue);
            canSignal.AddAttribute(new CanDbAttribute("OriginalName", malChannel.Name));
            // A negative digit count means the digits are chosen automatically, so the
            // automatically derived count is exported instead.
            if (malChannel.DigitsAfterDecimalPoint < 0)
              canSignal.AddAttribute(new CanDbAttribute("DigitsAfterDecimalPoint", malChannel.DigitsAfterDecimalPointAutomatically.ToString()));
            else
              canSignal.AddAttribute(new CanDbAttribute("DigitsAfterDecimalPoint", malChannel.DigitsAfterDecimalPoint.ToString()));
            canSignal.AddAttribute(new CanDbAttribute("NoValueValue", DataTypeExtension.GetNoValueValueAsString(DataTypeExtension.GetNoValueString(malChannel.DataType, malChannel.NoValueValue), malChannel.DataType)));
            CanMessage canMessage;
            // The first channel seen with a given CAN ID fixes the message name, DLC and sample
            // rate; later channels with that ID only add signals.
            if (!messagesById.TryGetValue(canDbExportExtension.CanId, out canMessage))
            {
              // Convert.ToByte throws for a DLC above 255, which turns the whole export into the
              // error result.
              canMessage = new CanMessage(canDbExportExtension.CanId, canDbExportExtension.MessageName, Convert.ToByte(canDbExportExtension.MessageDlc), malChannel.SampleRate);
              messagesById.Add(canMessage.CanID, canMessage);
              list.Add(canMessage);
            }
            canMessage.AddSignal(canSignal);
          }
        }
        // The connector name serves both as the database name and, below, as the single node that
        // owns every message.
        CanDB canDb = new CanDB(this.Name, Convert.ToUInt32((object) this.BaudRate));
        // Only connectors that also implement the CAN FD interface set the FD flag; for all others
        // it is left at the CanDB default.
        if (this is IMalConnectorCanFd)
          canDb.IsFd = ((IMalConnectorCanFd) this).UseFd;
        canDb.AddNode(this.Name, list);
        // FileMode.Create truncates an existing file; a failed write deletes the file.
        FileStream fileStream = File.Open(fileName, FileMode.Create);
        try
        {
          // The extension is compared in lower case, so ".XML" also selects the XML writer; any
          // other extension gets the text writer.
          if (System.IO.Path.GetExtension(fileName).ToLower() == ".xml")
          {
            XMLCanDbWriter.Write(fileStream, canDb);
          }
          else
          {
            CanDBWriter canDbWriter = new CanDBWriter(fileStream);
            canDbWriter.Write(canDb, true);
          }
        }
        catch
        {
          fileStream.Close();
          File.Delete(fileName);
          throw;
        }
        fileStream.Close();
        return (string) null;
      }
      catch (Exception)
      {
        // Every failure, including a file that cannot be opened or a value that cannot be
        // converted, yields this one message, filled with the file's extension.
        return string.Format(CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.ERROR_EXPORT_FORMAT_NOT_SUPPORTED, System.IO.Path.GetExtension(fileName));
      }
    }

    public MalConnectorCan()
    {
    }

    public MalConnectorCan(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Template defaults are copied only on an init with properties requested, and only when a
    /// template exists.
    /// </summary>
    public override void SetInitData(bool initProperties, int childIndex)
    {
      base.SetInitData(initProperties, childIndex);
      if (!initProperties || this.malTemplate == null)
        return;
      MalProperty malProperty1 = this.malTemplate.FindProperty("BaudRate");
      // Values are stored directly, not through the property setters, so no validation,
      // notification or node change happens on init.
      if (malProperty1 != null && malProperty1.InitValue != null)
        this.SetOrAddValue("baudRate", malProperty1.InitValue);
      MalProperty malProperty2 = this.malTemplate.FindProperty("UseAcknowledge");
      // A missing UseAcknowledge property only skips that one value, because it is the last step.
      if (malProperty2 == null || malProperty2.InitValue == null)
        return;
      this.SetOrAddValue("useAcknowledge", malProperty2.InitValue);
    }

    /// <summary>
    /// Each setting is copied inside its own try block, so one rejected value does not stop the
    /// rest from being pasted.
    /// </summary>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      base.EditPaste(sourceNode, insertIndex);
      MalConnectorCan malConnectorCan = sourceNode as MalConnectorCan;
      if (malConnectorCan == null)
        return;
      try
      {
        this.Baudrate = malConnectorCan.Baudrate;
      }
      catch (Exception ex)
      {
        // Baud rate and acknowledge failures are shown to the user as status information; the
        // other settings are only traced.
        this.AddStatusInformation(string.Format(CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABALE, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.BAUDRATE));
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-Baudrate {0}: {1}", this.Name, ex.ToString());
      }
      try
      {
        this.UseExtendedIDs = malConnectorCan.UseExtendedIDs;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "CONFIGURATION", "PasteUseExtendedIds {0}: {1}", this.Name, ex.ToString());
      }
      try
      {
        this.UseAcknowledge = malConnectorCan.UseAcknowledge;
      }
      catch (Exception ex)
      {
        this.AddStatusInformation(string.Format(CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABALE, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.ACKNOWLEDGE));
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-UseAcknowledge {0}: {1}", this.Name, ex.ToString());
      }
      try
      {
        // Code and mask share one try block, so if the code is rejected the mask is not copied
        // either.
        this.AcceptanceCode = malConnectorCan.AcceptanceCode;
        this.AcceptanceMask = malConnectorCan.AcceptanceMask;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-Acceptance {0}: {1}", this.Name, ex.ToString());
      }
    }

    /// <summary>
    /// Only baud rate and acknowledge are compared here; extended IDs and acceptance settings
    /// produce no difference entries.
    /// </summary>
    public override void CompareNode(IpeMotionNode compareNode, System.Collections.Generic.List<NodeDifference> differenceList)
    {
      base.CompareNode(compareNode, differenceList);
      MalConnectorCan malConnectorCan = compareNode as MalConnectorCan;
      if (malConnectorCan == null)
        return;
      if (this.BaudRate != malConnectorCan.BaudRate)
      {
        NodeDifference nodeDifference = new NodeDifference();
        nodeDifference.ObjectId = this.Name;
        nodeDifference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.BAUDRATE;
        nodeDifference.Difference = DifferenceType.ParameterChange;
        // Baud rates are shown as frequency display strings, so the difference reads in the user's
        // unit format.
        nodeDifference.OriginalValue = UnitConverter.PhysicalValueToDisplayString(this.BaudRate, PhysicalDimensionTypes.Frequency);
        nodeDifference.ComparisonValue = UnitConverter.PhysicalValueToDisplayString(malConnectorCan.BaudRate, PhysicalDimensionTypes.Frequency);
        differenceList.Add(nodeDifference);
      }
      if (this.UseAcknowledge != malConnectorCan.UseAcknowledge)
      {
        NodeDifference nodeDifference = new NodeDifference();
        nodeDifference.ObjectId = this.Name;
        nodeDifference.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.ACKNOWLEDGE;
        nodeDifference.Difference = DifferenceType.ParameterChange;
        nodeDifference.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseAcknowledge);
        nodeDifference.ComparisonValue = ConvertTool.ConvertBooleanToString(malConnectorCan.UseAcknowledge);
        differenceList.Add(nodeDifference);
      }
    }

    public override string ConnectionIndex
    {
      get
      {
        // A connector with no parent has no position, so it gets an empty index.
        if (this.parent == null)
          return string.Empty;
        // The position counts only MalConnectorCan siblings, 1-based; for example, the second CAN
        // connector under a parent yields the CAN resource text followed by "-2".
        int num = ((System.Collections.IList) this.parent.GetChildListWithType(typeof (MalConnectorCan), false)).IndexOf(this) + 1;
        return CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.CAN + "-" + num;
      }
    }

    public override bool IsDiagnosticUnitContainer()
    {
      return this.GetChildWithType(typeof (DiagnosticJob), true) != null;
    }

    public override bool IsSuitableForImportDbc()
    {
      bool flag = this.IsSuitableForImport();
      // DBC import needs free-running messages or J1939 on top of the general import check.
      if (flag && (this.SupportedProtocols & (ProtocolTypes.FreeRunning | ProtocolTypes.J1939)) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsSuitableForImportSend()
    {
      bool flag = this.IsSuitableForImport();
      if (flag)
      {
        // Send import needs free-running support and also output support for measurement signals
        // on that protocol.
        if ((this.SupportedProtocols & ProtocolTypes.FreeRunning) == ProtocolTypes.None)
          flag = false;
        else
          flag = this.SupportsOutputSignals(ProtocolTypes.FreeRunning, ImportedSignalType.Measurement);
      }
      return flag;
    }

    public override bool IsSuitableForImportFibex()
    {
      bool flag = this.IsSuitableForImport();
      if (flag && (this.SupportedProtocols & ProtocolTypes.FreeRunning) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsSuitableForImportAutosar()
    {
      bool flag = this.IsSuitableForImport();
      if (flag && (this.SupportedProtocols & ProtocolTypes.FreeRunning) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsSuitableForImportUdsAcquisition()
    {
      bool flag = this.IsSuitableForImport();
      if (flag && (this.SupportedProtocols & ProtocolTypes.UDS) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsSuitableForImportGmLan()
    {
      bool flag = this.IsSuitableForImport();
      if (flag && (this.SupportedProtocols & ProtocolTypes.GMLan) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsSuitableForImportA2l()
    {
      bool flag = this.IsSuitableForImport();
      // A2L import is offered when the template supports CAN FD, CCP or XCP on CAN.
      if (flag && (this.SupportedProtocols & (ProtocolTypes.CAN_FD | ProtocolTypes.CCP | ProtocolTypes.XCPonCAN)) == ProtocolTypes.None)
        flag = false;
      return flag;
    }

    public override bool IsProtocolCombintationAllowed(ProtocolTypes combination)
    {
      // With no subscribers every combination is allowed.
      if (this.ProtocolCombinationChanging == null)
        return true;
      try
      {
        ProtocolCombinationChangingEventArgs e = new ProtocolCombinationChangingEventArgs(combination);
        // Handlers decide by setting Cancel on the shared argument; with several handlers the
        // last assignment wins.
        this.ProtocolCombinationChanging(this, e);
        return !e.Cancel;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "MAL", "IsProtocolCombintationAllowed {0}: {1}", this.Name, ex.ToString());
        // A handler that throws counts as a veto, and the exception is only traced.
        return false;
      }
    }

    public override ProtocolTypes SupportedProtocols
    {
      get
      {
        ProtocolTypes protocolTypes = CALVETIX.Shared.Types.ProtocolTypes.None;
        // All protocol probes search below the STARTABLE_CAN child of the template, including
        // deeper levels.
        MalTemplate rootNode = this.MalTemplate.FindChildFromClass(MalClassType.STARTABLE_CAN, false);
        if (rootNode.FindChildFromClass(MalClassType.MalMessageCanDb, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.FreeRunning;
        if (rootNode.FindChildFromClass(MalClassType.STARTABLE_CAN_FD, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.CAN_FD;
        if (rootNode.FindChildFromClass(MalClassType.MalProtocolCcp, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.CCP;
        if (rootNode.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.UDS;
        if (rootNode.FindChildFromClass(MalClassType.MalProtocolXcp, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.XCPonCAN;
        // J1939 is reported only when the template has it and the J1939Handling setting is above
        // 0.
        if (rootNode.FindChildFromClass(MalClassType.MalProtocolJ1939, true) != null && Settings.J1939Handling > 0)
        {
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.J1939;
          if (rootNode.FindChildFromClass(MalClassType.MalProtocolJ1939, true) != null)
            protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.J1939WithDiagnostic;
        }
        if (rootNode.FindChildFromClass(MalClassType.MalProtocolGmLan, true) != null)
          protocolTypes |= CALVETIX.Shared.Types.ProtocolTypes.GMLan;
        return protocolTypes;
      }
    }

    [MalPropertyPublicValueWithUnit(MalPropertyTarget.All, PhysicalDimensionTypes.Frequency)]
    public double BaudRate
    {
      get
      {
        // Falls back to 500000 when no value is stored.
        return (double) this.GetValue("baudRate", 500000.0);
      }
      set
      {
        // Setting the current value returns early, so no validation, recording or node change
        // happens.
        if (value == this.BaudRate)
          return;
        if (this.malTemplate != null)
        {
          MalProperty malProperty = this.malTemplate.FindProperty("BaudRate");
          if (malProperty != null)
          {
            // Validate runs before the store, so a value it rejects by throwing is never recorded.
            malProperty.Validate(this, value);
            this.SetOrAddRecordableValue("baudRate", value);
            malProperty.Notify(this, value);
            this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            return;
          }
        }
        // Without a template property the value is stored unvalidated, but the runtime-init change
        // is still raised.
        this.SetOrAddRecordableValue("baudRate", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Integer view of BaudRate. Convert.ToUInt32 rounds to the nearest whole number (for example
    /// 500000.4 gives 500000) and throws for negative values.
    /// </summary>
    public override uint Baudrate
    {
      get
      {
        return Convert.ToUInt32(this.BaudRate);
      }
      set
      {
        if ((int) value == (int) this.Baudrate)
          return;
        // Goes through the double setter, so validation and the node change apply here too.
        this.BaudRate = Convert.ToDouble(value);
      }
    }

    public override bool HasDialogTab(int tabIndex)
    {
      // Tab 7 is always offered for CAN connectors, whatever the base class says.
      if (tabIndex == 7)
        return true;
      return base.HasDialogTab(tabIndex);
    }

    /// <summary>
    /// Bit 31 of a CAN ID is treated as the extended-ID flag; for example, 0x80000123 sets it and
    /// 0x123 does not.
    /// </summary>
    public bool HasExtendedIds()
    {
      // The search covers messages, KWP, UDS, CCP and XCP protocol IDs and DAQ list IDs in all
      // descendants, and stops at the first hit.
      foreach (ICanMessage canMessage in this.GetChildListWithType(typeof (ICanMessage), true))
      {
        // Casting to int makes int.MinValue the bit-31 mask, the same test as the 2147483648U mask
        // used for the uint properties.
        if (((int) canMessage.CanID & int.MinValue) != 0)
          return true;
      }
      foreach (IKwpOnCanProtocol kwpOnCanProtocol in this.GetChildListWithType(typeof (IKwpOnCanProtocol), true))
      {
        if ((kwpOnCanProtocol.TesterRxCanID & 2147483648U) != 0U)
          return true;
        if ((kwpOnCanProtocol.TesterTxCanID & 2147483648U) != 0U)
          return true;
      }
      foreach (IUdsProtocol udsProtocol in this.GetChildListWithType(typeof (IUdsProtocol), true))
      {
        if ((udsProtocol.TesterRxCanID & 2147483648U) != 0U)
          return true;
        if ((udsProtocol.TesterTxCanID & 2147483648U) != 0U)
          return true;
      }
      foreach (ICcpProtocol ccpProtocol in this.GetChildListWithType(typeof (ICcpProtocol), true))
      {
        if (((int) ccpProtocol.DTO & int.MinValue) != 0)
          return true;
        if (((int) ccpProtocol.CRO & int.MinValue) != 0)
          return true;
      }
      foreach (ICcpDaqList icpDaqList in this.GetChildListWithType(typeof (ICcpDaqList), true))
      {
        if (((int) icpDaqList.CanId & int.MinValue) != 0)
          return true;
      }
      foreach (IXcpProtocolCan ixcpProtocolCan in this.GetChildListWithType(typeof (IXcpProtocolCan), true))
      {
        if ((ixcpProtocolCan.CanIDMaster & 2147483648U) != 0U)
          return true;
        if ((ixcpProtocolCan.CanIDSlave & 2147483648U) != 0U)
          return true;
      }
      foreach (IMalDaqListXcpCan malDaqListXcpCan in this.GetChildListWithType(typeof (IMalDaqListXcpCan), true))
      {
        if (((int) malDaqListXcpCan.CanID & int.MinValue) != 0)
          return true;
      }
      return false;
    }

    [MalPropertyPublicBoolean(MalPropertyTarget.All)]
    public bool UseExtendedIDs
    {
      get
      {
        // A stored value wins; otherwise the flag is derived from the IDs currently present in the
        // child nodes.
        if (this.HasValue("useExtendedIds"))
          return (bool) this.GetValue("useExtendedIds");
        return this.HasExtendedIds();
      }
      set
      {
        // Comparing against the getter means that, with no stored value, setting the derived value
        // records nothing.
        if (value == this.UseExtendedIDs)
          return;
        if (this.malTemplate != null)
        {
          MalProperty malProperty = this.malTemplate.FindProperty("UseExtendedIDs");
          if (malProperty != null)
          {
            malProperty.Validate(this, value);
            this.SetOrAddRecordableValue("useExtendedIds", value);
            malProperty.Notify(this, value);
            this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            return;
          }
        }
        this.SetOrAddRecordableValue("useExtendedIds", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    [MalPropertyPublicBoolean(MalPropertyTarget.All)]
    public bool UseAcknowledge
    {
      get
      {
        // Defaults to true when no value is stored.
        return (bool) this.GetValue("useAcknowledge", true);
      }
      set
      {
        if (value == this.UseAcknowledge)
          return;
        if (this.malTemplate != null)
        {
          MalProperty malProperty = this.malTemplate.FindProperty("UseAcknowledge");
          if (malProperty != null)
          {
            malProperty.Validate(this, value);
            this.SetOrAddRecordableValue("useAcknowledge", value);
            malProperty.Notify(this, value);
            this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            return;
          }
        }
        this.SetOrAddRecordableValue("useAcknowledge", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public uint AcceptanceMask
    {
      get
      {
        // Defaults to all bits set when no value is stored.
        return (uint) this.GetValue("acceptanceMask", uint.MaxValue);
      }
      set
      {
        // Mask and code have no template property, so they are stored without validation or
        // notification.
        if ((int) value == (int) this.AcceptanceMask)
          return;
        this.SetOrAddRecordableValue("acceptanceMask", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public uint AcceptanceCode
    {
      get
      {
        // Defaults to all bits set when no value is stored, like the mask.
        return (uint) this.GetValue("acceptanceCode", uint.MaxValue);
      }
      set
      {
        if ((int) value == (int) this.AcceptanceCode)
          return;
        this.SetOrAddRecordableValue("acceptanceCode", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public override System.Collections.Generic.Dictionary<string, string> KnownProperties
    {
      get
      {
        // The first call copies the base map and adds this class's keys. If the base map already
        // held one of these keys, Add would throw.
        if (!MalConnectorCan.commandListInited)
        {
          MalConnectorCan.commands = new System.Collections.Generic.Dictionary<string, string>(base.KnownProperties);
          MalConnectorCan.commands.Add("baudRate", "GetInterface(\"IMalConnectorCan\").BaudRate");
          // Keys mapped to an empty string are listed as known without a script expression.
          MalConnectorCan.commands.Add("useExtendedIds", "");
          MalConnectorCan.commands.Add("useAcknowledge", "GetInterface(\"IMalConnectorCan\").UseAcknowledge");
          MalConnectorCan.commands.Add("acceptanceMask", "");
          MalConnectorCan.commands.Add("acceptanceCode", "");
          MalConnectorCan.commandListInited = true;
        }
        return MalConnectorCan.commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      return base.HierarchieToScriptCode();
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // ImportDiagnose writes a VBScript call with the first parameter in quotes. For example,
      // hier "Conn" and parameter "a.dbc" give: Call
      // Conn.GetInterface("IMalConnectorCan").ImportDiagnose("a.dbc").
      if (command != null && command == "ImportDiagnose")
        return "Call " + hier + ".GetInterface(\"IMalConnectorCan\").ImportDiagnose(\"" + parameter[0] + "\")";
      return base.CommandToVBScriptCode(command, parameter, hier);
    }

    public override void ConfigureSubPlugInNode(MalSubPlugInNode subPlugInNode, MalNode rtNode)
    {
      base.ConfigureSubPlugInNode(subPlugInNode, rtNode);
      // A CAN runtime node receives the values as its own entries; any other node type gets them
      // in its extension data.
      if (rtNode is MalConnectorCan)
      {
                // AddValue is used here, unlike SetOrAddValue in the other branch.
                rtNode.AddValue("baudRate", this.BaudRate);
                rtNode.AddValue("useAcknowledge", this.UseAcknowledge);
      }
      else
      {
        rtNode.MalNodeExtensionData.SetOrAddValue("baudRate", this.BaudRate);
        rtNode.MalNodeExtensionData.SetOrAddValue("useAcknowledge", this.UseAcknowledge);
      }
    }
  }
}
