using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;



namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Represents all information for a signal value transmitted with a Keyword Protocol command on CAN.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class SignalKwpOnCan : SignalEcu, CALVETIX.Acquisition.Model.IKwpOnCanSignal, IMalSignalKwpOnCan
  {
    /// <summary>
    /// Built once on first GetPropertySet call and then shared by every SignalKwpOnCan instance.
    /// </summary>
    private static IpeMotionNodePropertySet propertySetSignalKwpOnCan;
    private const string PARAMETER_ADDRESS = "address";
    private const string PARAMETER_ADDRESS_EXT = "addressExt";
    private const string PARAMETER_ARRAY_INDEX = "arrayIndex";

    /// <summary>
    /// Shared by all instances; filled once from the base list plus the three KWP parameters.
    /// </summary>
    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;

    #region Constructors

    /// <summary>
    /// Constructor, needed by serialization
    /// </summary>
    public SignalKwpOnCan()
      : base()
    {
    }

    /// <summary>
    /// Constructor, needed by inherited classes.
    /// </summary>
    /// <param name="idServer">interface for generating ids for objects</param>
    public SignalKwpOnCan(IDServer idServer)
      : base(idServer)
    {
    }
    #endregion

    #region overrides

    /// <summary>
    /// Gets the symbol of the KWP protocol template, if a template is available.
    /// </summary>
    public override Bitmap Symbol
    {
      get
      {
        // Without a template the generic KWP icon is shown; a template without a small symbol
        // falls back to the same icon.
        if (malTemplate == null)
        {
          return Resources.ProtocolKWP16;
        }
        Bitmap b = malTemplate.SmallSymbol;
        return b ?? Resources.ProtocolKWP16;
      }
    }

    /// <summary>
    /// Callback for Copy&Paste. 
    /// This method is called for every ParamObject of the clipboard, which is located under a ConfigurationNode (no matter, if the ParamObject is a direct child or located somewhere deeper in the subtree). 
    /// This means that the ParamObject is copied to a specified (param, insertIndex)-pair.
    /// </summary>
    /// <param name="sourceNode">sourceNode</param>
    /// <param name="insertIndex">insertIndex</param>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      // The base part is pasted first; the KWP fields below are only copied when the source is
      // also a SignalKwpOnCan.
      base.EditPaste(sourceNode, insertIndex);
      var srcSignal = sourceNode as SignalKwpOnCan;
      if (srcSignal == null)
      {
        return;
      }
      // A failing setter is traced and not rethrown, so the paste goes on. Fields assigned before
      // the failure keep their new values.
      try
      {
        Address = srcSignal.Address;
        AddressExt = srcSignal.AddressExt;
        ArrayIndex = srcSignal.ArrayIndex;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "CONFIGURATION",
                       "Paste-SignalKwpOnCan {0}: {1}", Name, ex.ToString());
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// The address of the requested data. ECU dependend.
    /// </summary>
    public uint Address
    {
      // An unset address reads as 0.
      get
      {
        return (uint) GetValue(PARAMETER_ADDRESS, 0U);
      }
      set
      {
        // Goes through the recordable setter so the change can be captured by the script recorder.
        // The node change then marks the runtime configuration for re-initialisation.
        SetOrAddRecordableValue(PARAMETER_ADDRESS, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// The extended address of the requested data. If not needed, set this address to zero.
    /// Please pay attention, that some ECUs are sensitive for the kind of address (4Bit, 8Bit ...). In this case you must fill this address according to it.
    /// </summary>
    public int AddressExt
    {
      get
      {
        // An unset extension reads as 0, which matches the "not needed" case.
        return (int) GetValue(PARAMETER_ADDRESS_EXT, 0);
      }
      set
      {
        SetOrAddRecordableValue(PARAMETER_ADDRESS_EXT, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// The index in the array of variables, if it is necessary to read an array of data.
    /// </summary>
    public int ArrayIndex
    {
      get
      {
        return (int) GetValue(PARAMETER_ARRAY_INDEX, 0);
      }
      set
      {
        // Uses the plain setter, not the recordable one used for Address and AddressExt.
        SetOrAddValue(PARAMETER_ARRAY_INDEX, value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets the splitted name, which is always empty.
    /// </summary>
    public string SplittedName
    {
      get
      {
        return string.Empty;
      }
    }

    #endregion

    #region IpeMotionNode methods



    /// <summary>
    /// Determines if this property is editable by the user via GUI
    /// </summary>
    /// <param name="propName">Name of the property</param>
    /// <returns>dependend property value as bool</returns>
    public override bool IsPropertyEditable(string propName)
    {
      // Address and AddressExt are only editable when the property set lists them, visible and
      // setable. A name not found there counts as not editable.
      switch (propName)
      {
        case "Address":
        case "AddressExt":
          var set = GetPropertySet();
          foreach (var group in set.GroupList)
          {
            foreach (var property in group.NodeList)
            {
              if (property.Name.Equals(propName))
              {
                return (!property.Hidden && property.Setable);
              }
            }
          }
          return false;
        // The sampling rate is always editable for this signal type, whatever the base class
        // decides.
        case "SamplingRate":
          return true;
      }
      return base.IsPropertyEditable(propName);
    }

    /// <summary>
    /// Gets the dictionary of known commands
    /// </summary>
    /// <returns> the dictionary of known commands </returns>
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // The list is built only once. Dictionary.Add throws if base.KnownProperties already holds
        // one of these keys.
        if (!commandListInited)
        {
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands.Add(PARAMETER_ADDRESS, "Address");
          commands.Add(PARAMETER_ADDRESS_EXT, "AddressExt");
          // The array index is known but has no displayed property name.
          commands.Add(PARAMETER_ARRAY_INDEX, "");
          commandListInited = true;
        }
        return commands;
      }
    }

    #endregion

    #region macro commands

    /// <summary>
    /// Hierarchie to start of script code
    /// </summary>
    /// <returns>hierarchie to start as string</returns>
    public override string HierarchieToScriptCode()
    {
      // Returns empty for the Registry language, with no parent, or when the parent yields no
      // hierarchy.
      string hier = string.Empty;
      var parent = Parent;
      if (parent != null)
      {
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.UNKNOWN:
            break;
          case ScriptLanguage.VBScript:
            hier = ((IMacroRecording) parent).HierarchieToScriptCode();
            if (hier.Length > 0)
            {
              // The item index counts only earlier siblings of this type. For children [X, KwpA,
              // Y, KwpB], KwpB gets ".Signals.Item(1)".
              int childIndex = parent.GetChildIndex(this);
              int count = 0;
              for (int i = 0; i < childIndex; i++)
              {
                object node = parent.GetChildAt(i);
                SignalKwpOnCan signalKwpOnCan = node as SignalKwpOnCan;
                if (signalKwpOnCan != null)
                {
                  count++;
                }
              }
              hier += ".Signals.Item(" + count + ")";
            }
            break;
        }
      }
      return hier;
    }

    /// <summary>
    /// Converts an IpeMotionNode command parameter object to a corresponding VBScript database call
    /// </summary>
    /// <param name="command">command.</param>
    /// <param name="parameter">command parameter.</param>
    /// <param name="hier">object hierarchie to it</param>
    /// <returns>script access string to database, empty if no database access was made</returns>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // This type emits no VBScript for its commands; an empty string means no database access.
      return string.Empty;
    }
    #endregion

    #region propery set

    /// <summary>
    /// Gets property set.
    /// </summary>
    /// <returns>property set</returns>
    public override IpeMotionNodePropertySet GetPropertySet()
    {
      if (propertySetSignalKwpOnCan == null)
      {
        propertySetSignalKwpOnCan = new IpeMotionNodePropertySet("SignalKwpOnCan");
        // Setable entries pair the stored property with its "...Ui" counterpart, which holds the
        // range and format checks.
        var groupSignal = new IpeMotionNodePropertyGroup(Resources.GROUP_SIGNAL, Resources.GROUP_SIGNAL);
        groupSignal.AddNode(new IpeMotionNodeProperty("SignalKey", Resources.PROPERTY_SIGNAL_KEY, Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER, Resources.PROPERTY_DESCRIPTION_BYTE_ORDER, ControlType.DropDown));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi", Resources.PROPERTY_BIT_COUNT, Resources.PROPERTY_DECSRIPTION_BIT_COUNT));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi", Resources.PROPERTY_STARTBIT, Resources.PROPERTY_DESCRIPTION_START_BIT));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi", Resources.PROPERTY_BIT_MASK, Resources.PROPERTY_DESCRIPTION_BIT_MASK));
        groupSignal.AddNode(new IpeMotionNodeProperty("ArrayIndex", Resources.PROPERTY_ARRAY_INDEX, Resources.PROPERTY_DESCRIPTION_ARRAY_INDEX));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("Address", "AddressUi", Resources.PROPERTY_ADDRESS, Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));
        groupSignal.AddNode(new IpeMotionNodePropertySetable("AddressExt", "AddressExtensionUi", Resources.PROPERTY_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION, ControlType.IntegerEdit));
        propertySetSignalKwpOnCan.AddGroup(groupSignal);
        var groupScaling = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING, Resources.GROUP_SCALING);
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString",
                                                              Resources.PROPERTY_PHYSICAL_MIN,
                                                              Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString",
                                                              Resources.PROPERTY_PHYSICAL_MAX,
                                                              Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit",
                                                              Resources.PROPERTY_PHYSICAL_UNIT, Resources.PROPERTY_DECSRIPTION_UNIT, true));
        propertySetSignalKwpOnCan.AddGroup(groupScaling);
        // Init runs only after every group has been added.
        propertySetSignalKwpOnCan.Init();
      }
      return propertySetSignalKwpOnCan;

    }
    #endregion

    #region ui properties

    /// <summary>
    /// Gets or sets the start bit
    /// </summary>
    /// <exception cref="ParameterValueInvalidException">The given value lies outside the allowed range (0..63).</exception>
    /// <value>the start bit as integer value</value>
    public int StartBitUi
    {
      get
      {
        return StartBit;
      }
      set
      {
        // Start bits lie within a 64-bit frame, so 0 to 63.
        if (value < 0 || value > 63)
        {
          throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
        }
        StartBit = value;
      }
    }

    /// <summary>
    /// Gets or sets the bit mask
    /// </summary>
    /// <value>hexadecimal value of bitmask</value>
    /// <exception cref="ParameterValueInvalidException">Given value is not a valid hexadecimal unsigned int value.</exception>
    public string BitMaskUi
    {
      get
      {
        // Uppercase hex without prefix, e.g. a mask of 255 shows as "FF".
        return BitMask.ToString("X");
      }
      set
      {
        ulong val;
        // AllowHexSpecifier takes bare hex digits only. "FF" gives 255, while "0xFF" and an empty
        // string fail with INVALID_FORMAT.
        if (!ulong.TryParse(value, NumberStyles.AllowHexSpecifier, null, out val))
        {
          throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
        }
        // A mask wider than 32 bits is rejected here. For example, "100000000" parses but is
        // refused.
        if (val > uint.MaxValue)
        {
          throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
        }
        BitMask = val;
      }
    }

    /// <summary>
    /// Gets or sets the ECU address
    /// </summary>
    /// <exception cref="ParameterValueInvalidException">Given value is greater then possible.</exception>
    /// <value>the ECU ddress as uint value</value>
    public uint AddressUi
    {
      get
      {
        return Address;
      }
      set
      {
        if (value > uint.MaxValue)
        {
          throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
        }
        Address = value;
      }
    }

    /// <summary>
    /// Gets or sets the ECU address extension
    /// </summary>
    /// <exception cref="ParameterValueInvalidException">Given value is greater then possible.</exception>
    /// <value>the ECU address extension as int value</value>
    public int AddressExtensionUi
    {
      get
      {
        return AddressExt;
      }
      set
      {
        // Only the upper bound, defaultStatusId, is checked at this point.
        if (value > defaultStatusId)
        {
          throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
        }
        AddressExt = value;
      }
    }

    #endregion

  }
}
