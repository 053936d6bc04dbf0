/*
 * Groups a configuration's variables into three child nodes for double, status and text variables
 * and gives access to them. The constructor that takes an IDServer creates all three children; the
 * parameterless one creates none. Each accessor returns the first child of its type or adds a new
 * one without undo, so the child is present once it has been read. It also collects the selected
 * ChannelVariable nodes and supplies the script path and the fixed "name" property for macro
 * recording.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Parameter des Acquisierungsknotens Variableypkonfiguration
    /// </summary>
    public class VariableConfiguration : AcquisitionNode
    {
        /// <summary>
        /// Liefert die enthaltene VariableDoubleConfiguration zurueck oder erzeugt eine neue, falls noch keine vorhanden ist.
        /// </summary>
        public VariableDoubleConfiguration VariableDoubleConfiguration
        {
            get
            {
                VariableDoubleConfiguration variableDoubleConfiguration;

                // The first matching child is returned, so any later child of the same type is
                // never reached.
                foreach (IParamObject paramObject in ChildList)
                {
                    if (paramObject is VariableDoubleConfiguration)
                    {
                        variableDoubleConfiguration = paramObject as VariableDoubleConfiguration;
                        return variableDoubleConfiguration;
                    }
                }
                // A missing child is added without an undo entry, so reading the property does not
                // create an undoable change.
                variableDoubleConfiguration = new VariableDoubleConfiguration(this.documentIdServer);
                AddWithoutUndo(variableDoubleConfiguration);
                return variableDoubleConfiguration;
            }
        }

        /// <summary>
        /// Liefert die enthaltene VariableStatusConfiguration zurueck oder erzeugt eine neue, falls noch keine vorhanden ist.
        /// </summary>
        public VariableStatusConfiguration VariableStatusConfiguration
        {
            get
            {
                VariableStatusConfiguration variableStatusConfiguration;
                foreach (IParamObject paramObject in ChildList)
                {
                    if (paramObject is VariableStatusConfiguration)
                    {
                        variableStatusConfiguration = paramObject as VariableStatusConfiguration;
                        return variableStatusConfiguration;
                    }
                }
                variableStatusConfiguration = new VariableStatusConfiguration(this.documentIdServer);
                AddWithoutUndo(variableStatusConfiguration);
                return variableStatusConfiguration;
            }
        }

        /// <summary>
        /// Liefert die enthaltene VariableTextConfiguration zurueck oder erzeugt eine neue, falls noch keine vorhanden ist.
        /// </summary>
        public VariableTextConfiguration VariableTextConfiguration
        {
            get
            {
                VariableTextConfiguration variableTextConfiguration;
                foreach (IParamObject paramObject in ChildList)
                {
                    if (paramObject is VariableTextConfiguration)
                    {
                        variableTextConfiguration = paramObject as VariableTextConfiguration;
                        return variableTextConfiguration;
                    }
                }
                variableTextConfiguration = new VariableTextConfiguration(this.documentIdServer);
                AddWithoutUndo(variableTextConfiguration);
                return variableTextConfiguration;
            }
        }

        
        /// <summary>
        /// Liefert eine Liste der selektierten variablen zurueck.
        /// </summary>
        /// <returns></returns>
        public List<ChannelVariable> GetSelectedVariables()
        {
            List<ChannelVariable> list = new List<ChannelVariable>();

            // GetChildListWithType is called with its flag set to true, and only items whose
            // Selected flag is set are kept, in the order returned.
            IParamObjectList childs = GetChildListWithType(typeof(ChannelVariable), true);
            foreach (ChannelVariable item in childs)
            {
                if (item.Selected)
                    list.Add(item);
            }
            return list;
        }


        #region constructors

        public VariableConfiguration()
        {
        }

        public VariableConfiguration(IDServer idServer)
            : base(idServer)
        {
            // A new node gets all three child groups in this order; AddWithoutUndo keeps their
            // creation out of undo history.
            AddWithoutUndo(new VariableDoubleConfiguration(idServer));
            AddWithoutUndo(new VariableStatusConfiguration(idServer));
            AddWithoutUndo(new VariableTextConfiguration(idServer));
        }

        #endregion constructors

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_VARIABLE_CONFIGURATION;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.VARIABLE_CONFIGURATION;
            }
        }

        public override bool CanDelete()
        {
            return false;
        }

        public override int ShownInSetupTree()
        {
            return (int)TreeIconKey.VariableConfiguration;
        }

        private static Dictionary<string, string> commands = null;
        private static bool commandListInited = false;
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static, built on the first read and then shared by every
                // instance; it holds only the key "name" with an empty value.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();

                    commands.Add("name", "");

                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;
            IParamObject p = this.Parent;
            // An empty string is returned when there is no parent, when the language is not
            // VBScript, or when the parent's own path is empty; otherwise ".VariableConfiguration"
            // is appended to the parent's path.
            if (p != null) 
            {

                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)p).HierarchieToScriptCode();
                        if (result.Length > 0)
                        {
                            result = result + ".VariableConfiguration";
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // No recorded command on this node yields VBScript.
            return string.Empty;
        }
    }
}
