/*
 * Models one block of a sequence control: an ordered list of set-channel, run-script and
 * check-channel steps that can be added, pasted and deleted, together with the block's status and
 * its macro recording. InsertSequenceControlStep is the single creation path: it builds the step
 * from a template or directly, names it, makes it the only selected step, recomputes the block
 * status and records one command. Status flows upward: SetStatusMessages marks an empty block as
 * an error, and ConfigurationStatusType reports the worst status among the active steps.
 * CommandToVBScriptCode turns the recorded add and delete commands into VBScript lines addressed
 * through HierarchieToScriptCode.
 */
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // #################################################
    // SequenceControlBlock
    // #################################################
    public class SequenceControlBlock : AcquisitionNode
    {
        // ==== member ==================================================================================
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Shared by all instances; set once KnownProperties has built the static dictionary.
        /// </summary>
        static bool commandListInited;

        // ==== properties =============================================================================
        /* ID und IDServer auf dem basis von AcquisitionNode */
        public IList StepList { get { return childList; } }

        // ==== methods =============================================================================
        public SequenceControlStepRunScript AddSequenceControlStepRunScript()
        {
            // Each Add method appends at the end of the step list and casts the result to the step
            // type it requested.
            return (SequenceControlStepRunScript)InsertSequenceControlStep(StepList.Count, StepType.RunScript);
        }

        public SequenceControlStepSetChannel AddSequenceControlStepSetChannel() 
        {
            return (SequenceControlStepSetChannel)InsertSequenceControlStep(StepList.Count, StepType.SetChannel);            
        }

        public SequenceControlStepCheckChannel AddSequenceControlStepCheckChannel() 
        {
            return (SequenceControlStepCheckChannel)InsertSequenceControlStep(StepList.Count, StepType.CheckChannel);            
        }

        /// <summary>
        /// Statusmeldungen aktualisieren, etc.
        /// </summary>
        public override void InitAfterLoad()
        {
            // After loading, the block status is derived again, so a block loaded without steps is
            // flagged as an error.
            base.InitAfterLoad();

            // Statusmeldungen aktualisieren
            SetStatusMessages(null);
        }

        // ==== Interface ==============================================================================
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_SEQUENCE_CONTROL_BLOCK; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                return AcquisitionNodeGroups.SequenceControl;
            }
        }
        public override int ShownInSetupTree()
        {
            // An image index is returned only when variable configuration is enabled; otherwise
            // the result is -1.
            return Settings.VariableConfiguration ? (int)ImageIndex.SequenceControl : -1;
        }
        public override int SetupTreeChildNodeCount()
        {
            // The child count reported to the tree is the number of steps.
            return StepList.Count;
        }
        public override bool CanDelete()
        {
            return true;
        }
        public override GroupType GetGroup()
        {
            return GroupType.SequenceControlBlock;
        }

        public override void EditDelete()
        {
            // Deletion is handed to the parent block configuration; if the parent is not one,
            // nothing happens.
            SequenceControlBlockConfiguration blockConfiguration = parent as SequenceControlBlockConfiguration;

            if (blockConfiguration == null)
                return;

            blockConfiguration.DeleteSequenceControlBlock(this);
        }

     
        /// <summary>
        /// Ausf¸hren von Copy/Cut/Past- Operationen
        /// </summary>
        /// <returns>true, wenn Editiervorgang ausgef¸hrt werden kann</returns>
        public override Boolean CanPaste(GroupType group)
        {
            // Nothing can be pasted while acquisition is running; otherwise both single steps and
            // whole blocks are accepted.
            if (Configuration.IsAcquisitionRunning()) return false;
            return ((group == GroupType.SequenceControlStep) || (group == GroupType.SequenceControlBlock));
        }

        /// <summary>
        /// übergebenes Node einfuegen
        /// Kindknoten werden automatisch mit eingefugt
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="insertIndex"></param>
        public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
        {
            switch (sourceNode.GetGroup())
            {
                case GroupType.SequenceControlBlock:
                    {
                        // Eigenschaften wie Name, aber ohne Step 
                        base.EditPaste(sourceNode, insertIndex);
                            
                        // Step Liste clonen
                        SequenceControlBlock scb = sourceNode as SequenceControlBlock;
                        // Pasting a block first copies the block's own properties through the
                        // base, then replaces this block's steps. The list is cleared, and each
                        // source step is recreated by type at the end and filled by its own paste,
                        // keeping the source order.
                        if (scb != null)
                        {
                            StepList.Clear();
                            foreach (SequenceControlStep scStep in scb.StepList)
                            {
                                Int32 currCnt = StepList.Count;
                                SequenceControlStep step = InsertSequenceControlStep(currCnt, scStep.StepType);
                                // Steps anhaengen
                                step.EditPaste(scStep, -1);
                            }
                        }
                    }
                    break;

                case GroupType.SequenceControlStep:
                    {
                        // Pruefen ob Step referenziert wird
                        SequenceControlStep scStep = sourceNode as SequenceControlStep;
                        if (scStep != null)
                        {
                            // Reference value steps are not pasted; the method returns before the
                            // status refresh and the event below.
                            if (scStep.StepType == StepType.ReferenceValue)
                                return;

                            // A single step is created fresh from its type at insertIndex, then
                            // filled from the source.
                            SequenceControlStep step = InsertSequenceControlStep(insertIndex, scStep.StepType);
                            // anhaengen
                            step.EditPaste(sourceNode, -1);
                        }
                    }
                    break;
            }

            // Statusmeldungen aktualisieren, HSBs aktualisieren
            SetStatusMessages(null);
            // Both paste cases end by refreshing the block status and firing ConfiguredRtInit;
            // other groups reach here without changing anything.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Gibt an ob der Kanal gueltig ist, obwohl eine Warnung vorliegt.
        /// Dies ist fuer die Anzeige "Ergebnismatrix, alle Kontrollen OK"
        /// noetig.
        /// </summary>
        public override bool ValidWithoutWarning
        {
            get
            {
                // If StatusConsiderActive is OK, the block counts as valid without looking at its
                // steps.
                if (StatusConsiderActive == StatusType.STATUS_OK)
                {
                    // Active oder nicht wird hier ignoriert
                    return true;
                }
                bool isValid = base.ValidWithoutWarning;

                // Alle Steps dieses Blocks scannen.
                foreach (AcquisitionNode node in StepList)
                {
                    // Any step at error or worse makes the block invalid; otherwise the base
                    // result stands. For example, steps at warning and OK only return the base
                    // value.
                    if (node.StatusConsiderActive >= StatusType.STATUS_ERROR)
                    {
                        return false;
                    }
                }
                return isValid;
            }
        }

        /// <summary>
        /// Einfuegen von Schritten
        /// </summary>
        /// <param name="insertIndex"></param>
        /// <param name="sequenceControlStepType"></param>
        /// <returns></returns>
        public SequenceControlStep InsertSequenceControlStep(Int32 insertIndex, StepType sequenceControlStepType)
        {
            SequenceControlStep sequenceControlStep = null;
            bool record = ScriptRecorder.RecorderActive;
            // Recording is off while the step is built, so the nested calls record nothing. The
            // finally block restores the recorder, and exactly one Add command per step type is
            // recorded afterwards.
            ScriptRecorder.RecorderActive = false;

            try
            {
                String StepName = String.Empty;

                switch (sequenceControlStepType)
                {
                    case StepType.SetChannel:
                        {
                            // Set-channel and check-channel steps come from template files;
                            // run-script steps are created directly.
                            sequenceControlStep = SequenceControlStep.ReadSequenceControlStepSetChannelFromTemplate();
                            StepName = Properties.Resources.SEQUENCE_CONTROL_STEP_SET_OUTPUT_CHANNEL;
                        }
                        break;

                    case StepType.RunScript:
                        {
                            sequenceControlStep = new SequenceControlStepRunScript();
                            StepName = Properties.Resources.SEQUENCE_CONTROL_STEP_RUN_SCRIPT;                            
                        }
                        break;
                        
                    case StepType.CheckChannel:
                        {
                            sequenceControlStep = SequenceControlStep.ReadSequenceControlStepCheckChannelFromTemplate();
                            StepName = Properties.Resources.SEQUENCE_CONTROL_STEP_CHECK_CHANNEL;
                        }
                        break;
                }

                // The step gets its IDs from the document's ID server before it is inserted; the
                // step and the block are both marked selected.
                sequenceControlStep.InitId(documentIdServer);
                sequenceControlStep.Selected = true;
                Selected = true;
                sequenceControlStep.Parent = this;

                // Es ist nur jeweils ein SequenceControlStep aktiv.
                foreach (SequenceControlStep step in StepList)
                {
                    // All existing steps are unselected before insertion, so the new step is the
                    // only selected one.
                    step.Selected = false;
                }

                // einfuegen
                InsertChildAt(insertIndex, sequenceControlStep);

                // Name generieren
                sequenceControlStep.Name = String.Format("{0}-{1}", StepName, StepList.Count);

                // The name set just above is numbered by the step count after insertion: inserting
                // into a block with two steps gives <step name>-3, at any index. Status is set
                // after naming.
                sequenceControlStep.SetStatus();

                // Statusmeldungen aktualisieren
                SetStatusMessages(null);

                // Created fires last, after the block status is refreshed, so listeners see both
                // the new step and the updated block status.
                sequenceControlStep.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = record;
            }

            // The recorded command matches the step type, and it is recorded only after the
            // recorder state is restored.
            if (sequenceControlStep != null)
            {
                Object[] paramArray = new Object[] { sequenceControlStep };
                if (sequenceControlStepType == StepType.CheckChannel)
                {
                    RecordCommand("AddSequenceControlStepCheckChannel", paramArray);
                }
                else if (sequenceControlStepType == StepType.RunScript)
                {
                    RecordCommand("AddSequenceControlStepRunScript", paramArray);
                }
                else if (sequenceControlStepType == StepType.SetChannel)
                {
                    RecordCommand("AddSequenceControlStepSetChannel", paramArray);
                }
            }

            return sequenceControlStep;
        }

        /// <summary>
        /// Loeschen von Schritten
        /// </summary>
        /// <param name="deleteSequenceControlStep"></param>
        public void DeleteSequenceControlStep(SequenceControlStep deleteSequenceControlStep)
        {
            // Searches from the end; only the last occurrence of the reference is removed.
            for (int i = (StepList.Count - 1); i >= 0; i--)
            {
                SequenceControlStep sequenceControlStep = (SequenceControlStep)StepList[i];

                if (deleteSequenceControlStep == sequenceControlStep)
                {
                    // Actions rekordieren
                    Object[] paramArray = new Object[] { sequenceControlStep };
                    // Recorded before removal; here the recorder stays as the caller set it for
                    // the following steps.
                    RecordCommand("DeleteSequenceControlStep", paramArray); 

                    // Aktionen vor dem eigentlichen Loeschen ausfuehren
                    deleteSequenceControlStep.FireNodeChange(ConfigurationActions.Deleted);

                    // Node aus Liste entfernen
                    RemoveChildAt(i);
                    // After removal, the block itself becomes selected and its status is
                    // recomputed, which flags an error when the last step was removed.
                    Selected = true;

                    // Statusmeldungen aktualisieren
                    SetStatusMessages(null);

                    // Status-Flag ist gesetzt, ergo..
                    FireNodeChange(ConfigurationActions.Deleted);
                    // StatusChanged fires as a separate event when the removed step's status was
                    // worse than a warning.
                    if (deleteSequenceControlStep.ConfigurationStatusType > StatusType.STATUS_WARNING)
                    {
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// SequenceControlStepCheckChannel von Datenablage lesen (Siehe Bug #1962)
        /// </summary>
        /// <returns></returns>
        private SequenceControlStepCheckChannel ReadSequenceControlStepCheckChannelFromTemplate()
        {
            // Returns null when the template file is missing; otherwise the file is read as a
            // check-channel step.
            String filename = ApplicationSettings.TemplatePath + "SequenceControlStepCheckChannel.xml";

            if (!File.Exists(filename))
            {
                return null;
            }

            ModelReader modelReader = new XmlModelReader(filename, AcquisitionConfiguration.ModelVersion);
            return (SequenceControlStepCheckChannel)modelReader.Read(AcquisitionConfiguration.Factory);
        }

        private SequenceControlStep FindSequenceControlStep(String name)
        {
            foreach (SequenceControlStep sequenceControlStep in StepList)
            {
                // Case-sensitive, culture-aware name comparison; returns the first match, or null.
                if (String.Compare(name, sequenceControlStep.Name) == 0)
                    return sequenceControlStep;
            }
            return null;
        }

        /// <summary>
        /// Die Statusmeldungen der angezeigten Element an den Sequence Controlblock weiter leiten
        /// </summary>
        /// <param name="invalidObject"></param>
        public void SetStatusMessages(Object invalidObject)
        {            
            // Only an empty step list produces a status entry, an error naming the block;
            // otherwise null is passed on to SetConfigurationStatusInfo.
            ConfigurationStatusInfo csi = null;

            // Falls keine Steps acquiriert werden wurden. Dann muss der Block rot werden.
            if (StepList.Count == 0)
            {
                csi = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, this.Name, String.Format(Properties.Resources.SEQUENCE_CONTROL_STEP_IN_BLOCK_NOT_DEFINED, this.Name, this));
            }

            // Alle Steps sind ok
            SetConfigurationStatusInfo(csi);
        }
        // allgemeinen Status ermitteln
        public override StatusType ConfigurationStatusType
        {
            get
            {
                // Starts from the block's own status and raises it to the worst status of any
                // active step; inactive steps are ignored. For example, a block at OK with active
                // steps at OK and error reports error, even if an inactive step is worse.
                StatusType status = base.ConfigurationStatusType;

                // Knoten mit den groessten Fehler finden
                foreach (ParamObject node in ChildList)
                {
                    if ((node is SequenceControlStep) && ((node as SequenceControlStep).Active))
                    {
                        if ((node as SequenceControlStep).ConfigurationStatusType > status)
                        {
                            status = (node as SequenceControlStep).ConfigurationStatusType;
                        }
                    }
                }
                return status;
            }
        }



        /// <summary>
        /// Method liefert das SequenceControlBlock mit der entsprechenden Id.
        /// </summary>
        /// <param name="searchId"></param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static SequenceControlBlock GetBlockById(Int32 searchId, AcquisitionConfiguration configuration)
        {
            if (configuration == null)
                return null;

            // Scans the configuration's block list for a matching ID; a null configuration or no
            // match gives null.
            ArrayList sourceArray = configuration.ControlConfiguration.SequenceControlBlockConfiguration.SequenceControlBlockArray;

            foreach (SequenceControlBlock block in sourceArray)
            {
                if (block.ID == searchId)
                    return block;
            }

            return null;
        }

        #region IMacroRecording Members

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once and shared; maps the script keys for name, the active parameter and
                // comment to the properties Name, Active and Description.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "Name");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");
                    commandListInited = true;
                }    
                return commands;
            }
        }

        public override String HierarchieToScriptCode()
        {
            String source = String.Empty;
            IParamObject parentNode = this.Parent;
            if (parentNode != null)
            {
                // The block is addressed by its index in the parent, so index 2 gives <parent
                // path>.SequenceControlBlocks.Item(2). A null parent, a language other than
                // VBScript or an empty parent path gives an empty string.
                Int32 blockIndex = parentNode.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    // Hierarchie opbrauchen
                    source = ((IMacroRecording)parentNode).HierarchieToScriptCode();
                    if (source.Length > 0)
                    {
                        // An die Hierarchie anhaengen
                        source += ".SequenceControlBlocks.Item(" + blockIndex + ")";
                    }
                }
            }
            return source;
        }


        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string codeline = string.Empty;
            switch (command)
            {
                case "AddSequenceControlStepCheckChannel":
                    SequenceControlStepCheckChannel cStep = (SequenceControlStepCheckChannel)parameter[0];

                    // A missing source channel becomes VBScript Nothing; the comparison value is
                    // written as a quoted string.
                    String sourcechannel = cStep.SourceChannel == null ? "Nothing" : cStep.SourceChannel.HierarchieToScriptCode();
                    codeline = "Set x = " + hier +
                        ".CreateSequenceControlStepCheckChannelWithName(\"" +
                        cStep.Name + "\", " + sourcechannel + ", \"" +
                        cStep.ComparisonValue + "\")";
                    break;
                case "AddSequenceControlStepSetChannel":
                    SequenceControlStepSetChannel sStep = (SequenceControlStepSetChannel)parameter[0];

                    String sourcechannel2 = sStep.OutputChannel == null ? "Nothing" : sStep.OutputChannel.HierarchieToScriptCode();
                    // A null output value becomes CreateByteArray(""); otherwise the value is
                    // converted by ParameterToVBScriptCode.
                    String outputValue = sStep.OutputValue == null ? "CreateByteArray(\"\")" : this.ParameterToVBScriptCode("", sStep.OutputValue);
                    codeline = "Set x = " + hier +
                        ".CreateSequenceControlStepSetChannelWithName(\"" +
                        sStep.Name + "\", " + sourcechannel2 + ", " +
                        outputValue + ")";
                    break;
                case "AddSequenceControlStepRunScript":
                    SequenceControlStepRunScript sSScript = (SequenceControlStepRunScript)parameter[0];

                    codeline = "Set x = " + hier +
                        ".CreateSequenceControlStepRunScriptWithName(\"" +
                        sSScript.Name + "\", \"" +
                        sSScript.ScriptName + "\")";

                    break;

                case "DeleteSequenceControlStep":
                    String st = ((SequenceControlStep)parameter[0]).HierarchieToScriptCode();
                    // If the step yields no script path, no line is produced.
                    if (!String.IsNullOrEmpty(st))
                    {
                        codeline = hier + ".DeleteSequenceControlStep(" + st + ")"; 
                    }
                    break;
            }
            // Unknown commands give an empty string.
            return codeline;
        }
        #endregion

        #region ISelectable Members
        /// <summary>
        /// Wird der Knoten im View aktiviert, so muss das aktivierte Element
        /// gekennzeichnet werden.
        /// </summary>
        /// <returns>-1, wenn diese Methode nicht unterstützt wird</returns>
        public override Int32 SelectNode()
        {
            // Without a configuration, -1 is returned. Otherwise everything in the tree is
            // unselected first, so this block ends up the only node it selects.
            if (Configuration == null) return -1;

            // Unselektiert alles im Tree.
            Configuration.UnselectInAcquisitionTree();

            // Aktuellen Knoten selektieren
            Selected = true;
            // The selection is announced as StatusChanged, and Complete is returned.
            FireNodeChange(ConfigurationActions.StatusChanged);
            return (int)Response.Complete;
        }
        #endregion
    }
 }
