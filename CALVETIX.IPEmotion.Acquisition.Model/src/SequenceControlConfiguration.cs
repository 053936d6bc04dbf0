using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Summary for SequenceControlConfiguration
  /// </summary>
  public class SequenceControlConfiguration : AcquisitionNode
  {
    /// <summary>
    /// Initializes a new instance of the SequenceControlConfiguration class
    /// </summary>
    public SequenceControlConfiguration()
    {
    }

    /// <summary>
    /// Initializes a new instance of the SequenceControlConfiguration class with the specified ID server.
    /// </summary>
    /// <param name="idServer"></param>
    public SequenceControlConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Array for the sequence controls
    /// </summary>
    public ArrayList SequenceControlArray
    {
      get
      {
        // Built fresh on every read, so adding to or removing from the returned list never changes
        // the children; callers that index it in a loop rebuild it each time.
        ArrayList seqCtrlList = new ArrayList();
        foreach (Object o in this.childList)
        {
          if (o is SequenceControl)
          {
            seqCtrlList.Add(o);
          }
        }
        return seqCtrlList;
      }
    }

    /// <summary>
    /// Creates a new sequence control and appends it to the sequence control configuration
    /// </summary>
    /// <returns></returns>
    public SequenceControl AddNewSequenceControl()
    {
      // Appending means inserting at the current child count, so the new sequence control lands
      // after every existing child.
      return this.InsertNewSequenceControl(this.childList.Count);
    }

    /// <summary>
    /// Creates a new sequence control and inserts it in the sequence control configuration
    /// </summary>
    /// <param name="insertIndex"></param>
    /// <returns></returns>
    public SequenceControl InsertNewSequenceControl(int insertIndex)
    {
      string filename = ApplicationSettings.TemplatePath + "SequenceControl.xml";

      // Without the template file no sequence control is created and null is returned; EditPaste
      // dereferences the result without a check.
      if (!File.Exists(filename))
        return null;

      XmlModelReader reader = new XmlModelReader(filename, AcquisitionConfiguration.ModelVersion);
      SequenceControl seqCtrl = (SequenceControl)reader.Read(AcquisitionConfiguration.Factory);

      // The recorder state is saved so the setup below records no script lines of its own; the
      // finally block restores it even if a step throws.
      bool recorderActive = ScriptRecorder.RecorderActive;

      try
      {
        ScriptRecorder.RecorderActive = false;

        seqCtrl.InitId(this.documentIdServer);

        this.Selected = false;
        seqCtrl.Selected = true;

        // The parent is set before the naming loop, because the new node is already a child when
        // names are compared.
        seqCtrl.Parent = this;

        foreach (SequenceControl conf in this.SequenceControlArray)
        {
          conf.Selected = false;
        }

        // The node is inserted before it is named, so FindSequenceControl also sees the new node
        // with its template name; a template name of the form "<prefix>-1" would push the new name
        // on to "-2".
        base.InsertChildAt(insertIndex, seqCtrl);

        int id = 1;
        string name;
        // Counts up from 1 until a name is free, e.g. with "<prefix>-1" and "<prefix>-3" taken the
        // new control gets "<prefix>-2".
        do
        {
          name = string.Format("{0}-{1}", Resources.SEQUENCE_CONTROL, id++);
        } while (this.FindSequenceControl(name) != null);

        seqCtrl.Name = name;

        ChannelFormulaTriggerStart trigger = seqCtrl.TriggerStart;
        // Each trigger name gets the control's name as a suffix, so triggers of different sequence
        // controls get different names.
        trigger.Name = trigger.Name + "-" + seqCtrl.Name;
        ChannelFormulaTriggerStop triggerStop = seqCtrl.TriggerStop;
        triggerStop.Name = triggerStop.Name + "-" + seqCtrl.Name;
        ChannelFormulaTriggerHold triggerHold = seqCtrl.TriggerHold;
        triggerHold.Name = triggerHold.Name + "-" + seqCtrl.Name;

        seqCtrl.SetStatusMessages(null);
        seqCtrl.FireNodeChange(ConfigurationActions.Created);
      }
      finally
      {
        ScriptRecorder.RecorderActive = recorderActive;
      }

      Object[] parameter = new Object[] { seqCtrl };
      // Recorded only after the recorder state is restored, so a whole creation shows up as the
      // single script line "AddNewSequenceControl".
      RecordCommand("AddNewSequenceControl", parameter);

      return seqCtrl;
    }

    /// <summary>
    /// Find the SequenceControl with the indicated name.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private SequenceControl FindSequenceControl(string name)
    {
      foreach (SequenceControl block in this.SequenceControlArray)
      {
        // Ordinal, case-sensitive match, so "A-1" and "a-1" count as different names.
        if (string.Compare(name, block.Name) == 0)
        {
          return block;
        }
      }

      return null;
    }

    /// <summary>
    /// Deletes a SequenceControl from the SequenceControlConfiguration
    /// </summary>
    /// <param name="deleteSequenceControl"></param>
    public void DeleteSequenceControl(SequenceControl deleteSequenceControl)
    {
      // The list is rebuilt on every pass; this is safe only because the method returns right
      // after removing the matching child.
      for (int iterator = 0; iterator < this.SequenceControlArray.Count; iterator++)
      {
        SequenceControl ConfigSeqCtrl = (SequenceControl)this.SequenceControlArray[iterator];

        if (deleteSequenceControl == ConfigSeqCtrl)
        {
          object[] parameter = new Object[] { ConfigSeqCtrl };
          // Recorded before the node is taken apart, while its hierarchy path can still be
          // resolved for the script line.
          RecordCommand("DeleteSequenceControl", parameter);

          deleteSequenceControl.ResetEvents();

          for (int i = 0; i < deleteSequenceControl.ChildList.Count; i++)
          {
            object o = deleteSequenceControl.ChildList[i];
            // Channel children are taken out of the configuration's variable list first, so no
            // variable refers to a removed sequence control.
            if (Configuration != null && o is Channel)
            {
              Configuration.RemoveVariable((Channel)o);
              ((Channel)o).FireNodeChange(ConfigurationActions.Deleted);
            }
          }
          deleteSequenceControl.FireNodeChange(ConfigurationActions.Deleted);
          base.RemoveChild(ConfigSeqCtrl);
          this.Selected = true;
          this.FireNodeChange(ConfigurationActions.Deleted);
          // A removed child that was errored may have been the reason this node showed an error,
          // so the status is fired again to recompute it.
          if (deleteSequenceControl.ConfigurationStatusType >= CALVETIX.Shared.Types.StatusType.STATUS_ERROR)
          {
            this.FireNodeChange(ConfigurationActions.StatusChanged);
          }
          return;
        }
      }
    }

    /// <summary>
    /// Returns a list with all sequence control steps of all sequence controls
    /// </summary>
    public IList InternalSequenceControlSteps
    {
      get
      {
        // Typed as a List of Channel, so every step added must be a Channel, or Add throws.
        IList stepList = new List<Channel>();

        foreach (SequenceControl ctrl in this.SequenceControlArray)
        {
          foreach (SequenceControlStep step in ctrl.SequenceControlStepArray)
          {
            stepList.Add(step);
          }
        }

        return stepList;
      }
    }

    /// <summary>
    /// Clears the whole subtree, this means deletes all sequence controls
    /// </summary>
    public override void EditClear()
    {
      // Runs backwards because every deletion shrinks childList; a child that is not a
      // SequenceControl turns into null and is skipped, since null matches no entry.
      for (int i = this.childList.Count - 1; i >= 0; i--)
      {
        this.DeleteSequenceControl(this.childList[i] as SequenceControl);
      }
    }

    /// <summary>
    /// Returns the type of the node: SEQUENCE_CONTROL_CONFIGURATION
    /// </summary>
    public override AcquisitionNodeType AcquisitionNodeType
    {
      get { return AcquisitionNodeType.NODE_TYPE_SEQUENCE_CONTROL_CONFIGURATION; }
    }

    /// <summary>
    /// Returns a list with all selected sequence controls.
    /// </summary>
    /// <returns></returns>
    public List<SequenceControl> GetSelectedSequenceControls()
    {
      List<SequenceControl> sequenceControls = new List<SequenceControl>();

      IParamObjectList seqCtrlList = GetChildListWithType(typeof(SequenceControl), false);
      foreach (SequenceControl ctrl in seqCtrlList)
      {
        if (ctrl.Selected)
          sequenceControls.Add(ctrl);
      }

      return sequenceControls;
    }

    /// <summary>
    /// Returns the name of the node
    /// </summary>
    public override string Name
    {
      get { return Resources.SEQUENCE_CONTROL_CONFIGURATION; }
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
    /// If license flags are not set, this node won't be shown in the setup tree.
    /// </summary>
    /// <returns>int: Position of the node in the setup tree. -1 if hide the node</returns>
    public override int ShownInSetupTree()
    {
      if (!IPEmotionLicense.InstrumentationAndControl)
      {
        return -1;
      }

      // Fixed position of this node in the setup tree; the block configuration uses 34.
      return 32;
    }

    /// <summary>
    /// Overridden to refuse pastings, preventing pasting to begin of list.
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public override bool CanPaste(IPEmotion.Model.GroupType group)
    {
      // Throws if Configuration is null; no check is made here.
      if (Configuration.IsAcquisitionRunning())
      {
        return false;
      }
      return group == IPEmotion.Model.GroupType.SequenceControl;
    }

    /// <summary>
    /// Overridden to insert SequenceControls at insertIndex.
    /// </summary>
    /// <param name="sourceNode"></param>
    /// <param name="insertIndex"></param>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      IPEmotion.Model.GroupType groupType = sourceNode.GetGroup();

      if (groupType != IPEmotion.Model.GroupType.SequenceControl)
        return;

      // Makes a fresh control with a unique name at the drop position, then copies the source into
      // it; a null result, when the template is missing, throws here.
      SequenceControl seqCtrl = this.InsertNewSequenceControl(insertIndex);

      seqCtrl.EditPaste(sourceNode, -1);
      seqCtrl.Selected = true;
    }

    /// <summary>
    /// Notify the node of an Undo/Redo command
    /// </summary>
    /// <param name="command"></param>
    public override void NotifyUndoRedo(ICommand command)
    {
      this.FireNodeChange(ConfigurationActions.OnlineView);
      base.NotifyUndoRedo(command);

      // A deleted node is not passed on, because after the delete it is no longer part of the
      // tree.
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
        // Filled lazily and shared by all instances; this node exposes no recordable properties,
        // so the dictionary stays empty.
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
              // Yields an empty path when the parent has none, so commands that depend on it are
              // recorded as empty lines.
              hier += ".SequenceControlConfiguration";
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
        case "AddNewSequenceControl":
          line = "Set x = " + hier + ".AddNewSequenceControl()";
          break;
        case "DeleteSequenceControl":
          {
            string block = ((SequenceControl)parameter[0]).HierarchieToScriptCode();
            // A control without a script path gives an empty line rather than a broken call.
            if (!string.IsNullOrEmpty(block))
              line = hier + ".DeleteSequenceControl(" + block + ")";
          }
          break;
      }

      return line;
    }
    #endregion
  }
}
