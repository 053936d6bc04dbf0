namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.License;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Model;

    /// <summary>
    /// Umbrella object, which is needed for containing the sequence control configuration and other controllers.
    /// </summary>
    public class ControlConfiguration : AcquisitionNode
    {
        #region Constructor

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public ControlConfiguration()
            : base()
        {
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="idServer">Id server for handling object id.</param>
        public ControlConfiguration(IDServer idServer)
            : base(idServer)
        {
            // The order matters: the accessors below read the function generator, PID and router
            // configurations at child positions 0, 1 and 2. Only this constructor adds the
            // children; the parameterless one leaves the list empty for loading.
            this.AddFunctionGeneratorConfiguration();
            this.AddPidControllerConfiguration();
            this.AddRouterConfiguration();
            this.AddSequenceControlConfiguration();
            this.AddSequenceControlBlockConfiguration();
            this.AddProfileGeneratorConfiguration();
        }

        #endregion

        #region IpeMotionNode

        /// <summary>
        /// Returns the node group of this node.
        /// </summary>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                // The node belongs to all five control groups at once, as combined flags.
                return AcquisitionNodeGroups.FunctionGenerator | AcquisitionNodeGroups.PidController | AcquisitionNodeGroups.SequenceControl | AcquisitionNodeGroups.Router | AcquisitionNodeGroups.ProfileGenerator;
            }
        }

        /// <summary>
        /// Searches to the last selected node in the children tree and initializes it also.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            // A missing control license only adds a warning; the node still loads.
            if (!IPEmotionLicense.Control)
            {
                SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.WARNING_MISSING_CONTROL_LICENSE, this));
            }
        }

        /// <summary>
        /// Called by the load process after loading all objects so far created.
        /// Search for registered objects and try to replace string ids by their real objects.
        /// </summary>
        /// <param name="versionNumber">Version number of the document</param>
        protected override void PatchAfterLoad(Int32 versionNumber)
        {
            base.PatchAfterLoad(versionNumber);

            // Documents older than 1.2 are reordered so the function generator ends up at index 0
            // and PID at index 1, because the positional accessors depend on this.
            if (versionNumber < VersionConverter.MakeIntVersion("1", "2"))
            {
                // correct order of subnodes
                FunctionGeneratorConfiguration functionGeneratorConfiguration = this.GetChildWithType(typeof(FunctionGeneratorConfiguration)) as FunctionGeneratorConfiguration;
                if (functionGeneratorConfiguration == null)
                {
                    // The node is inserted into childList directly, so Parent has to be set here
                    // by hand.
                    functionGeneratorConfiguration = new FunctionGeneratorConfiguration(this.documentIdServer);
                    functionGeneratorConfiguration.Parent = this;
                    this.childList.Insert(0, functionGeneratorConfiguration);
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Patching:ControlConfiguration: FgenConfiguration missing");
                }
                else
                {
                    // An existing node that is not first is moved to the front.
                    int index = this.childList.IndexOf(functionGeneratorConfiguration);
                    if (index != 0)
                    {
                        this.childList.RemoveAt(index);
                        this.childList.Insert(0, functionGeneratorConfiguration);
                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Patching:ControlConfiguration: FgenConfiguration resorted");
                    }
                }

                // This direct cast is safe because the lookup is by the same type.
                PidControllerConfiguration pidControllerConfiguration = (PidControllerConfiguration)this.GetChildWithType(typeof(PidControllerConfiguration));
                if (pidControllerConfiguration == null)
                {
                    pidControllerConfiguration = new PidControllerConfiguration(this.documentIdServer);
                    pidControllerConfiguration.Parent = this;
                    // Index 1 is valid because index 0 was filled just above.
                    this.childList.Insert(1, pidControllerConfiguration);
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Patching:ControlConfiguration: PidConfiguration missing");
                }
                else
                {
                    int index = this.childList.IndexOf(pidControllerConfiguration);
                    if (index != 1)
                    {
                        this.childList.RemoveAt(index);
                        this.childList.Insert(1, pidControllerConfiguration);
                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Patching:ControlConfiguration: PidConfiguration resorted");
                    }
                }

                // These configurations are appended through AddWithoutUndo after the two reordered
                // nodes.
                this.AddRouterConfiguration();
                this.AddSequenceControlConfiguration();
                this.AddSequenceControlBlockConfiguration();
            }

            // Independent of the check above, so a document older than 1.2 also gets a profile
            // generator here.
            if (versionNumber < VersionConverter.MakeIntVersion("6", "0"))
            {
                this.AddProfileGeneratorConfiguration();
            }
        }

        #endregion

        #region Selection

        /// <summary>
        /// This node is selected in the acquisition tree.
        /// </summary>
        /// <returns>The id of the grid to use for this node.</returns>
        public override Int32 SelectNode()
        {
            // Other nodes are unselected first, so only this node stays selected in the tree.
            this.Configuration.UnselectInAcquisitionTree();
            this.Selected = true;
            this.FireNodeChange(ConfigurationActions.StatusChanged);
            return (int)AcquisitionNodeGridType.SignalGrid;
        }
        #endregion

        /// <summary>
        /// Fills functionGeneratorConfiguration in childList, if missing
        /// </summary>
        public void AddFunctionGeneratorConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            FunctionGeneratorConfiguration functionGeneratorConfiguration = new FunctionGeneratorConfiguration(this.documentIdServer);
            this.AddWithoutUndo(functionGeneratorConfiguration);
        }

        /// <summary>
        /// Fills pidControllerConfiguration in childList, if missing
        /// </summary>
        public void AddPidControllerConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            PidControllerConfiguration pidControllerConfiguration = new PidControllerConfiguration(this.documentIdServer);
            this.AddWithoutUndo(pidControllerConfiguration);
        }

        /// <summary>
        /// Fills routerConfiguration in childList, if missing
        /// </summary>
        public void AddRouterConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            RouterConfiguration routerConfiguration = new RouterConfiguration(this.documentIdServer);
            this.AddWithoutUndo(routerConfiguration);
        }

        /// <summary>
        /// Fills sequenceControlConfiguration in childList, if missing
        /// </summary>
        public void AddSequenceControlConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            SequenceControlConfiguration sequenceControlConfiguration = new SequenceControlConfiguration(this.documentIdServer);
            this.AddWithoutUndo(sequenceControlConfiguration);
        }

        /// <summary>
        /// Fills sequenceControlConfiguration in childList, if missing
        /// </summary>
        public void AddSequenceControlBlockConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            SequenceControlBlockConfiguration sequenceControlBlockConfiguration = new SequenceControlBlockConfiguration(this.documentIdServer);
            this.AddWithoutUndo(sequenceControlBlockConfiguration);
        }

        /// <summary>
        /// Fills sequenceControlConfiguration in childList, if missing
        /// </summary>
        public void AddProfileGeneratorConfiguration()
        {
            // Always creates a new node with the document id server, added without an undo entry.
            ProfileGeneratorConfiguration profileGeneratorConfiguration = new ProfileGeneratorConfiguration(this.documentIdServer);
            this.AddWithoutUndo(profileGeneratorConfiguration);
        }

        /// <summary>
        /// Entry type specific information.
        /// </summary>
        /// <returns>The type number.</returns>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_CONTROL_CONFIGURATION;
            }
        }

        /// <summary>
        /// Returns node name in tree
        /// </summary>
        public override String Name
        {
            get
            {
                return Resources.CONTROL_CONFIGURATION;
            }
        }

        /// <summary>
        /// Can't be deleted
        /// </summary>
        /// <returns>True always</returns>
        public override bool CanDelete()
        {
            // The control configuration can never be deleted.
            return false;
        }

        /// <summary>
        /// Called by the configuration window, in order to get the correct order.
        /// </summary>
        /// <returns>If 0 nothing is shown, 1 all nodes, 2 or higher custom node groups chosen from AcquisitionNodeGroups</returns>
        public override int ShownInSetupTree()
        {
            // A value of 2 or higher selects a custom node group, per the contract above.
            return 23;
        }

        /// <summary>
        /// Function is called from the main route in order to let generators prepare their functions, if needed.
        /// </summary>
        public void PreInitHardware()
        {
            // Only file-based function generators need preparation before acquisition; other kinds
            // are skipped.
            foreach (FunctionGenerator functionGenerator in this.FunctionGeneratorConfiguration.FunctionGeneratorArray)
            {
                if (functionGenerator is FunctionGeneratorFile)
                {
                    (functionGenerator as FunctionGeneratorFile).PrepareAcquisitionFile();
                }
            }

            // Every profile generator is prepared, whatever its kind.
            foreach (ProfileGeneratorBase prifileGen in this.ProfileGeneratorConfiguration.ProfileGeneratorArray)
            {
                prifileGen.PrepareAcquisition();
            }
        }

        /// <summary>
        /// Returns channel list for input or output purposes.
        /// </summary>
        /// <param name="output">True for output, false for input.</param>
        /// <returns>List with found channels.</returns>
        public List<Channel> GetMatchingChannelList(Boolean output)
        {
            List<Channel> channelList = new List<Channel>();
            foreach (Channel channel in this.Configuration.GlobalChannelArray)
            {
                // Only numeric channels qualify. With output true, only output channels are
                // returned; with false, every numeric channel is returned, outputs included.
                if (channel.IsNumber())
                {
                    if (output && channel.Output)
                    {
                        channelList.Add(channel);
                    }
                    else if (!output)
                    {
                        channelList.Add(channel);
                    }
                }
            }

            return channelList;
        }

        /// <summary>
        /// Unreqisters events from SCS/BPL to prevent invalid notifications by garbage collection
        /// </summary>
        public void UnregisterEvents()
        {
            // Steps are collected recursively from both sequence and block configurations. These
            // getters create the configuration when it is absent, so this call can add a child.
            IParamObjectList subNodeList = SequenceControlConfiguration.GetChildListWithType(typeof(SequenceControlStep), true);
            foreach (SequenceControlStep step in subNodeList)
            {
                step.UnRegisterEvents();
            }

            subNodeList = SequenceControlBlockConfiguration.GetChildListWithType(typeof(SequenceControlStep), true);
            foreach (SequenceControlStep step in subNodeList)
            {
                step.UnRegisterEvents();
            }
        }

        #region User property access with scripting

        /// <summary>
        /// Commands, that can be accessed by user script code.
        /// </summary>
        private static Dictionary<String, String> commands;

        /// <summary>
        /// Indicates, that general command list is initialized with script language
        /// </summary>
        private static Boolean commandListInited = false;

        #region NodeScripting

        /// <summary>
        /// Must be implemented by user objects in order to expose public values (properties) to user scripting code.
        /// </summary>
        public override Dictionary<String, String> KnownProperties
        {
            get
            {
                // Built once and shared by all instances.
                if (!commandListInited)
                {
                    commands = new Dictionary<String, String>();
                    commands.Add("name", String.Empty); // not used yet
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Liefert den Pfad des Objektes von der Wurzel bis zur aktuellen Position.
        /// </summary>
        /// <returns>Der Pfad im aktuell ausgewählten ScriptLanguage-Format.</returns>
        public override string HierarchieToScriptCode()
        {
            String hier = String.Empty;

            IParamObject parent = this.Parent;
            if (parent != null)
            {
                // Only VBScript yields a path; every other language gets an empty string.
                switch (ScriptRecorder.Language)
                {
                    case Shared.ScriptLanguage.VBScript:
                        {
                            hier = ((IMacroRecording)parent).HierarchieToScriptCode();
                            
                            // The suffix is appended only when the parent produced a path, so a
                            // script path never starts with ".ControlConfiguration".
                            if (hier.Length > 0)
                                hier += ".ControlConfiguration";
                        }
                        break;

                    default:
                        break;
                }
            }

            return hier;
        }

        /// <summary>
        /// Wandelt ggf. die Möglichen IPEScript-Kommandos um, in für den speziellen Nutzer kompatible Kommandos.
        /// </summary>
        /// <param name="command">Das einzusetzende Kommando in Wiedergabe-Syntax.</param>
        /// <param name="parameter">Array mit den für das Kommando nötigen Parametern, in Weidergabe-Syntax.</param>
        /// <param name="hier">Hierarchiestring bis zum aktuellen Knoten</param>
        /// <returns>Wenn für dieses Kommando keine Kompatiblen (Nutzer-) Kommandos im generischen Fall möglich sind
        /// (sondern nur die speziellen), so wird das Kommando einfach zurückgegeben.
        /// Ansonsten wird das Nutzerkommando inklusive Hierarchie des aktuellen Knotens zurückgegeben.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Every command gives an empty string, and the base conversion is not used.
            string retVal = String.Empty;

            return retVal;
        }
        #endregion

        #endregion

        #region Convenience access (not yet thread save)

        /// <summary>
        /// Returns the function generator list object.
        /// </summary>
        public FunctionGeneratorConfiguration FunctionGeneratorConfiguration
        {
            get
            {
                // This is purely positional; it returns null if another type sits at index 0.
                return this.childList[0] as FunctionGeneratorConfiguration;
            }
        }

        /// <summary>
        /// Returns the pid control configuration.
        /// </summary>
        public PidControllerConfiguration PidControllerConfiguration
        {
            get
            {
                // Positional; it relies on the order set by the constructor or the load patch.
                return this.childList[1] as PidControllerConfiguration;
            }
        }

        /// <summary>
        /// Returns the router configuration.
        /// </summary>
        public RouterConfiguration RouterConfiguration
        {
            get
            {
                // Positional; no load patch moves the router, so it depends on the order it was
                // added in.
                return this.childList[2] as RouterConfiguration;
            }
        }

        /// <summary>
        /// Returns the control item scs configuration.
        /// </summary>
        public SequenceControlConfiguration SequenceControlConfiguration
        {
            get
            {
                // Found by type rather than position. If none exists, one is created and added, so
                // reading this getter can change the child list.
                foreach (IParamObject child in this.ChildList)
                {
                    if (child is SequenceControlConfiguration)
                    {
                        return child as SequenceControlConfiguration;
                    }
                }

                // for compatibility only - should normally no be called
                SequenceControlConfiguration sequenceControlConfiguration = new SequenceControlConfiguration(this.documentIdServer);
                this.AddWithoutUndo(sequenceControlConfiguration);
                return sequenceControlConfiguration;
            }
        }

        /// <summary>
        /// Returns the control item block configuration.
        /// </summary>
        public SequenceControlBlockConfiguration SequenceControlBlockConfiguration
        {
            get
            {
                // Found by type. If none exists, one is created and added without undo.
                foreach (IParamObject child in this.ChildList)
                {
                    if (child is SequenceControlBlockConfiguration)
                    {
                        return child as SequenceControlBlockConfiguration;
                    }
                }

                // for compatibility only - should normally no be called
                SequenceControlBlockConfiguration sequenceControlBlockConfiguration = new SequenceControlBlockConfiguration(this.documentIdServer);
                this.AddWithoutUndo(sequenceControlBlockConfiguration);
                return sequenceControlBlockConfiguration;
            }
        }

        /// <summary>
        /// Returns the profile generator configuration.
        /// </summary>
        public ProfileGeneratorConfiguration ProfileGeneratorConfiguration
        {
            get
            {
                // Found by type. If none exists, one is created and added without undo.
                foreach (IParamObject child in this.ChildList)
                {
                    if (child is ProfileGeneratorConfiguration)
                    {
                        return child as ProfileGeneratorConfiguration;
                    }
                }

                // for compatibility only - should normally no be called
                ProfileGeneratorConfiguration profileGeneratorConfiguration = new ProfileGeneratorConfiguration(this.documentIdServer);
                this.AddWithoutUndo(profileGeneratorConfiguration);
                return profileGeneratorConfiguration;
            }
        }

        #endregion
    }
}
