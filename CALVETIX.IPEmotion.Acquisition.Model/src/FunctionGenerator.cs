/*
 * Models one function generator node in the acquisition tree. It reports its group and node types,
 * and it validates and stores the cycle settings, firing ConfiguredRtInit after each real change.
 * It maps its output, trigger and cycle parameters to script property names. It adds cross
 * references for channels it writes to or uses in trigger formulas. Deletion goes through the
 * parent FunctionGeneratorConfiguration, which owns the child list, and signal-specific subclasses
 * override SignalType and SignalTypeString.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using astpp = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Basis Klasse für den Function Generator
  /// </summary>
  public class FunctionGenerator : ControlNode
  {
    #region CONSTANTS

    public const string PARAMETER_CYCLE_NUMBER = "cycleNumber";
    public const string PARAMETER_CYCLE_COUNTER = "cycleCounter";
    public const string PARAMETER_CYCLE_COUNTER_UP = "cycleCounterUp";
    public const string PARAMETER_USE_CYCLE_NUMBER = "useCycleNumber";

    #endregion

    #region VARIABLES

    /// <summary>
    /// Static cache of property-name mappings, so it is shared by every FunctionGenerator instance
    /// and subclass; it is filled on the first KnownProperties read.
    /// </summary>
    private static Dictionary<string, string> commands;

    #endregion

    #region CONSTRUCTOR / DESTRUCTOR

    /// <summary>
    /// Öffentlicher Standardkonstruktor
    /// </summary>
    public FunctionGenerator()
    {
    }

    public FunctionGenerator(IDServer idServer)
      : base(idServer)
    {
    }

    #endregion

    #region IMPLEMENTS IPEMOTIONNODE

    /// <summary>
    /// Gibt den Typ der Gruppe zurück, für die der Knoten denkbare Knoten zum Paste anbietet
    /// </summary>
    /// <returns></returns>
    public override GroupType GetGroup()
    {
      return GroupType.FunctionGenerator;
    }

    public override void EditDelete()
    {
      // Deletion is delegated to the parent configuration, which removes the child channels and
      // the node itself; a node whose parent is not a FunctionGeneratorConfiguration is left
      // untouched.
      var config = parent as FunctionGeneratorConfiguration;

      if (config == null)
        return;

      config.DeleteFunctionGenerator(this);
    }

    #endregion

    #region ACQUSITION NODE PROPERTIES / METHODS

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_FUNCTION_GENERATOR;
      }
    }

    public override AcquisitionNodeGroups AcquisitionNodeGroup
    {
      get { return AcquisitionNodeGroups.FunctionGenerator; }
    }

    public override int SetupTreeChildNodeCount()
    {
      // Counts children that are Channel but not ChannelFormula, the same filter
      // InternalChannelArray uses; e.g. two plain channels and one ChannelFormula give 2.
      IList<Channel> internalChannelList = new List<Channel>();

      foreach (var lNode in childList)
      {
        if ((lNode is Channel) && !(lNode is ChannelFormula))
          internalChannelList.Add(lNode as Channel);
      }

      return internalChannelList.Count;
    }

    /// <summary>
    /// Ein FunctionGenerator kann immer gelöscht werden
    /// </summary>
    /// <returns></returns>
    public override bool CanDelete()
    {
      return true;
    }

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // Built once; every later read returns the same dictionary object.
        if (commands != null)
          return commands;

        // Starts from a copy of the base mappings; indexer writes overwrite existing keys, while
        // the four cycle keys use Add, which throws ArgumentException if the base already contains
        // one of them. Both cycle counter keys map to an empty name.
        commands = new Dictionary<string, string>(base.KnownProperties);
        commands[PARAMETER_OUTPUT_CHANNEL] = "OutputChannel";
        commands[PARAMETER_END_VALUE] = "OutputEndValue";
        commands[PARAMETER_WORKING_FREQUENCY] = "WorkingFrequency";
        commands[PARAMETER_END_VALUE_STATUS] = "UseEndValue";
        commands[COM_PARAMETER_USE_START_TRIGGER] = "UseStartTrigger";
        commands[COM_PARAMETER_USE_STOP_TRIGGER] = "UseStopTrigger";
        commands[COM_PARAMETER_USE_HOLD_TRIGGER] = "UseHoldTrigger";
        commands[COM_PARAMETER_START_TRIGGER_FORMULA] = "StartTriggerFormula";
        commands[COM_PARAMETER_STOP_TRIGGER_FORMULA] = "StopTriggerFormula";
        commands[COM_PARAMETER_HOLD_TRIGGER_FORMULA] = "HoldTriggerFormula";
        commands.Add(PARAMETER_CYCLE_NUMBER, "CycleNumber");
        commands.Add(PARAMETER_CYCLE_COUNTER, "");
        commands.Add(PARAMETER_CYCLE_COUNTER_UP, "");
        commands.Add(PARAMETER_USE_CYCLE_NUMBER, "UseCycleNumber");

        return commands;
      }
    }

    /// <summary>
    /// Empty results mean this node adds no script path and no script text of its own.
    /// </summary>
    public override string HierarchieToScriptCode()
    {
      return string.Empty;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return string.Empty;
    }

    public IList InternalChannelArray
    {
      get
      {
        // A new list is built on each read, so changing the returned list does not change
        // childList.
        IList<Channel> lInternalChannelList = new List<Channel>();

        foreach (AcquisitionNode lNode in childList)
        {
          if (lNode is Channel && !(lNode is ChannelFormula))
            lInternalChannelList.Add(lNode as Channel);
        }

        return lInternalChannelList as IList;
      }
    }

    #endregion

    #region IMPLEMENTS ACQUISITION NODE

    /// <summary>
    /// Anzahl der Generator zyklen für den der Generator laufen soll
    /// </summary>
    public double CycleNumber
    {
      get
      {
        // Defaults to 1 cycle when no value has been stored.
        return (double)GetValue(PARAMETER_CYCLE_NUMBER, 1d);
      }
      set
      {
        // An unchanged value returns early, so no value is stored and no event fires.
        if (value == CycleNumber)
          return;

        int lCycleNumber;
        try
        {
          lCycleNumber = (int)value;
        }
        catch
        {
          throw new ParameterValueInvalidException(astpp.INVALID_FORMAT);
        }

        // Only whole numbers of at least 1 pass: 3.0 truncates to 3 and is accepted, 2.5 truncates
        // to 2 and differs from the value, and 0 fails the lower bound.
        if ((lCycleNumber < 1) || (value != lCycleNumber))
          throw new ParameterValueInvalidException(astpp.INVALID_NUMBER_OF_CYCLES);
        
        // The double itself is stored, not the truncated int, and it is stored before
        // ConfiguredRtInit is fired.
        SetOrAddRecordableValue(PARAMETER_CYCLE_NUMBER, value);

        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Zeigt ob der Wert von "CycleNumber" zur Ausgabe verwendet wird.
    /// </summary>
    public bool UseCycleNumber
    {
      get
      {
        // Defaults to false when never stored; the setter follows the same early return, store,
        // then notify order as CycleNumber.
        return (bool)GetValue(PARAMETER_USE_CYCLE_NUMBER, false);
      }
      set
      {
        if (value == UseCycleNumber)
          return;
        
        SetOrAddRecordableValue(PARAMETER_USE_CYCLE_NUMBER, value);

        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Base default is Sine; FunctionGeneratorConfiguration.EditPaste uses this value to pick the
    /// template for a copy, so each subclass has to report its own type.
    /// </summary>
    public virtual FunctionGeneratorSignalType SignalType
    {
      get { return FunctionGeneratorSignalType.Sine; }
    }

    public override int SelectNode()
    {
      // Without a configuration nothing changes and -1 is returned; otherwise the tree selection
      // is cleared first, then this node is selected and StatusChanged is fired.
      if (Configuration == null)
        return -1;

      Configuration.UnselectInAcquisitionTree();
      Selected = true;
      FireNodeChange(ConfigurationActions.StatusChanged);

      return 2;
    }

    public virtual string SignalTypeString
    {
      // Null here; FunctionGeneratorFileBase returns a resource text instead.
      get { return null; }
    }

    #endregion

    #region VIRTUALS

    public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
    {
      // For each entry, adds up to four cross references to this node. One is added if the entry's
      // channel is the output channel. One more is added for each enabled start, hold or stop
      // trigger whose formula includes the channel, with that formula text attached. A disabled
      // trigger is not checked.
      CrossReference lXr;
      foreach (ChannelCrossReference channelCr in channelCrossReferenceList)
      {
        if (OutputChannel == channelCr.SourceChannel)
        {
          lXr = new CrossReference();
          lXr.TargetNode = this;
          lXr.Type = astpp.FUNCTION_GENERATOR;
          lXr.Task = astpp.OUTPUT;
          channelCr.AddCrossReference(lXr);
        }

        if (UseTriggerStart && TriggerStart.IsChannelIncluded(channelCr.SourceChannel))
        {
          lXr = new CrossReference();
          lXr.TargetNode = this;
          lXr.Type = astpp.FUNCTION_GENERATOR;
          lXr.Task = astpp.STARTTRIGGER;
          lXr.AdditionalInformation = TriggerStart.Formula;
          channelCr.AddCrossReference(lXr);
        }

        if (UseTriggerHold && TriggerHold.IsChannelIncluded(channelCr.SourceChannel))
        {
          lXr = new CrossReference();
          lXr.TargetNode = this;
          lXr.Type = astpp.FUNCTION_GENERATOR;
          lXr.Task = astpp.HOLDTRIGGER;
          lXr.AdditionalInformation = TriggerHold.Formula;
          channelCr.AddCrossReference(lXr);
        }

        if (UseTriggerStop && TriggerStop.IsChannelIncluded(channelCr.SourceChannel))
        {
          lXr = new CrossReference();
          lXr.TargetNode = this;
          lXr.Type = astpp.FUNCTION_GENERATOR;
          lXr.Task = astpp.STOPTRIGGER;
          lXr.AdditionalInformation = TriggerStop.Formula;
          channelCr.AddCrossReference(lXr);
        }
      }
    }
    #endregion
  }
}
