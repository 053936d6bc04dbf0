/*
 * Holds the channel scalings of an acquisition configuration and keeps that list consistent. New
 * scalings are read from the Scaling.xml template, given a unique numbered name and inserted as
 * children. Deleting a scaling removes it from the configuration, unregisters its events and
 * notifies listeners. Paste, clear and add all go through InsertNewScaling or DeleteScaling, so
 * each change is recorded once as a macro command while the script recorder is off for the nested
 * steps. CommandToVBScriptCode later turns those two recorded commands into VBScript lines, and
 * HierarchieToScriptCode supplies the object path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Base.ErrorHandling;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // #################################################
    // ScalingConfiguration
    // #################################################
    public class ScalingConfiguration : AcquisitionNode
    {
        // ==== member ==================================================================================
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Shared by all instances: once KnownProperties has built the static dictionary, this flag
        /// stays set and the same dictionary is returned.
        /// </summary>
        private static bool commandListInited;
        // ==== prperties ===============================================================================
        public IList ScalingArray { get { return childList; } }

        /// <summary>
        /// Collects the child scalings whose Selected flag is set, in child order; returns an empty
        /// list when none is selected.
        /// </summary>
        public List<ChannelScaling> GetSelectedScalings()
        {
            List<ChannelScaling> retVal = new List<ChannelScaling>();
            IParamObjectList list = GetChildListWithType(typeof(ChannelScaling), false);
            foreach (ChannelScaling cs in list)
            {
                if (cs.Selected)
                {
                    retVal.Add(cs);
                }
            }

            return retVal;
        }
        // ==== methods =================================================================================
        public ScalingConfiguration() { }
        public ScalingConfiguration(IDServer idServer) : base (idServer) { }

        /// <summary>
        /// Only scaling nodes can be pasted here; any other group is refused.
        /// </summary>
        public override Boolean CanPaste(GroupType group)
        {
            return (group == GroupType.Scaling);
        }

        /// <summary>
        /// Gibt das uebergebene Node ein
        /// Kindknoten werden automatisch miteingefuegt
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="insertIndex"></param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Nodes of other groups are ignored. The pasted content goes into a freshly inserted
            // template scaling; if the template file is missing, InsertNewScaling returns null and
            // nothing is pasted.
            if (sourceNode.GetGroup() == GroupType.Scaling)
            {
                ChannelScaling scaling = InsertNewScaling(insertIndex);
                if (scaling != null)
                    scaling.EditPaste(sourceNode, -1);
            }
        }

        /// <summary>
        /// Root-Knoten gelbe Liste loeschen
        /// </summary>
        public override void EditClear()
        {
            // Runs backwards because DeleteScaling removes each child from childList, and counting
            // down keeps the remaining indices valid. Each scaling goes through DeleteScaling, so
            // its removal is recorded and announced.
            for (int i = childList.Count -1; i >= 0; i--)
            {
                DeleteScaling(childList[i] as ChannelScaling);
            }
        }
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_SCALING_CONFIGURATION; }
        }
        public override string Name
        {
            get { return Properties.Resources.SCALING_CONFIGURATION; }
        }
        public override int ShownInSetupTree()
        {
            return (int)ImageIndex.ScalingConfiguration;
        }
        /// <summary>
        /// Fuegt am Ende der Liste ein neues Scaling ein
        /// </summary>
        /// <returns>Neue Verstaerkertabelle</returns>
        public ChannelScaling AddNewScaling()
        {
            // Inserting at Count appends: with three scalings, the new one goes to index 3.
            return InsertNewScaling(childList.Count);
        }

        /// <summary>
        /// Es wird die Verstaerkertabelle mit den hoechsten Verstaerkern von der Datei "Scaling.xml"
        /// bezogen und eingefuegt
        /// Namen wird generiert
        /// </summary>
        /// <returns></returns>
        public ChannelScaling InsertNewScaling(int insertIndex)
        {
            // Every new scaling starts as a copy of this template file; without the file, no
            // scaling is created and null is returned.
            string strFilename = ApplicationSettings.TemplatePath +
                                 "Scaling.xml";

            if (!System.IO.File.Exists(strFilename))
                return null;

            ModelReader modelReader = new XmlModelReader(strFilename, AcquisitionConfiguration.ModelVersion);
            ChannelScaling newScaling = (ChannelScaling)modelReader.Read(AcquisitionConfiguration.Factory);
            // The recorder state is saved and switched off so the nested calls (InitId, naming,
            // status and change events) record no commands of their own. The finally block
            // restores it even on exceptions, and only the single AddNewScalingChannel command is
            // recorded afterwards.
            bool record = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;
                // The template object gets its IDs from the document's ID server before it joins
                // the tree; both this configuration and the new scaling are marked selected.
                newScaling.InitId(documentIdServer);
                Selected = true;
                newScaling.Selected = true;
                newScaling.Parent = this;

                // Scaling einfuegen
                InsertChildAt(insertIndex, newScaling);

                // Namen setzen
                Int32 i = ScalingArray.Count;
                String name;
                // The name search starts at the child count after insertion and counts up until no
                // scaling has that name. For example, with two scalings already present, the new
                // one makes three, so SCALING-3 is tried first; if that name is taken, SCALING-4
                // is tried next.
                do 
                {
                    name = String.Format("{0}-{1}", Properties.Resources.SCALING, i);
                    i++;
                } while (FindScaling(name) != null);

                newScaling.Name = name;

                // Status is computed after the name is set and before the Created event, so
                // listeners see the final name and status.
                newScaling.SetStatus();
                newScaling.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = record;
            }

            // Recorded after the recorder state is restored, so this is the one command a macro
            // sees for the insertion.
            Object[] paramArray = new Object[] { newScaling };
            RecordCommand("AddNewScalingChannel", paramArray);

            return newScaling;
        }

        /// <summary>
        /// Scaling aus der Liste entfernen
        /// </summary>
        /// <param name="deleteScaling">Index der Scaling in der Liste</param>
        public void DeleteScaling(ChannelScaling deleteScaling)
        {
            // Matches by reference; if the scaling is not in the list, nothing is recorded or
            // removed.
            for (int i = 0; i < ScalingArray.Count; i++)
            {
                ChannelScaling scaling = (ChannelScaling)ScalingArray[i];

                if (deleteScaling == scaling)
                {
                    // Actions rekordieren
                    Object[] paramArray = new Object[] { scaling };
                    // Recorded before the removal, with the recorder as the caller left it; the
                    // removal steps that follow run with recording off.
                    RecordCommand("DeleteScalingChannel", paramArray);
                    bool record = ScriptRecorder.RecorderActive;
                    try
                    {
                        ScriptRecorder.RecorderActive = false;
                        // Beim AcuisitionConfiguration entfernen
                        if (Configuration != null)
                        {
                            // The scaling is first removed from the configuration's variables;
                            // this step is skipped when the node has no configuration.
                            Configuration.RemoveVariable(deleteScaling);
                        }

                        // registrierte Events loeschen
                        deleteScaling.UnregisterEvents();
                        // The Deleted event fires on the scaling while it is still a child, before
                        // RemoveChildAt detaches it.
                        deleteScaling.FireNodeChange(ConfigurationActions.Deleted);

                        // Node aus Liste entfernen
                        this.RemoveChildAt(i);

                        //Status-Flag ist gesetzt, ergo..
                        if (deleteScaling.ConfigurationStatusType > StatusType.STATUS_WARNING)
                        {
                            // When the removed scaling's status was worse than a warning, this
                            // node's event also carries StatusChanged, so listeners refresh status
                            // as well as the list.
                            this.FireNodeChange(ConfigurationActions.StatusChanged | ConfigurationActions.Deleted);
                        }
                        else
                        {
                            FireNodeChange(ConfigurationActions.Deleted);
                        }
                    }
                    finally
                    {
                        ScriptRecorder.RecorderActive = record;
                    }
                    // Only the first matching entry is removed.
                    break;
                }
            }//for
        }

        private ChannelScaling FindScaling(String name)
        {
            foreach (ChannelScaling scaling in ScalingArray)
            {
                // Case-sensitive, culture-aware comparison; the first scaling with an equal name
                // is returned, or null if there is none.
                if (String.Compare(name, scaling.Name) == 0)
                    return scaling;
            }
            return null;
        }

        /// <summary>
        /// Undo/Redo Kommandos von Kindern anzeigen (nicht fuer SKBs)
        /// </summary>
        public override void NotifyUndoRedo(ICommand command)
        {
            // Eigene Element an Nodetree kommunizieren.
            base.NotifyUndoRedo(command);

            // Create commands stop after the base notification; for other commands, the source
            // scaling is notified too, if the command concerns one.
            if (command.GetActionType() == CommandActionType.Create)
                return;

            ChannelScaling scaling = command.GetSourceObject() as ChannelScaling;
            if (scaling != null)
            {
                scaling.NotifyUndoRedo(command);
            }

        }
        public override IList GlobalChannelArray
        {
            get
            {
                // A new list is built on every get and filled by GetGlobalChannels.
                ChannelCalculationList retVal = new ChannelCalculationList();
                GetGlobalChannels(retVal);
                return retVal;
            }
        }

       

        public List<Channel> GetMatchingChannelList()
        {
            List<Channel> retVal = new List<Channel>();
            // Keeps only the numeric channels of the configuration's global channel list, in its
            // order; Configuration must be set.
            foreach (Channel channel in Configuration.GlobalChannelArray)
            {
                if (channel.IsNumber())
                {
                    retVal.Add(channel);
                }
            }

            return retVal;
        }

        #region IMacroRecording Members

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built lazily on first access and then shared; the only known key is "name",
                // mapped to an empty string.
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
        /// HierarchieToScriptCode
        /// </summary>
        /// <returns></returns>
        public override String HierarchieToScriptCode()
        {
            String source = String.Empty;
            IParamObject parentNode = this.Parent;

            // Without a parent, with a language other than VBScript, or with an empty parent path,
            // the result is an empty string. Otherwise a parent path P becomes
            // P.ScalingConfiguration.
            if (parentNode != null)
            {
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    // Hierarchie opbrauchen
                    source = ((IMacroRecording)parentNode).HierarchieToScriptCode();
                    if (source.Length > 0)
                    {
                        // An die Hierarchie anhaengen
                        source += ".ScalingConfiguration";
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
                case "AddNewScalingChannel":
                    ChannelScaling cScaling = (ChannelScaling)parameter[0];

                    Channel cSourceChannel = cScaling.SourceChannel;
                    // Without a source channel, VBScript Nothing is passed. For example, a scaling
                    // named S gives Set x = <hier>.CreateScalingChannel("S", Nothing).
                    if (cSourceChannel == null)
                    {
                        codeline = "Set x = " + hier + ".CreateScalingChannel(\"" + cScaling.Name + "\", Nothing)";
                    }
                    else
                    {
                        codeline = "Set x = " + hier + ".CreateScalingChannel(\"" + cScaling.Name + "\", " + cSourceChannel.HierarchieToScriptCode() + ")";
                    }
                    break;
                case "DeleteScalingChannel":
                    // The deleted scaling is addressed by its own script path.
                    codeline = "Call " + hier + ".DeleteScalingChannel(" + ((ChannelScaling)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
            }
            // Unknown commands yield an empty string.
            return codeline;
        }
        #endregion
    }
}
