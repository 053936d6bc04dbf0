/*
 * Represents a protocol node in the acquisition tree that stores its bus timing settings as named
 * parameter values. Baudrate writes go first to the enclosing connector bus, then into the node's
 * own values, and a configuration change is fired only when the value really changes. Pasting
 * copies the baud rate from another protocol node after the base paste has run. The list of known
 * script properties is built once and kept in static fields, so every instance shares it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public class Protocol : MalNode, IProtocol
  {
    public const string PARAMETER_BAUDRATE = "baudRate";

    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;

    public Protocol() : base() { }

    public Protocol(IDServer idServer) : base(idServer) { }

    public override GroupType GetGroup()
    {
      return GroupType.MalNode;
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL;
      }
    }

    public override int ShownInSetupTree()
    {
      return 13;
    }

    public override bool CanPaste(GroupType group)
    {
      if (group != GroupType.MalNode)
        return false;

      // Since this class reports the protocol node type, any MalNode group can be pasted here
      // unless a subclass returns another type.
      return AcquisitionNodeType == AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL || GetPropertySet().AllowPaste;
    }

    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      // The base paste runs first; the baud rate is then copied only when the source is also a
      // Protocol.
      base.EditPaste(sourceNode, insertIndex);

      Protocol protocol = sourceNode as Protocol;
      if (protocol == null)
        return;

      try
      {
        Baudrate = protocol.Baudrate;
      }
      catch (Exception e)
      {
        // A failed copy is only traced at Info level; the rest of the paste is kept.
        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.OutputWindow, "CONFIGURATION", "Paste-Protocol {0}: {1}", Name, e.ToString()); // no localizing
      }
    }

    public virtual void InitNonImportMembers(Ecu ecu)
    {
    }

    #region SignalEcu
    public virtual bool IsSignalEcuIncluded(SignalEcu newSignalEcu)
    {
      IParamObjectList signalEcuList = GetChildListWithType(typeof(SignalEcu), true);
      // An empty child list gives false; a match means two entries share the same SignalKey.
      foreach (SignalEcu signalEcu in signalEcuList)
      {
        if (newSignalEcu.SignalKey == signalEcu.SignalKey)
          return true;
      }
      return false;
    }
    #endregion

    #region SpecReader

    public virtual string ProtocolTypeName
    {
      get
      {
        return string.Empty;
      }
    }

    // ReSharper disable once RedundantNameQualifier
    public virtual void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
    {
    }

    #endregion

    #region Parameters

    public uint Baudrate
    {
      get
      {
        // Reads 500000 when no value has been stored yet.
        return (uint)GetValue(PARAMETER_BAUDRATE, 500000u);
      }

      set
      {
        MalConnectorBus connectorBus = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        // The bus is told about the new rate before the equality check, so it adapts even when the
        // rate is unchanged.
        if (connectorBus != null)
          connectorBus.AdaptBaudRate(value);
        if (value == Baudrate)
          return;

        // This is reached only for a new value, so Configured fires once for each real change.
        SetOrAddValue(PARAMETER_BAUDRATE, value);

        FireNodeChange(ConfigurationActions.Configured);
      }
    }

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The flag and dictionary are static, so the first instance to ask builds the list for all
        // instances.
        if(!commandListInited)
        {
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands[PARAMETER_SAMPLE_RATE] = string.Empty;
          commands[PARAMETER_VISIBLE] = string.Empty;
          commands[PARAMETER_EXTENSION_DATA] = string.Empty;
          // Add, unlike the indexer lines above, throws if the base list already holds baudRate.
          commands.Add(PARAMETER_BAUDRATE, "");
          commandListInited = true;
        }
        return commands;
      }
    }
    #endregion

    #region SerializeScript
    public override string HierarchieToScriptCode()
    {
      return base.HierarchieToScriptCode();
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      string code = base.CommandToVBScriptCode(command, parameter, hier);

      return code;

    }
    #endregion

    public byte BtlCycles
    {
      get { return (byte)GetValue("btlCycles", (byte)0); }
      // Uses a recordable write and fires no node change, unlike Baudrate; unset values read as 0.
      set { SetOrAddRecordableValue("btlCycles", value); }
    }

    public double SamplePoint
    {
      get { return (double)GetValue("samplePoint", 0.0); }
      set { SetOrAddRecordableValue("samplePoint", value); }
    }

    public byte Sjw
    {
      get { return (byte)GetValue("sjw", (byte)0); }
      set { SetOrAddRecordableValue("sjw", value); }
    }
  }
}
