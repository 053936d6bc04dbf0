using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Summary for SequenceControlBlockConfiguration
  /// </summary>
  public class SequenceControlBlockConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Initializes a new instance of the SequenceControlBlockConfiguration class
    /// </summary>
    public SequenceControlBlockConfiguration()
    {
    }

    /// <summary>
    /// Initializes a new instance of the SequenceControlBlockConfiguration class with the specified ID server.
    /// </summary>
    /// <param name="idServer"></param>
    public SequenceControlBlockConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Array for the sequence control blocks
    /// </summary>
    public ArrayList SequenceControlBlockArray
    {
      get
      {
        // Built fresh on every read; changing the returned list never changes the children.
        ArrayList blockList = new ArrayList();
        foreach (Object o in this.childList)
        {
          if (o is SequenceControlBlock)
          {
            blockList.Add(o);
          }
        }
        return blockList;
      }
    }

    /// <summary>
    /// Creates a new sequence control block and appends it to the block configuration
    /// </summary>
    /// <returns></returns>
    public SequenceControlBlock AddNewSequenceControlBlock()
    {
      return this.InsertNewSequenceControlBlock(this.childList.Count);
    }

    /// <summary>
    /// Creates a new sequence control block and inserts it in the block configuration
    /// </summary>
    /// <param name="insertIndex"></param>
    /// <returns></returns>
    public SequenceControlBlock InsertNewSequenceControlBlock(int insertIndex)
    {
      // Unlike sequence controls, blocks are built in code without a template, so this method
      // never returns null.
      SequenceControlBlock block = new SequenceControlBlock();

      // The recorder is switched off during setup so that only the final
      // "AddNewSequenceControlBlock" is recorded; the finally block restores its state.
      bool recorderActive = ScriptRecorder.RecorderActive;

      try
      {
        ScriptRecorder.RecorderActive = false;

        block.InitId(this.documentIdServer);

        this.Selected = false;
        block.Selected = true;

        block.Parent = this;

        foreach (SequenceControlBlock other in this.SequenceControlBlockArray)
        {
          other.Selected = false;
        }

        // Inserted before the name is chosen, so the new block's own default name takes part in
        // the uniqueness search.
        base.InsertChildAt(insertIndex, block);

        int id = 1;
        string name;
        // Counts up from 1 to the first name no block uses, e.g. "<prefix>-1" and "<prefix>-2"
        // taken gives "<prefix>-3".
        do
        {
          name = string.Format("{0}-{1}", Resources.SEQUENCE_CONTROL_BLOCK, id++);
        } while (this.FindSequenceControlBlock(name) != null);

        block.Name = name;

        block.SetStatusMessages(null);
        block.FireNodeChange(ConfigurationActions.Created);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }

      Object[] parameter = new Object[] { block };
      RecordCommand("AddNewSequenceControlBlock", parameter);

      return block;
    }

    /// <summary>
    /// Find the SequenceControlBlock with the indicated name.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private SequenceControlBlock FindSequenceControlBlock(string name)
    {
      foreach (SequenceControlBlock block in this.SequenceControlBlockArray)
      {
        // Ordinal, case-sensitive comparison.
        if (string.Compare(name, block.Name) == 0)
        {
          return block;
        }
      }

      return null;
    }

    /// <summary>
    /// Deletes a SequenceControlBlock from the SequenceControlBlockConfiguration
    /// </summary>
    /// <param name="deleteSequenceControlBlock"></param>
    public void DeleteSequenceControlBlock(SequenceControlBlock deleteSequenceControlBlock)
    {
      for (int iterator = 0; iterator < this.SequenceControlBlockArray.Count; iterator++)
      {
        SequenceControlBlock configBlock = (SequenceControlBlock)this.SequenceControlBlockArray[iterator];

        if (deleteSequenceControlBlock == configBlock)
        {
          object[] parameter = new Object[] { configBlock };
          // Recorded while the block is still attached, so its script path can be resolved.
          RecordCommand("DeleteSequenceControlBlock", parameter);

          for (int i = 0; i < deleteSequenceControlBlock.ChildList.Count; i++)
          {
            object o = deleteSequenceControlBlock.ChildList[i];
            if (Configuration != null && o is Channel)
            {
              Configuration.RemoveVariable((Channel)o);
              ((Channel)o).FireNodeChange(ConfigurationActions.Deleted);
            }
          }
          // Here the child is removed before the Deleted event is fired; in the sequence control
          // configuration the order is the other way round.
          base.RemoveChild(configBlock);
          deleteSequenceControlBlock.FireNodeChange(ConfigurationActions.Deleted);
          this.Selected = true;
          this.FireNodeChange(ConfigurationActions.Deleted);
          // An errored block may have raised this node's status, so the status is fired again to
          // recompute it.
          if (deleteSequenceControlBlock.ConfigurationStatusType >= CALVETIX.Shared.Types.StatusType.STATUS_ERROR)
          {
            this.FireNodeChange(ConfigurationActions.StatusChanged);
          }
          return;
        }
      }
    }

    /// <summary>
    /// Clears the whole subtree, this means deletes all sequence control blocks
    /// </summary>
    public override void EditClear()
    {
      // Runs from the end because each deletion shrinks childList.
      for (int i = this.childList.Count - 1; i >= 0; i--)
      {
        this.DeleteSequenceControlBlock(this.childList[i] as SequenceControlBlock);
      }
    }

    /// <summary>
    /// Returns the type of the node: SEQUENCE_CONTROL_BLOCK_CONFIGURATION
    /// </summary>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_SEQUENCE_CONTROL_BLOCK_CONFIGURATION; }
    }

    /// <summary>
    /// Returns the name of the node
    /// </summary>
    public override string Name
    {
      get { return Resources.SEQUENCE_CONTROL_BLOCK_CONFIGURATION; }
    }

    /// <summary>
    /// CanDelete returns always false.
    /// </summary>
    /// <returns></returns>
    public override bool CanDelete()
    {
      return false;
    }

    /// <summary>
    /// If license flags or configuration settings are not set, this node won't be shown in the setup tree.
    /// </summary>
    /// <returns>int: Position of the node in the setup tree. -1 if hide the node</returns>
    public override int ShownInSetupTree()
    {
      if (!IPEmotionLicense.InstrumentationAndControl)
      {
        return -1;
      }

      // Blocks are shown only when both the license and the variable configuration setting are on.
      if (!Settings.VariableConfiguration)
      {
        return -1;
      }

      return 34;
    }

    /// <summary>
    /// Overridden to refuse pastings while acquisition is running.
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public override bool CanPaste(IPEmotion.Model.GroupType group)
    {
      // Throws if Configuration is null.
      if (Configuration.IsAcquisitionRunning())
      {
        return false;
      }
      return group == IPEmotion.Model.GroupType.SequenceControlBlock;
    }

    /// <summary>
    /// Overridden to insert SequenceControlBlocks at insertIndex.
    /// </summary>
    /// <param name="sourceNode"></param>
    /// <param name="insertIndex"></param>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      IPEmotion.Model.GroupType groupType = sourceNode.GetGroup();

      if (groupType != IPEmotion.Model.GroupType.SequenceControlBlock)
        return;

      // Never null, since blocks are created without a template file.
      SequenceControlBlock block = this.InsertNewSequenceControlBlock(insertIndex);

      block.EditPaste(sourceNode, -1);
      block.Selected = true;
    }

    /// <summary>
    /// Notify the node of an Undo/Redo command
    /// </summary>
    /// <param name="command"></param>
    public override void NotifyUndoRedo(ICommand command)
    {
      this.FireNodeChange(ConfigurationActions.OnlineView);
      base.NotifyUndoRedo(command);

      // Deleted nodes are not forwarded because they have left the tree.
      if (command.GetActionType() == CommandActionType.Delete)
        return;

      ControlNode cblock = command.GetSourceObject() as ControlNode;
      if (cblock == null)
        return;

      cblock.NotifyUndoRedo(command);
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
          commands = new Dictionary<string, string>();
          commandListInited = true;
        }
        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      string hier = string.Empty;
      IParamObject parent = this.Parent;
      if (parent != null)
      {
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            hier = ((IMacroRecording)parent).HierarchieToScriptCode();
            if (hier.Length > 0)
            {
              hier += ".SequenceControlBlockConfiguration";
            }
            break;
        }
      }
      return hier;
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      string line = string.Empty;

      switch (command)
      {
        case "AddNewSequenceControlBlock":
          line = "Set x = " + hier + ".AddNewSequenceControlBlock()";
          break;
        case "DeleteSequenceControlBlock":
          {
            string block = ((SequenceControlBlock)parameter[0]).HierarchieToScriptCode();
            if (!string.IsNullOrEmpty(block))
              line = hier + ".DeleteSequenceControlBlock(" + block + ")";
          }
          break;
      }

      return line;
    }
    #endregion
  }
}
