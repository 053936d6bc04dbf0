/*
 * Links a sequence step to a sequence control block, storing the block's ID and name as step
 * parameters. LinkedBlock finds the block by scanning the blocks held in the configuration's
 * SequenceControlBlockConfiguration, trying the ID first and then the name. Setting BlockId looks
 * the block up again, moves the NodeChanged subscription to it, copies its name and refreshes the
 * status. OnBlockNodeChanged then keeps the name, Active flag and Comment in step with the block.
 * When the complete step list is built, the link expands into itself plus the block's steps,
 * repeated LoopCount times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Implementation of enhanced block reference within a sequence.
  /// </summary>
  public class SequenceControlStepBlockLink : SequenceControlStep
  {
    /// <summary>
    /// Parameter id for block id.
    /// </summary>
    public const string PARAMETER_BLOCK_ID = "blockId";

    /// <summary>
    /// Parameter id for block name.
    /// </summary>
    public const string PARAMETER_BLOCK_NAME = "blockName";

    /// <summary>
    /// Parameter id for the loop count
    /// </summary>
    public const string PARAMETER_LOOP_COUNT = "loopCount";
    /// <summary>
    /// Used while no loop count is stored, so a new link runs the block once.
    /// </summary>
    private const UInt32 loopCountDefault = 1;

    /// <summary>
    /// Gets or sets the blockLoops.
    /// </summary>
    public UInt32 LoopCount
    {
      get
      {
        return (UInt32)GetValue(PARAMETER_LOOP_COUNT, loopCountDefault);
      }
      set
      {
        // Returning early on an equal value avoids recording a script command and firing a change
        // for nothing.
        if (value == this.LoopCount)
          return;

        SetOrAddRecordableValue(PARAMETER_LOOP_COUNT, value);

        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
      }
    }

    /// <summary>
    /// Gets the referenced <see cref="SequenceControlBlock"/>.
    /// </summary>
    public SequenceControlBlock LinkedBlock
    {
      get
      {
        // Without a configuration there are no blocks to search.
        if (Configuration == null)
          return null;

        // LinkedBlock must contain ID if name cannot be resolved
        foreach (SequenceControlBlock refBlock in Configuration.ControlConfiguration.SequenceControlBlockConfiguration.SequenceControlBlockArray)
        {
          // The first block matching either test is returned. Example: with BlockId 5 and
          // BlockName "B", a block with ID 5 named "B" (or any name, if BlockName is empty)
          // returns at once. A block with ID 5 named "C" is passed over, and a later block named
          // "B" with ID 7 is returned with a warning trace. An earlier name match wins over a
          // later ID match.
          if (refBlock.ID == this.BlockId)
          {
            if (string.IsNullOrEmpty(this.BlockName) || refBlock.Name == this.BlockName)
              {
                return refBlock;
              }
          }
          if (refBlock.Name == this.BlockName)
          {
            // block name is there, but id would already exist with new block name
            IpeTrace.Trace(
              IpeTrace.Severity.Warning,
              IpeTrace.Filter.CONFIGURATION,
              "CONFIGURATION",
              "BlockLink {0}: {1} -> {2}",
              this.BlockName,
              this.BlockId,
              refBlock.ID
            );
            return refBlock;
          }
        }
        
        // Reached when no block matches the ID or the name.
        return null;
      }
      set
      {
        if (Configuration == null)
          return;

        // Only BlockId is written here; a null value stores 0, and the BlockId setter updates the
        // name, subscription and status.
        if (value == null && this.BlockId == 0)
          return;

        if (value != null && this.BlockId == value.ID)
          return;

        if (value == null)
          this.BlockId = 0;
        else
          this.BlockId = value.ID;
      }
    }

    /// <summary>
    /// Gets or sets the block id.
    /// </summary>
    public int BlockId
    {
      get
      {
        // Stored as UInt32 and returned as int; 0 is the default when no block is set.
        return (int)(UInt32)GetValue(PARAMETER_BLOCK_ID, (UInt32)0);
      }
      set
      {
        if (value == this.BlockId)
          return;

        SetOrAddValue(PARAMETER_BLOCK_ID, (UInt32)value);

        FireNodeChange(ConfigurationActions.ConfiguredRtInit);

        if(Configuration != null)
        {
          if (LinkedBlock != null)
          {
            // LinkedBlock is evaluated after the new ID has been stored, so it resolves against
            // the new ID first, then the still-unchanged BlockName.
            LinkedBlock.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
          }
          // always re-resolve block
          SequenceControlBlock block = SequenceControlBlock.GetBlockById(value, Configuration);
          if(block != null)
          {
            block.NodeChanged += new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
            // The name is copied so resolution by name still works later; it is cleared when the
            // ID matches no block.
            BlockName = block.Name;
          }else
          {
            BlockName = string.Empty;
          }
          // Refreshes the error status for the new reference.
          SetStatus();
        }
        
      }
    }

    /// <summary>
    /// Gets or sets the block name.
    /// </summary>
    public string BlockName
    {
      get
      {
        return (string)GetValue(PARAMETER_BLOCK_NAME, String.Empty);
      }
      set
      {
        if (value == this.BlockName)
          return;

        // Only the parameter is written; no change event is fired and no block is looked up.
        SetOrAddRecordableValue(PARAMETER_BLOCK_NAME, value);
      }
    }

    public override string StepValue
    {
      get
      {
        return this.BlockName;
      }
      set
      {
        this.BlockName = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the class <see cref="SequenceControlStepBlockLink"/>.
    /// </summary>
    public SequenceControlStepBlockLink()
    {}
    

    /// <summary>
    /// Adds this step with all steps of the referenced sequence control block to the list.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <param name="stepIndex">The step index.</param>
    /// <param name="loopIndex"></param>
    /// <param name="blockName">Name of the block.</param>
    /// <param name="blockLoopIndex">Index of the block loop.</param>
    public override void AddToCompleteStepList(List<SequenceControlStepLink> list, ref uint stepIndex, uint loopIndex, ref TimeSpan timeAbsolute, ref TimeSpan timeRelative, string blockName, UInt32 blockLoopIndex)
    {
      // Inactive links, missing or inactive blocks and empty blocks add nothing to the list.
      if (!this.Active)
        return;

      SequenceControlBlock block = this.LinkedBlock;
      if (block == null || !block.Active)
        return;

      IList stepList = block.StepList;
      if (stepList.Count == 0)
        return;

      UInt32 loopCount = this.LoopCount;
      // Example: LoopCount 3 with a two-step block adds 3 × (this link + 2 steps) = 9 entries. The
      // block's steps carry block.Name and loop numbers 1 to 3, while the link itself keeps the
      // caller's blockName and blockLoopIndex. LoopCount 0 adds nothing.
      for (uint i = 0; i < loopCount; i++)
      {
        base.AddToCompleteStepList(list, ref stepIndex, loopIndex, ref timeAbsolute, ref timeRelative, blockName, blockLoopIndex);
        foreach (SequenceControlStep step in stepList)
        {
          step.AddToCompleteStepList(list, ref stepIndex, loopIndex, ref timeAbsolute, ref timeRelative, block.Name, (i + 1));
        }
      }
    }

    public string LoopCountString
    {
      get
      {
        return LoopCount.ToString();
      }
      set
      {
        if (value == LoopCountString)
          return;
        
        uint enteredValue;
        try
        {
          // Non-numeric, negative or too-large text makes Convert.ToUInt32 throw, and that error
          // becomes a ParameterValueInvalidException.
          enteredValue = Convert.ToUInt32(value);
        }
        catch
        {
          throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
        }


        LoopCount = enteredValue;
      }
    }

    public override void InitId(IDServer idServer)
    {
      base.InitId(idServer);

      if(this.Configuration != null)
      {
        if(LinkedBlock!= null)
        {
          // Removing before adding leaves exactly one subscription when InitId runs more than
          // once.
          LinkedBlock.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
          LinkedBlock.NodeChanged += new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
        }
        SetStatus();
      }
    }

    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      SequenceControlStep block = sourceNode as SequenceControlStep;
      if (block != null)
      {
        // A step of another type is handed to PasteDifferentSteps rather than copied as a block
        // link.
        if (block.StepType != StepType.BlockLink)
        {
          this.PasteDifferentSteps(sourceNode, block);
        }
        else
        {
          base.EditPaste(sourceNode, insertIndex);

          string blockName = this.BlockName;

          // After a paste, the pasted name may belong to a block with a different ID. If a block
          // with that name already has this ID, the reference is kept. Otherwise the last block
          // with that name is adopted through the BlockId setter. Example: pasted ID 4, name "B",
          // existing block "B" with ID 9 → BlockId becomes 9.
          if (!String.IsNullOrEmpty(blockName))
          {
            SequenceControlBlock emptyblock = null;
            SequenceControlBlockConfiguration blockConfig = Configuration.ControlConfiguration.SequenceControlBlockConfiguration;
            foreach (SequenceControlBlock block1 in blockConfig)
            {
              if (String.Compare(block1.Name, blockName) == 0)
              {
                if (block1.ID == this.BlockId)
                {
                  emptyblock = null;
                  break;
                }
                emptyblock = block1;
              }
            }

            if (emptyblock != null)
              this.BlockId = emptyblock.ID;
          }
        }
      }

      SetStatus();
      FireNodeChange(ConfigurationActions.ConfiguredRtInit);
    }

    private void OnBlockNodeChanged(object sender, AcquisitionNodeChangedEventArgs e)
    {
      if (sender is SequenceControlBlock)
      {
        // ExecutedActions is a flag set, so the NameChanged bit is tested with a mask.
        if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
        {
          this.BlockName = (sender as SequenceControlBlock).Name;
        }

        // The link mirrors the linked block's Active flag and Comment.
        if (this.LinkedBlock != null)
        {
          Active = LinkedBlock.Active;
          Comment = LinkedBlock.Comment;
        }
        // if name of sequence control block changed, name must be updated also in configuration tree
        SetStatus();
      }
    }

    public override void SetStatus()
    {
      base.SetStatus();
      ConfigurationStatusInfo statusInfo = null;

      // Reports an error when the block cannot be resolved or is inactive; otherwise null is
      // passed.
      if (this.LinkedBlock == null)
        statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.SEQUENCE_CONTROL_STEP_BLOCK_REFERENCE_NOT_AVAILABLE, this);
      else if (!this.LinkedBlock.Active)
        statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.SEQUENCE_CONTROL_STEP_BLOCK_REFERENCE_NOT_ACTIVE, this);

      SetConfigurationStatusInfo(statusInfo);
    }

    public override void UnRegisterEvents()
    { }

    public override string StepTypeName
    {
      get
      {
        return Resources.SEQUENCE_CONTROL_STEP_TYPE_BLOCK;
      }
    }

    public override StepType StepType
    {
      get
      {
        return StepType.BlockLink;
      }
    }

    public override string TaskDescription
    {
      get
      {
        if (this.LinkedBlock == null)
        {
          return string.Empty;
        }
        else
        {
          return this.LinkedBlock.Name;
        }
      }
    }

    public override StatusType ConfigurationStatusType
    {
      get
      {
        // When a block resolves, the link reports that block's status type instead of its own.
        if (this.LinkedBlock != null)
          return this.LinkedBlock.ConfigurationStatusType;

        return base.ConfigurationStatusType;
      }
    }

    #region Commands
    private static Dictionary<string, string> commands;
    private static bool commandListInited = false;
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // The dictionary is static and shared by all instances; it is built once from the base
          // properties plus the loop count parameter, mapped to the script name "LoopCount".
          commands = new Dictionary<string, string>(base.KnownProperties);
          commands.Add(SequenceControlStepBlockLink.PARAMETER_LOOP_COUNT, "LoopCount");
          commandListInited = true;
        }
        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string hier = base.HierarchieToScriptCode();
      if (hier.Length < 1)
        return string.Empty;

      switch (ScriptRecorder.Language)
      {
        case ScriptLanguage.VBScript:
          // Appends an interface accessor to the base path; the result is empty when the base path
          // is empty or the language is not VBScript.
          return hier + ".GetInterface(\"ISequenceControlStepBlockLink\")";
      }

      return string.Empty;
    }

    #endregion commands

  }
}
