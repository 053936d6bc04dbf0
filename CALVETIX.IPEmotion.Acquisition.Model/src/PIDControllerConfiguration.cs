/*
 * Manages the acquisition-tree node whose children are PID controllers, handling how they are
 * created, pasted, cleared and deleted. New controllers are read from an XML template, given the
 * first free numbered name and inserted at a chosen index. The script recorder is paused
 * meanwhile, so only one AddNewPidController command is recorded. Deletion removes each Channel
 * child of the controller from the configuration before detaching it. Both recorded commands are
 * turned into VBScript by CommandToVBScriptCode, and undo/redo notifications are passed on to the
 * ControlNode behind the command.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.DataPool;

using CALVETIX.Shared.Base.UndoRedo;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// The properties and loops below cast every child to PidController, so the child list is
    /// expected to hold only controllers.
    /// </summary>
    public class PidControllerConfiguration : AcquisitionNode
	{
        #region Get-Set
        /// <summary>
        /// Returns the base childList itself, not a copy, so adding or removing through it changes
        /// this node's children directly.
        /// </summary>
        public ArrayList PidControllerArray
        {
            get { return this.childList; }
        }

        public IList InternalChannelArray
        {
            get 
            {
                // A new list is built on every read: the internal channels of all controllers in
                // child order. For example, controllers with 2 and 3 channels yield 5 entries, and
                // changing the list leaves the controllers untouched.
                IList channelList = new List<Channel>();

                foreach (PidController pidController in PidControllerArray)
                {
                    foreach (Channel channel in pidController.InternalChannelArray)
                    {
                        channelList.Add(channel);
                    }
                }

                return channelList;
            }
        }
        #endregion

        #region Selection
        /// <summary>
        /// Returns all selected PidControllers
        /// </summary>
        /// <returns></returns>
        public List<PidController> GetSelectedPidControllers()
        {
            // Only children of type PidController whose Selected flag is set are collected, in
            // child order; with none selected the list is empty.
            List<PidController> result = new List<PidController>();

            IParamObjectList childList = GetChildListWithType(typeof(PidController), false);

            foreach (PidController pid in childList)
            {
                if (pid.Selected)
                {
                    result.Add(pid);
                }
            }

            return result;
        }
        #endregion

		#region Construction
        public PidControllerConfiguration()
            : base()
		{
		}

        public PidControllerConfiguration(IDServer idServer)
            : base(idServer)
		{
		}
		#endregion

        #region Support UI
        public override bool CanPaste(GroupType group)
        {
            // No paste is accepted while an acquisition is running; otherwise only the
            // PidController group can be pasted here.
            if (Configuration.IsAcquisitionRunning())
            {
                return false;
            }

            return (group == GroupType.PidController);
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType group = sourceNode.GetGroup();
            if (group != GroupType.PidController)
                return;

            // A fresh controller is built from the template at insertIndex and then copies the
            // source's contents through its own EditPaste; if the template file is missing,
            // InsertNewPidController returns null and nothing is pasted.
            PidController pastedPcontroller = this.InsertNewPidController(insertIndex);
            if (pastedPcontroller == null)
                return;

            pastedPcontroller.EditPaste(sourceNode, -1);
            pastedPcontroller.Selected = true;
        }

        public override void EditClear()
        {
            // Walks backwards because each DeletePidController call removes a child, which would
            // shift the later indices under a forward loop.
            for (int i = childList.Count - 1; i >= 0; i--)
            {
                DeletePidController(childList[i] as PidController);
            }
        }
        #endregion

        #region Support base AcquisitionNode
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_PID_CONTROLLER_CONFIGURATION; }
        }

        public override String Name
        {
            get { return Properties.Resources.PID_CONTROLLER_CONFIGURATION; }
        }

        public override bool CanDelete()
        {
            // The container itself can never be deleted; only its controllers can.
            return false;
        }

        public override Int32 ShownInSetupTree()
        {
            // Returns -1 to keep the node out of the setup tree when the InstrumentationAndControl
            // license flag is not set.
            if (!IPEmotionLicense.InstrumentationAndControl)
            {
                return -1;
            }

            return (Int32)ShowInSetupTree.PID_CONTROLLER_CONFIGURATION;
        }
        #endregion

        #region Support PidController
        /// <summary>
        /// Neuen PidController erzeugen
        /// </summary>
        /// <returns></returns>
        public PidController AddNewPidController()
        {
            // An index equal to the child count places the new controller at the end.
            PidController pidController = InsertNewPidController(childList.Count);

            return pidController;
        }

        public PidController InsertNewPidController(int insertIndex)
        {
            string fileName = ApplicationSettings.TemplatePath + "PidController.xml";
            // Returns null without changing anything when the template file is absent; callers
            // must check for null.
            if (!File.Exists(fileName))
            {
                return null;
            }

            XmlModelReader modelReader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);
            PidController pidController = (PidController)modelReader.Read(AcquisitionConfiguration.Factory);

            bool isActive = CALVETIX.Shared.ScriptRecorder.RecorderActive;
            try
            {
                // Recording is switched off while the new controller is set up, so its property
                // changes are not recorded one by one; the finally block restores the previous
                // state even if setup throws.
                CALVETIX.Shared.ScriptRecorder.RecorderActive = false;

                pidController.InitId(documentIdServer);
                pidController.Selected = true;

                // Whether the container itself ends up selected depends on
                // Settings.VariableConfiguration.
                if (Settings.VariableConfiguration)
                {
                    this.Selected = false;
                }
                else
                {
                    this.Selected = true;
                }

                pidController.Parent = this;

                // Only existing controllers are deselected here; the new one is inserted
                // afterwards, so it keeps the Selected flag set above.
                foreach (PidController pid in PidControllerArray)
                {
                    pid.Selected = false;
                }

                InsertChildAt(insertIndex, pidController);

                // Name des Controllers vergeben
                int idx = 1;
                string name = "";
                // Tries the resource name with suffix 1, 2, 3 and so on until no controller has
                // that name; with "-1" and "-3" taken the result is "-2". The comparison is
                // case-sensitive.
                do
                {
                    name = String.Format("{0}-{1}", Properties.Resources.PID_CONTROLLER, idx);
                    idx++;
                }
                while (FindPidController(name) != null);

                pidController.Name = name;
                // Appending the controller name to the template trigger names keeps each
                // controller's start, stop and hold triggers apart.
                pidController.TriggerStart.Name += "-" + pidController.Name;
                pidController.TriggerStop.Name += "-" + pidController.Name;
                pidController.TriggerHold.Name += "-" + pidController.Name;

                pidController.SetStatusMessages(null);

                pidController.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                CALVETIX.Shared.ScriptRecorder.RecorderActive = isActive;
            }

            // Recorded after the recorder state is restored, so the single add command is captured
            // whenever recording was active.
            RecordCommand("AddNewPidController", new object[] { pidController });

            return pidController;
        }

        /// <summary>
        /// Löschen des übergebenen PidControllers. Alle Kanäle desselben werden mitgelöscht.
        /// </summary>
        /// <param name="deletePidController"></param>
        public void DeletePidController(PidController deletePidController)
        {
            // The target is found by reference; if it is not a child, nothing is removed and
            // nothing is recorded.
            for (int index = 0; index < PidControllerArray.Count; index++)
            {
                PidController pid = (PidController)PidControllerArray[index];
                if (deletePidController == pid)
                {
                    // The command is recorded before removal, while the controller still sits in
                    // the hierarchy for later script generation.
                    RecordCommand("DeletePidController", new object[] { pid });

                    // Eventhandler löschen
                    pid.ResetEvents();

                    // Each Channel child is removed from the configuration's variables and
                    // announced as deleted; other children are skipped, and with no Configuration
                    // the whole step is skipped.
                    for (int i = 0; i < deletePidController.ChildList.Count; i++)
                    {
                        object value = deletePidController.ChildList[i];

                        if (Configuration != null && value is Channel)
                        {
                            Configuration.RemoveVariable((Channel)value);

                            //auch an die entsprechenden Formeln senden
                            ((Channel)value).FireNodeChange(ConfigurationActions.Deleted);
                        }
                    }

                    deletePidController.FireNodeChange(ConfigurationActions.Deleted);

                    // After the controller is removed, the container becomes selected and reports
                    // the deletion. A StatusChanged notice follows only if the removed
                    // controller's status was worse than STATUS_OK, so status displays can
                    // refresh.
                    RemoveChildAt(index);
                    Selected = true;
                    FireNodeChange(ConfigurationActions.Deleted);

                    if (deletePidController.ConfigurationStatusType > StatusType.STATUS_OK)
                    {
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    }

                    // Stops at the first match, since the list was changed by RemoveChildAt.
                    break;
                }
            }
        }

        private PidController FindPidController(string name)
        {
            // Returns the first controller whose name matches exactly, or null.
            foreach (PidController pid in PidControllerArray)
            {
                if (string.Compare(name, pid.Name) == 0)
                {
                    return pid;
                }
            }

            return null;
        }
        #endregion

        #region Handling IUndoRedoNotification
        /// <summary>
        /// rückwärtsrichtung: Verursacher Zweig ist bereits am Ursprungsort, ruft die Benachrichtigungen
        /// der übergeordneten node (ich) auf und sendet dies an die Oberfläche
        /// 
        /// vorwärtsrichtung: anzuwendende Zweige melden sich hier und führen Aktion durch.
        /// 
        /// Diese Methode wird solange nach oben gerufen, bis sie auf einem Objekt implementiert ist
        /// </summary>
        /// <param name="command">zugehöriges Commando</param>
        public override void NotifyUndoRedo(ICommand command)
        {
            // Online-Ansichten wieder füllen
            this.FireNodeChange(ConfigurationActions.OnlineView);

            // After the base handling, delete commands end here; any other command is passed to
            // its source object when that object is a ControlNode.
            base.NotifyUndoRedo(command);

            // Kommandos löschen
            if (command.GetActionType() == CommandActionType.Delete)
            {
                return;
            }

            ControlNode node = command.GetSourceObject() as ControlNode;
            if (node == null)
            {
                return;
            }

            node.NotifyUndoRedo(command);
        }
		#endregion
        
        #region VBScript-Support
        /// <summary>
        /// Shared by all instances and filled on first read of KnownProperties with the single key
        /// "name".
        /// </summary>
        static Dictionary<string, string> commands;
        static bool commandListInited = false;

        /// <summary>
        /// Alle existierenden Befehle für diesen Objekttyp
        /// </summary> 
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
        /// <summary>
        /// Bildet eine Objekthierarchie.
        /// </summary>
        /// <returns>gefundene Objekthierarchie</returns>
        public override string HierarchieToScriptCode()
        {
            // Empty when there is no parent or the script language is not VBScript; otherwise the
            // parent's path plus ".ControllerConfiguration", appended only when that path is
            // non-empty.
            string hier = String.Empty;

            IParamObject parent = Parent;
            if (parent != null)
            {
                if (CALVETIX.Shared.ScriptRecorder.Language == ScriptLanguage.VBScript)
                {
                    hier = ((IMacroRecording)parent).HierarchieToScriptCode();
                    if (hier.Length > 0)
                        hier += ".ControllerConfiguration";
                }
            }

            return hier;

        }

        /// <summary>
        /// VBScriptCode, der das Commando realisiert vom Typ PidController
        /// </summary>
        /// <param name="command">Das abzuarbeitende Kommando</param>
        /// <param name="parameter">Kommand-Parameterliste</param>
        /// <param name="hier">übergeordneter Hierarchiepfad</param>
        /// <returns>erzeugter VBScript-Code</returns>
        protected override String CommandToVBScriptCode(string command, object[] parameter, String hier)
        {
            string code = String.Empty;

            switch (command)
            {
                case "AddNewPidController":
                    PidController pid = (PidController)parameter[0];

                    // Builds "Set x = <hier>.CreatePidControllerWithName(...)" with the name as a
                    // VBScript string literal, where each double quote is doubled (a"b becomes
                    // "a""b"). Each missing input, reference or output channel is written as
                    // Nothing.
                    code = "Set x = "
                            + hier
                            + ".CreatePidControllerWithName(\"" + (pid.Name ?? String.Empty).Replace("\"", "\"\"") + "\", "
                            + ((pid.InputChannel != null) ? pid.InputChannel.HierarchieToScriptCode() : "Nothing")
                            + ","
                            + ((pid.ReferenceChannel != null) ? pid.ReferenceChannel.HierarchieToScriptCode() : "Nothing")
                            + ","
                            + ((pid.OutputChannel != null) ? pid.OutputChannel.HierarchieToScriptCode() : "Nothing")
                            + ")";
                    break;
                case "DeletePidController":
                    // Builds "Call <hier>.DeletePidController(<controller path>)"; unknown command
                    // names fall through and yield an empty string.
                    String x = ((PidController)parameter[0]).HierarchieToScriptCode();

                    code = "Call " + hier + ".DeletePidController(" + x + ")";
                    break;
            }

            return code;
        }
        #endregion
	}
}
