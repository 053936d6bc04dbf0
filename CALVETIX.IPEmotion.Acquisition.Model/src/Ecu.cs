/*
 * Represents one ECU node in the acquisition configuration tree and keeps its settings as named
 * values on the node, with each setter storing the value and then firing a configuration change.
 * Protocols are attached as child nodes; adding a LIN protocol also pushes its baud rate and
 * version up to the nearest LIN connector ancestor. Deleting this ECU's last child removes the
 * whole ECU through its EcuConfiguration parent. The key list and the property set are built once
 * in static fields and shared by every Ecu instance. The property set drives both the editor and
 * IsPropertyEditable.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public class Ecu : MalNode, IEcu
  {
    public const string PARAMETER_ECU_TYPE = "ecuType";
    public const string PARAMETER_VERSION = "version";
    public const string PARAMETER_A2L_FILE = "a2lFile";
    public const string PARAMETER_EPK = "epk";
    public const string PARAMETER_EPK_ADDRESS = "epkAddress";
    public const string PARAMETER_SGBD = "sgdb";
    public const string PARAMETER_SOURCE_PATH = "sourcePath";
    public const string PARAMETER_SOURCE_DATE = "sourceDate";
    public const string PARAMETER_ECU_KEY = "ecuKey";
    const short defaultEcuType = 0;
    const uint defaultEpkAddress = 0;
    /// <summary>
    /// Built lazily by KnownProperties and guarded by commandListInited, so every Ecu shares one
    /// dictionary.
    /// </summary>
    static Dictionary<string, string> commands;
    static bool commandListInited;
    /// <summary>
    /// Built on the first GetPropertySet call and reused for all Ecu instances afterwards.
    /// </summary>
    static IpeMotionNodePropertySet propertySetEcu = null;

    public Ecu()
      : base()
    {
    }

    public Ecu(IDServer idServer)
      : base(idServer)
    {
    }

    public override GroupType GetGroup()
    {
      return GroupType.MalNode;
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_ECU;
      }
    }

    public override int ShownInSetupTree()
    {
      // Returns 12 only when none of the four protocol types is found as a child; any one of them
      // makes it -1.
      if (GetChildWithType(typeof(ProtocolFreerunning)) == null &&
          GetChildWithType(typeof(ProtocolJ1939)) == null &&
          GetChildWithType(typeof(ProtocolLin)) == null &&
          GetChildWithType(typeof(ProtocolFlexRay)) == null)
        return 12;
      else
        return -1;
    }

    public override bool CanPaste(GroupType group)
    {
      // Both conditions must hold; AllowPaste comes from the shared property set.
      return (group == GroupType.MalNode && GetPropertySet().AllowPaste);
    }

    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      // The base copy runs first; the ECU-specific values are then copied only when the source is
      // also an Ecu.
      base.EditPaste(sourceNode, insertIndex);

      Ecu ecu = sourceNode as Ecu;
      if (ecu == null) return;

      try
      {
        EcuType = ecu.EcuType;
        Version = ecu.Version;
        A2LFile = ecu.A2LFile;
        Epk = ecu.Epk;
        EpkAddress = ecu.EpkAddress;
        SourcePath = ecu.SourcePath;
        SourceDate = ecu.SourceDate;
        Sgbd = ecu.Sgbd;
      }
      catch (Exception err)
      {
        // A failing assignment is traced with this node's name and swallowed, so values assigned
        // before it stay changed.
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Job {0}: {1}", Name, err.ToString());
      }
    }

    public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
    {
      // When this ECU has at most one child left and sits in an EcuConfiguration, the parent
      // deletes the ECU itself instead of emptying it; the node argument is not used in that
      // branch.
      if ((parent is EcuConfiguration) && childList.Count <= 1)
        ((EcuConfiguration)parent).DeleteChildNode(this);
      else
      {
        base.DeleteChildNode(node, checkCanDelete);
        // After a normal delete, the nearest bus connector ancestor, if any, rechecks its
        // conflicts.
        var connector = (MalConnectorBus)GetAncestorWithType(typeof(MalConnectorBus));
        if (connector != null) connector.CheckForConflicts();
      }
    }

    public override bool IsDiagnosticUnitContainer()
    {
      return GetChildWithType(typeof(DiagnosticJob), true) != null;
    }

    public string EcuKey
    {
      get
      {
        return (string)GetValue(PARAMETER_ECU_KEY, (string.Empty));
      }
      set
      {
        // Returning early on an equal value means no change event is fired for a no-op assignment.
        if (value == EcuKey) return;
        SetOrAddValue(PARAMETER_ECU_KEY, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public short EcuType
    {
      get
      {
        if (!HasValue(PARAMETER_ECU_TYPE)) return defaultEcuType;
        var result = (short)GetValue(PARAMETER_ECU_TYPE);
        // A stored 255 reads back the same as a missing value. Example: stored 255 gives 0, and
        // the setter then sees 0 equal to 0 and returns without storing.
        if (result == 255) return defaultEcuType;
        return result;
      }
      set
      {
        if (value == EcuType) return;
        SetOrAddValue(PARAMETER_ECU_TYPE, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public string Version
    {
      get
      {
        return (string)GetValue(PARAMETER_VERSION, string.Empty);
      }
      set
      {
        // Unlike EcuKey and EcuType, this and the later setters store and fire a change even when
        // the value is unchanged.
        SetOrAddValue(PARAMETER_VERSION, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public string A2LFile
    {
      get
      {
        return (string)GetValue(PARAMETER_A2L_FILE, string.Empty);
      }
      set
      {
        // The old name is read before storing, because the comparison below needs it.
        string oldFilename = A2LFile;
        SetOrAddValue(PARAMETER_A2L_FILE, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);

        // Channels are adapted only when a previous file name existed and the name changed.
        // Example: "a.a2l" to "b.a2l" adapts every Channel found under this ECU, while "" to
        // "a.a2l" adapts none.
        if ((!string.IsNullOrEmpty(oldFilename)) && (String.Compare(oldFilename, value) != 0))
        {
          var channelList = GetChildListWithType(typeof(Channel), true);
          foreach (Channel channel in channelList)
          {
            channel.AdaptReference(Name);
          }
        }
      }
    }

    public string Epk
    {
      get
      {
        return (string)GetValue(PARAMETER_EPK, string.Empty);
      }
      set
      {
        // Epk and EpkAddress go through the recordable setter, unlike the other values in this
        // class.
        SetOrAddRecordableValue(PARAMETER_EPK, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public uint EpkAddress
    {
      get
      {
        return (uint)GetValue(PARAMETER_EPK_ADDRESS, defaultEpkAddress);
      }
      set
      {
        SetOrAddRecordableValue(PARAMETER_EPK_ADDRESS, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public string SourcePath
    {
      get
      {
        return (string)GetValue(PARAMETER_SOURCE_PATH, string.Empty);
      }
      set
      {
        SetOrAddValue(PARAMETER_SOURCE_PATH, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public DateTime SourceDate
    {
      get
      {
        // With no stored value, each read returns the current time, so two reads can differ.
        return (DateTime)GetValue(PARAMETER_SOURCE_DATE, DateTime.Now);
      }
      set
      {
        SetOrAddValue(PARAMETER_SOURCE_DATE, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public string Sgbd
    {
      get
      {
        return (string)GetValue(PARAMETER_SGBD, string.Empty);
      }
      set
      {
        SetOrAddValue(PARAMETER_SGBD, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Alias for Sgbd, stored under the "sgdb" key.
    /// </summary>
    public string DescriptionFile
    {
      get { return Sgbd; }
      set { Sgbd = value; }
    }

    /// <summary>
    /// Adds a protocol to current ecu object
    /// </summary>
    /// <param name="protocol">Protocol to be added</param>
    public void AddProtocol(IProtocol protocol)
    {
      // The parent is set before anything else, so the initialisation calls below can already see
      // this ECU.
      protocol.Parent = this;
      if (protocol is ProtocolLin)
      {
        // The search starts at this ECU's parent and climbs until it finds a LIN connector or runs
        // out of ancestors.
        IParamObject linconfig = parent;
        while ((linconfig != null) && !(linconfig is MalConnectorLin))
        {
          linconfig = linconfig.Parent;
        }
        if (linconfig is MalConnectorLin)
        {
          var linBusConfig = linconfig as MalConnectorLin;
          linBusConfig.Baudrate = ((ProtocolLin)protocol).Baudrate;
          if (linBusConfig.HasValue("linVersion"))
          {
            // The connector keeps the higher of the stored and incoming versions. Example: stored
            // 2 and protocol 1 leave 2, while protocol 3 raises it to 3.
            linBusConfig.LinVersion = Math.Max(((ProtocolLin)protocol).Version,
                                               linBusConfig.LinVersion);
          }
          else
          {
            linBusConfig.LinVersion = ((ProtocolLin)protocol).Version;
          }
        }
      }

      ((Protocol)protocol).InitNonImportMembers(this);
      ((Protocol)protocol).InitAfterCreation();
      // The Created event fires only after the protocol is in the child list.
      AddChild(protocol);
      ((Protocol)protocol).FireNodeChange(ConfigurationActions.Created);
    }

    /// <summary>
    /// Returns a list of the protocols of current ecu
    /// </summary>
    public IParamObjectList Protocols
    {
      get
      {
        // Searched with the recursive flag, unlike ProtocolList, which looks only at this node's
        // own childList.
        return GetChildListWithType(typeof(Protocol), true);
      }
    }

    /// <summary>
    /// Removes a protocol from current ecu
    /// </summary>
    /// <param name="protocol">Protocol to be removed</param>
    public void RemoveProtocol(IProtocol protocol)
    {
      ((Protocol)protocol).PrepareRemove();
      RemoveChild(protocol);
    }

    public List<IMalProtocol> ProtocolList
    {
      get
      {
        // A new list is built on each read, so changing it does not change the children.
        var result = new List<IMalProtocol>();
        foreach (AcquisitionNode node in childList)
        {
          if (node is Protocol)
          {
            result.Add((IMalProtocol)(node as Protocol));
          }
        }
        return result;
      }
    }

    public bool IsCanDb()
    {
      List<IMalProtocol> protocolList = ProtocolList;
      // An ECU with no protocols is not treated as a CAN database.
      if (protocolList.Count < 1)
      {
        return false;
      }

      foreach (IMalProtocol protocol in protocolList)
      {
        // A single protocol that is not freerunning makes the result false. Example: [freerunning,
        // freerunning] gives true, while [freerunning, J1939] gives false.
        if (!(protocol is IMalProtocolFreerunning))
        {
          return false;
        }
      }

      return true;
    }

    public bool IsPropertyEditable(string propName)
    {
      IpeMotionNodePropertySet set = GetPropertySet();

      foreach (IpeMotionNodePropertyGroup grp in set.GroupList)
      {
        foreach (IpeMotionNodeProperty iProp in grp.NodeList)
        {
          // The first property whose name matches exactly decides the result; an unknown name
          // falls through to false.
          if (iProp.Name.Equals(propName))
            return (!iProp.Hidden && iProp.Setable);
        }
      }
      return false;
    }

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // Indexer assignments overwrite entries that may already come from the base; Add throws
          // if the key already exists.
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands[PARAMETER_SAMPLE_RATE] = string.Empty;
          commands[PARAMETER_VISIBLE] = string.Empty;
          commands[PARAMETER_EXTENSION_DATA] = string.Empty;

          commands.Add(PARAMETER_VERSION, "");
          commands.Add(PARAMETER_A2L_FILE, "");
          commands.Add(PARAMETER_EPK, "");
          commands.Add(PARAMETER_EPK_ADDRESS, "");
          commands.Add(PARAMETER_SGBD, "");
          commands.Add(PARAMETER_SOURCE_PATH, "");
          commands.Add(PARAMETER_SOURCE_DATE, "");

          commandListInited = true;
        }
        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string result = string.Empty;
      IParamObject parentNode = Parent;
      if (parentNode != null)
      {
        // This is the index among all of the parent's children.
        int index = Parent.GetChildIndex(this);
        ScriptLanguage language = ScriptRecorder.Language;
        // Only VBScript produces a path; other languages, a missing parent or an empty parent path
        // give an empty string. Example: parent path "P" and index 2 give "P.Ecus.Item(2)".
        if (language == ScriptLanguage.VBScript)
        {
          result = ((IMacroRecording)parentNode).HierarchieToScriptCode();
          if (result.Length > 0)
          {
            result += ".Ecus.Item(" + index + ")";
          }
        }
      }
      return result;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // Passes straight through to the base recording.
      return base.CommandToVBScriptCode(command, parameter, hier);
    }

    public override IpeMotionNodePropertySet GetPropertySet()
    {
      if (null == propertySetEcu)
      {
        // The first argument names the set; the property names added below must match public
        // properties of this class.
        propertySetEcu = new IpeMotionNodePropertySet("Ecu");

        //General
        var pgGeneral = new IpeMotionNodePropertyGroup(
          Properties.Resources.GROUP_GENERAL,
          Properties.Resources.GROUP_GENERAL);

        pgGeneral.AddNode(new IpeMotionNodeProperty("A2LFile", Properties.Resources.PROPERTY_FILENAME, Properties.Resources.PROPERTY_DESCRIPTION_FILENAME));
        pgGeneral.AddNode(new IpeMotionNodeProperty("SourcePath", Properties.Resources.PROPERTY_PATH, Properties.Resources.PROPERTY_DESCRIPTION_SOURCE_PATH));
        pgGeneral.AddNode(new IpeMotionNodeProperty("SourceDate", "SourceDate", Properties.Resources.PROPERTY_DATE, Properties.Resources.PROPERTY_DESCRIPTION_DATE, true));
        pgGeneral.AddNode(new IpeMotionNodeProperty("Version", Properties.Resources.PROPERTY_VERSION, Properties.Resources.PROPERTY_DESCRIPTION_VERSION));
        pgGeneral.AddNode(new IpeMotionNodePropertySetable("DescriptionFile", Properties.Resources.PROPERTY_DESCRIPTION_FILE, Properties.Resources.PROPERTY_DESCRIPTION_DESCRIPTION_FILE));

        propertySetEcu.AddGroup(pgGeneral);

        var ecuGeneral = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_ECU, Properties.Resources.GROUP_ECU);
        ecuGeneral.AddNode(new IpeMotionNodePropertySetable("Epk", Properties.Resources.PROPERTY_EPK, Properties.Resources.PROPERTY_DESCRIPTION_EPK));
        // EpkAddress and EcuType are listed together with their Ui wrapper names, and the wrappers
        // check values before storing them.
        ecuGeneral.AddNode(new IpeMotionNodePropertySetable("EpkAddress", "EpkAddressUi", Properties.Resources.PROPERTY_EPK_ADDRESS, Properties.Resources.PROPERTY_DESCRIPTION_EPK_ADDRESS, ControlType.IntegerEdit));
        ecuGeneral.AddNode(new IpeMotionNodePropertySetable("EcuType", "EcuTypeUi", Properties.Resources.PROPERTY_ECU_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_ECU_TYPE, true));

        propertySetEcu.AddGroup(ecuGeneral);

        // Init runs after both groups are added.
        propertySetEcu.Init();
      }
      return propertySetEcu;
    }

    public short EcuTypeUi
    {
      get { return EcuType; }
      set
      {
        // 255 and above are refused because EcuType reads a stored 255 back as the default.
        if (value >= 255)
        {
          throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }
        EcuType = value;
      }
    }

    public uint EpkAddressUi
    {
      get
      {
        // Reads and writes EpkAddress directly.
        return EpkAddress;
      }
      set
      {
        if (value > uint.MaxValue)
        {
          throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }
        EpkAddress = value;
      }
    }
  }
}
