using System.Collections;
using System.IO;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Baumknoten, der Parameter einer Variablen-Gruppe vorhaelt
    /// </summary>
    public class VariableTypeConfiguration : AcquisitionNode
    {
        #region properties

        /// <summary>
        /// Liste aller ChannelVariables in dieser Gruppe
        /// </summary>
        public IList VariableArray
        {
            get
            {
                return childList;
            }
        }
 
        #endregion


        #region constructors
        /// <summary>
        /// Erzeugt einen neuen Variable Datentyp Konfigurationsknoten 
        /// </summary>
        public VariableTypeConfiguration()
            : base()
        {
        }

        public VariableTypeConfiguration(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        /// <summary>
        /// Ist dieser Knoten loeschbar?
        /// Wird vom Baum bzw. rekursiv von allen Kindknoten aufgerufen (ausrechnung der Atrixicons fuer undo-Operationen
        /// </summary>
        /// <returns>true, wenn loeschbar,anderenfalls false</returns>
        public override bool CanDelete()
        {
            return false;
        }

        /// <summary>
        /// Kann dieser Knoten in den Baum eingefuegt werden
        /// Group.VARIABLE
        /// </summary>
        /// <param name="group">Gruppe, die geprueft wird</param>
        /// <returns>true bei Erfolg</returns>
        public override bool CanPaste(GroupType group)
        {
            // Only variables can be pasted; whether acquisition is running is not checked here.
            return group == GroupType.Channel;
        }


        /// <summary>
        /// Methode, die das copy/paste des Baums kapselt
        /// </summary>
        /// <param name="sourceNode">Quelle</param>
        /// <param name="insertIndex">Ziel</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // alle Gleichwertigen Knoten muessen auch in gleiche Gruppe gesetzt werden
            GroupType group = sourceNode.GetGroup();
            if (group != GroupType.Channel)
                return;

            // gleicher Typ

            ChannelVariable element = InsertNewVariable(insertIndex);
            element.EditPaste(sourceNode, -1);
        }

        /// <summary>
        /// Loescht alle Variablen in dieser Gruppe
        /// </summary>
        public override void EditClear()
        {
            // Runs backwards because each delete removes an entry from childList.
            for (int index = childList.Count - 1; index >= 0; index--)
            {
                DeleteVariable(childList[index] as ChannelVariable);
            }
        }

        public ChannelVariable AddNewVariable()
        {
            return InsertNewVariable(childList.Count);
        }

        /// <summary>
        /// Insert a new instance of ChannelVariable in the configuration tree. 
        /// This method is also used by the clipboard functions.
        /// </summary>
        /// <param name="insertIndex">The insert position of the new variable</param>
        /// <returns>the new variable</returns>
        public ChannelVariable InsertNewVariable(int insertIndex)
        {
            // With the base GetTemplateName returning an empty string, the path is just the
            // template folder. File.Exists is then false and null is returned, so subclasses have
            // to supply a name.
            string templateFileName = ApplicationSettings.TemplatePath + GetTemplateName();

            if (!File.Exists(templateFileName))
                return null;

            XmlModelReader modelReader = new XmlModelReader(templateFileName, AcquisitionConfiguration.ModelVersion);
            ChannelVariable element = modelReader.Read(AcquisitionConfiguration.Factory) as ChannelVariable;

            bool recorderActive = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;

                // IDs extra setzen (TSTool)
                element.InitId(documentIdServer);

                this.Selected = true;
                element.Selected = true;
            
                element.Parent = this;

                InsertChildAt(insertIndex, element);

                // The suffix starts at the current count, which already includes the new element.
                // For example, with two existing variables it starts at 3, and it counts up while
                // a name is taken.
                int index = this.VariableArray.Count;
                string name;
                do
                {
                    name = string.Format("{0}-{1}", element.DefaultName, index);
                    index++;
                }
                while (FindVariable(name) != null);
                element.Name = name;

                element.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = recorderActive;
            }

            object[] parameter2 = new object[1];
            parameter2[0] = element.Name;
            // Only the name is recorded, not the element, and recording happens after the recorder
            // state is restored.
            RecordCommand("AddNewVariable", parameter2);
            return element;
        }

        /// <summary>
        /// Es wird die deleteVariable aus dem VariableArray entfernt
        /// </summary>
        public void DeleteVariable(ChannelVariable deleteVariable)
        {
            for (int index = 0; index < VariableArray.Count; index++)
            {
                ChannelVariable variable = (ChannelVariable)VariableArray[index];

                if (deleteVariable == variable)
                {
                    object[] parameter = new object[1];
                    parameter[0] = variable;
                    RecordCommand("DeleteVariable", parameter);

                    // The variable is removed from the global list before the Deleted event and
                    // the detach, so listeners such as the data browser see a consistent state.
                    if (this.Configuration != null)
                        this.Configuration.RemoveVariable(deleteVariable);

                    //notwendig fuer den Data-Browser
                    deleteVariable.FireNodeChange(ConfigurationActions.Deleted);
                    base.RemoveChildAt(index);
                    this.FireNodeChange(ConfigurationActions.Deleted);
                    return;
                }
            }
        }

        /// <summary>
        /// Sucht eine Variable mit dem angegebenen Namen in der Liste der Variablen
        /// </summary>
        private ChannelVariable FindVariable(string name)
        {
            // The cast throws if a child is not a ChannelVariable.
            foreach (ChannelVariable element in this.VariableArray)
            {
                if (string.Compare(name, element.Name) == 0)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// returns the name of the template file of the modul
        /// the template file is the configuration file in case of adding a new modul to the configuration
        /// </summary>
        /// <returns>path to the template file</returns>
        protected virtual string GetTemplateName()
        {
            return string.Empty;
        }

        /// <summary>
        /// notifies an undo operation
        /// </summary>
        /// <param name="command">the command which is undone or redone</param>
        public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {

            base.NotifyUndoRedo(command);

            if (command.GetActionType() == CALVETIX.Shared.Base.UndoRedo.CommandActionType.Configure)
                return;

            // Structural commands are passed on to the variable they came from, if it is a
            // ChannelVariable.
            ChannelVariable variable = command.GetSourceObject() as ChannelVariable;
            if (variable != null)
                variable.NotifyUndoRedo(command);

        }
        private static Dictionary<string, string> commands = null;
        private static bool commandListInited = false;
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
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
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }
    }
}
