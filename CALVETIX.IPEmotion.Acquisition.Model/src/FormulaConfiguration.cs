/*
 * Keeps the channel formulas of the acquisition configuration as child nodes. New formulas come
 * from ChannelFormula.CreateFromTemplate, are inserted at a given index and named with a free
 * "<FORMULA>-n" number. Deleting a formula also removes it from the configuration's variable list
 * and detaches its events. The recorder is paused while each of these steps runs, and each add or
 * delete is recorded as one command. CommandToVBScriptCode later turns that command into a
 * VBScript CreateFormula or DeleteFormula call.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Base.UndoRedo;
    using CALVETIX.Shared.Types;
	using CALVETIX.Shared.Model;

    public class FormulaConfiguration : AcquisitionNode
    {
        /// <summary>
        /// Built lazily by KnownProperties and shared by all instances.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public IList FormulaArray
        {
            get
            {
                return childList;
            }
        }

        /// <summary>
        /// Scans only children of type ChannelFormula and keeps the selected ones in child order;
        /// the result is empty when none is selected.
        /// </summary>
        public System.Collections.Generic.List<ChannelFormula> GetSelectedFormulas()
        {
            System.Collections.Generic.List<ChannelFormula> selectedFormulas = new System.Collections.Generic.List<ChannelFormula>();

            IParamObjectList sourceFormulaList = this.GetChildListWithType(typeof(ChannelFormula), false);
            foreach (ChannelFormula formula in sourceFormulaList)
            {
                if (formula.Selected)
                {
                    selectedFormulas.Add(formula);
                }
            }

            return selectedFormulas;
        }


        /// <summary>
        /// Ueberpruefung, ob es moeglich ist, den Knoten zu pasten.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            return (group == GroupType.Formula);
        }


        /// <summary>
        /// Paste von <see cref="ChannelFormula"/>.
        /// </summary>
        /// <param name="sourceNode">Node, von dem die Informationen kommen.</param>
        /// <param name="insertIndex">Index, an dem der Node eingefuegt wird.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType sourceType = sourceNode.GetGroup();

            // Sources of any other group are ignored, and nothing is pasted when the template
            // cannot be created.
            if (sourceType != GroupType.Formula)
            {
                return;
            }

            ChannelFormula subFormula = InsertNewFormula(insertIndex);
            if (subFormula == null)
            {
                return;
            }

            // The copy goes into the newly inserted formula, and -1 is passed as its own insert
            // index.
            subFormula.EditPaste(sourceNode, -1);
        }

        /// <summary>
        /// Loescht alle ChannelFormulas aus dem FormulaConfiguration.
        /// </summary>
        public override void EditClear()
        {
            // Walks backward because each DeleteFormula call removes one child and shifts later
            // indices.
            for (int i = childList.Count - 1; i >= 0; i--)
            {
                DeleteFormula(childList[i] as ChannelFormula);
            }
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_FORMULA_CONFIGURATION; }
        }

        public override string Name
        {
            get { return Properties.Resources.FORMULA_CONFIGURATION; }
        }

        public override int ShownInSetupTree()
        {
            return 1;
        }

        /// <summary>
        /// Appends at the end by inserting at the current child count.
        /// </summary>
        public ChannelFormula AddNewFormula()
        {
            return InsertNewFormula(childList.Count);
        }

        public ChannelFormula InsertNewFormula(int insertIndex)
        {
            // Returns null before touching the tree when no formula can be created from the
            // template.
            ChannelFormula formula = ChannelFormula.CreateFromTemplate();

            if (formula == null)
            {
                return null;
            }

            bool scriptRecorderActive = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;
                formula.InitId(this.documentIdServer);
                this.Selected = true;
                formula.Selected = true;

                formula.Parent = this;

                this.InsertChildAt(insertIndex, formula);
                // Numbering starts at the child count after insertion, not at 1; with two formulas
                // already present it tries "<FORMULA>-3" first, then 4 and so on until a name is
                // free.
                int count = FormulaArray.Count;
                string numberedChannelName;
                do
                {
                    numberedChannelName = string.Format("{0}-{1}", Properties.Resources.FORMULA, count++);
                }
                while (FindFormula(numberedChannelName) != null);

                formula.Name = numberedChannelName;

                formula.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = scriptRecorderActive;
            }

            object[] parameter = new object[] { formula };
            this.RecordCommand("AddNewFormula", parameter);
            return formula;
        }

        public void DeleteFormula(ChannelFormula deleteFormula)
        {
            // The recorder stays off for the whole removal, so calls such as RemoveVariable add no
            // commands of their own.
            bool scriptRecorderActive = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;
                for (int i = 0; i < FormulaArray.Count; i++)
                {
                    ChannelFormula node = (ChannelFormula)FormulaArray[i];
                    if (deleteFormula == node)
                    {
                        object[] parameter =
                        { 
							node
                        };

                        // The recorder is re-enabled only around this one call, so the delete
                        // itself is still recorded when recording was active.
                        ScriptRecorder.RecorderActive = scriptRecorderActive;
                        RecordCommand("DeleteFormula", parameter);
                        ScriptRecorder.RecorderActive = false;

                        // The variable entries are cleaned up only when the node belongs to a
                        // configuration.
                        if (Configuration != null)
                        {
                            Configuration.RemoveVariable(deleteFormula);
                            Configuration.RemoveInvalidVariableFormula(deleteFormula);
                        }

                        // Events are unregistered before the Deleted notification and the removal
                        // from the list.
                        deleteFormula.UnregisterEvents();
                        deleteFormula.FireNodeChange(ConfigurationActions.Deleted);
                        this.RemoveChildAt(i);

                        // Statuses above STATUS_INFORMATION send StatusChanged and Deleted
                        // together as one combined action; lower statuses send Deleted alone.
                        if (deleteFormula.ConfigurationStatusType > StatusType.STATUS_INFORMATION)
                        {
                            FireNodeChange(ConfigurationActions.StatusChanged | ConfigurationActions.Deleted);
                        }
                        else
                        {
                            FireNodeChange(ConfigurationActions.Deleted);
                        }

                        break;
                    }
                }
            }
            finally
            {
                ScriptRecorder.RecorderActive = scriptRecorderActive;
            }
        }

        private ChannelFormula FindFormula(string name)
        {
            foreach (ChannelFormula node in this.FormulaArray)
            {
                if (string.Compare(name, node.Name) == 0)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Leitet das NotifyUndoRedo an die Formeln weiter, damit jede Formel ihre InvalidFunction-Status setzen kann.
        /// </summary>
        /// <param name="command">Aktuelle Command-Struktur.</param>
        public override void NotifyUndoRedo(ICommand command)
        {
            base.NotifyUndoRedo(command);

            // Undo or redo of a delete is not forwarded; for other commands only the source object
            // is informed, and only when it is a ChannelFormula.
            if (command.GetActionType() == CommandActionType.Delete)
            {
                return;
            }

            ChannelFormula formula = command.GetSourceObject() as ChannelFormula;
            if (formula != null)
            {
                formula.NotifyUndoRedo(command);
            }
        }

        /// <summary>
        /// Returns a new ChannelCalculationList, filled by GetGlobalChannels, on each read.
        /// </summary>
        public override IList GlobalChannelArray
        {
            get
            {
                ChannelCalculationList channelList = new ChannelCalculationList();
                GetGlobalChannels(channelList);

                return channelList;
            }
        }

        #region Script Support
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new System.Collections.Generic.Dictionary<string, string>();
                    commands.Add("name", "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// For VBScript the result is the parent's path plus ".FormulaConfiguration"; otherwise, or
        /// when there is no parent or the parent path is empty, it is empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            IParamObject parentObject = Parent;
            if (parentObject != null)
            {
                ScriptLanguage scriptLanguage = ScriptRecorder.Language;
                switch (scriptLanguage)
                {
                    case ScriptLanguage.VBScript:
                        {
                            code = ((IMacroRecording)parentObject).HierarchieToScriptCode();
                            if (code.Length > 0)
                            {
                                code += ".FormulaConfiguration";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return code;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;

            switch (command)
            {
                case "AddNewFormula":
                    // Name and formula text are each quoted with doubled inner quotes, with null
                    // treated as empty, giving a call of the form CreateFormula("name", "text").
                    code = "Set x = " + hier + ".CreateFormula(\"" + (((ChannelFormula)parameter[0]).Name ?? string.Empty).Replace("\"", "\"\"") + "\", \"" + (((ChannelFormula)parameter[0]).Formula ?? string.Empty).Replace("\"", "\"\"") + "\")";
                    break;
                case "DeleteFormula":
                    code = "Call " + hier + ".DeleteFormula(" + ((ChannelFormula)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
                default:
                    break;
            }

            return code;
        }
        #endregion

        public FormulaConfiguration()
        {
        }
    }
}
