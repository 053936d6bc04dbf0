/*
 * Acts as the container node for the function generators of an acquisition configuration. New
 * generators are read from an XML template chosen by signal type, given a numbered name not yet in
 * use, inserted into the child list and recorded as one script command. Deleting records a
 * command, removes the generator's channels from the configuration and detaches the generator.
 * Recorded commands become VBScript calls on this node's script path. Undo/redo notices are passed
 * on to the command's source generator, and the node is shown in the setup tree only with the
 * InstrumentationAndControl license.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public class FunctionGeneratorConfiguration : AcquisitionNode
  {
    #region VARIABLES

    /// <summary>
    /// Static mapping shared by all instances; commandListInited guards its one-time creation.
    /// </summary>
    private static Dictionary<string, string> commands;
    private static bool commandListInited;

    #endregion

    #region CONSTRUCTOR / DESTRUCTOR

    public FunctionGeneratorConfiguration()
    {
    }

    public FunctionGeneratorConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    #endregion

    #region IMPLEMENTS IPEMOTIONNODE

    /// <summary>
    /// Prüft ob der übergebene Gruppentyp in diesen Knoten gepasted werden darf.
    /// Eingefügt werden dürfen: Funktionsgeneratoren
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public override bool CanPaste(GroupType group)
    {
      // Pasting is refused while acquisition is running, whatever the group.
      if (Configuration.IsAcquisitionRunning())
        return false;

      return ((group == GroupType.FunctionGenerator));
    }

    /// <summary>
    /// Fuegt den übergebenen FunctionGenerator an der als Index übergebenen Position in den Knoten ein
    /// </summary>
    /// <param name="sourceNode"></param>
    /// <param name="insertIndex"></param>
    public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
    {
      GroupType lGroup = sourceNode.GetGroup();

      // Anything other than a function generator is ignored.
      if (lGroup != GroupType.FunctionGenerator)
        return;

      var lMathFunc = sourceNode as FunctionGenerator;
      if (lMathFunc != null)
      {
        // A fresh generator is built from the template matching the source's SignalType at the
        // requested index, taking its own id from the document's IDServer, and only then are the
        // source's settings pasted onto it.
        FunctionGenerator lNewFunctionGenerator = InsertNewFunctionGenerator(insertIndex, lMathFunc.SignalType);

        lNewFunctionGenerator.EditPaste(sourceNode, -1);
        lNewFunctionGenerator.Selected = true;
      }
    }

    public override void EditClear()
    {
      // Walks backwards because each deletion removes the entry from childList; going forward
      // would shift later entries down and skip every second one.
      for (int childIndex = childList.Count - 1; childIndex >= 0; childIndex--)
      {
        DeleteFunctionGenerator(childList[childIndex] as FunctionGenerator);
      }
    }

    #endregion

    #region ACQUSITION NODE PROPERTIES / METHODS

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_FUNCTION_GENERATOR_CONFIGURATION;
      }
    }

    public override string Name
    {
      get
      {
        return Properties.Resources.FUNCTIONGENERATOR_CONFIGURATION;
      }
    }

    /// <summary>
    /// Die Funktionsgeneratorkonfiguration kann nicht gelöscht werden
    /// </summary>
    /// <returns></returns>
    public override bool CanDelete()
    {
      return false;
    }

    /// <summary>
    /// Zeigt die FunktionsGeneratorKonfiguration im Setup-Baum an, wenn die Lizenz dafür vorhanden ist
    /// </summary>
    /// <returns></returns>
    public override int ShownInSetupTree()
    {
      // Without the license the node is hidden by returning -1.
      if (IPEmotionLicense.InstrumentationAndControl == false)
        return -1;

      return 24;
    }

    /// <summary>
    /// Fügt einen neuen FunctionGenerator am Ende an
    /// </summary>
    /// <returns></returns>
    public FunctionGenerator AddNewFunctionGenerator(FunctionGeneratorSignalType type)
    {
      // Appending is an insert at index childList.Count.
      return InsertNewFunctionGenerator(childList.Count, type);
    }

    /// <summary>
    /// Fügt einen neuen FunctionGenerator an der übergebenen Position ein
    /// </summary>
    /// <returns></returns>
    public FunctionGenerator InsertNewFunctionGenerator(int insertIndex, FunctionGeneratorSignalType type)
    {
      string lTemplatePath = ApplicationSettings.TemplatePath;
      string lNewFunctionGeneratorName = string.Empty;
      
      // The template file name and base display name follow the signal type; a type not listed
      // keeps the bare template path and an empty base name.
      switch (type)
      {
        case FunctionGeneratorSignalType.Sine:
          lTemplatePath += XmlTemplates.FUNCTIONGENERATOR_SINE_XML;
          lNewFunctionGeneratorName = Properties.Resources.FGEN_SINE_GENERATOR;
          break;
        case FunctionGeneratorSignalType.Sawtooth:
          lTemplatePath += XmlTemplates.FUNCTIONGENERATOR_SAWTOOTH_XML;
          lNewFunctionGeneratorName = Properties.Resources.FGEN_SAWTOOTH_GENERATOR;
          break;
        case FunctionGeneratorSignalType.Rectangle:
          lTemplatePath += XmlTemplates.FUNCTIONGENERATOR_RECTANGLE_XML;
          lNewFunctionGeneratorName = Properties.Resources.FGEN_RECTANGLE_GENERATOR;
          break;
        case FunctionGeneratorSignalType.Ramp:
          lTemplatePath += XmlTemplates.FUNCTIONGENERATOR_RAMP_XML;
          lNewFunctionGeneratorName = Properties.Resources.FGEN_RAMP_GENERATOR;
          break;
        case FunctionGeneratorSignalType.File:
          lTemplatePath += XmlTemplates.FUNCTIONGENERATOR_FILE_XML;
          lNewFunctionGeneratorName = Properties.Resources.FGEN_FILE_GENERATOR;
          break;
      }

      // A missing template returns null before anything is inserted or recorded, so callers have
      // to check the result.
      if (!File.Exists(lTemplatePath))
        return null;

      var lReader = new XmlModelReader(lTemplatePath, AcquisitionConfiguration.ModelVersion);

      var lFunctionGenerator = (FunctionGenerator)lReader.Read(AcquisitionConfiguration.Factory);

      // Script recording is switched off while the new node is set up, so the property changes
      // below are not recorded one by one; the finally block restores the previous state even if
      // setup throws, and a single AddNewFunctionGenerator command is recorded afterwards.
      var lRecEnabled = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        lFunctionGenerator.InitId(documentIdServer);
        lFunctionGenerator.Selected = true;

        // The configuration node itself is selected only when the VariableConfiguration setting is
        // off.
        if (Settings.VariableConfiguration == true)
          Selected = false;
        else
          Selected = true;

        lFunctionGenerator.Parent = this;

        // Existing generators are deselected so that the new one carries the selection.
        foreach (FunctionGenerator lFuncGen in FunctionGeneratorArray)
        {
          lFuncGen.Selected = false;
        }

        InsertChildAt(insertIndex, lFunctionGenerator);

        // Finds the first free suffix starting at 1: with base name Sine and Sine-1 and Sine-2
        // already present, the loop tries Sine-1, Sine-2, then Sine-3, and stops there because
        // FindFunctionGenerator returns null.
        int lIdx = 1;
        string lNewFuncGeneratorName;
        do
        {
          lNewFuncGeneratorName = lNewFunctionGeneratorName + "-" + lIdx;

          lIdx++;
        }
        while (FindFunctionGenerator(lNewFuncGeneratorName) != null);

        lFunctionGenerator.Name = lNewFuncGeneratorName;

        // Each trigger formula gets the generator name appended, e.g. a start trigger named Start
        // in generator Sine-3 becomes Start-Sine-3, so trigger names differ between generators.
        ChannelFormulaTriggerStart lTriggerStart = lFunctionGenerator.TriggerStart;
        lTriggerStart.Name = lTriggerStart.Name + "-" + lFunctionGenerator.Name;

        ChannelFormulaTriggerStop lTriggerStop = lFunctionGenerator.TriggerStop;
        lTriggerStop.Name = lTriggerStop.Name + "-" + lFunctionGenerator.Name;

        ChannelFormulaTriggerHold lTriggerHold = lFunctionGenerator.TriggerHold;
        lTriggerHold.Name = lTriggerHold.Name + "-" + lFunctionGenerator.Name;

        // Status messages are reset and Created is fired while recording is still off.
        lFunctionGenerator.SetStatusMessages(null);
        lFunctionGenerator.FireNodeChange(ConfigurationActions.Created);
      }
      finally
      {
        ScriptRecorder.RecorderActive = lRecEnabled;
      }

      // The recorded parameter is the generator object itself; CommandToVBScriptCode later reads
      // its name and output channel from it.
      object[] lParam = new object[] { lFunctionGenerator };
      RecordCommand("AddNewFunctionGenerator", lParam);

      return lFunctionGenerator;
    }

    /// <summary>
    /// Löscht den übergebenen Function Generator
    /// </summary>
    /// <param name="deleteFunctionGenerator"></param>
    public void DeleteFunctionGenerator(FunctionGenerator deleteFunctionGenerator)
    {
      // Matches by reference; a generator not in the list, or null, leaves everything unchanged.
      for (int lIdx = 0; lIdx < FunctionGeneratorArray.Count; lIdx++)
      {
        var lCurrentFuncGen = (FunctionGenerator)FunctionGeneratorArray[lIdx];

        if (deleteFunctionGenerator == lCurrentFuncGen)
        {
          // The command is recorded before anything is removed, while the generator is still a
          // child of this node.
          object[] lParam = new object[] { lCurrentFuncGen };
          RecordCommand("DeleteFunctionGenerator", lParam);

          // The generator's events are reset first; then each Channel child is removed from the
          // configuration's variables and fired as Deleted, which is skipped when there is no
          // configuration.
          lCurrentFuncGen.ResetEvents();
          for (int idx = 0; idx < deleteFunctionGenerator.ChildList.Count; idx++)
          {
            object lChildNode = deleteFunctionGenerator.ChildList[idx];

            if ((Configuration != null) && (lChildNode is Channel))
            {
              Configuration.RemoveVariable(lChildNode as Channel);
              (lChildNode as Channel).FireNodeChange(ConfigurationActions.Deleted);
            }
          }
          
          deleteFunctionGenerator.FireNodeChange(ConfigurationActions.Deleted);
          // lIdx is valid for RemoveChildAt because FunctionGeneratorArray returns childList
          // itself, so both use the same indexes.
          RemoveChildAt(lIdx);
          // Selection moves to the configuration node; StatusChanged is fired only when the
          // deleted generator's status was above STATUS_OK.
          Selected = true;
          FireNodeChange(ConfigurationActions.Deleted);
          
          if (deleteFunctionGenerator.ConfigurationStatusType > StatusType.STATUS_OK)
            FireNodeChange(ConfigurationActions.StatusChanged);

          return;
        }
      }
    }

    /// <summary>
    /// Case-sensitive, culture-aware match on Name; returns the first hit or null.
    /// </summary>
    private FunctionGenerator FindFunctionGenerator(string name)
    {
      foreach (FunctionGenerator lFunctionGen in FunctionGeneratorArray)
      {
        if (string.Compare(name, lFunctionGen.Name) == 0)
          return lFunctionGen;
      }

      return null;
    }

    /// <summary>
    /// Undo Redo Information an die Kinder weiterleiten
    /// </summary>
    /// <param name="command"></param>
    public override void NotifyUndoRedo(ICommand command)
    {
      //Online View neu initialisieren
      FireNodeChange(ConfigurationActions.OnlineView);
      // Base handling runs first; delete commands stop here, and for other commands the source
      // object is notified too when it is a ControlNode.
      base.NotifyUndoRedo(command);

      if (command.GetActionType() == CommandActionType.Delete)
        return;

      ControlNode lBaseEntity = command.GetSourceObject() as ControlNode;

      if (lBaseEntity == null)
        return;
            
      lBaseEntity.NotifyUndoRedo(command);
    }

    #endregion

    #region VIRTUAL FUNCTIONS

    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // Holds only the name key, which maps to an empty script name.
        if (commandListInited == false)
        {
          commands = new Dictionary<string, string>();
          commands.Add("name", string.Empty);
          commandListInited = true;
        }

        return commands;
      }
    }

    public override string HierarchieToScriptCode()
    {
      String lHierarchie = String.Empty;
      IParamObject lParent = Parent;

      if (lParent != null)
      {
        ScriptLanguage lLanguage = ScriptRecorder.Language;

        // Only VBScript produces a path. Other languages and a missing parent yield an empty
        // hierarchy.
        if (lLanguage == ScriptLanguage.VBScript)
        {
          // The parent has to implement IMacroRecording or the cast throws. E.g. a parent path of
          // Acq gives Acq.FunctionGeneratorConfiguration; an empty parent path stays empty instead
          // of becoming a bare suffix.
          lHierarchie = ((IMacroRecording)lParent).HierarchieToScriptCode();

          if (lHierarchie.Length > 0)
          {
            lHierarchie += ".FunctionGeneratorConfiguration";
          }
        }
      }

      return lHierarchie;
    }

    /// <summary>
    /// Wandelt den Befehl in einen VB-Script-Aufruf um
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      String lCode = String.Empty;

      switch (command)
      {
        case "AddNewFunctionGenerator":
          FunctionGenerator lFGen = (FunctionGenerator)parameter[0];
          string lType = string.Empty;
          // File generators are matched first and produce a call with four arguments: name, output
          // channel path or Nothing, signal file path and filter id, with a null filter id written
          // as an empty string.
          if (lFGen is FunctionGeneratorFile)
          {
            var lFGenFile = (FunctionGeneratorFile)lFGen;
            lCode = "Set x = " + hier + ".CreateFileFunctionGeneratorWithName(\"" + lFGenFile.Name + "\", " + (lFGenFile.OutputChannel != null ? lFGenFile.OutputChannel.HierarchieToScriptCode() : "Nothing") + ", \"" + lFGenFile.SignalFilePath + "\", \"" + (lFGenFile.FileFilterId ?? string.Empty) + "\")";
            break;
          }

          // Other generators map to a type word; e.g. a FunctionGeneratorSine named Sine-1 with no
          // output channel yields Set x = <hier>.CreateSineFunctionGeneratorWithName("Sine-1",
          // Nothing). A subclass not listed leaves lType empty, and no code is produced.
          if (lFGen is FunctionGeneratorSine)
            lType = "Sine";
          else if (lFGen is FunctionGeneratorSawtooth)
            lType = "Sawtooth";
          else if (lFGen is FunctionGeneratorRectangle)
            lType = "Rectangle";
          else if (lFGen is FunctionGeneratorRamp)
            lType = "Ramp";

          if (lType != string.Empty)
            lCode = "Set x = " + hier + ".Create" + lType + "FunctionGeneratorWithName(\"" + lFGen.Name + "\", " + (lFGen.OutputChannel != null ? lFGen.OutputChannel.HierarchieToScriptCode() : "Nothing") + ")";
          break;
        case "DeleteFunctionGenerator":
          // The generator is referenced by its own script path, which is empty for generators that
          // keep FunctionGenerator's HierarchieToScriptCode.
          lCode = "Call " + hier + ".DeleteFunctionGenerator(" + ((FunctionGenerator)parameter[0]).HierarchieToScriptCode() + ")";
          break;
      }
      // Unknown commands give an empty string.
      return lCode;
    }

    #endregion

    #region PROPERTIES

    public ArrayList FunctionGeneratorArray
    {
      get
      {
        // Returns childList itself, not a copy, so indexes match the child list and changes made
        // through it change the children.
        return childList;
      }
    }

    public IList InternalChannelArray
    {
      get
      {
        // Flattens the internal channels of every generator, in child order, into one new list.
        IList lInternalChannelList = new List<Channel>();

        foreach (FunctionGenerator lFGen in FunctionGeneratorArray)
        {
          foreach (Channel lChannel in lFGen.InternalChannelArray)
          {
            lInternalChannelList.Add(lChannel);
          }
        }

        return lInternalChannelList;
      }
    }

    public List<FunctionGenerator> GetSelectedFunctionGenerators()
    {
      var selectedFuncGeneratorList = new List<FunctionGenerator>();
      
      // This local list hides the childList field; only children of type FunctionGenerator are
      // taken.
      IParamObjectList childList = GetChildListWithType(typeof(FunctionGenerator), false);
      foreach (FunctionGenerator lFuncGen in childList)
      {
        if (lFuncGen.Selected)
          selectedFuncGeneratorList.Add(lFuncGen);
      }
      
      return selectedFuncGeneratorList;
    }

    #endregion
  }
}
