/*
 * A node in the acquisition tree that sets up a spectrum analysis of one numeric source channel.
 * Resolution, window function and description are kept as recordable values. The source channel is
 * linked by ID and stored name and is followed through its NodeChanged event. PrepareAcquisition
 * starts a background thread that raises DataPresent each time a named event is signalled, and
 * FinishAcquisition stops that thread and closes its handles, so the two are called in that order
 * for each run. Property setters, paste, undo and broken-link handling all end by sending
 * node-change notifications or rerunning SetStatusMessages, which rebuilds the warnings about the
 * source channel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// The child nodes in childList are exposed as SpectrumArray, and the Spectrum children among
    /// them are renamed when this node's Name changes.
    /// </summary>
    public class Fft : AcquisitionNode, IFft
    {
        #region members

        #region constants

        /// <summary>
        /// These keys name the stored values read by GetValue and written by SetOrAddValue or
        /// SetOrAddRecordableValue, and they double as keys in KnownProperties.
        /// </summary>
        public const string PARAMETER_RESOLUTION = "resolution";
        public const string PARAMETER_WINDOW = "window";
        public const string PARAMETER_CHANNEL_ID = "channelId";
        public const string PARAMETER_CHANNEL_NAME = "channelName";
        public const string PARAMETER_DESCRIPTION = "description";

        /// <summary>
        /// This is the lower bound used by CalculateMatchingResolution; any smaller request is
        /// raised to it.
        /// </summary>
        private const int minResolution = 64;
        #endregion

        #region thread

        /// <summary>
        /// Slot 0 holds the named data event and slot 1 the unnamed stop event. The index returned
        /// by WaitAny in DataReceiveThread selects between these two slots.
        /// </summary>
        private readonly EventWaitHandle[] dataReceiveThreadHandles = new EventWaitHandle[2];
        private Thread dataReceiveThread;
        #endregion

        #region events

        /// <summary>
        /// Raised on the receive thread, not on the thread that configured the node, and handlers
        /// receive null as the EventArgs.
        /// </summary>
        public event EventHandler DataPresent;
        #endregion

        #region enums

        /// <summary>
        /// The Window setter stores the numeric value of a member, so stored configurations depend
        /// on these explicit numbers.
        /// </summary>
        public enum WindowType
        {
            NoWindow = 0,
            Bartlett = 1,
            Blackmann = 2,
            Hamming = 3,
            Hanning = 4,
            BartlettHann = 5
        };
        #endregion

        #region list collections
        
        /// <summary>
        /// Offered choices are powers of two from 64 to 4096. CalculateMatchingResolution itself is
        /// not capped at 4096; for example, 10000 rounds to 8192.
        /// </summary>
        public static readonly List<int> ResolutionList = new List<int>
                             {
                                 64,
                                 128,
                                 256,
                                 512,
                                 1024,
                                 2048,
                                 4096
                             };

        /// <summary>
        /// The display texts are listed in a different order from the enum values. NoWindow comes
        /// from resources and BartlettHann carries a hyphen, so WindowString has to map
        /// Bartlett-Hann back before parsing.
        /// </summary>
        public static readonly List<string> WindowList = new List<string>
                             {
                                 WindowTypeToString(WindowType.NoWindow),
                                 WindowTypeToString(WindowType.Hanning),
                                 WindowTypeToString(WindowType.Hamming),
                                 WindowTypeToString(WindowType.Blackmann),
                                 WindowTypeToString(WindowType.Bartlett),
                                 WindowTypeToString(WindowType.BartlettHann)
                             };
        #endregion

        #endregion

        #region construction

        public Fft()
        {
        }

        public Fft(IDServer idServer) : base(idServer)
        {
        }
        #endregion

        #region overridden implementations

        /// <summary>
        /// Inactive nodes, or nodes whose configuration status is a warning or worse, skip the base
        /// initialisation entirely.
        /// </summary>
        public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
        {
            if (!Active || ConfigurationStatusType >= StatusType.STATUS_WARNING) return;
            base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
        }

        public void PrepareAcquisition()
        {
            if (!Active || ConfigurationStatusType >= StatusType.STATUS_WARNING) return;
            // Adding the process ID and the node ID gives each FFT node in each process its own
            // system-wide event name. Any code that opens the same name can signal this node.
            string channelSuffix = string.Format("Fft_{0}_{1}", Process.GetCurrentProcess().Id, id);
            // Manual reset keeps the event signalled until the receive thread resets it after
            // raising DataPresent.
            dataReceiveThreadHandles[0] = new EventWaitHandle(false, EventResetMode.ManualReset, "Event_" + channelSuffix);
            dataReceiveThreadHandles[1] = new EventWaitHandle(false, EventResetMode.ManualReset);
            // As a background thread it does not keep the process alive if FinishAcquisition is
            // never called.
            dataReceiveThread = new Thread(DataReceiveThread) { Name = "Acquisition.Model.Fft.DataReceiveThread", IsBackground = true, Priority = ThreadPriority.BelowNormal };
            dataReceiveThread.Start();
        }

        private void DataReceiveThread()
        {
            while (true)
            {
                // The wait has no timeout and returns the lowest signalled index. If data and stop
                // are both set, data is handled first; its reset then lets the next wait return
                // the stop index.
                switch (WaitHandle.WaitAny(dataReceiveThreadHandles))
                {
                    case 0:
                        // Handlers run before the Reset, so any Set that arrives while they run is
                        // cleared and merges into this single notification.
                        if (DataPresent != null) DataPresent(this, null);
                        dataReceiveThreadHandles[0].Reset();
                        continue;
                    case 1:
                        // On stop, the thread closes both handles itself and nulls the slots. This
                        // is why FinishAcquisition checks each slot for null before closing it.
                        if (dataReceiveThreadHandles[0] != null) dataReceiveThreadHandles[0].Close();
                        dataReceiveThreadHandles[0] = null;
                        if (dataReceiveThreadHandles[1] != null) dataReceiveThreadHandles[1].Close();
                        dataReceiveThreadHandles[1] = null;
                        return;
                }
                if (DataPresent != null) DataPresent(this, null);
            }
        }

        /// <summary>
        /// Does nothing unless the stop handle exists, which means PrepareAcquisition ran and the
        /// thread has not yet cleared its slots.
        /// </summary>
        public void FinishAcquisition()
        {
            if (dataReceiveThreadHandles[1] != null)
            {
                // A failed Set is only traced; the method still waits for the thread below.
                if (!dataReceiveThreadHandles[1].Set()) IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "ACQUISITION", "FFT handle not set");
                int delay = 0;
                // If the thread aborts before it clears its slots, the handles are closed and
                // the slots cleared once the thread has ended.
                while (dataReceiveThread.IsAlive)
                {
                    // The loop polls every 100 ms. The checks at 100 to 400 ms only wait; from 500
                    // ms on, Abort is issued on every pass until the thread is no longer alive.
                    Thread.Sleep(100);
                    delay += 100;
                    if (delay >= 500)
                    {
                        dataReceiveThread.Abort();
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "ACQUISITION", "FFT thread aborted");
                    }
                }
                dataReceiveThread = null;
                // Closes whichever handles the thread did not close itself, then clears every slot
                // so a later PrepareAcquisition starts fresh.
                for (int h = 0; h < dataReceiveThreadHandles.Length; h++)
                {
                    if (dataReceiveThreadHandles[h] != null) dataReceiveThreadHandles[h].Close();
                    dataReceiveThreadHandles[h] = null;
                }
            }
        }

        #endregion

        #region properties
        #region static helper methods

        /// <summary>
        /// NoWindow maps to localized resource text, BartlettHann to a hyphenated name and the
        /// others to their enum names. Any value not listed gives an empty string.
        /// </summary>
        private static string WindowTypeToString(WindowType type)
        {
            switch (type)
            {
                case WindowType.NoWindow:
                    return Resources.NO_WINDOW;
                case WindowType.Hanning:
                    return WindowType.Hanning.ToString();
                case WindowType.Hamming:
                    return WindowType.Hamming.ToString();
                case WindowType.Blackmann:
                    return WindowType.Blackmann.ToString();
                case WindowType.Bartlett:
                    return WindowType.Bartlett.ToString();
                case WindowType.BartlettHann:
                    return "Bartlett-Hann";
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region XML serialisable properties

        #region new serialisable
        /// <summary>
        /// Returns the child list itself, not a copy.
        /// </summary>
        public IList SpectrumArray { get { return childList; } }

        public string Description
        {
            get { return (string)GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set
            {
                if (value != Description)
                {
                    SetOrAddRecordableValue(PARAMETER_DESCRIPTION, value);
                    FireNodeChange(ConfigurationActions.Configured);
                }
            }
        }

        public int Resolution
        {
            // Defaults to 2048 when no value is stored. The setter compares the raw input but
            // stores the rounded one: setting 3000 while 2048 is stored still writes 2048 and
            // fires every notification.
            get { return (int)GetValue(PARAMETER_RESOLUTION, 2048); }
            set
            {
                if (value != Resolution)
                {
                    // The notifications and the status refresh follow the store because the
                    // refresh time shown to the user is derived from Resolution.
                    SetOrAddRecordableValue(PARAMETER_RESOLUTION, CalculateMatchingResolution(value));
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    FireNodeChange(ConfigurationActions.OnlineView);
                    SetStatusMessages();
                }
            }
        }

        public string ResolutionString
        {
            get { return Resolution.ToString(); }
            set
            {
                if (value != ResolutionString)
                {
                    try
                    {
                        // Non-numeric or overflowing text is rethrown as an ArgumentException with
                        // a resource message. A null string converts to 0, which Resolution then
                        // raises to 64.
                        Resolution = Convert.ToInt32(value);
                    }
                    catch
                    {
                        throw new ArgumentException(Resources.VALUE_NOT_AVAILABLE);
                    }
                }
            }
        }

        public WindowType Window
        {
            // The value is stored as an int and cast back to the enum here; NoWindow is used when
            // nothing is stored.
            get { return (WindowType)GetValue(PARAMETER_WINDOW, WindowType.NoWindow); }
            set
            {
                if (value != Window)
                {
                    SetOrAddRecordableValue(PARAMETER_WINDOW, (int)value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public string WindowString
        {
            get { return WindowTypeToString(Window); }
            set
            {
                if (value != WindowString)
                {
                    try
                    {
                        // workaround for formating of Bartlett-Hann
                        //
                        if (value.Equals(WindowTypeToString(WindowType.BartlettHann)))
                            value = WindowType.BartlettHann.ToString();

                        // Enum.Parse also accepts numeric text, so "3" selects Hamming.
                        // Unparseable text is traced at debug level and leaves Window unchanged,
                        // without raising an exception.
                        Window = (WindowType)Enum.Parse(typeof(WindowType), value);
                    }
                    catch (Exception ex)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Communication, "CONFIGURATION", "WindowString: {0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns NaN when no source channel is linked.
        /// </summary>
        public double SampleRate { get { if (Channel != null) return Channel.SampleRateValue; return double.NaN; } }

        public int ChannelId
        {
            // A value of 0 means no channel is linked.
            get { return (int)GetValue(PARAMETER_CHANNEL_ID, 0); }
            set
            {
                if (value != ChannelId)
                {
                    // Only a nonzero ID triggers a relink. Setting 0 leaves the cached channel
                    // field as it is, so callers that unlink clear that field themselves.
                    SetOrAddValue(PARAMETER_CHANNEL_ID, value);
                    if (value != 0) InitChannelById();
                }
                // These notifications and the status refresh run even when the value did not
                // change.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                FireNodeChange(ConfigurationActions.OnlineView);
                SetStatusMessages();
            }
        }

        public string ChannelName
        {
            get { return channel == null ? string.Empty : channel.Name; }
            set
            {
                if (value != ChannelName)
                {
                    bool channelFound = false;
                    int channelId = 0;
                    // The loop does not stop at the first hit, so the last numeric channel with a
                    // matching name decides the ID.
                    foreach (Channel currentChannel in Configuration.GlobalChannelArray)
                    {
                        if (currentChannel.Name == value && currentChannel.IsNumber())
                        {
                            channelFound = true;
                            channelId = currentChannel.ID;
                        }
                    }
                    // An empty name is allowed and means unlink; ChannelId then becomes 0.
                    if (!channelFound && value != string.Empty)
                    {
                        throw new ParameterValueInvalidException(Resources.EXCEPTION_CHANNEL_NOT_AVAILABLE);
                    }
                    // A nonzero ID goes through InitChannelById, which switches the subscription
                    // to the new channel.
                    ChannelId = channelId;
                    SetConfigurationStatusInfo(null);
                    // Setting ChannelId to 0 does not drop the cached channel, so here the event
                    // is unsubscribed and the stored name removed explicitly.
                    if (value == string.Empty)
                    {
                        if (channel != null) channel.NodeChanged -= OnChannelNodeChanged;
                        channel = null;
                        RemoveValue(PARAMETER_CHANNEL_NAME);
                    }
                    SetStatusMessages();
                }
            }
        }

        /// <summary>
        /// Keeps the source channel name stored next to its ID; EditPaste uses both to find the
        /// channel again.
        /// </summary>
        private string InternalChannelName
        {
            get { return (string)GetValue(PARAMETER_CHANNEL_NAME, string.Empty); }
            set { SetOrAddValue(PARAMETER_CHANNEL_NAME, value); }
        }
        #endregion
        #endregion XML serialisable properties

        #region non serialisable properties

        public string SampleRateString
        {
            get
            {
                if (Channel != null)
                {
                    return Channel.SampleRateString;
                }
                return string.Empty;
            }
        }

        public string RefreshTimeString
        {
            get
            {
                if (Channel == null)
                {
                    return string.Empty;
                }
                // Refresh time is Resolution divided by the sample rate. For example, 2048 points
                // at 1000 samples per second give 2.048 s. The field is read here after the
                // Channel getter has had a chance to relink it.
                double seconds = (1 / channel.SampleRateValue) * Resolution;
                ValueWithUnit refreshTime = new ValueWithUnit(seconds, PhysicalDimensionTypes.Time);
                return refreshTime.ToString();
            }
        }

        public Channel Channel
        {
            get
            {
                // Relinks lazily whenever the cache is empty, the ID is 0 or the name is empty.
                // The ChannelName check reads the same cached field.
                if (channel == null || ChannelId == 0 || string.IsNullOrEmpty(ChannelName))
                {
                    InitChannelById();
                }
                return channel;
            }
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (value == base.Name)
                {
                    return;
                }
                // The old name is captured before base.Name changes so that children still
                // carrying the old default names can be found.
                string oldParentName = base.Name;
                string newParentName = value;
                base.Name = value;
                GenerateChildNames(oldParentName, newParentName);
            }
        }
        #endregion

        #region non serialisable and transient properties
        private Channel channel;
        #endregion

        #region KnownProperties
        /// <summary>
        /// These fields are static, so one table is built on first access and shared by every
        /// instance.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        /// <summary>
        /// Maps each stored parameter key to a property name; the channel ID key maps to an empty
        /// string.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "Name");
                    commands.Add(Fft.PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");
                    commands.Add(Fft.PARAMETER_RESOLUTION, "Resolution");
                    commands.Add(Fft.PARAMETER_WINDOW, "Windowfunction");
                    commands.Add(Fft.PARAMETER_CHANNEL_ID, "");
                    commands.Add(Fft.PARAMETER_CHANNEL_NAME, "ChannelName");
                    commandListInited = true;
                }
                return commands;
            }
        }
        #endregion

        #endregion

        #region methods
        #region IMacroRecording Member

        /// <summary>
        /// Only VBScript recording produces a path. For a parent path P and child index 2 the
        /// result is P.Ffts.Item(2); other languages, a missing parent or an empty parent path give
        /// an empty string.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;
            IParamObject parentObject = base.Parent;
            if (parentObject != null)
            {
                int childIndex = parentObject.GetChildIndex(this);

                ScriptLanguage rec = ScriptRecorder.Language;

                if (rec == ScriptLanguage.VBScript)
                {
                    hier = ((IMacroRecording)parentObject).HierarchieToScriptCode();
                    if (hier.Length > 0)
                    {
                        hier = hier + ".Ffts.Item(" + childIndex + ")";
                    }
                }
            }
            return hier;
        }

        /// <summary>
        /// No command of this node is turned into script code.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Returns -1 without a configuration. Otherwise it deselects the rest of the acquisition
        /// tree first, so that only this node is selected, and returns 2.
        /// </summary>
        public override int SelectNode()
        {
            if (Configuration == null) return -1;
            Configuration.UnselectInAcquisitionTree();
            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return 2;
        }

        /// <summary>
        /// Fills a list with ChannelCrossReference.<br/></summary>
        /// <param name="channelCrossReferenceList">Filled ChannelCrossReference.<br/>
        /// </param>
        /// <returns>
        /// void
        /// </returns>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            // Adds one FFT input reference to each entry whose source channel is this node's
            // channel. Reading Channel here may relink the channel.
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {
                if (Channel == channelCrossReference.SourceChannel)
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Resources.FFT;
                    crossReference.Task = Resources.INPUT;
                    channelCrossReference.AddCrossReference(crossReference);
                }
            }
            base.BuildChannelCrossReference(channelCrossReferenceList);
        }

        #region initialization methods

        /// <summary>
        /// After loading, the channel is resolved from the stored ID before the status is computed,
        /// because the status checks depend on the linked channel.
        /// </summary>
        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            InitChannelById();
            SetStatusMessages();
        }

        /// <summary>
        /// Liefert die Nodegruppe der Node.
        /// </summary>
        /// <returns>Nodegruppe der node.</returns>
        public override GroupType GetGroup() { return GroupType.Fft; }

        /// <summary>
        /// Initialises the channel of the fft.
        /// </summary>
        public void InitChannelById()
        {
            Channel newChannel = null;
            if (Configuration != null)
            {
                // The link only changes when the ID resolves to a different channel; an unknown ID
                // keeps whatever channel was cached before.
                newChannel = Configuration.GetChannelById(ChannelId);
                if (newChannel != null && channel != newChannel)
                {
                    try
                    {
                        // Changes are suspended while the link is swapped, and the finally block
                        // resumes them even if the swap throws.
                        Configuration.SuspendConfigurationChange();
                        if (channel != null)
                        {
                            // Unsubscribing first means the handler stops receiving events from
                            // the channel being replaced.
                            channel.NodeChanged -= OnChannelNodeChanged;
                        }
                        channel = newChannel;
                        // SetOrAddValue is used here so the ID is stored without going back
                        // through the ChannelId setter, which would call this method again.
                        SetOrAddValue(PARAMETER_CHANNEL_ID, channel.ID);
                        channel.NodeChanged += OnChannelNodeChanged;
                        InternalChannelName = channel.Name;
                        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    }
                    finally
                    {
                        Configuration.ResumeConfigurationChange();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the linked channel's current name into the stored name; nothing happens without a
        /// link.
        /// </summary>
        public void SetLinkedChannelNames()
        {
            if (channel != null)
            {
                InternalChannelName = channel.Name;
            }
        }
        #endregion

        #region status informations

        /// <summary>
        /// Prüft Fft auf Plausibilität 
        /// </summary>
        public void SetStatusMessages()
        {
            // Status is cleared and rebuilt from scratch. A missing source channel gives a single
            // warning and ends the checks.
            SetConfigurationStatusInfo(null);
            if (ChannelName == string.Empty)
            {
                SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Resources.FFT_NO_SOURCECHANNEL, this));
                return;
            }

            if (Channel != null)
            {
                // A warning is added if the channel is inactive, or if its parent acquisition node
                // is inactive. The invalid warning below can be added as well.
                if (!Channel.Active || (Channel.Parent is AcquisitionNode && !((AcquisitionNode)Channel.Parent).Active))
                {
                    AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, string.Format(Resources.SOURCE_CHANNEL_INACTIVE, Channel.Name), this));
                }

                // The invalid warning is the last check; the method returns right after adding it.
                if (!Channel.ValidWithoutWarning || (Channel.Parent is AcquisitionNode && !((AcquisitionNode)Channel.Parent).ValidWithoutWarning))
                {
                    AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, string.Format(Resources.SOURCE_CHANNEL_INVALID, Channel.Name), this));
                    return;
                }
            }
            else if (new ValueWithUnit(RefreshTimeString, PhysicalDimensionTypes.Time).Value > 10)
            {
                SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_INFORMATION, Name, Resources.FFT_LONG_REFRESH_TIME, this));
            }
        }

        public override bool ValidWithoutWarning
        {
            get
            {
                // An OK status counts as valid directly; any other status is left to the base
                // rule.
                if (StatusConsiderActive == StatusType.STATUS_OK)
                {
                    return true;
                }
                return base.ValidWithoutWarning;
            }
        }
        #endregion

        #region editing methods

        /// <summary>
        /// Remember Linked Channels and Set them to null after paste operation.
        /// Restores the temporary memorized linked channels after pasting.
        /// </summary>
        /// <param name="sourceNode">Source Node to paste</param>
        /// <param name="insertIndex">insert Index for pasting node or -1 if not known</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // After the base paste, a copy with no linked channel drops the stale ID and name it
            // took from the source.
            base.EditPaste(sourceNode, insertIndex);            
            if (channel == null)
            {
                RemoveValue(PARAMETER_CHANNEL_ID);
                RemoveValue(PARAMETER_CHANNEL_NAME);
            }
            Fft sourceFft = sourceNode as Fft;
            if (sourceFft != null)
            {
                string tmpChannelName = sourceFft.InternalChannelName;
                if (channel != null)
                {
                    channel.NodeChanged -= OnChannelNodeChanged;
                }
                // Looks the channel up by the source node's ID and stored name. Only on success is
                // the event subscribed and the ID and name stored.
                channel = Configuration.GetChannelByIdAndName(sourceFft.ChannelId, tmpChannelName, null);
                if (channel != null)
                {
                    channel.NodeChanged += OnChannelNodeChanged;
                    // The ChannelId setter also sends notifications and refreshes status, before
                    // the final refresh at the end of this method.
                    ChannelId = channel.ID;
                    InternalChannelName = tmpChannelName;
                }
            }
            SetStatusMessages();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Deletes a fft out of the configuration.
        /// </summary>
        public override void EditDelete()
        {
            // Deletion is delegated to the parent; if the parent is not an FftConfiguration,
            // nothing is removed.
            FftConfiguration fftConfiguration = parent as FftConfiguration;
            if (fftConfiguration == null) return;
            fftConfiguration.DeleteFft(this);
        }
        #endregion edit methods
        #endregion methods

        #region Property-Methoden

        public override int ShownInSetupTree()
        {
            return 13;
        }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        /// <value>
        /// acquisition node type.
        /// </value>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_FFT; }
        }

        /// <summary>
        /// Gets the group of the node.
        /// </summary>
        /// <value>
        /// acquisition node group.
        /// </value>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Fft; }
        }
        #endregion

        /// <summary>
        /// true if the node can be deleted from its parent 
        /// or false if this is not allowed
        /// </summary>
        /// <returns>True delete is allowed.</returns>
        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// Checks if node is pastable in node with group
        /// </summary>
        /// <param name="group">Group of node.</param>
        /// <returns>
        /// bool
        /// Returns true if node is pastable, otherwise false
        /// </returns>
        public override bool CanPaste(GroupType group)
        {
            // Pasting is refused while acquisition runs, and otherwise allowed only into the FFT
            // group.
            if (Configuration.IsAcquisitionRunning()) return false;
            return group == GroupType.Fft;
        }

        /// <summary>
        /// Rounds to the nearest power of two and never below 64, with ties going up. For example,
        /// 100 gives 128, 96 gives 128 (32 each way), 64 stays 64 and 3000 gives 2048.
        /// </summary>
        public static int CalculateMatchingResolution(int resolution)
        {
            // an resolution less than 64 does not make any sense, but can be entered legal
            if (resolution < minResolution) return minResolution;

            // calculate nextBiggerBinary and nextSmallerBinary (64 128 256 ...)
            int nextBiggerBinaryLength = 0;
            // Counts how many times the value halves before reaching 1, which is floor(log2). For
            // 3000 that count is 11.
            int i = resolution;
            while ((i / 2) > 0)
            {
                i /= 2;
                nextBiggerBinaryLength++;
            }

            // The loop produces 2 to the power of that count, the largest power of two not above
            // the input; for 3000 that is 2048, and the next larger one is 4096.
            int nextSmallerBinary = 2;
            for (int j = 1; j < nextBiggerBinaryLength; j++)
            {
                nextSmallerBinary *= 2;
            }
            int nextBiggerBinary = nextSmallerBinary * 2;

            // push the new resolution to the nearest
            resolution = (nextBiggerBinary - resolution) > (resolution - nextSmallerBinary) ? nextSmallerBinary : nextBiggerBinary;
            return resolution;
        }

        #region events
        protected void OnChannelNodeChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // When the channel is deleted or its global/local state changes, the subscription is
            // always dropped. The link itself is cleared only when the parent is an
            // FftConfiguration.
            if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
                (e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
            {
                channel.NodeChanged -= OnChannelNodeChanged;
                FftConfiguration fftConfig = Parent as FftConfiguration;
                if (fftConfig != null)
                {
                    // The old ID is recorded as a broken link before being zeroed, so that
                    // ResolveBrokenLink can relink it later.
                    AddBrokenLink(this, ChannelId, null);
                    ChannelId = 0;
                    // The ChannelId setter does not clear the cached channel for 0, so that is
                    // done here.
                    channel = null;
                    SetStatusMessages();
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                    return;
                }
            }
            else
            {
                // On a rename, ActivityChanged is sent, and the stored name is updated when the
                // sender is the linked channel.
                if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
                {
                    FireNodeChange(ConfigurationActions.ActivityChanged);
                    if ((Channel)sender == Channel)
                    {
                        InternalChannelName = ((Channel)sender).Name;
                    }
                }
                SetStatusMessages();
            }
        }

        /// <summary>
        /// Only channels can resolve the link. Setting ChannelId to the channel's ID relinks
        /// through InitChannelById.
        /// </summary>
        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            if (!(node is Channel)) return;

            ChannelId = node.ID;
            SetStatusMessages();
        }
        #endregion events

        /// <summary>
        /// Renames only Spectrum children whose name is empty or still matches
        /// DefaultName-oldParentName; custom names are kept. For example, with DefaultName Amp and
        /// a rename from F1 to F2, Amp-F1 becomes Amp-F2.
        /// </summary>
        public void GenerateChildNames(string oldParentName, string newParentName)
        {
            foreach (object item in childList)
            {
                if (item is Spectrum)
                {
                    Spectrum currentFftSpectrum = item as Spectrum;
                    string oldDefaultName = currentFftSpectrum.DefaultName + "-" + oldParentName;
                    string newDefaultName = currentFftSpectrum.DefaultName + "-" + newParentName;
                    if (currentFftSpectrum.Name == oldDefaultName || currentFftSpectrum.Name == string.Empty)
                    {
                        currentFftSpectrum.Name = newDefaultName;
                    }
                }
            }
        }

        #region Undo / Redo
        /// <summary>
        /// After undo or redo, the status is rebuilt, but only while the node belongs to a
        /// configuration.
        /// </summary>
        public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {
            base.NotifyUndoRedo(command);
            if (Configuration != null)
            {
                SetStatusMessages();
            }
        }
        #endregion Undo / Redo
    }
}
