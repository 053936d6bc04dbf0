/*
 * Holds the traffic simulations of an acquisition configuration as tree children and handles
 * creating, deleting, pasting and clearing them. New simulations are read from a template XML
 * file, given a unique name and inserted with script recording switched off. One
 * "AddNewTrafficSimulation" or "DeleteTrafficSimulation" command is then recorded for the whole
 * operation, and CommandToVBScriptCode turns it into VBScript. Deleting a simulation also removes
 * its channels from the document's global variables and fires Deleted notifications on the
 * channels, the simulation and this node.
 */
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using CALVETIX.IPEmotion.License;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class TrafficSimulationConfiguration : AcquisitionNode
    {
        #region properties

        /// <summary>
        /// Builds a new ArrayList on every access, holding only the TrafficSimulation entries of
        /// childList in child order, so changes to the returned list do not touch the tree.
        /// </summary>
        public ArrayList TrafficSimulationArray
        {
        	get
        	{
        	    ArrayList trafficSimulationArray = new ArrayList();
                foreach (object entry in childList)
        		{
                    if (entry is TrafficSimulation)
                        trafficSimulationArray.Add(entry);
        		}
        		
                return trafficSimulationArray;
        	}
        }
        #endregion properties

        #region methods

        /// <summary>
        /// Appends at the end of the child list; returns null when the template file is missing.
        /// </summary>
        public TrafficSimulation AddNewTrafficSimulation()
        {
            return InsertNewSequenceControl(childList.Count);
        }
        
        public void DeleteTrafficSimulation(TrafficSimulation deleteTrafficSimulation)
        {
            // Matches by reference and stops at the first hit; a null or unknown argument matches
            // nothing, so no command is recorded and no event is fired.
            for (int index = 0; index < TrafficSimulationArray.Count; index++)
            {
                TrafficSimulation TrafficSimulation = TrafficSimulationArray[index] as TrafficSimulation;

                if (deleteTrafficSimulation == TrafficSimulation)
                {
                    object[] parameter = new object[1];
                    parameter[0] = TrafficSimulation;
                    // The delete command is recorded before anything is removed, while the
                    // simulation is still in the tree and can still produce its script path.
                    RecordCommand("DeleteTrafficSimulation", parameter);

                    TrafficSimulation.ResetEvents();

                    //rausnehmen der Variablen aus der GlobalChannelArray des Dokuments
                    for (int indexLocalChannel = 0; indexLocalChannel < deleteTrafficSimulation.ChildList.Count; indexLocalChannel++)
                    {
                        // Every channel child of the simulation is removed from the
                        // configuration's variables before the simulation itself leaves the tree;
                        // children that are not Channel, or a missing Configuration, are skipped.
                        IParamObject tempChannel = (IParamObject)(deleteTrafficSimulation.ChildList[indexLocalChannel]);
                        if (this.Configuration != null && tempChannel is Channel)
                        {
                            this.Configuration.RemoveVariable(tempChannel as Channel);
                            (tempChannel as Channel).FireNodeChange(ConfigurationActions.Deleted);
                        }
                    }

                    deleteTrafficSimulation.FireNodeChange(ConfigurationActions.Deleted);  //nicht entfernen, muss noch ausgewertet werden koennen (z.B. um die GLobalchannelarray zu bereinigen!!!
                    base.RemoveChild(TrafficSimulation);  
                    
                    this.Selected = true;
                    FireNodeChange(ConfigurationActions.Deleted);
                    // A StatusChanged event is sent only when the removed simulation carried a
                    // status above information level, so the tree can drop its warning or error
                    // state.
                    if (deleteTrafficSimulation.ConfigurationStatusType > StatusType.STATUS_INFORMATION)
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    return;
                }
            }
        }
        #endregion methods

        #region constructors
        public TrafficSimulationConfiguration()
            : base()
        {
        }

        public TrafficSimulationConfiguration(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion constructors

        public override void InitAfterLoad()
        {
            base.InitAfterLoad();

            // Without the MessageTrace license the node stays loaded but is marked with a warning
            // status.
            if (!IPEmotionLicense.MessageTrace)
            {
                this.SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, this.Name, Resources.WARNING_MISSING_MESSAGE_TRACE_LICENSE, this));
            }

        }

        // kann eine Sequenzsteuerung in diesen Baum eingefuegt werden?
        public override bool CanPaste(GroupType group)
        {
            // Pasting is refused while acquisition is running; otherwise only traffic simulation
            // groups are accepted.
            if (Configuration.IsAcquisitionRunning())
                return false;

            // Baumgruppen-Einfuegemechanismus
            return (group == GroupType.TrafficSimulation);
        }

        // Baumgruppen-Einfuegemechanismus
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType group = sourceNode.GetGroup();
            if (group != GroupType.TrafficSimulation)
                return;

            // The paste creates a fresh simulation from the template first and then copies the
            // source into it; if the template is missing, nothing is pasted.
            TrafficSimulation element = InsertNewSequenceControl(insertIndex);
            if (element == null)
                return;

            // Position in BaumUnterstruktur bestimmen
            element.EditPaste(sourceNode, -1);

            element.Selected = true;
        }

        // loesche die in dieser Sequenzsteuerung enthalten Elemente
        public override void EditClear()
        {
            // Walks backwards so removals do not shift the indices still to visit; children that
            // are not TrafficSimulation become null and are ignored by DeleteTrafficSimulation.
            for (int index = childList.Count - 1; index >= 0; index--)
            {
                DeleteTrafficSimulation(childList[index] as TrafficSimulation);
            }
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_TRAFFIC_SIMULATION_CONFIGURATION;
            }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                return AcquisitionNodeGroups.TrafficSimulation;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.TRAFFIC_SIMULATION_CONFIGURATION;
            }
        }

        public override bool CanDelete()
        {
            return false;
        }

        public override int ShownInSetupTree()
        {
            return (int)TreeIconKey.TrafficSimulationConfiguration;
        }

        public void PreInitHardware()
        {
            // Each simulation prepares its acquisition file before the hardware is initialised.
            foreach (TrafficSimulation item in TrafficSimulationArray)
            {
                item.PrepareAcquisitionFile();
            }
        }


        /// <summary>
        /// Erzeugt eine neue Sequenzsteuerung an der angegebenen Stelle im DokumentenBaum.
        /// </summary>
        /// <param name="insertIndex">Einfuegeindex im Baum</param>
        /// <returns>Neue Sequenzsteuerung</returns>
        public TrafficSimulation InsertNewSequenceControl(int insertIndex)
        {
            string templateFileName = ApplicationSettings.TemplatePath + "TrafficSimulation.xml";

            // Without the template file no node is created and null is returned, which callers
            // such as EditPaste check.
            if (!File.Exists(templateFileName))
                return null;

            XmlModelReader modelReader = new XmlModelReader(templateFileName, AcquisitionConfiguration.ModelVersion);
            TrafficSimulation newElement = modelReader.Read(AcquisitionConfiguration.Factory) as TrafficSimulation;

            bool recorderActive = ScriptRecorder.RecorderActive;
            try
            {
                // Recording is off while the new node is set up, so the inner changes produce no
                // script; the previous state is restored in the finally block even when setup
                // throws.
                ScriptRecorder.RecorderActive = false;

                // IDs extra setzen (TSTool)
                newElement.InitId(documentIdServer);

                // alles unselektieren, auch evtl vorhandene Bloecke
                this.Selected = true;
                newElement.Selected = true;

                newElement.Parent = this;
                // The new element was selected just above and is not yet a child, so this loop
                // deselects only the existing simulations.
                foreach (TrafficSimulation trafficSimulation in this.TrafficSimulationArray)
                {
                    trafficSimulation.Selected = false;
                }
                base.InsertChildAt(insertIndex, newElement);

                // erzeuge einen Namen fuer das TrafficSimulation 
                int index = 1;
                string name;
                // Tries the resource text with suffixes 1, 2, 3 … and keeps the first name no
                // simulation uses; with "-1" and "-2" taken, the new node gets "-3". The new node
                // is already a child here, so a matching template name also counts as taken.
                do
                {
                    name = string.Format("{0}-{1}", Resources.TRAFFIC_SIMULATION, index);
                    index++;
                }
                while (FindTrafficSimulation(name) != null);
                newElement.Name = name;
                // The start, stop and hold trigger names get the simulation name appended, so the
                // triggers of different simulations stay distinguishable.
                newElement.TriggerStart.Name += "-" + newElement.Name;
                newElement.TriggerStop.Name += "-" + newElement.Name;
                newElement.TriggerHold.Name += "-" + newElement.Name;                
                newElement.SetStatusMessages(null);

                newElement.FireNodeChange(ConfigurationActions.Created);

            }
            finally
            {
                ScriptRecorder.RecorderActive = recorderActive;
            }

            object[] parameter = new object[1];
            parameter[0] = newElement;
            // Recorded after the recorder state is restored, so this is the only command the
            // creation produces.
            RecordCommand("AddNewTrafficSimulation", parameter);



            return newElement;
        }
        TrafficSimulation FindTrafficSimulation(string name)
        {
            foreach (TrafficSimulation element in this.TrafficSimulationArray)
            {
                // Case-sensitive, culture-aware comparison; returns the first match or null.
                if (string.Compare(name, element.Name) == 0)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein Kommando zurueckgenommen oder wiederholt wird
        /// </summary>
        /// <param name="command"></param>
        public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {
            // The OnlineView event is fired before the base handling for every undo or redo.
            this.FireNodeChange(ConfigurationActions.OnlineView);
            base.NotifyUndoRedo(command);

            // Configure actions end here; for all others the command is passed on when its source
            // object is a ControlNode.
            if (command.GetActionType() == CALVETIX.Shared.Base.UndoRedo.CommandActionType.Configure)
                return;

            ControlNode sequenceControl = command.GetSourceObject() as ControlNode;
            if (sequenceControl == null)
                return;

            sequenceControl.NotifyUndoRedo(command);

        }

        /// <summary>
        /// geht alle Messkanale durch um nach Traffickanaelen zu suchen, setzt sie in eine Liste und liefert sie zurueck
        /// </summary>
        /// <returns></returns>
        public List<Channel> GetTrafficChannelList()
        {
            // Every entry of GlobalChannelArray must be a Channel for the Cast; only output
            // channels with a traffic data type are kept.
            return Configuration.GlobalChannelArray.Cast<Channel>()
                                .Where(channel => channel.DataDirection == DataDirection.OUTPUT)
                                .Where(channel => channel.DataType.IsTraffic())
                                .ToList();
        }

        public override int SelectNode()
        {
            // Returns -1 while the node is not attached to a configuration; otherwise the whole
            // acquisition tree is deselected before this node is selected.
            if (Configuration == null)
                return -1;

            Configuration.UnselectInAcquisitionTree();

            this.Selected = true;
            this.FireNodeChange(ConfigurationActions.StatusChanged);
            return (int)TrafficSimulationSelected.TrafficCategories;
        }

        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            ScriptLanguage language = ScriptRecorder.Language;
            switch (language)
            {
                case ScriptLanguage.VBScript:
                    // A fixed path is used because this node has one place in the workspace; other
                    // languages get an empty string.
                    result ="AcquisitionWorkspace.AcquisitionConfiguration.TrafficSimulationConfiguration";
                    break;
                default:
                    break;
            }
            return result;
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // No scriptable properties are offered for this node.
                return null;
            }
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            string result = string.Empty;


            switch (command)
            {
                case "AddNewTrafficSimulation":
                    TrafficSimulation trafficSimulation = (TrafficSimulation)parameter[0];
                    result = "Set x = " + hierarchie + ".CreateTrafficSimulation(\"" + trafficSimulation.Name + "\", " +(trafficSimulation.OutputChannel != null ? trafficSimulation.OutputChannel.HierarchieToScriptCode() : "Nothing") + ", \"" + trafficSimulation.TrafficFilePath + "\")";	
                    break;
                case "DeleteTrafficSimulation":
                    // The deleted simulation is addressed by its own script path; commands other
                    // than the two handled here yield an empty string.
                    result = "Call " + hierarchie + ".DeleteTrafficSimulation(" + ((TrafficSimulation)(parameter[0])).HierarchieToScriptCode() + ")";
                    break;
                   
            }

            return result;
        }

    }
}
