using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using System.Runtime.InteropServices;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;



namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Represents all information for one raw signal on a UDS bus.
  /// This signal can be connected to one or more IMAL.PCM channels.
  /// </summary>
  /// <preliminary/>
  /// <seealso cref="SignalCsi"/>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class SignalUds : SignalEcu, CALVETIX.Acquisition.Model.IUdsSignal
  {
    /// <summary>
    /// Built once on first GetPropertySet call and then shared by every SignalUds instance.
    /// </summary>
    private static IpeMotionNodePropertySet propertySetSignalUds;
    private const string PARAMETER_ADDRESS = "address";
    private const string PARAMETER_ADDRESS_EXT = "addressExt";
    private const string PARAMETER_ARRAY_INDEX = "arrayIndex";
    private const string PARAMETER_READ_SERVICE = "readService";
    private const string PARAMETER_ADDRESS_TYPE = "addressType";

    /// <summary>
    /// Shared by all instances; filled once from the base list plus the five UDS parameters.
    /// </summary>
    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;

    #region Constructors

    /// <summary>
    /// Constructor, needed by serialization
    /// </summary>
    public SignalUds()
      : base()
    {
    }

    /// <summary>
    /// Constructor, needed by inherited classes.
    /// </summary>
    /// <param name="idServer">
    /// interface for generating ids for objects
    /// </param>
    public SignalUds(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Without a template the generic UDS icon is shown; a template without a small symbol falls
    /// back to the same icon.
    /// </summary>
    public override Bitmap Symbol
    {
      get
      {
        if (malTemplate == null)
        {
          return Resources.ProtocolUDS16;
        }
        Bitmap b = malTemplate.SmallSymbol;
        return b ?? Resources.ProtocolUDS16;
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
      // The base part is pasted first; the UDS fields below are only copied when the source is
      // also a SignalUds.
      base.EditPaste(sourceNode, insertIndex);
      var srcSignal = sourceNode as SignalUds;
      if (srcSignal == null)
      {
        return;
      }
      // A failing setter is traced and not rethrown. Fields assigned before the failure keep their
      // pasted values.
      try
      {
        Address = srcSignal.Address;
        AddressExt = srcSignal.AddressExt;
        ArrayIndex = srcSignal.ArrayIndex;
        ReadService = srcSignal.ReadService;
        AddressType = srcSignal.AddressType;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "CONFIGURATION",
                       "Paste-SignalUds {0}: {1}", Name, ex.ToString());
      }
    }

    /// <summary>
    /// Edits to the rate go through RestrictSampleRateCount instead of being stored directly.
    /// </summary>
    [MalUiConditionPropertyDouble]
    public override double SampleRateValue
    {
      get
      {
        return base.SampleRateValue;
      }
      set
      {
        RestrictSampleRateCount(SampleRateValue, value);
      }
    }

    public override double SamplingRate
    {
      get
      {
        // SamplingRate reads and writes the base value with no limit check.
        // RestrictSampleRateCount uses it so it does not re-enter itself.
        return base.SampleRateValue;
      }
      set
      {
        base.SampleRateValue = value;
      }
    }

    /// <summary>
    /// Keeps the number of distinct sample rates among the SignalUds siblings within the parent's
    /// MaxDynamicallyDefinableLocalIds. Without a ProtocolUds parent the new rate is not stored at
    /// all.
    /// </summary>
    private void RestrictSampleRateCount(double oldRate, double newRate)
    {
      var pUds = parent as ProtocolUds;
      if (pUds == null)
      {
        return;
      }
      // Counts are taken before the change, so this signal still counts under its old rate.
      IParamObjectList children = pUds.GetChildListWithType(typeof(SignalUds), false);
      var countPerRate = new Dictionary<double, int>();
      foreach (SignalUds sig in children)
      {
        int count;
        if (countPerRate.TryGetValue(sig.SampleRateValue, out count))
        {
          countPerRate[sig.SampleRateValue] = count + 1;
        }
        else
        {
          countPerRate[sig.SampleRateValue] = 1;
        }
      }
      // If the limit leaves room, or the new rate is already in use, only this signal changes.
      // With a limit of 2 and rates {10, 100}, setting 100 is allowed.
      if (countPerRate.Count < pUds.MaxDynamicallyDefinableLocalIds || countPerRate.ContainsKey(newRate))
      {
        SamplingRate = newRate;
      }
      else
      {
        // At the limit, every sibling at the old rate moves to the new one, so the rate count does
        // not grow. With a limit of 2 and rates {10, 100}, setting 50 moves every signal at 10 to
        // 50.
        foreach (SignalUds sig in children)
        {
          if (sig.SampleRateValue == oldRate)
          {
            sig.SamplingRate = newRate;
          }
        }
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// The address of the requested data. ECU dependend.
    /// </summary>
    public uint Address
    {
      get
      {
        // An unset address reads as 0.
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

    public string SplittedName
    {
      get
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// The service (Keyword Protocol) which will be used to access this signal.
    /// </summary>
    public ServiceJobType ReadService
    {
      get
      {
        // When no value is stored, the default is 0x23.
        return (ServiceJobType) GetValue(PARAMETER_READ_SERVICE, ServiceJobType.ReadMemoryByAddress);
      }
      set
      {
        // Setting the current value writes nothing and fires no node change.
        if (value == ReadService)
        {
          return;
        }
        SetOrAddRecordableValue(PARAMETER_READ_SERVICE, (int) value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Data format of the signal address.
    /// </summary>
    public AddressType AddressType
    {
      get
      {
        // When no value is stored, the default is Address (0).
        return (AddressType) GetValue(PARAMETER_ADDRESS_TYPE, AddressType.Address);
      }
      set
      {
        // Setting the current value writes nothing and fires no node change.
        if (value == AddressType)
        {
          return;
        }
        // Stored as int and cast back to the enum in the getter.
        SetOrAddRecordableValue(PARAMETER_ADDRESS_TYPE, (int) value);
        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    #endregion

    #region ParamObject methods / properties

    /// <summary>
    /// Gets the dictionary of known commands
    /// </summary>
    /// <returns>
    /// The dictionary of known commands
    /// </returns>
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
          // The array index, read service and address type are known but have no displayed
          // property name.
          commands.Add(PARAMETER_ARRAY_INDEX, "");
          commands.Add(PARAMETER_READ_SERVICE, "");
          commands.Add(PARAMETER_ADDRESS_TYPE, "");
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
              // The item index counts only earlier siblings of this type. For children [X, UdsA,
              // Y, UdsB], UdsB gets ".Signals.Item(1)".
              int childIndex = parent.GetChildIndex(this);
              int count = 0;
              for (int i = 0; i < childIndex; i++)
              {
                object node = parent.GetChildAt(i);
                SignalUds signalUds = node as SignalUds;
                if (signalUds != null)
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
      if (propertySetSignalUds == null)
      {
        propertySetSignalUds = new IpeMotionNodePropertySet("SignalUds");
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
        propertySetSignalUds.AddGroup(groupSignal);
        var groupScaling = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING, Resources.GROUP_SCALING);
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString",
                                                              Resources.PROPERTY_PHYSICAL_MIN,
                                                              Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString",
                                                              Resources.PROPERTY_PHYSICAL_MAX,
                                                              Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
        groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit",
                                                              Resources.PROPERTY_PHYSICAL_UNIT, Resources.PROPERTY_DECSRIPTION_UNIT, true));
        propertySetSignalUds.AddGroup(groupScaling);
        // Init runs only after every group has been added.
        propertySetSignalUds.Init();
      }
      return propertySetSignalUds;

    }
    #endregion

    #region ui properties

    /// <summary>
    /// Gets or sets the start bit
    /// </summary>
    /// <exception cref="ParameterValueInvalidException">The given value lies outside the allowed range (0..63).</exception>
    /// <value>start bit as int value</value>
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
    /// <value>bit mask as hexadecimal value of max size 64</value>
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
        // AllowHexSpecifier takes bare hex digits only. Up to 16 digits fit a ulong; more digits,
        // a "0x" prefix or an empty string fail here.
        if (!ulong.TryParse(value, NumberStyles.AllowHexSpecifier, null, out val))
        {
          throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
        }
        if (val > ulong.MaxValue)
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
    /// <value>ECU address as uint value</value>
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


    public CALVETIX.Acquisition.Model.StringEncodingType StringEncoding
    {
      get { return (CALVETIX.Acquisition.Model.StringEncodingType)GetValue("stringEncoding", default(CALVETIX.Acquisition.Model.StringEncodingType)); }
      set { SetOrAddValue("stringEncoding", value); }
    }

    public CALVETIX.Acquisition.Model.StringLengthInfoType StringLengthInfo
    {
      get { return (CALVETIX.Acquisition.Model.StringLengthInfoType)GetValue("stringLengthInfo", default(CALVETIX.Acquisition.Model.StringLengthInfoType)); }
      set { SetOrAddValue("stringLengthInfo", value); }
    }

    public CALVETIX.Acquisition.Model.StringTerminationType StringTermination
    {
      get { return (CALVETIX.Acquisition.Model.StringTerminationType)GetValue("stringTermination", default(CALVETIX.Acquisition.Model.StringTerminationType)); }
      set { SetOrAddValue("stringTermination", value); }
    }

    public uint StringMinLength
    {
      get { return (uint)GetValue("stringMinLength", 0u); }
      set { SetOrAddValue("stringMinLength", value); }
    }

    public uint StringMaxLength
    {
      get { return (uint)GetValue("stringMaxLength", 0u); }
      set { SetOrAddValue("stringMaxLength", value); }
    }
  }
}
