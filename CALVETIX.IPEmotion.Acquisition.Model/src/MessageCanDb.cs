/*
 * Models a CAN database message as a MAL node whose settings (length, identifier, mask, sender, FD
 * flag, cyclic flag, cycle time) are stored as named values on the node, with most setters raising
 * a ConfiguredRtInit change. Signals and PDUs are its children, and signals move in and out
 * through AddSignal and RemoveSignal. The editor-facing properties CanIdentifier, Dlc and
 * CycleTimeUi check or convert input before writing the stored values, and the shared property set
 * lists them for the editor. Script recording builds a path through the grandparent, skipping the
 * message list.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System;
  using System.Collections.Generic;
  using CALVETIX.Acquisition.Model;
  using CALVETIX.Import.Interfaces;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Acquisition.MalPool;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.Types;

  public class MessageCanDb : MalNode, ICanMessageImporter, IMalMessageCanDb
  {
    public const string PARAMETER_LENGTH = "length";
    public const string PARAMETER_CAN_ID = "canId";
    public const string PARAMETER_CAN_MASK = "canMask";
    public const string PARAMETER_SENDER = "sender";
    public const string PARAMETER_CYCLE_TIME = "cycleTime";
    public const string PARAMETER_IS_FD = "isFd";

    private const ushort defaultLength = 0;
    private const uint defaultCanId = 0;
    private const uint defaultCanMask = 0xFFFFFFFF;

    private static Dictionary<string, string> commands = null;
    private static bool commandListInited = false;
    private static IpeMotionNodePropertySet propertySetMessageCanDb;

    public MessageCanDb() : base()
    {
    }

    public MessageCanDb(IDServer idServer) : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_MAL_MESSAGE; }
    }

    public override int ShownInSetupTree()
    {
      return 24;
    }

    public override GroupType GetGroup()
    {
      return GroupType.Undefined;
    }

    public override bool CanPaste(GroupType group)
    {
      // Pasting is allowed only into the MalNode group, and only while the shared
      // property set allows it.
      return group == GroupType.MalNode && GetPropertySet().AllowPaste;
    }

    /// <summary>
    /// The base paste runs first; the message fields are copied only when the source is also a
    /// MessageCanDb.
    /// </summary>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      base.EditPaste(sourceNode, insertIndex);
      MessageCanDb canMsgToPaste = sourceNode as MessageCanDb;
      if (canMsgToPaste == null)
      {
        return;
      }

      try
      {
        this.Length = canMsgToPaste.Length;
        this.CanID = canMsgToPaste.CanID;
        this.CanMask = canMsgToPaste.CanMask;
        this.IsFd = canMsgToPaste.IsFd;
        this.Sender = canMsgToPaste.Sender;
        this.Cyclic = canMsgToPaste.Cyclic;
        this.CycleTime = canMsgToPaste.CycleTime;
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-MessageCanDb {0}: {1}", this.Name, e.ToString());
        return;
      }
    }

    /// <summary>
    /// When the parent is a MessageListCanDb and at most one child is left, the parent list is
    /// asked to delete this whole message instead of the child. The list applies the same rule to
    /// its protocol, so removing the last signal of the last message can remove the list too.
    /// </summary>
    public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
    {
      if (!(this.parent is MessageListCanDb) || this.childList.Count > 1)
      {
        base.DeleteChildNode(node, checkCanDelete);
        return;
      }

      ((MessageListCanDb)this.parent).DeleteChildNode(this, checkCanDelete: true);
    }

    public ushort Length
    {
      get { return (ushort)this.GetValue(PARAMETER_LENGTH, defaultLength); }
      // There is no equality check here, unlike the CanMask, Sender, IsFd and Cyclic setters, so
      // writing the current value still fires ConfiguredRtInit; CanID behaves the same way.
      set
      {
        // sets the recordable variable
        this.SetOrAddRecordableValue(PARAMETER_LENGTH, value);

        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public uint CanID
    {
      get { return (uint)this.GetValue(PARAMETER_CAN_ID, defaultCanId); }
      set
      {
        // sets the recordable variable
        this.SetOrAddRecordableValue(PARAMETER_CAN_ID, value);

        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public uint CanMask
    {
      get { return (uint)this.GetValue(PARAMETER_CAN_MASK, defaultCanMask); }
      set
      {
        if (value == this.CanMask)
        {
          return;
        }

        // sets the recordable variable
        this.SetOrAddRecordableValue(PARAMETER_CAN_MASK, value);

        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public string Sender
    {
      get { return (string)this.GetValue(PARAMETER_SENDER, string.Empty); }
      set
      {
        if (value == this.Sender)
        {
          return;
        }

        this.SetOrAddValue(PARAMETER_SENDER, value);

        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    public bool IsFd
    {
      get { return (bool)this.GetValue(PARAMETER_IS_FD, false); }
      set
      {
        if (value == this.IsFd)
        {
          return;
        }

        this.SetOrAddValue(PARAMETER_IS_FD, value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// The signal must be a SignalCanDb, since it is cast to one. Its parent is set before
    /// InitAfterCreation and AddChild, and a variable is registered only when the message already
    /// has a configuration. The Created change fires last, after the signal's cyclic flag has been
    /// adjusted.
    /// </summary>
    public void AddSignal(ICanDBSignal signal)
    {
      signal.Parent = this;
      ((SignalCanDb)signal).InitAfterCreation();
      this.AddChild(signal);

      if (this.Configuration != null)
      {
        this.MakeLoggerChannelsLocal();
        this.Configuration.SetVariable(signal as Signal);
      }

      // This is done after 'SetVariable' so that the electrical signals and the values are added to the variablen list.
      // These signals need the values, and this is a synchronization problem.
      if (this.Cyclic == false && ((SignalCanDb)signal).MalTemplate != null && ((SignalCanDb)signal).MalTemplate.CanBeCyclicOrEventControlled())
      {
        ((SignalCanDb)signal).Cyclic = false;
      }

      ((SignalCanDb)signal).FireNodeChange(ConfigurationActions.Created);
    }

    public void RemoveSignal(ICanDBSignal signal)
    {
      // call PrepareRemove, because Electrical signals internally maintain a list of dependend signals
      ((Signal)signal).PrepareRemove();

      this.RemoveChild(signal);
    }

    public double CycleTime
    {
      // With no stored value the default is SampleRate times 1000, in the same units CycleTimeUi
      // writes.
      get { return (double)this.GetValue(PARAMETER_CYCLE_TIME, SampleRate * 1000.0); }
      set { this.SetOrAddValue(PARAMETER_CYCLE_TIME, value); }
    }

    public bool Cyclic
    {
      // Stored under the literal key "cyclic" with a default of true; AddSignal reads it to decide
      // whether a new signal is made non-cyclic.
      get { return (bool)this.GetValue("cyclic", true); }

      set
      {
        if (value == this.Cyclic)
        {
          return;
        }

        this.SetOrAddValue("cyclic", value);
        this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// A new list is built on each read, holding only the SignalCanDb children in child order; PDUs
    /// and other children are left out.
    /// </summary>
    public List<IMalSignalCanDb> SignalCanDbList
    {
      get
      {
        var signalList = new List<IMalSignalCanDb>();
        foreach (AcquisitionNode node in this.childList)
        {
          if (node is SignalCanDb)
          {
            signalList.Add(node as SignalCanDb);
          }
        }

        return signalList;
      }
    }

    /// <summary>
    /// Any name other than Comment is looked up across every group of the property set returned by
    /// GetPropertySet. It is editable only when that property is visible and settable, and a name
    /// that is not found gives false.
    /// </summary>
    public bool IsPropertyEditable(string propName)
    {
      switch (propName)
      {
        case "Comment":
          return true;
      }

      IpeMotionNodePropertySet propSet = this.GetPropertySet();

      foreach (IpeMotionNodePropertyGroup propGroup in propSet.GroupList)
      {
        foreach (IpeMotionNodeProperty property in propGroup.NodeList)
        {
          if (property.Name.Equals(propName))
          {
            return !property.Hidden && property.Setable;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Built once into static fields shared by MessageCanDb and its subclasses: the base entries
    /// plus length mapped to Length and canId mapped to CanId.
    /// </summary>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (commandListInited == false)
        {
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands.Add(PARAMETER_LENGTH, "Length");
          commands.Add(PARAMETER_CAN_ID, "CanId");

          commandListInited = true;
        }

        return commands;
      }
    }

    /// <summary>
    /// Only VBScript produces a path. The prefix comes from the grandparent and is extended with
    /// this message's index in its parent: a LIN protocol ancestor gives Messages, anything else
    /// gives CanMessages. For example, prefix P and index 3 give P.CanMessages.Item(3). An empty
    /// prefix, a missing parent or another language gives an empty string.
    /// </summary>
    public override string HierarchieToScriptCode()
    {
      string strCode = string.Empty;
      IParamObject parent = this.Parent;
      if (parent != null)
      {
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            strCode = ((IMacroRecording)parent.Parent).HierarchieToScriptCode();
            if (strCode.Length > 0)
            {
              int childIndex = parent.GetChildIndex(this);
              var protocol = parent.GetAncestorWithType(typeof(Protocol)) as Protocol;
              if (protocol is ProtocolLin)
              {
                strCode += ".Messages.Item(" + childIndex + ")";
              }
              else
              {
                strCode += ".CanMessages.Item(" + childIndex + ")";
              }
            }

            break;
        }
      }

      return strCode;
    }

    /// <summary>
    /// Only DeleteChannel is handed to the base for recording; every other command produces no
    /// script code.
    /// </summary>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      switch (command)
      {
        case "DeleteChannel":
          return base.CommandToVBScriptCode(command, parameter, hier);
      }

      return string.Empty;
    }

    /// <summary>
    /// Built lazily once and cached in a static field, so all MessageCanDb instances share the set
    /// and its AllowPaste flag; MessageCanDbMasked overrides this with its own set.
    /// </summary>
    public override IpeMotionNodePropertySet GetPropertySet()
    {
      if (propertySetMessageCanDb == null)
      {
        IpeMotionNodePropertySet newSet = new IpeMotionNodePropertySet("MessageCanDb");

        IpeMotionNodePropertyGroup messageGroup = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_MESSAGE, Properties.Resources.GROUP_MESSAGE);
        messageGroup.AddNode(new IpeMotionNodePropertySetable("CanIdentifier", "CanIdentifier", Properties.Resources.PROPERTY_CAN_ID, Properties.Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.Label));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Dlc", Properties.Resources.PROPERTY_DLC, Properties.Resources.PROPERTY_DESCRIPTION_DLC));
        messageGroup.AddNode(new IpeMotionNodeProperty("IsFd", "IsFd", Properties.Resources.PROPERTY_CAN_FD, Properties.Resources.PROPERTY_DESCRIPTION_CAN_FD, ControlType.CheckBox));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Sender", "Sender", Properties.Resources.PROPERTY_SENDER, Properties.Resources.PROPERTY_DESCRIPTION_SENDER));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Cyclic", "Cyclic", Properties.Resources.PROPERTY_CYCLIC, Properties.Resources.PROPERTY_DESCRIPTION_MESSAGE_CYCLIC, ControlType.CheckBox));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("CycleTime", "CycleTimeUi", Properties.Resources.PROPERTY_CYCLE_TIME, Properties.Resources.PROPERTY_DESCRIPTION_CYCLE_TIME));

        newSet.AddGroup(messageGroup);

        newSet.Init();

        propertySetMessageCanDb = newSet;
      }

      return propertySetMessageCanDb;
    }

    /// <summary>
    /// Bit 31 marks an extended identifier. With it set, the low 31 bits must fit in 29 bits, so
    /// 0x80000123 is accepted and 0xA0000000 throws. Without it the value must fit in 11 bits, so
    /// 0x7FF passes and 0x800 throws. An accepted value goes to CanID and is then copied to every
    /// SignalCanDb child.
    /// </summary>
    public uint CanIdentifier
    {
      get { return this.CanID; }
      set
      {
        // Check for valid combination of 'value' and extended flag.
        if ((value & 0x80000000) > 0)
        {
          // Extended.
          if ((value & 0x7FFFFFFF) >= 0x20000000)
          {
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
          }
        }
        else
        {
          // Standard.
          if (value >= 0x800)
          {
            throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
          }
        }

        this.CanID = value;

        // Also update the signals.
        foreach (SignalCanDb signal in this.SignalCanDbList)
        {
          signal.CanID = value;
        }
      }
    }

    /// <summary>
    /// Reads and writes Length directly, with no conversion. Values up to 8 always pass. Larger
    /// values need IsFd, at most 64, and a helper result other than 255; the byte cast runs only
    /// after the 64 check, so no value wraps. For example, 9 on a non-FD message throws.
    /// </summary>
    public ushort Dlc
    {
      get { return this.Length; }
      set
      {
        // Values above 8 are rejected, except the CAN FD lengths (12 to 64) of a message marked FD.
        if (value > 8 && !(this.IsFd && value <= 64 && CanMessageHelper.GetCanFdDlcFromLength((byte)value) != 255))
        {
          throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
        }

        this.Length = value;
      }
    }

    /// <summary>
    /// The getter divides CycleTime by 1000 before formatting, and the setter multiplies the
    /// scanned value by 1000, so a scanned 0.01 is stored as 10 and shown again as 0.01. Text that
    /// scans to NaN is rejected, and CycleTime is then left unchanged.
    /// </summary>
    public string CycleTimeUi
    {
      get { return UnitConverter.PhysicalValueToDisplayString(this.CycleTime / 1000.0, PhysicalDimensionTypes.Time); }
      set
      {
        double cycleTimeMs = UnitConverter.ScanUnitString(value, PhysicalDimensionTypes.Time);
        if (double.IsNaN(cycleTimeMs))
        {
          throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
        }

        this.CycleTime = cycleTimeMs * 1000.0;
      }
    }
    /// <summary>
    /// PDUs are plain children: unlike AddSignal, no parent assignment, initialisation or change
    /// event happens here.
    /// </summary>
    public void AddPdu(IPdu pdu)
    {
      AddChild(pdu);
    }

    public void RemovePdu(IPdu pdu)
    {
      RemoveChild(pdu);
    }

    /// <summary>
    /// The signal is detached through RemoveSignal, so PrepareRemove runs, before the destination
    /// adds it; it is never under two parents at once.
    /// </summary>
    public void MoveSignalToMessage(ICanDBSignal canDbSignal, ICanMessage destinationMessage)
    {
      RemoveSignal(canDbSignal);
      destinationMessage.AddSignal(canDbSignal);
    }

    public void MoveSignalToPdu(ICanDBSignal canDbSignal, IPdu destinationPdu)
    {
      RemoveSignal(canDbSignal);
      destinationPdu.AddSignal(canDbSignal);
    }
  }
}
