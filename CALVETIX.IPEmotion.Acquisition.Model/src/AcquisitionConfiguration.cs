/*
 * Keeps the root node of an acquisition setup: it owns the fixed-order child sections (hardware,
 * system, calculation, variable, storage, monitoring, analysis, plus optional control, measure
 * point and traffic simulation) and creates several of them on first access when they are missing.
 * Global channels enter through SetVariable, which fills an ID-to-channel map and a formula
 * workspace; the lookups, the duplicate-name check and formula reparsing all read that shared
 * state. Change notifications are batched by a nesting counter whose outermost Suspend/Resume pair
 * also opens and closes an undo record, so these calls must stay balanced. Hardware lifecycle
 * steps and measure point imports fan out to every MalConfiguration under HardwareConfiguration,
 * and some steps stop early when a shared cancel handle is signalled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using System.Text;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Root acquisition node. Loading calls InitAfterLoad, which patches older versions and
    /// restores the section order through Resort. Runtime steps are passed through to the hardware
    /// sections in their enumeration order.
    /// </summary>
    public class AcquisitionConfiguration : AcquisitionNode
    {
        /// <summary>
        /// Published version stamps. InitAfterLoad does not compare against these constants; it
        /// uses its own literal thresholds on the loaded Version.
        /// </summary>
        public const int ModelVersion = 393728;
        public const int MalNodeVersion = 196608;

        /// <summary>
        /// Returned as the live list through BrokenNodeLinkList, so callers add to and clear this
        /// same instance.
        /// </summary>
        private List<BrokenNodeLink> brokenNodeLinkList = new List<BrokenNodeLink>();
        /// <summary>
        /// Formulas registered through AddExternalFormula; each one gets this configuration as its
        /// Parent while it is listed here.
        /// </summary>
        private List<ChannelFormula> externalFormulaList = new List<ChannelFormula>();
        /// <summary>
        /// Formulas whose variables could not be resolved yet; SetVariable reparses every entry
        /// each time a global channel is registered.
        /// </summary>
        private List<ChannelFormula> invalidVariableFormulaList = new List<ChannelFormula>();

        /// <summary>
        /// Dirty flag. FireConfigurationChange only ORs it on, so only the Modified setter clears
        /// it.
        /// </summary>
        private bool modified;
        /// <summary>
        /// One event-args instance reused for all notifications; it gathers changes while
        /// notifications are suspended and is cleared after they are delivered.
        /// </summary>
        private readonly AcquisitionConfigurationChangedEventArgs configurationChangedEventArgs;
        /// <summary>
        /// Nesting depth of suspended notifications; zero means changes are raised at once.
        /// </summary>
        private int configurationChangedEventsSuspendedCounter;
        private IAcquisitionWorkspace acquisitionWorkspace;
        private UndoManager undoManager;
        /// <summary>
        /// Global channels by ID. Only SetVariable adds entries, and it keeps the first channel
        /// registered for a given ID.
        /// </summary>
        private readonly Dictionary<int, Channel> channelIdMap;
        /// <summary>
        /// Channels waiting to be deactivated, each stored as both key and value; null while
        /// nothing is pending and reset to null once the pending channels are processed.
        /// </summary>
        private Dictionary<Channel, Channel> channelDeactivationMap;
        private AcquisitionMode acquisitionMode;
        private readonly FormulaWorkspace formulaWorkspace;
        /// <summary>
        /// Static and shared by every instance; the Factory getter builds it once on first access.
        /// </summary>
        static IPEmotionFactory factory;
        /// <summary>
        /// The last cancel handle handed in; it is polled with a zero timeout and never waited on.
        /// </summary>
        private EventWaitHandle cancelOperationHandle;
        /// <summary>
        /// Text returned by GetCurrentOperation; set through SetCurrentOperation and emptied at the
        /// start of init, check and exit steps.
        /// </summary>
        private string currentOperation;
        /// <summary>
        /// Placeholder CAN export nodes for interface indexes 1 and 2; each is created on first use
        /// in GetAppExportData and the same instance is returned afterwards.
        /// </summary>
        private MalNodeCanDb canDbNode1;
        private MalNodeCanDb canDbNode2;

        /// <summary>
        /// A new configuration starts with RtInitNeeded set and an empty ID map and formula
        /// workspace; none of the child sections exist until Initialize runs or loading fills them.
        /// </summary>
        public AcquisitionConfiguration()
        {
            RtInitNeeded = true;
            configurationChangedEventArgs = new AcquisitionConfigurationChangedEventArgs();
            configurationChangedEventsSuspendedCounter = 0;
            channelIdMap = new Dictionary<int, Channel>();
            formulaWorkspace = new FormulaWorkspace();
        }

        /// <summary>
        /// Empties the formula workspace when the garbage collector finalizes this object. It runs
        /// on the finalizer thread at an unpredictable time.
        /// </summary>
        ~AcquisitionConfiguration()
        {
            formulaWorkspace.Clear();
        }

        /// <summary>
        /// Method to get source configuration hardware paste in configuration hardware
        /// </summary>
        /// <param name="sourceNode"></param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Only another AcquisitionConfiguration can be pasted; any other source node is
            // ignored without an error.
            var sourceConfiguration = sourceNode as AcquisitionConfiguration;
            if (sourceConfiguration == null)
                return;

            // Only the hardware section of the source is pasted; the calculation, storage and
            // other sections of the source are not copied.
            HardwareConfiguration.EditPaste(sourceConfiguration.HardwareConfiguration, insertIndex);
        }

        /// <summary>
        /// The format version of the loaded data; InitAfterLoad reads it to choose which
        /// compatibility patches to apply.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Built lazily on first access. Each prefix registers a namespace whose part is dropped
        /// when a stored type name is mapped back to a type. The getter also copies the reference
        /// separator settings into static AcquisitionNode fields, so those fields are set only
        /// after Factory has been read at least once.
        /// </summary>
        public static IPEmotionFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new IPEmotionFactory();

                    // add prefixes
                    // prefix means any name string part which will be discarded during the translation from name to type
                    var assemblyPrefix = new AcquisitionNodeCreator(null, null).GetType();
                    // no suffix and workspace configuration is no prefix
                    factory.AddPrefix(string.Empty, assemblyPrefix.Assembly);
                    // all acquisition classes (nodes) have the same prefix in their namespace (CALVETIX.IPEmotion.Acquisition.Model), but have an unique type
                    factory.AddPrefix(assemblyPrefix.Namespace, assemblyPrefix.Assembly);

                    assemblyPrefix = typeof(DataType);
                    // type prefix for shared global types
                    factory.AddPrefix(assemblyPrefix.Namespace, assemblyPrefix.Assembly);

                    assemblyPrefix = typeof(ConfigurationStatusInfo);
                    // type prefix for shared global types
                    factory.AddPrefix(assemblyPrefix.Namespace, assemblyPrefix.Assembly);

                    assemblyPrefix = typeof(ParamObjectList);
                    // type prefix for shared global types
                    factory.AddPrefix(assemblyPrefix.Namespace, assemblyPrefix.Assembly);

                    // These three settings are copied once, together with the factory setup; later
                    // changes to Settings are not picked up here.
                    AcquisitionNode.referencePartSeparator = Settings.ReferenceSeparator;
                    AcquisitionNode.referencePartStartIndex = Settings.ReferenceStartIndex;
                    AcquisitionNode.referencePartEndIndex = Settings.ReferenceEndIndex;

                }

                return factory;
            }
        }

        /// <summary>
        /// Must be called before SensorDatabase or TedsParser are read, because they dereference
        /// the workspace. With a null manager, Suspend, Resume and Reset simply skip undo
        /// recording.
        /// </summary>
        public void SetWorkspaceData(IAcquisitionWorkspace workspace, UndoManager manager)
        {
            acquisitionWorkspace = workspace;
            undoManager = manager;
        }

        // initial fill-up of a new configuration
        public void Initialize()
        {
            // Sections are added in the same order that Resort enforces, hardware at 0 through
            // analysis at 6. Control, measure point and traffic simulation are left out here.
            AddWithoutUndo(new HardwareConfiguration());
            AddWithoutUndo(new SystemConfiguration());
            var calcConfiguration = new CalculationConfiguration();
            // The calculation and monitoring sections run their own Initialize before they are
            // attached; the other sections are attached as constructed.
            calcConfiguration.Initialize();
            AddWithoutUndo(calcConfiguration);
            AddWithoutUndo(new VariableConfiguration());
            AddWithoutUndo(new StorageConfiguration());
            var monitoringConfiguration = new MonitoringConfiguration();
            monitoringConfiguration.Initialize();
            AddWithoutUndo(monitoringConfiguration);
            AddWithoutUndo(new AnalysisConfiguration());
        }

        /// <summary>
        /// Data at or above the first threshold needs no patching. For older data the steps run
        /// from newest to oldest: add traffic simulation, re-adapt sensor references,
        /// PatchAfterLoad, then create missing sections and set linked names. For example, Version
        /// 200000 passes below 262400, so traffic simulation is added if the MessageTrace license
        /// flag is set; it is not below 196864 or 131072, so only PatchAfterLoad runs after that.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();

            if (Version >= 393472)
                return;

            // Traffic
            if (Version < 262400)
            {
                // Traffic/Trace
                if ((IPEmotionLicense.MessageTrace))
                    AddTrafficSimulationConfiguration();
            }

            // sensor filter
            if (Version < 196864)
            {
                // A recursive search of the hardware tree. Only channels with a template have
                // their reference rebuilt from their current name.
                IParamObjectList paramObjectList = HardwareConfiguration.GetChildListWithType(typeof(Channel), true);
                foreach (Channel channel in paramObjectList)
                {
                    if (channel.MalTemplate != null)
                        channel.AdaptReference(channel.Name);
                }
            }

            // Runs for every version below the first threshold, after the traffic and sensor steps
            // and before the section repairs below.
            PatchAfterLoad(Version);

            // limits / fft / fgen / pid: set linked channel names
            if (Version < 131072)
            {
                VariableConfiguration variableConfiguration =
                    GetChildWithType(typeof(VariableConfiguration)) as VariableConfiguration;
                // Missing sections are created with the document ID server and appended, so Resort
                // can then find all of them and move them into place.
                if (variableConfiguration == null)
                {
                    variableConfiguration = new VariableConfiguration(documentIdServer);
                    AddWithoutUndo(variableConfiguration);
                }

                MonitoringConfiguration monitoringConfiguration =
                    GetChildWithType(typeof(MonitoringConfiguration)) as MonitoringConfiguration;
                if (monitoringConfiguration == null)
                {
                    monitoringConfiguration = new MonitoringConfiguration(documentIdServer);
                    AddWithoutUndo(monitoringConfiguration);
                }

                AnalysisConfiguration analysisConfiguration =
                    GetChildWithType(typeof(AnalysisConfiguration)) as AnalysisConfiguration;
                if (analysisConfiguration == null)
                {
                    analysisConfiguration = new AnalysisConfiguration(documentIdServer);
                    AddWithoutUndo(analysisConfiguration);
                }
                // Resort runs before linked names are set, so the section getters used below find
                // the existing children and do not create more of them.
                Resort();

                foreach (Limit limit in MonitoringConfiguration.LimitConfiguration)
                {
                    limit.SetLinkedChannelNames();
                }
                foreach (Fft fft in AnalysisConfiguration.FftConfiguration)
                {
                    fft.SetLinkedChannelNames();
                }

                // The getter returns null unless a control section exists or the Control license
                // flag lets it create one; that null case skips function generators and PID
                // controllers.
                if (ControlConfiguration != null)
                {
                    foreach (FunctionGenerator fgen in ControlConfiguration.FunctionGeneratorConfiguration)
                    {
                        fgen.SetLinkedChannelNames();
                    }
                    foreach (PidController pid in ControlConfiguration.PidControllerConfiguration)
                    {
                        pid.SetLinkedChannelNames();
                    }
                }
            }
        }

        /// <summary>
        /// Enforces the child order hardware 0, system 1, calculation 2, variable 3, storage 4,
        /// monitoring 5, analysis 6, control 7 and measure point 8. The else-if chain stops at the
        /// first position that differs and traces only that one. For example, a list with storage
        /// before variable fails at the variable check, because its index is 4 instead of 3, and
        /// the whole list is rebuilt.
        /// </summary>
        private void Resort()
        {
            // check for correct structure
            bool resort = false;
            // All sections are looked up before anything is cleared, because after
            // childList.Clear() they could no longer be found.
            IParamObject hardwareConfigurationNew = GetChildWithType(typeof(HardwareConfiguration));
            IParamObject systemConfiguration = GetChildWithType(typeof(SystemConfiguration));
            IParamObject calculationConfiguration = GetChildWithType(typeof(CalculationConfiguration));
            IParamObject variableConfiguration = GetChildWithType(typeof(VariableConfiguration));
            IParamObject storageConfiguration = GetChildWithType(typeof(StorageConfiguration));
            IParamObject monitoringConfiguration = GetChildWithType(typeof(MonitoringConfiguration));
            IParamObject analysisConfiguration = GetChildWithType(typeof(AnalysisConfiguration));
            IParamObject controlConfiguration = GetChildWithType(typeof(ControlConfiguration));
            IParamObject measurePointConfiguration = GetChildWithType(typeof(MeasurePointConfiguration));
            if (childList.IndexOf(hardwareConfigurationNew) != 0)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: HardwareConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(systemConfiguration) != 1)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: systemConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(calculationConfiguration) != 2)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: CalculationConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(variableConfiguration) != 3)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: VariableConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(storageConfiguration) != 4)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: StorageConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(monitoringConfiguration) != 5)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: MonitoringConfiguration");
                resort = true;
            }
            else if (childList.IndexOf(analysisConfiguration) != 6)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: AnalysisConfiguration");
                resort = true;
            }
            else if (measurePointConfiguration != null && childList.IndexOf(measurePointConfiguration) != 8)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "AcquisitonConfiguration resort: MeasurePointConfiguration");
                resort = true;
            }
            else if (controlConfiguration != null)
            {
                if (childList.IndexOf(controlConfiguration) != 7)
                {
                    // A control section that is out of place marks the top level for rebuilding,
                    // but its children are still checked in the same pass.
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort: ControlConfiguration");
                    resort = true;
                }

                IParamObject fGenConfiguration = (controlConfiguration).GetChildWithType(typeof(FunctionGeneratorConfiguration));
                IParamObject pidConfiguration = (controlConfiguration).GetChildWithType(typeof(PidControllerConfiguration));
                IParamObject routerConfiguration = (controlConfiguration).GetChildWithType(typeof(RouterConfiguration));
                IParamObject sequenceConfiguration = (controlConfiguration).GetChildWithType(typeof(SequenceControlConfiguration));
                IParamObject sequenceBlockConfiguration = (controlConfiguration).GetChildWithType(typeof(SequenceControlBlockConfiguration));
                IParamObject profileGeneratorConfiguration = (controlConfiguration).GetChildWithType(typeof(ProfileGeneratorConfiguration));
                bool resortControlConfig = false;
                // Inside this branch the ControlConfiguration property returns the same child as
                // the local variable, because the getter returns the first match and one exists.
                if (ControlConfiguration.ChildList.IndexOf(fGenConfiguration) != 0)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: FgenConfiguration");
                    resortControlConfig = true;
                }
                else if (ControlConfiguration.ChildList.IndexOf(pidConfiguration) != 1)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: PidConfiguration");
                    resortControlConfig = true;
                }
                else if (ControlConfiguration.ChildList.IndexOf(routerConfiguration) != 2)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: RouterConfiguration");
                    resortControlConfig = true;
                }
                else if (ControlConfiguration.ChildList.IndexOf(sequenceConfiguration) != 3)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: sequenceConfiguration");
                    resortControlConfig = true;
                }
                else if (ControlConfiguration.ChildList.IndexOf(sequenceBlockConfiguration) != 4)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: SequenceBlockConfiguration");
                    resortControlConfig = true;
                }
                else if (ControlConfiguration.ChildList.IndexOf(profileGeneratorConfiguration) != 5)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitonConfiguration resort control: ProfileGeneratorConfiguration");
                    resortControlConfig = true;
                }
                // The control children are rebuilt independently of the top-level flag, in the
                // order function generator, PID, router, sequence, sequence block, profile
                // generator.
                if (resortControlConfig)
                {
                    ControlConfiguration.ChildList.Clear();
                    ControlConfiguration.ChildList.Add(fGenConfiguration);
                    ControlConfiguration.ChildList.Add(pidConfiguration);
                    ControlConfiguration.ChildList.Add(routerConfiguration);
                    ControlConfiguration.ChildList.Add(sequenceConfiguration);
                    ControlConfiguration.ChildList.Add(sequenceBlockConfiguration);
                    ControlConfiguration.ChildList.Add(profileGeneratorConfiguration);
                }
            }
            // The top-level list is rebuilt only when one of the top-level checks failed.
            if (!resort)
                return;

            // resort
            childList.Clear();
            childList.Add(hardwareConfigurationNew);
            childList.Add(systemConfiguration);
            childList.Add(calculationConfiguration);
            childList.Add(variableConfiguration);
            childList.Add(storageConfiguration);
            childList.Add(monitoringConfiguration);
            childList.Add(analysisConfiguration);
            if (controlConfiguration != null)
            {
                childList.Add(controlConfiguration);
            }
            if (measurePointConfiguration != null)
            {
                childList.Add(measurePointConfiguration);
            }
        }

        /// <summary>
        /// Flattens two levels: each MalConfiguration under hardware, then each MalSystem it
        /// enumerates, in that order. A new list is returned on each call.
        /// </summary>
        public List<MalSystem> GetSystemList()
        {
            List<MalSystem> systemList = new List<MalSystem>();
            foreach (MalConfiguration conf in this.HardwareConfiguration)
            {
                foreach (MalSystem sys in conf)
                {
                    systemList.Add(sys);
                }
            }
            return systemList;
        }

        /// <summary>
        /// Method to get all names of valid systems in configuration hardware
        /// </summary>
        /// <returns></returns>
        public string GetSystemNames()
        {
            // Only valid systems are listed, each on its own line as configuration name, colon,
            // tab, system name and CRLF; for example "A:\tS1\r\n". The result is an empty string
            // when no system is valid.
            string systemNames = string.Empty;

            foreach (MalConfiguration configuration in HardwareConfiguration)
            {
                foreach (MalSystem malSystem in configuration)
                {
                    if (malSystem.Valid)
                    {
                        systemNames += configuration.Name;
                        systemNames += ":\t";
                        systemNames += malSystem.Name;
                        systemNames += "\r\n";
                    }
                }
            }
            return systemNames;
        }


        /// <summary>
        /// Set from outside; ProjectPropertyList reads its filtered parameters.
        /// </summary>
        public ProjectConfiguration ProjectConfiguration { get; set; }
        /// <summary>
        /// Null whenever no project configuration has been assigned.
        /// </summary>
        public IProjectPropertyList ProjectPropertyList
        {
            get
            {
                if (ProjectConfiguration != null)
                    return ProjectConfiguration.FilteredParameters;

                return null;
            }
        }
        #region access
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_CONFIGURATION; }
        }

        /// <summary>
        /// Builds a new list on each read by asking each section to append its global channels in a
        /// fixed order. Monitoring and system channels are not collected. Reading this can create
        /// the analysis, variable, control or traffic section, because those getters add missing
        /// children.
        /// </summary>
        public override IList GlobalChannelArray
        {
            get
            {
                ChannelList global = new ChannelList();
                HardwareConfiguration.GetGlobalChannels(global);
                CalculationConfiguration.GetGlobalChannels(global);
                VariableConfiguration.GetGlobalChannels(global);
                StorageConfiguration.GetGlobalChannels(global);
                AnalysisConfiguration.GetGlobalChannels(global);
                if (ControlConfiguration != null)
                {
                    ControlConfiguration.GetGlobalChannels(global);
                }
                if (TrafficSimulationConfiguration != null)
                {
                    TrafficSimulationConfiguration.GetGlobalChannels(global);
                }
                return global;
            }
        }

        /// <summary>
        /// The FFT spectra of the analysis section; the getter creates the analysis section if it
        /// is missing.
        /// </summary>
        public IList GlobalBlockChannelArray
        {
            get
            {
                return AnalysisConfiguration.FftConfiguration.SpectrumArray;
            }
        }

        /// <summary>
        /// Finds only channels registered through SetVariable, that is global ones, and returns
        /// null for any other ID.
        /// </summary>
        public Channel GetChannelById(int searchedId)
        {
            Channel searchedChannel;
            return channelIdMap.TryGetValue(searchedId, out searchedChannel) ? searchedChannel : null;
        }

        /// <summary>
        /// Gets the Channel with the matching Id and also matching Name
        /// </summary>
        /// <param name="searchedId">Search id</param>
        /// <param name="searchedName">Search channel name</param>
        /// <param name="searchedReference">optional search channel reference - match on reference is only needed for channels with no decided external format</param>
        /// <returns>Retrieved channel</returns>
        /// <remarks>
        /// This method tries to uniquely identify a channel according to id and name, 
        /// but ids not always are unique. Plan imports have no identification numbers, 
        /// and also it is possible to copy and paste channels between configurations. 
        /// Therefore, this method can only be used for a soft-matching that still needs 
        /// user resolution.
        /// In case of channels with undecided external format an additional reference 
        /// parameter can be passed for additional matching.
        /// </remarks>
        public Channel GetChannelByIdAndName(int searchedId, string searchedName, string searchedReference = null)
        {
            // Tries an exact ID-and-name hit first, then scans every registered channel by name. A
            // name match whose reference also matches, or any name match when no reference is
            // given, is returned at once. Otherwise the last name-only match seen is returned. For
            // example, with two channels named "T1" and references "R1" and "R2", a search for
            // "R3" returns whichever of the two the scan visits last.
            Channel secondSearchedChannel = null;
            Channel retVal = null;

            // The IDs 0 and -1 skip the direct lookup and go straight to the name scan. The
            // comparison is culture-sensitive and case-sensitive.
            if (searchedId != 0 && searchedId != -1 && channelIdMap.TryGetValue(searchedId, out retVal) && string.Compare(retVal.Name, searchedName) == 0)
                return retVal;

            retVal = null;
            // nodes
            if (!string.IsNullOrEmpty(searchedName))
            {
                var channelList = channelIdMap.Values;
                foreach (var channel in channelList)
                {
                    if (string.Compare(channel.Name, searchedName) == 0)
                    {
                        if (string.IsNullOrEmpty(searchedReference) || string.Compare(channel.Reference, searchedReference) == 0)
                            return channel;

                        secondSearchedChannel = channel;
                    }
                }
            }

            return secondSearchedChannel;
        }

        /// <summary>
        /// Filters GlobalChannelArray, so it has the same side effect of creating missing sections;
        /// the result is a new list of channels whose Output flag is set.
        /// </summary>
        public IList GetOutputChannelList()
        {
            IList outputChannelList = new List<Channel>();
            foreach (Channel channel in GlobalChannelArray)
            {
                if (channel.Output)
                    outputChannelList.Add(channel);
            }
            return outputChannelList;
        }

        /// <summary>
        /// True only while the channel is pending deactivation. It is false when nothing is pending
        /// or after ExecuteChannelDeactivation has run.
        /// </summary>
        public bool GetChannelDeactivation(Channel channel)
        {
            if (null == channelDeactivationMap)
                return false;

            return channelDeactivationMap.TryGetValue(channel, out channel);
        }

        /// <summary>
        /// A true argument marks the channel as pending deactivation and false withdraws it;
        /// repeated calls with the same value change nothing. The map is created on first use.
        /// </summary>
        public void SetChannelDeactivation(Channel channel, bool active)
        {
            if (null == channelDeactivationMap)
                channelDeactivationMap = new Dictionary<Channel, Channel>();

            if (active)
                channelDeactivationMap[channel] = channel;
            else
                channelDeactivationMap.Remove(channel);
        }

        /// <summary>
        /// Deactivates every pending channel and records a status message on it. If one channel
        /// throws, that channel gets a failure status and a trace entry, and the loop goes on with
        /// the rest. Clearing the map afterwards makes a second call do nothing.
        /// </summary>
        public void ExecuteChannelDeactivation()
        {
            if (null == this.channelDeactivationMap)
                return;

            foreach (Channel channel in channelDeactivationMap.Values)
            {
                try
                {
                    channel.Active = false;
                    channel.AddStatusInformation(Properties.Resources.DEACTIVATION);
                }
                catch (Exception e)
                {
                    channel.AddStatusInformation(Properties.Resources.DEACTIVATION_FAILED);
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "Chanel deactivation-{0}: {1}", channel.Name, e.ToString());
                }
            }
            this.channelDeactivationMap = null;
        }
        /// <summary>
        /// A linear search of all MalNodes under hardware, not of the channel map; it returns the
        /// first node with the ID, or null if none has it.
        /// </summary>
        public MalNode GetMalNodeById(int searchedId)
        {
            IParamObjectList list = this.HardwareConfiguration.GetChildListWithType(typeof(MalNode), true);
            foreach (IParamObject node in list)
            {
                if (node.ID == searchedId)
                {
                    return (MalNode)node;
                }
            }
            return null;
        }
        public List<BrokenNodeLink> BrokenNodeLinkList
        {
            get { return brokenNodeLinkList; }
        }
        public IAcquisitionWorkspace Workspace
        {
            get { return acquisitionWorkspace; }
        }
        /// <summary>
        /// Reads through the workspace set by SetWorkspaceData; before that call the workspace
        /// field is null.
        /// </summary>
        public ISensorDatabaseWithFavorites SensorDatabase
        {
            get { return acquisitionWorkspace.SensorDatabase; }
        }

        public ITedsParser TedsParser
        {
            get { return acquisitionWorkspace.TedsParser; }
        }
        /// <summary>
        /// The manager passed to SetWorkspaceData; it may be null.
        /// </summary>
        public override UndoManager UndoManager
        {
            get { return undoManager; }
        }
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }
        /// <summary>
        /// Starts true and is set again by any change carrying the RtInit action; only outside code
        /// clears it.
        /// </summary>
        public bool RtInitNeeded { get; set; }

        #endregion
        /// <summary>
        /// Ignores non-global channels. The ID map keeps the first channel registered for an ID, so
        /// a later channel with the same ID is not stored. Data types whose numeric value is above
        /// 10 are mapped but get no formula variable. Otherwise the channel becomes a variable with
        /// value 1.0, and every waiting formula is reparsed so it can resolve the new name.
        /// </summary>
        public void SetVariable(Channel channel)
        {
            if (!channel.IsGlobal)
                return;

            if (!channelIdMap.ContainsKey(channel.ID))
                channelIdMap.Add(channel.ID, channel);

            DataType dataType = channel.DataType;
            if ((int)dataType > 10)
                return;

            VariableDouble vd = new VariableDouble(channel.ID, channel.Name, channel.Reference, 1.0);
            vd.Description = channel.Comment;
            formulaWorkspace.SetVariableDouble(vd);

            int count = invalidVariableFormulaList.Count;
            // Iterating backwards keeps the loop valid if reparsing removes the current entry from
            // the list.
            for (int i = count - 1; i >= 0; --i)
            {
                ChannelFormula formula = invalidVariableFormulaList[i];
                formula.ReparseFormula();
            }
        }

        /// <summary>
        /// Deletes the formula variable only for data types at or below 10, identified by channel
        /// ID alone. It removes the map entry for the ID whether or not the channel is global.
        /// </summary>
        public void RemoveVariable(Channel channel)
        {
            DataType dataType = channel.DataType;
            if ((int)dataType <= 10)
            {
                VariableDouble vd = new VariableDouble(channel.ID, 1.0);
                formulaWorkspace.DeleteVariableDouble(vd);
            }
            if (channelIdMap.ContainsKey(channel.ID))
                channelIdMap.Remove(channel.ID);
        }

        /// <summary>
        /// Passes the text to the formula workspace; the integer result is the workspace's formula
        /// ID, and parse errors come back through errorDescription.
        /// </summary>
        public int ParseFormula(string formula, ref string errorDescription)
        {
            return formulaWorkspace.ParseFormula(formula, ref errorDescription);
        }

        /// <summary>
        /// The same as ParseFormula, but the workspace also reports how many variables the formula
        /// uses, their indexes, and whether the result is constant.
        /// </summary>
        public int ParseFormulaCheckConstant(string formula, ref string errorDescription,
            ref ushort variableCount, ref int variableIndexes, ref bool resultIsConstant)
        {
            int formulaId = formulaWorkspace.ParseFormulaCheckConstant(formula, ref errorDescription,
                ref variableCount, ref variableIndexes, ref resultIsConstant);
            return formulaId;
        }

        #region EventHandling
        #region EventHandlers
        /// <summary>
        /// Raised once, on the outermost SuspendConfigurationChange.
        /// </summary>
        public event AcquisitionConfigurationChangingEventHandler ConfigurationChanging;
        /// <summary>
        /// Raised on the outermost resume while the counter is still 1, so changes fired from its
        /// handlers are added to the same batch.
        /// </summary>
        public event AcquisitionConfigurationChangedEventHandler ConfigurationChangedPre;
        /// <summary>
        /// Raised either at once for an unsuspended change or once for the whole batch on the
        /// outermost resume.
        /// </summary>
        public event AcquisitionConfigurationChangedEventHandler ConfigurationChanged;
        #endregion
        #region EventCheck
        /// <summary>
        /// While suspended, the change is added to the pending args; otherwise the args are set to
        /// just this change and ConfigurationChanged fires at once. The Modified and RtInit flags
        /// are ORed in either way. For example, an action with the Modified bit and no RtInit bit
        /// sets Modified and leaves RtInitNeeded unchanged.
        /// </summary>
        public void FireConfigurationChange(AcquisitionNodeGroups group, ConfigurationActions action)
        {
            if (configurationChangedEventsSuspendedCounter > 0)
            {
                configurationChangedEventArgs.Add(group, action);
            }
            else
            {
                configurationChangedEventArgs.Set(group, action);
                if (null != ConfigurationChanged)
                    ConfigurationChanged(this, configurationChangedEventArgs);
            }

            // determine the behaviour of the configuration 
            modified |= ((action & ConfigurationActions.Modified) != ConfigurationActions.Nothing);
            RtInitNeeded |= ((action & ConfigurationActions.RtInit) != ConfigurationActions.Nothing);
        }

        /// <summary>
        /// Only the change from 0 to 1 raises ConfigurationChanging and starts undo recording. Two
        /// nested suspends therefore give one event and one StartRecord, and they need two resumes.
        /// </summary>
        public void SuspendConfigurationChange()
        {
            configurationChangedEventsSuspendedCounter++;
            if (configurationChangedEventsSuspendedCounter > 1) 
                return;

            if (null != ConfigurationChanging)
                ConfigurationChanging(this, null);

            if (undoManager != null)
                undoManager.StartRecord();
        }

        /// <summary>
        /// An unbalanced call (counter already 0) is reset and traced, and nothing is raised. Inner
        /// resumes only decrement. The outermost resume raises ChangedPre, then drops the counter
        /// to 0 before raising ConfigurationChanged, so changes fired from Changed handlers are
        /// raised at once instead of being batched.
        /// </summary>
        public void ResumeConfigurationChange()
        {
            if (configurationChangedEventsSuspendedCounter < 1)
            {
                configurationChangedEventsSuspendedCounter = 0;
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "ConfigurationChangedEventsSuspendedCounter < 0");
                return;
            }

            if (configurationChangedEventsSuspendedCounter > 1)
            {
                configurationChangedEventsSuspendedCounter--;
                return;
            }

            // (configurationChangedEventsSuspendedCounter == 1)
            if (null != ConfigurationChangedPre)
                ConfigurationChangedPre(this, configurationChangedEventArgs);

            configurationChangedEventsSuspendedCounter = 0;
            if (null != ConfigurationChanged)
                ConfigurationChanged(this, configurationChangedEventArgs);

            configurationChangedEventArgs.Clear();

            // The undo record opened by the outermost suspend is closed here, labelled with the
            // affected groups.
            if (undoManager != null)
                undoManager.StopRecord(configurationChangedEventArgs.AffectedGroups.ToString());
        }
        /// <summary>
        /// Increments the depth without raising ConfigurationChanging or starting an undo record;
        /// changes made meanwhile collect in the pending args.
        /// </summary>
        public void SuspendConfigurationChangeForUndo()
        {
            configurationChangedEventsSuspendedCounter++;
        }

        /// <summary>
        /// When the depth returns to 0, the collected changes are discarded without raising any
        /// event. Unlike ResumeConfigurationChange, this has no guard against going below zero.
        /// </summary>
        public void ResumeConfigurationChangeForUndo()
        {
            configurationChangedEventsSuspendedCounter--;
            if (configurationChangedEventsSuspendedCounter == 0)
            {
                configurationChangedEventArgs.Clear();
            }
        }

        /// <summary>
        /// Drops all nesting and pending changes without raising events, and closes any undo record
        /// with an empty description.
        /// </summary>
        public void ResetConfigurationChange()
        {
            configurationChangedEventsSuspendedCounter = 0;  // cancel pot. changes
            configurationChangedEventArgs.Clear();
            if (undoManager != null)
                undoManager.StopRecord(string.Empty);
        }
        #endregion
        /// <summary>
        /// Clears the setup tree selection in each section reached through the Configuration
        /// property. Hardware, system and measure point sections are not included, and control and
        /// traffic only when present.
        /// </summary>
        public void UnselectInAcquisitionTree()
        {
            Configuration.CalculationConfiguration.UnselectInSetupTree();
            Configuration.VariableConfiguration.UnselectInSetupTree();
            Configuration.StorageConfiguration.UnselectInSetupTree();
            Configuration.MonitoringConfiguration.UnselectInSetupTree();
            Configuration.AnalysisConfiguration.UnselectInSetupTree();
            if (Configuration.ControlConfiguration != null)
            {
                Configuration.ControlConfiguration.UnselectInSetupTree();
            }
            if (Configuration.TrafficSimulationConfiguration != null)
            {
                Configuration.TrafficSimulationConfiguration.UnselectInSetupTree();
            }
        }
        #endregion

        #region Hide and Notify
        /// <summary>
        /// True between Hide and Show. Hide holds a suspension level for that whole time, so
        /// changes made while hidden are batched.
        /// </summary>
        private bool hidden;

        /// <summary>
        /// The flag is cleared before resuming, so handlers of the batched notification already see
        /// Hidden as false.
        /// </summary>
        public void Show()
        {
            hidden = false;
            ResumeConfigurationChange();
        }

        /// <summary>
        /// Suspends first, so the ConfigurationChanging event is raised while Hidden is still
        /// false.
        /// </summary>
        public void Hide()
        {
            SuspendConfigurationChange();
            hidden = true;
        }

        public bool Hidden { get { return hidden; } }
        #endregion
        #region Initialization (Setup)

        /// <summary>
        /// Checks the direct children without creating anything, unlike the
        /// MeasurePointConfiguration getter, which builds and attaches a section when none exists.
        /// </summary>
        public bool HasMeasurePointConfiguration()
        {
            foreach (IParamObject obj in ChildList)     // loop through immediate child list
            {
                if (obj is MeasurePointConfiguration)     // and return true if found
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs for every hardware section and has no cancellation check.
        /// </summary>
        public void PreDetectHardware()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreDetectHardware();
            }
        }

        /// <summary>
        /// Only stores the handle; SetCurrentOperation later polls it.
        /// </summary>
        public void SetCancelOperationHandle(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
        }

        /// <summary>
        /// The handle is checked after each section's call, so the first section always runs. True
        /// means cancellation stopped the loop and later sections were skipped; false means every
        /// section ran, which includes the case of having none.
        /// </summary>
        public bool PostDetectHardware(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostDetectHardware();

                if (cancelOperationWaitHandle.WaitOne(0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// After the hardware loop, the control and traffic sections are pre-initialized when their
        /// license flags are set. That happens only when the loop was not cancelled, because
        /// cancellation returns early.
        /// </summary>
        public bool PreInitHardware(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
            currentOperation = string.Empty;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreInitHardware();

                if (cancelOperationWaitHandle.WaitOne(0))
                {
                    return true;
                }
            }
            if (IPEmotionLicense.InstrumentationAndControl)
            {
                ControlConfiguration.PreInitHardware();
            }
            if (IPEmotionLicense.MessageTrace)
            {
                TrafficSimulationConfiguration.PreInitHardware();
            }
            return false;
        }

        /// <summary>
        /// The same cancel-aware loop as PreInitHardware, but with no license-dependent follow-up
        /// step.
        /// </summary>
        public bool PostInitHardware(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
            currentOperation = string.Empty;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostInitHardware();

                if (cancelOperationWaitHandle.WaitOne(0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs for every hardware section with no cancellation check; PostResetHardware is the
        /// cancel-aware step.
        /// </summary>
        public void PreResetHardware()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreResetHardware();
            }
        }

        /// <summary>
        /// Stores the handle for SetCurrentOperation and stops after the first section whose call
        /// leaves it signalled.
        /// </summary>
        public bool PostResetHardware(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostResetHardware();

                if (cancelOperationWaitHandle.WaitOne(0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs for every hardware section with no cancellation check.
        /// </summary>
        public void PreSyncHardware()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreSyncHardware();
            }
        }

        /// <summary>
        /// The same cancel-aware pattern as the other Post steps; true means it stopped early.
        /// </summary>
        public bool PostSyncHardware(EventWaitHandle cancelOperationWaitHandle)
        {
            cancelOperationHandle = cancelOperationWaitHandle;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostSyncHardware();

                if (cancelOperationWaitHandle.WaitOne(0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Restores the section order, lets each hardware section check itself, then marks
        /// duplicate names among registered global channels. The first duplicate flags both
        /// channels and nulls the map entry, and later ones flag only themselves. For example,
        /// three channels named "X" are each flagged exactly once. Names are compared with the
        /// dictionary's default comparer, which is case-sensitive.
        /// </summary>
        public override void CheckConfiguration()
        {
            currentOperation = string.Empty;
            Resort();
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.CheckConfiguration();
            }

            Dictionary<string, Channel> nameMap = new Dictionary<string, Channel>();
            foreach (Channel channel in channelIdMap.Values)
            {
                if (nameMap.ContainsKey(channel.Name))
                {
                    Channel channel2 = nameMap[channel.Name];
                    if (null != channel2)
                    {
                        channel2.AddStatusInformation(Properties.Resources.DUPLICATE_NAME);
                        nameMap[channel.Name] = null;
                    }
                    channel.AddStatusInformation(Properties.Resources.DUPLICATE_NAME);
                    continue;
                }
                nameMap.Add(channel.Name, channel);
            }
        }

        /// <summary>
        /// Checks the configuration again, the plug-ins' checks included (a thread or timer callback:
        /// the state is not used).
        /// </summary>
        public void CheckConfigurationState(object state)
        {
            CheckConfiguration();
        }

        /// <summary>
        /// Clears the operation text and forwards the call to each hardware section.
        /// </summary>
        public void PreExitConfiguration()
        {
            currentOperation = string.Empty;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreExitConfiguration();
            }
        }

        /// <summary>
        /// Clears the operation text again and forwards the call to each hardware section.
        /// </summary>
        public void PostExitConfiguration()
        {
            currentOperation = string.Empty;
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostExitConfiguration();
            }
        }
        #endregion
        #region Run
        /// <summary>
        /// A plain pass-through to every hardware section; the start and stop steps do not check
        /// for cancellation.
        /// </summary>
        public void PreStartAcquisition()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreStartAcquisition();
            }
        }

        public void PostStartAcquisition()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostStartAcquisition();
            }
        }

        public void PreStopAcquisition()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PreStopAcquisition();
            }
        }

        public void PostStopAcquisition()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PostStopAcquisition();
            }
        }

        /// <summary>
        /// Calls only the configurations that appear as group keys, each with its own channels
        /// collected into a list.
        /// </summary>
        public void PreRunOffsetAdjust(IEnumerable<IGrouping<MalConfiguration, IMalChannelOffsetAdjustExtension>> groupedChannels)
        {
            foreach (var group in groupedChannels)
            {
                group.Key.PreRunOffsetAdjust(group.ToList());
            }
        }

        public void PostRunOffsetAdjust(IEnumerable<IGrouping<MalConfiguration, IMalChannelOffsetAdjustExtension>> groupedChannels)
        {
            foreach (var group in groupedChannels)
            {
                group.Key.PostRunOffsetAdjust(group.ToList());
            }
        }

        public void PreRunShuntCheck(IEnumerable<IGrouping<MalConfiguration, IMalNode>> groupedChannels)
        {
            foreach (var group in groupedChannels)
            {
                // The shunt check goes through the extension interface version 5 helper, which is
                // given the callback, the node list and the call name.
                group.Key.CallExtensionFunction<IMalConfigurationExtensionV5, List<IMalNode>>((x, y) => x.PreRunShuntCheck(y), group.ToList(), "PreRunShuntCheck");
            }
        }

        public void PostRunShuntCheck(IEnumerable<IGrouping<MalConfiguration, IMalNode>> groupedChannels)
        {
            foreach (var group in groupedChannels)
            {
                group.Key.CallExtensionFunction<IMalConfigurationExtensionV5, List<IMalNode>>((x, y) => x.PostRunShuntCheck(y), group.ToList(), "PostRunShuntCheck");
            }
        }
        #endregion
        #region Support Files
        /// <summary>
        /// Forwards the request to every hardware section in turn.
        /// </summary>
        public void PrepareSupportFile()
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                malconf.PrepareSupportFile();
            }
        }
        #endregion
        #region Licence
        /// <summary>
        /// Stops at the first hardware section that returns a non-empty string and returns it. Null
        /// means every section accepted the keys or there were no sections.
        /// </summary>
        public string AssignLicenseKeys(List<string> licenseKeyList)
        {
            foreach (MalConfiguration malconf in HardwareConfiguration)
            {
                string hw = malconf.AssignLicenseKeys(licenseKeyList);
                if (!string.IsNullOrEmpty(hw))
                    return hw; // not licensed
            }
            return null; // no component but still licensed
        }
        #endregion
        #region internal Workspace Calls
        /// <summary>
        /// Replaces the builder's content with the current operation text and returns 0. When no
        /// operation text is set, the builder is left untouched and the failure constant is
        /// returned.
        /// </summary>
        public uint GetCurrentOperation(StringBuilder message, ushort maxLength)
        {
            if (!string.IsNullOrEmpty(currentOperation))
            {
                message.Length = 0;
                message.Append(currentOperation);
                return 0;
            }
            return 0x80004005;
        }

        /// <summary>
        /// Records the progress text and reports cancellation. It returns true only when a handle
        /// has been stored and is signalled, and the zero timeout never blocks.
        /// </summary>
        public bool SetCurrentOperation(string message)
        {
            currentOperation = message;
            return (cancelOperationHandle != null && cancelOperationHandle.WaitOne(0));
        }
        #endregion
        #region MeasurePoint Logic

        /// <summary>
        /// builds an empty MeasurePointConfiguration based on the channelsdefinition
        /// </summary>
        /// <returns></returns>
        private MeasurePointConfiguration BuildMeasurePointConfiguration()
        {
            MeasurePointConfiguration result = new MeasurePointConfiguration();
            HardwareConfiguration config = HardwareConfiguration;
            if (config == null)
                return result;

            IList localChannelArray = config.LocalChannelArray;
            Dictionary<string, MeasurePointGroup> groupMap = new Dictionary<string, MeasurePointGroup>();
            MeasurePointGroup group;
            MeasurePoint point;
            foreach (Channel channel in localChannelArray)
            {
                if (!groupMap.TryGetValue(channel.MeasurePointGroup, out group))
                {
                    group = new MeasurePointGroup();
                    group.Name = channel.MeasurePointGroup;
                    if (groupMap.Count <= 0)
                        group.Selected = true;

                    groupMap.Add(channel.MeasurePointGroup, group);
                    point = new MeasurePoint();
                    point.Name = channel.MeasurePoint;
                    group.AddPoint(point);
                    result.AddGroup(group);
                }
                else
                {
                    point = group.FindPoint(channel.MeasurePoint);
                    if (point == null)
                    {
                        point = new MeasurePoint();
                        point.Name = channel.MeasurePoint;
                        group.AddPoint(point);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// update the configuration according to the plan import (create if necessary)
        /// </summary>
        /// <param name="import"></param>
        public void DoMeasurePointPlanImport(MeasurePointPlanImport import)
        {
            MeasurePointConfiguration mpc = MeasurePointConfiguration;

            foreach (MeasurePointImportSignal importSignal in import.MeasurePointPlanImportSignalList)
            {
                if (importSignal.SelectedTarget == null)
                    continue;

                MalTemplate channelTemplate = importSignal.SelectedTarget.ChannelTemplate;
                MeasurePointGroup group = mpc.FindGroup(importSignal.Group);
                Channel selectedChannel = null;

                if (group == null)
                {
                    // new group
                    group = new MeasurePointGroup();
                    group.Name = importSignal.Group;
                    group.Expanded = true;

                    // A group created into an empty configuration becomes the selected group.
                    if (mpc.MeasurePointGroupArray.Count <= 0)
                        group.Selected = true;

                    mpc.AddGroup(group);
                    MeasurePoint point = new MeasurePoint();
                    point.Name = importSignal.Point;
                    group.AddPoint(point);
                }
                else
                {
                    MeasurePoint point = group.FindPoint(importSignal.Point);
                    if (point == null)
                    {
                        // new point
                        point = new MeasurePoint();
                        point.Name = importSignal.Point;
                        group.AddPoint(point);
                    }
                    else
                    {
                        // get all channels of this point with the correct template and take a non-active one
                        List<Channel> matchingNotActiveList = point.GetChannels(channelTemplate);
                        foreach (Channel checkedChannel in matchingNotActiveList)
                        {
                            if (checkedChannel.Active)
                                continue;

                            selectedChannel = checkedChannel;
                            break;
                        }
                    }
                }

                if (selectedChannel == null)
                {
                    // walk selectd target MalTemplatPath
                    MalTemplate nodeTemplate = null, parentnodeTemplate = channelTemplate;
                    // Starts at index 1, with parentnodeTemplate trailing one step behind. When
                    // the loop ends, nodeTemplate holds the last template in the list.
                    for (int i = 1; i < importSignal.SelectedTarget.TemplateList.Count; i++)
                    {
                        nodeTemplate = importSignal.SelectedTarget.TemplateList[i];
                        IParamObjectList paramObjectList = HardwareConfiguration.GetChildListWithType(typeof(MalNode), true);
                        foreach (MalNode node in paramObjectList)
                        {
                            // Once a channel is found, the remaining nodes are skipped. The outer
                            // loop still advances parentnodeTemplate through the rest of the list.
                            if (selectedChannel != null)
                                break;

                            if (node.MalTemplate == nodeTemplate)
                            {
                                // we found a system which template is in the selected targetpath
                                // check for existing subsystem with type of the temp
                                var subsystemTemplate = node.MalTemplate.FindTemplateChild(parentnodeTemplate.TypeId);
                                // A positive result means another visible subsystem of this
                                // template can be added, so one is created and its first inactive
                                // channel with the channel template is taken.
                                if (node.CanAddVisibleSubSystem(subsystemTemplate) > 0)
                                {
                                    // subsystem with correct template missing, so we create it (trigger system new added code)
                                    MalNode foundNode = node.CreateSubSystem(parentnodeTemplate, -1, false, false);
                                    paramObjectList = foundNode.GetChildListWithType(typeof(Channel), true);
                                    foreach (Channel checkedChannel in paramObjectList)
                                    {
                                        if (checkedChannel.MalTemplate == channelTemplate && !checkedChannel.Active)
                                        {
                                            selectedChannel = checkedChannel;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        parentnodeTemplate = nodeTemplate;
                    }
                    if (selectedChannel == null)
                    {
                        // No existing node led to a channel, so a new system is added for the last
                        // template on the path. The loop then walks down through the target's
                        // child templates.
                        MalNode systemNode = HardwareConfiguration.AddSystem(nodeTemplate);
                        while ((parentnodeTemplate = importSignal.SelectedTarget.GetChildTemplate(nodeTemplate)) != null)
                        {
                            IParamObjectList paramObjectList = systemNode.GetChildListWithType(typeof(MalNode), true);
                            bool addNode = true;
                            foreach (MalNode checkedNode in paramObjectList)
                            {
                                // An existing child with the wanted template is entered instead of
                                // creating a duplicate; the walk ends only when that child is a
                                // channel, because the while condition yields no more templates.
                                if (checkedNode.MalTemplate == parentnodeTemplate)
                                {
                                    if (checkedNode is Channel)
                                        selectedChannel = checkedNode as Channel;
                                    systemNode = checkedNode;
                                    addNode = false;
                                    break;
                                }
                            }
                            if (addNode)
                            {
                                var subsystemTemplate = systemNode.MalTemplate.FindTemplateChild(parentnodeTemplate.TypeId);
                                // This path uses CanAddSubSystem rather than the visible variant;
                                // if no subsystem may be added, systemNode stays where it is.
                                if (systemNode.CanAddSubSystem(subsystemTemplate) > 0)
                                {
                                    systemNode = systemNode.CreateSubSystem(parentnodeTemplate, -1, false, false);
                                }
                                if (systemNode is Channel)
                                {
                                    selectedChannel = systemNode as Channel;
                                    break;
                                }
                            }
                            nodeTemplate = parentnodeTemplate;
                        }
                    }
                }

                // now selectedChannelhas either a value or is null
                if (selectedChannel != null)
                {
                    // The chosen channel takes its settings from the import signal.
                    selectedChannel.ConfigFromMeasurePointPlanSignal(importSignal);
                }
            }
        }

        /// <summary>
        /// update the configuration according to the plan import (create if necessary)
        /// </summary>
        /// <param name="import"></param>
        public void SyncronizeWithMeasurePointImport(MeasurePointImport import)
        {
            MeasurePointConfiguration mpc = MeasurePointConfiguration;

            foreach (MeasurePointImportSignal importSignal in import.SelectedSignalList)
            {
                if (importSignal.IsInConfiguration || importSignal.SelectedTarget == null)
                    continue;

                MalTemplate channelTemplate = importSignal.SelectedTarget.ChannelTemplate;
                MeasurePointGroup group = mpc.FindGroup(importSignal.Group);
                Channel selectedChannel = null;
                MeasurePoint point;

                if (group == null)
                {
                    // new group
                    group = new MeasurePointGroup();
                    group.Name = importSignal.Group;
                    group.Expanded = true;

                    // A group created into an empty configuration becomes the selected group.
                    if (mpc.MeasurePointGroupArray.Count <= 0)
                        group.Selected = true;

                    mpc.AddGroup(group);
                    point = new MeasurePoint();
                    point.Name = importSignal.Point;
                    group.AddPoint(point);
                }
                else
                {
                    point = group.FindPoint(importSignal.Point);
                    if (point == null)
                    {
                        // new point
                        point = new MeasurePoint();
                        point.Name = importSignal.Point;
                        group.AddPoint(point);
                    }
                    else
                    {
                        // get all channels of this point with the correct template and take a non-active one
                        List<Channel> matchingNotActiveList = point.GetChannels(channelTemplate);
                        foreach (Channel checkedChannel in matchingNotActiveList)
                        {
                            if (checkedChannel.Active)
                                continue;

                            selectedChannel = checkedChannel;
                            break;
                        }
                    }
                }

                if (selectedChannel == null)
                {
                    // walk selectd target MalTemplatPath
                    MalTemplate nodeTemplate = null, parentnodeTemplate = channelTemplate;
                    IParamObjectList paramObjectList;
                    for (int i = 1; i < importSignal.SelectedTarget.TemplateList.Count; i++)
                    {
                        nodeTemplate = importSignal.SelectedTarget.TemplateList[i];
                        paramObjectList = HardwareConfiguration.GetChildListWithType(typeof(MalNode), true);
                        foreach (MalNode node in paramObjectList)
                        {
                            if (selectedChannel != null)
                                break;

                            if (node.MalTemplate == nodeTemplate)
                            {
                                // we found a system which template is in the selected targetpath
                                // check for existing subsystem with type of the temp
                                var subsystemTemplate = node.MalTemplate.FindTemplateChild(parentnodeTemplate.TypeId);
                                if (node.CanAddVisibleSubSystem(subsystemTemplate) > 0)
                                {
                                    // subsystem with correct template missing, so we create it
                                    MalNode foundNode = node.CreateSubSystem(parentnodeTemplate, -1, false, false);
                                    paramObjectList = foundNode.GetChildListWithType(typeof(Channel), true);
                                    foreach (Channel checkedChannel in paramObjectList)
                                    {
                                        if (checkedChannel.MalTemplate == channelTemplate && !checkedChannel.Active)
                                        {
                                            // All matching inactive channels in the new subsystem
                                            // are assigned to this group and point, not only the
                                            // one returned.
                                            checkedChannel.MeasurePointGroup = group.Name;
                                            checkedChannel.MeasurePoint = point.Name;
                                            if (selectedChannel == null)
                                                selectedChannel = checkedChannel;           // return value
                                        }
                                    }
                                    // we could have found an already configured channel so we break out here
                                    if (selectedChannel != null)
                                        break;
                                }
                            }
                        }
                        parentnodeTemplate = nodeTemplate;
                    }
                    if (selectedChannel == null)
                    {
                        // we did not find the MalTemplatPath, so first add system
                        MalNode lastParent = HardwareConfiguration.AddSystem(nodeTemplate);
                        // Descends from the new system through the target's child templates,
                        // reusing existing children whose template matches.
                        while ((parentnodeTemplate = importSignal.SelectedTarget.GetChildTemplate(nodeTemplate)) != null)
                        {
                            paramObjectList = lastParent.GetChildListWithType(typeof(MalNode), true);
                            bool addNode = true;
                            foreach (MalNode checkedNode in paramObjectList)
                            {
                                if (checkedNode.MalTemplate == parentnodeTemplate)
                                {
                                    if (checkedNode is Channel)
                                        selectedChannel = checkedNode as Channel;
                                    lastParent = checkedNode;
                                    addNode = false;
                                    break;
                                }
                            }
                            if (addNode)
                            {
                                var subsystemTemplate = lastParent.MalTemplate.FindTemplateChild(parentnodeTemplate.TypeId);
                                if (lastParent.CanAddSubSystem(subsystemTemplate) > 0)
                                {
                                    // If no subsystem may be added, lastParent stays unchanged and
                                    // the scan below looks at its existing channels.
                                    lastParent = lastParent.CreateSubSystem(parentnodeTemplate, -1, false, false);
                                }
                                if (lastParent is Channel)
                                {
                                    selectedChannel = lastParent as Channel;
                                    break;
                                }
                                // After a non-channel subsystem is created, its channels are
                                // scanned the same way as above, and a match ends the descent.
                                paramObjectList = lastParent.GetChildListWithType(typeof(Channel), true);
                                foreach (Channel checkedChannel in paramObjectList)
                                {
                                    if (checkedChannel.MalTemplate == channelTemplate && !checkedChannel.Active)
                                    {
                                        checkedChannel.MeasurePointGroup = group.Name;
                                        checkedChannel.MeasurePoint = point.Name;
                                        if (selectedChannel == null)
                                            selectedChannel = checkedChannel;           // return value
                                    }
                                }
                                if (selectedChannel != null)
                                    break;
                            }
                            nodeTemplate = parentnodeTemplate;
                        }
                    }
                }

                // now selectedChannelhas either a value or is null
                if (selectedChannel != null)
                {
                    // The first channel found or created takes its settings from the import
                    // signal.
                    selectedChannel.ConfigFromMeasurePointPlanSignal(importSignal);
                }
            }
        }

        #endregion
        #region Monitoring (AcquisitionStatus)
        public AcquisitionMode AcquisitionMode
        {
            get { return acquisitionMode; }
            set { acquisitionMode = value; }
        }

        /// <summary>
        /// Any mode other than the undefined and off values counts as running.
        /// </summary>
        public bool IsAcquisitionRunning()
        {
            return (acquisitionMode != AcquisitionMode.ACQUISITION_MODE_UNDEFINED
                && acquisitionMode != AcquisitionMode.ACQUISITION_MODE_OFF);
        }
        #endregion
        #region Formulas
        /// <summary>
        /// The formula is parented to this configuration; adding the same formula twice lists it
        /// twice.
        /// </summary>
        public void AddExternalFormula(ChannelFormula formula)
        {
            formula.Parent = this;
            this.externalFormulaList.Add(formula);
        }

        /// <summary>
        /// Script recording is switched off while the formula text is emptied and the formula
        /// detached, so this clean-up is not recorded. The finally block restores the previous
        /// recorder state even if a step throws.
        /// </summary>
        public void RemoveExternalFormula(ChannelFormula formula)
        {
            bool log = CALVETIX.Shared.ScriptRecorder.RecorderActive;
            try
            {
                CALVETIX.Shared.ScriptRecorder.RecorderActive = false;
                formula.Formula = string.Empty;
                this.externalFormulaList.Remove(formula);
                formula.Parent = null;
            }
            finally
            {
                CALVETIX.Shared.ScriptRecorder.RecorderActive = log;
            }
        }

        /// <summary>
        /// SetVariable reparses these formulas; ReparseFormula may call the remove method below for
        /// an entry while SetVariable is still iterating.
        /// </summary>
        public void AddInvalidVariableFormula(ChannelFormula formula)
        {
            invalidVariableFormulaList.Add(formula);
        }

        /// <summary>
        /// Removes the first occurrence only and does nothing if the formula is not listed.
        /// </summary>
        public void RemoveInvalidVariableFormula(ChannelFormula formula)
        {
            invalidVariableFormulaList.Remove(formula);
        }
        #endregion

        /// <summary>
        /// Appends to nodeList without clearing it, and the result is true whenever the list is
        /// non-empty, including entries the caller put in before the call. For CAN, the candidates
        /// are CAN connectors, systems and channel link containers. A candidate is added once for
        /// each external format named "XMLCanDbExport" that has a non-empty ExportExecution.
        /// Interface index 1 or 2 also appends its cached placeholder node. For Ethernet, every
        /// XCP-on-Ethernet service that has a template is added.
        /// </summary>
        public bool GetAppExportData(List<MalNode> nodeList, bool appExportCan, int interfaceIndex)
        {
            if (appExportCan)
            {
                // Can Export App
                IParamObjectList exportCandidates = this.HardwareConfiguration.GetChildListWithType(typeof(MalConnectorCan), true);
                IParamObjectList systems = this.HardwareConfiguration.GetChildListWithType(typeof(MalSystem), true);
                exportCandidates.AddRange(systems);

                IParamObjectList channelLinkContainers = this.HardwareConfiguration.GetChildListWithType(typeof(MalChannelLinkContainer), true);
                exportCandidates.AddRange(channelLinkContainers);

                foreach (MalNode malNode in exportCandidates)
                {
                    if (malNode.MalTemplate != null)
                    {
                        if (malNode.MalTemplate.ExternalFormatMap != null)
                        {
                            foreach (MalExternalFormat format in malNode.MalTemplate.ExternalFormatMap.Values)
                            {
                                if (string.Compare(format.TypeName, "XMLCanDbExport") == 0 && !string.IsNullOrEmpty(format.ExportExecution))
                                {
                                    nodeList.Add(malNode);
                                }
                            }
                        }
                    }
                }

                // Add dummy node for separate can application ..
                MalNodeCanDb canDbNode = null;
                // Only indexes 1 and 2 get a placeholder node; any other index adds none.
                if (interfaceIndex == 1)
                {
                    if (this.canDbNode1 == null)
                    {
                        this.canDbNode1 = new MalNodeCanDb();
                    }
                    canDbNode = this.canDbNode1;
                }
                else if (interfaceIndex == 2)
                {
                    if (this.canDbNode2 == null)
                    {
                        this.canDbNode2 = new MalNodeCanDb();
                    }
                    canDbNode = this.canDbNode2;
                }

                if (canDbNode != null)
                {
                    nodeList.Add(canDbNode);
                }

                return nodeList.Count > 0;
            }
            else
            {
                // Ethernet Export App
                IParamObjectList xcpOnEthernetServices = this.HardwareConfiguration.GetChildListWithType(typeof(MalServiceXcpOnEthernet), true);
                foreach (MalServiceXcpOnEthernet malNode in xcpOnEthernetServices)
                {
                    if (malNode.MalTemplate != null)
                    {
                        nodeList.Add(malNode);
                    }
                }

                return nodeList.Count > 0;
            }
        }

        public IApplicationData ApplicationData { get; set; }

        /// <summary>
        /// Only InitAfterLoad calls this, for old data when the MessageTrace license flag is set.
        /// </summary>
        private void AddTrafficSimulationConfiguration()
        {
            TrafficSimulationConfiguration trafficSimulationConfiguration = new TrafficSimulationConfiguration(
                documentIdServer);
            this.AddWithoutUndo(trafficSimulationConfiguration);
        }

        /// <summary>
        /// This node has no known properties and reports null.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get { return null; }
        }


        /// <summary>
        /// Only VBScript has a path to this node; for any other script language the result is an
        /// empty string.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;
            ScriptLanguage lang = ScriptRecorder.Language;
            if (lang == ScriptLanguage.VBScript)
            {
                hier = "AcquisitionWorkspace.AcquisitionConfiguration";
            }
            return hier;
        }

        /// <summary>
        /// Produces no script code for any command on this node.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        #region Child Elements
        /// <summary>
        /// Never returns null. A missing hardware section is created, given an ID and appended, so
        /// reading this property can change the child list; Resort later moves the section to index
        /// 0.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for HardwareConfiguration
                {
                    if (obj is HardwareConfiguration)
                        return obj as HardwareConfiguration;
                }
                HardwareConfiguration hwConfig = new HardwareConfiguration();
                hwConfig.InitId(documentIdServer);
                AddWithoutUndo(hwConfig);
                return hwConfig;
            }
        }

        /// <summary>
        /// Reading this property attaches a new section built from the current channels when none
        /// exists; use HasMeasurePointConfiguration to test without creating one.
        /// </summary>
        public MeasurePointConfiguration MeasurePointConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)
                {
                    if (obj is MeasurePointConfiguration)
                        return obj as MeasurePointConfiguration;
                }
                MeasurePointConfiguration conf = BuildMeasurePointConfiguration();
                AddWithoutUndo(conf);
                return conf;
            }
        }

        /// <summary>
        /// Returns null when the section is missing and does not create one, as the calculation and
        /// storage getters also do.
        /// </summary>
        public SystemConfiguration SystemConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for SystemConfiguration
                {
                    if (obj is SystemConfiguration)
                        return obj as SystemConfiguration;
                }
                return null;
            }
        }

        public CalculationConfiguration CalculationConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for CalculationConfiguration
                {
                    if (obj is CalculationConfiguration)
                        return obj as CalculationConfiguration;
                }
                return null;
            }
        }

        /// <summary>
        /// A missing section is traced, created and appended, so this getter never returns null;
        /// the variable and monitoring getters behave the same way.
        /// </summary>
        public AnalysisConfiguration AnalysisConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for AnalysisConfiguration
                {
                    if (obj is AnalysisConfiguration)
                        return obj as AnalysisConfiguration;
                }
                // should only be needed in worksace compatibility mode
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitionConfiguration: AnalysisConfiguration missing");
                AnalysisConfiguration analysisConfiguration = new AnalysisConfiguration(documentIdServer);
                AddWithoutUndo(analysisConfiguration);
                return analysisConfiguration;
            }
        }

        public VariableConfiguration VariableConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for VariableConfiguration
                {
                    if (obj is VariableConfiguration)
                        return obj as VariableConfiguration;
                }
                // should only be needed in worksace compatibility mode
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitionConfiguration: VariableConfiguration missing");
                VariableConfiguration variableConfiguration = new VariableConfiguration(documentIdServer);
                AddWithoutUndo(variableConfiguration);
                return variableConfiguration;
            }
        }

        public StorageConfiguration StorageConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for StorageConfiguration
                {
                    if (obj is StorageConfiguration)
                        return obj as StorageConfiguration;
                }
                return null;
            }
        }

        public MonitoringConfiguration MonitoringConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for MonitoringConfiguration
                {
                    if (obj is MonitoringConfiguration)
                        return obj as MonitoringConfiguration;
                }
                // should only be needed in worksace compatibility mode
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "Patching:AcquisitionConfiguration: MonitoringConfiguration missing");
                MonitoringConfiguration monitoringConfiguration = new MonitoringConfiguration(documentIdServer);
                AddWithoutUndo(monitoringConfiguration);
                return monitoringConfiguration;
            }
        }

        /// <summary>
        /// Creates a missing control section only when the Control license flag is set; otherwise
        /// it returns null.
        /// </summary>
        public ControlConfiguration ControlConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for ControlConfiguration
                {
                    if (obj is ControlConfiguration)
                        return obj as ControlConfiguration;
                }
                if (IPEmotionLicense.Control)
                {
                    ControlConfiguration controlConfiguration = new ControlConfiguration(
                        documentIdServer);
                    AddWithoutUndo(controlConfiguration);
                    return controlConfiguration;
                }
                return null;
            }
        }

        /// <summary>
        /// Creates a missing traffic simulation section only when the MessageTrace license flag is
        /// set; otherwise it returns null.
        /// </summary>
        public TrafficSimulationConfiguration TrafficSimulationConfiguration
        {
            get
            {
                foreach (IParamObject obj in ChildList)     // lookup for TrafficSimulationConfiguration
                {
                    if (obj is TrafficSimulationConfiguration)
                        return obj as TrafficSimulationConfiguration;
                }
                if (IPEmotionLicense.MessageTrace)
                {
                    TrafficSimulationConfiguration trafficSimulationConfiguration = new
                        TrafficSimulationConfiguration(documentIdServer);
                    AddWithoutUndo(trafficSimulationConfiguration);
                    return trafficSimulationConfiguration;
                }
                return null;
            }
        }
        #endregion

        // as opposed to base.Valid recursive checking
        public bool IsFreeFromErrorsAndWarnings()
        {
            IParamObjectList paramObjectList = GetChildListWithType(typeof(AcquisitionNode), true);
            foreach (AcquisitionNode node in paramObjectList)
            {
                if (!node.ValidWithoutWarning)
                    return false;
            }
            return true;
        }
    }
}
