/*
 * Models an XCP-on-Ethernet acquisition service node. It stores the IP address, port,
 * identification field type and timestamp support as recordable values, and pushes address changes
 * to the runtime kernel. It can also export its DAQ lists and linked channels to an XML file.
 * During automatic administration, the service drops inactive channels from the list returned by
 * its parent system and passes the rest to an AutoDaqListHandler. The handler builds candidate DAQ
 * lists from the existing children and the service template. It then moves or creates channel
 * links so each channel lands in the DAQ list whose sample rate contains, or lies nearest to, its
 * own rate, and it deletes DAQ lists that end up empty. A display subclass lowers the cap on newly
 * linked channels to 250.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class MalServiceXcpOnEthernet : MalService, IMalServiceXcpOnEthernet, IMalNode, IServiceXcpOnEthernet
    {
        #region commands
        /// <summary>
        /// Keys under which the values are stored. The first two also appear as scripting property
        /// names in KnownProperties.
        /// </summary>
        public const String PARAMETER_IP_ADDRESS = "ipAddress";
        public const String PARAMETER_IP_PORT = "ipPort";
        public const String PARAMETER_IDENTIFICATION_FIELD_TYPE = "identificationFieldType";
        public const String PARAMETER_TIMESTAMP_SUPPORTED = "timestampSupported";
        #endregion
        #region getter & setter

        [MalPropertyPublicUInt32(MalPropertyTarget.External)]
        public UInt32 IpAddress
        {
            get
            {
                // Yields 0 when no address has been stored yet.
                return (UInt32)GetValue(PARAMETER_IP_ADDRESS, (UInt32)0);
            }
            set
            {
                // Leaving early on an unchanged value skips validation, notification, the runtime
                // call and the node-change event.
                if (value == IpAddress)
                    return;

                // Without a template, or without an "IpAddress" property in it, the value is only
                // stored: no validation, no notification and no node-change event.
                if (null != malTemplate)
                {
                    MalProperty prop;
                    if (null != (prop = malTemplate.FindProperty("IpAddress")))
                    {
                        // Validation runs before storing, so if Validate throws, the old address
                        // stays in place.
                        prop.Validate(this, value);

                        SetOrAddRecordableValue(PARAMETER_IP_ADDRESS, value);

                        prop.Notify(this, value);

                        MalSystem sys = GetParentSystem();
                        // The runtime is only asked to switch the address when a parent system
                        // exists and does not already need initialization. A zero result counts as
                        // success and fires Configured. Every other path fires ConfiguredRtInit.
                        if ((null != sys) && !sys.InitNeeded)
                        {
                            // The current port is passed along because only the address changes
                            // here.
                            if (0 == RtChangeXcpServiceAddress((UInt32)this.id, value, this.IpPort))
                            {
                                FireNodeChange(ConfigurationActions.Configured);
                                return;
                            }
                        }
                        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                        return;
                    }
                }
                SetOrAddRecordableValue(PARAMETER_IP_ADDRESS, value);
            }
        }

        [MalPropertyPublicUInt16(MalPropertyTarget.External)]
        public UInt16 IpPort
        {
            get
            {
                return (UInt16)GetValue(PARAMETER_IP_PORT, (UInt16)0);
            }
            set
            {
                if (value == IpPort)
                    return;

                if (null != malTemplate)
                {
                    MalProperty prop;
                    if (null != (prop = malTemplate.FindProperty("IpPort")))
                    {
                        prop.Validate(this, value);

                        SetOrAddRecordableValue(PARAMETER_IP_PORT, value);

                        prop.Notify(this, value);
                        // Unlike the address setter, this calls the runtime without checking the
                        // parent system or InitNeeded. A non-zero result fires ConfiguredRtInit.
                        if (0 != RtChangeXcpServiceAddress((UInt32)this.id, this.IpAddress, value))
                        {
                            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                        }
                        else
                        {
                            FireNodeChange(ConfigurationActions.Configured);
                        }
                        return;
                    }
                }
                SetOrAddRecordableValue(PARAMETER_IP_PORT, value);
            }
        }

        public IdentificationFieldType IdentificationFieldType
        {
            get
            {
                // The setter stores the enum as an int and this casts it back; Absolute is
                // returned when nothing is stored.
                return (IdentificationFieldType)GetValue(PARAMETER_IDENTIFICATION_FIELD_TYPE,IdentificationFieldType.Absolute);
            }
            set
            {
                // Stored as an int, with no validation or notification, unlike the address and
                // port setters.
                SetOrAddRecordableValue(PARAMETER_IDENTIFICATION_FIELD_TYPE, (int)value);
            }
        }

        public TimestampSupported TimestampSupported
        {
            get
            {
                return (TimestampSupported)GetValue(PARAMETER_TIMESTAMP_SUPPORTED, TimestampSupported.NoTimeStamp);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_TIMESTAMP_SUPPORTED, (int)value);
            }
        }

        #endregion

        #region constructors
        public MalServiceXcpOnEthernet()
            : base()
        {

        }

        public MalServiceXcpOnEthernet(IDServer idServer)
            : base(idServer)
        {

        }
        #endregion

        #region methods

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_SERVICE_XCP;
            }
        }

        public override int ShownInSetupTree()
        {
            // The node is hidden only when auto administration is on and protocol configuration is
            // off. Otherwise it is shown and requires a child selection.
            if (!Settings.ProtocolConfiguration && Settings.AutoAdministration)
            {
                return (int)NodeVisibilityInSetupTree.Hidden;
            }

            return (int)NodeVisibilityInSetupTree.ParentRequiresChildSelection;
        }

        public override bool CanDelete()
        {
            // Under auto administration the handler owns this node's structure, so deletion is
            // refused without asking the base class.
            if (Settings.AutoAdministration)
            {
                return false;
            }
            return base.CanDelete();
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Base pasting runs first, then the four values are copied only when the source is the
            // same type. They go through the setters, so the address and port may reach the
            // runtime. An exception is logged, not rethrown, and any later assignments are
            // skipped.
            base.EditPaste(sourceNode, insertIndex);

            MalServiceXcpOnEthernet xcpService = sourceNode as MalServiceXcpOnEthernet;
            if (null == xcpService)
                return;
            try
            {
                this.IpAddress = xcpService.IpAddress;
                this.IpPort = xcpService.IpPort;
                this.IdentificationFieldType = xcpService.IdentificationFieldType;
                this.TimestampSupported = xcpService.TimestampSupported;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-SeriveXcp {0}: {1}", Name, ex.ToString());
            }
        }

        public override bool IsChannelLinkContainer()
        {
            return false;
        }

        public override int GetChildCountInfo(int level)
        {
            // Levels above 1 report no children. Otherwise the count is the number of
            // MalChannelLink nodes returned for this service.
            if (level > 1)
            {
                return 0;
            }
            return GetChildListWithType(typeof(MalChannelLink), true).Count;
        }

        /// <summary>
        /// Caps how many channels HandleChannelList links when they had no link before. 0xFFFF is
        /// 65535 here, and the display subclass overrides it.
        /// </summary>
        public virtual int MaxChannelCount
        {
            get
            {
                return 0xFFFF;
            }
        }

        /// <summary>
        /// Only when properties are being initialized and a template exists is the template's
        /// IpPort init value copied in. SetOrAddValue bypasses the port setter, so there is no
        /// validation, notification or runtime call.
        /// </summary>
        public override void SetInitData(bool initProperties, int childIndex)
        {
            base.SetInitData(initProperties, childIndex);
            if (!initProperties)
                return;
            if (null == malTemplate)
                return;

            MalProperty prop = malTemplate.FindProperty("IpPort");
            if ((null != prop) && (null != prop.InitValue))
            {
                SetOrAddValue(PARAMETER_IP_PORT, prop.InitValue);
            }
        }

        public override bool HasDialogTab(int tabIndex)
        {
            // Tab 6 is always offered; every other tab is decided by the base class.
            if (tabIndex == 6)
            {
                return true;
            }
            return base.HasDialogTab(tabIndex);
        }

        /// <summary>
        /// Native runtime entry point. Both setters treat a return of 0 as success.
        /// </summary>
        [DllImport("RtKernel.dll", EntryPoint = "RtChangeXcpServiceAddress")]
        protected static extern UInt32 RtChangeXcpServiceAddress(UInt32 channelId, UInt32 ipAdress, UInt16 iPort);

        #endregion

        #region AutoAdministration

        /// <summary>
        /// Created and initialized on the first DoAutoAdministration only. Its candidate list,
        /// built from the children and template at that moment, is then reused and updated on every
        /// later run.
        /// </summary>
        private AutoDaqListHandler autoDaqListHandler;

        public override void DoAutoAdministration()
        {
            // Tracks whether suspension actually happened, so ResumeConfigurationChange is called
            // only to match a real SuspendConfigurationChange.
            bool suspended = false;
            try
            {
                MalSystem sys = GetParentSystem();
                if (null == sys)
                    return;

                IList activeChanelList = sys.LocalChannelArray;
                // Iterating backwards keeps RemoveAt from shifting entries that have not been
                // checked yet.
                for (int i = activeChanelList.Count - 1; i >= 0; --i)
                {
                    if (!((Channel)activeChanelList[i]).Active)
                    {
                        activeChanelList.RemoveAt(i);
                    }
                }

                if (autoDaqListHandler == null)
                {
                    autoDaqListHandler = new AutoDaqListHandler();
                    autoDaqListHandler.Init(this);
                }

                // Suspends configuration change while the handler adds and deletes nodes; the
                // finally block resumes it.
                Configuration.SuspendConfigurationChange();
                suspended = true;


                autoDaqListHandler.HandleChannelList(activeChanelList, this.MaxChannelCount);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed administration run leaves
                // whatever links were already changed.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "DoAutoAdministration {0}: {1}", this.Name, ex.ToString());
            }
            finally
            {
                if(suspended)
                {
                    Configuration.ResumeConfigurationChange();
                }
            }
        }
        #endregion

        #region IMalServiceXcpOnEthernet Members
        /// <summary>
        /// Builds a separate service tree holding the address, port and, for each DaqListXcp child,
        /// a new DaqListXcp with its sample rate. Every channel link whose target is a Channel
        /// becomes a new Channel carrying selected settings. XmlModelWriter then writes the tree to
        /// fileName. Errors are logged and rethrown.
        /// </summary>
        public void ExportServiceConfiguration(string fileName)
        {
            try
            {
                MalServiceXcpOnEthernet exportService = new MalServiceXcpOnEthernet();

                exportService.IpAddress = IpAddress;
                exportService.IpPort = IpPort;


                IParamObjectList daqLists = GetChildListWithType(typeof(DaqListXcp), false);
                foreach (DaqListXcp daqList in daqLists)
                {
                    DaqListXcp exportDaqList = new DaqListXcp();
                    exportDaqList.SetOrAddValue(PARAMETER_SAMPLE_RATE, daqList.SampleRateValue);

                    IParamObjectList childList = daqList.GetChildListWithType(typeof(MalChannelLink), false);
                    foreach (MalChannelLink cl in childList)
                    {

                        Channel ch = cl.LinkedChannel as Channel;
                        // Links whose LinkedChannel is not a Channel are skipped and appear
                        // nowhere in the export.
                        if (null != ch)
                        {
                            Channel exportChannel = new Channel();

                            exportChannel.SetOrAddValue(PARAMETER_ACTIVE, ch.Active);
                            exportChannel.SetOrAddValue("name", ch.Name);
                            exportChannel.SetOrAddValue("comment", ch.Comment);
                            exportChannel.SetOrAddValue("dataType", (UInt32)ch.DataTypeValue);
                            exportChannel.SetOrAddValue("binaryMin", ch.BinaryMin);
                            exportChannel.SetOrAddValue("binaryMax", ch.BinaryMax);
                            exportChannel.SetOrAddValue("sensorMin", ch.SensorMin);
                            exportChannel.SetOrAddValue("sensorMax", ch.SensorMax);
                            exportChannel.SetOrAddValue("physicalMin", ch.PhysicalMin);
                            exportChannel.SetOrAddValue("physicalMax", ch.PhysicalMax);
                            exportChannel.SetOrAddValue("physicalUnit", ch.PhysicalUnit);
                            exportChannel.SetOrAddValue("displayMin", ch.DisplayMin);
                            exportChannel.SetOrAddValue("displayMax", ch.DisplayMax);
                            // A negative digit count means "automatic", so the automatically
                            // derived digit count is exported instead. Either value is cast to
                            // Byte.
                            if (ch.DigitsAfterDecimalPoint < 0)
                            {
                                exportChannel.SetOrAddValue("digitaAfterDecimal", (Byte)ch.DigitsAfterDecimalPointAutomatically);
                            }
                            else
                            {
                                exportChannel.SetOrAddValue("digitaAfterDecimal", (Byte)ch.DigitsAfterDecimalPoint);
                            }
                            exportChannel.SetOrAddValue("noValueValue", ch.NoValueValue);

                            exportChannel.SetOrAddValue("transformationMode", ch.TransformationMode);
                            // The verbal table is written only for the two verbal-table modes;
                            // other modes export just the mode.
                            switch (ch.TransformationMode)
                            {
                                case TransformationMode.VerbalTable:
                                case TransformationMode.VerbalTableRange:
                                    exportChannel.SetOrAddValue("verbalTable", ch.VerbalTable);
                                    break;
                            }
                            exportDaqList.AddChild(exportChannel);
                        }

                    }
                    exportService.AddChild(exportDaqList);
                }

                XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.XmlRepresentation, 3 << 16);
                modelWriter.Write(exportService);
                modelWriter.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "ExportService {0}: {1}", this.Name, ex.ToString());
                throw (ex);
            }
        }

        public string ExportAppConfiguration(string fileName)
        {
            return ExportAppConfiguration(fileName, null);
        }

        public string ExportAppConfiguration(string fileName, MalAppExportParameter appExportParameter)
        {
            // When no application data is available, a resource message is returned instead of
            // throwing. Otherwise the export is delegated to the application data.
            IApplicationData applData = Configuration.ApplicationData;

            if (null == applData)
            {
                return (Properties.Resources.PARAMETER_VALUE_INVALID);
            }

            return (applData.ExportAppConfigurationOfXcpService(this, fileName));
        }
        #endregion

        #region ScriptingExtension

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static and built on first access: the base properties plus
                // four entries. The identification field type and timestamp entries have empty
                // script strings.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_IP_ADDRESS, "GetInterface(\"IServiceXcpOnEthernet\").IpAddress");
                    commands.Add(PARAMETER_IP_PORT, "GetInterface(\"IServiceXcpOnEthernet\").IpPort");
                    commands.Add(PARAMETER_IDENTIFICATION_FIELD_TYPE, "");
                    commands.Add(PARAMETER_TIMESTAMP_SUPPORTED, "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            return base.HierarchieToScriptCode();
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return base.CommandToVBScriptCode(command, parameter, hier);
        }

        /// <summary>
        /// Static, so one dictionary is shared by every instance of this class and its display
        /// subclass.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        #endregion
    }

    /// <summary>
    /// A candidate DAQ list for channel placement. Equal SampleRateMin and SampleRateMax mean a
    /// fixed rate, and a wider range means any rate in it can be chosen. A null DaqListNode means
    /// only a template exists so far, with no node created for it yet.
    /// </summary>
    public class AvailableDaqList
    {
        public double SampleRateMin { get; set; }

        public double SampleRateMax { get; set; }

        public MalTemplate DaqListTemplate { get; set; }

        public MalTemplate ChannelLinkTemplate { get; set; }

        public MalNode DaqListNode { get; set; }
    }

    public class AutoDaqListHandler
    {
        private MalServiceXcpOnEthernet serviceXcp;
        private List<AvailableDaqList> availableDaqLists = null;

        /// <summary>
        /// Must run before HandleChannelList, which relies on the fields set here. Existing
        /// DaqListXcp children become fixed-rate candidates bound to their nodes. The service
        /// template's DAQ list templates that can still be added become node-less candidates. A
        /// child or template without a channel-link template is skipped, and so is any template
        /// without a sample-rate property.
        /// </summary>
        public void Init(MalServiceXcpOnEthernet service)
        {
            serviceXcp = service;
            availableDaqLists = new List<AvailableDaqList>();

            foreach (MalNode childNode in service.ChildList)
            {
                if (childNode is DaqListXcp)
                {
                    // A child without a template gets one from the nearest ancestor that has one.
                    // The walk starts at the service. If the service has a template, the child
                    // itself is assigned it; otherwise the node just below the first templated
                    // ancestor is.
                    if (null == childNode.MalTemplate)
                    {
                        MalNode node = childNode;
                        MalNode parent = service;
                        while ((null != parent) && (null == parent.MalTemplate))
                        {
                            node = parent;
                            parent = parent.Parent as MalNode;
                        }
                        if (null != parent)
                        {
                            node.TryAssignMalTemplate(parent.MalTemplate);
                        }
                    }

                    MalTemplate channelLinkTemplate = null;
                    // Only the first channel-link template of the child's template is used.
                    foreach (MalTemplateChild child in childNode.MalTemplate.TemplateChildList)
                    {
                        if (child.Template.IsChannelLink())
                        {
                            channelLinkTemplate = child.Template;
                            break;
                        }
                    }

                    if (null != channelLinkTemplate)
                    {
                        AvailableDaqList newDaqList = new AvailableDaqList();
                        newDaqList.SampleRateMin = childNode.SampleRateValue;
                        newDaqList.SampleRateMax = childNode.SampleRateValue;
                        newDaqList.DaqListTemplate = childNode.MalTemplate;
                        newDaqList.ChannelLinkTemplate = channelLinkTemplate;
                        newDaqList.DaqListNode = childNode;
                        AddDaqList(newDaqList);
                        continue;
                    }
                }
            }

            if (null != serviceXcp.MalTemplate)
            {
                foreach (MalTemplateChild daqListChild in serviceXcp.MalTemplate.TemplateChildList)
                {
                    if (daqListChild.Template.ClassType == MalClassType.MalDaqList)
                    {
                        // Only templates of which the service can still add at least one instance
                        // are offered as new DAQ lists.
                        if (serviceXcp.CanAddSubSystem(daqListChild) > 0)
                        {
                            MalTemplate channelLinkTemplate = null;
                            foreach (MalTemplateChild child in daqListChild.Template.TemplateChildList)
                            {
                                if (child.Template.IsChannelLink())
                                {
                                    channelLinkTemplate = child.Template;
                                    break;
                                }
                            }

                            if (null != channelLinkTemplate)
                            {
                                MalPropertyDouble sampleRate = daqListChild.Template.GetSampleRateProperty();
                                if (null != sampleRate)
                                {
                                    // A read-only rate gives one fixed candidate at its init
                                    // value. A value list gives one fixed candidate per value.
                                    // Otherwise one range candidate from MinValue to MaxValue is
                                    // added.
                                    if (sampleRate.ReadOnly)
                                    {
                                        AvailableDaqList newDaqList = new AvailableDaqList();
                                        newDaqList.SampleRateMin = (double)sampleRate.InitValue;
                                        newDaqList.SampleRateMax = (double)sampleRate.InitValue;
                                        newDaqList.DaqListTemplate = daqListChild.Template;
                                        newDaqList.ChannelLinkTemplate = channelLinkTemplate;
                                        AddDaqList(newDaqList);
                                        continue;
                                    }
                                    if (null != sampleRate.ValueList)
                                    {
                                        foreach (MalValue sampleRatevalue in sampleRate.ValueList)
                                        {
                                            AvailableDaqList newDaqList = new AvailableDaqList();
                                            newDaqList.SampleRateMin = (double)sampleRatevalue.Value;
                                            newDaqList.SampleRateMax = (double)sampleRatevalue.Value;
                                            newDaqList.DaqListTemplate = daqListChild.Template;
                                            newDaqList.ChannelLinkTemplate = channelLinkTemplate;
                                            AddDaqList(newDaqList);
                                        }
                                        continue;
                                    }
                                    AvailableDaqList daqList = new AvailableDaqList();
                                    daqList.SampleRateMin = sampleRate.MinValue;
                                    daqList.SampleRateMax = sampleRate.MaxValue;
                                    daqList.DaqListTemplate = daqListChild.Template;
                                    daqList.ChannelLinkTemplate = channelLinkTemplate;
                                    AddDaqList(daqList);
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Candidates bound to a node go to the front, so GetOptimalDaqList, which returns the
        /// first containing match, prefers lists that already exist. Node-less candidates with the
        /// same template and identical range are dropped as duplicates. For example, a value list
        /// of 10, 100, 10 adds two candidates.
        /// </summary>
        private void AddDaqList(AvailableDaqList newDaqList)
        {
            if (null != newDaqList.DaqListNode)
            {
                availableDaqLists.Insert(0, newDaqList);
                return;
            }
            foreach (AvailableDaqList availableDaqList in availableDaqLists)
            {
                if ((availableDaqList.DaqListTemplate == newDaqList.DaqListTemplate) &&
                    (availableDaqList.SampleRateMin == newDaqList.SampleRateMin) &&
                    (availableDaqList.SampleRateMax == newDaqList.SampleRateMax))
                {
                    return;
                }
            }
            availableDaqLists.Add(newDaqList);
        }

        /// <summary>
        /// For each channel, picks the optimal candidate and the DAQ list currently holding the
        /// channel. Nothing changes when they are the same node. Otherwise the channel gets a new
        /// link in the target, and any old link is deleted. New channels are linked only while the
        /// count, which starts at the number of existing links, stays below maxChannelCount. Empty
        /// DAQ lists are removed at the end.
        /// </summary>
        public void HandleChannelList(IList channelList, int maxChannelCount)
        {
            IList channelLinkList = serviceXcp.GetChildListWithType(typeof(MalChannelLink), true);
            int lastVisibleChannelIndex = channelLinkList.Count;

            foreach (Channel channel in channelList)
            {
                AvailableDaqList optimalDaqList = GetOptimalDaqList(channel);
                MalChannelLink foundChannelLinkBefore;
                // This also removes the found link from channelLinkList, so the same link is never
                // matched twice.
                DaqListXcp sampleDaqListBefore = GetDaqListOfChannel(channelLinkList, channel, out foundChannelLinkBefore);

                if (sampleDaqListBefore == null || optimalDaqList.DaqListNode != sampleDaqListBefore)
                {
                    if (optimalDaqList.DaqListNode == null)
                    {
                        MalNode daqListNode;
                        // An old DAQ list built from the same template is reused rather than
                        // creating a new one at the end of the service's children.
                        if ((null != sampleDaqListBefore) && (optimalDaqList.DaqListTemplate == sampleDaqListBefore.MalTemplate))
                        {
                            daqListNode = sampleDaqListBefore;
                        }
                        else
                        {
                            daqListNode = serviceXcp.CreateSubSystem(optimalDaqList.DaqListTemplate, serviceXcp.ChildList.Count, false, false);
                        }

                        if (null == daqListNode)
                            continue;

                        // A channel rate inside the candidate's range is used directly; otherwise
                        // the range maximum is used. For example, with a range of 1..1000, a rate
                        // of 50 sets 50, and a rate of 5000 sets 1000.
                        if ((optimalDaqList.SampleRateMin <= channel.SampleRateValue) && (optimalDaqList.SampleRateMax >= channel.SampleRateValue))
                        {
                            daqListNode.SampleRateValue = channel.SampleRateValue;
                        }
                        else
                        {
                            daqListNode.SampleRateValue = optimalDaqList.SampleRateMax;
                        }

                        // A fixed-rate candidate is bound to the node itself. A range candidate
                        // stays node-less for later channels, and a new fixed candidate at the
                        // chosen rate is inserted at the front. Another 50 Hz channel then matches
                        // it first and joins the same node.
                        if (optimalDaqList.SampleRateMin == optimalDaqList.SampleRateMax)
                        {
                            optimalDaqList.DaqListNode = daqListNode;
                        }
                        else
                        {
                            AvailableDaqList newDaqList = new AvailableDaqList();
                            newDaqList.SampleRateMin = daqListNode.SampleRateValue;
                            newDaqList.SampleRateMax = daqListNode.SampleRateValue;
                            newDaqList.DaqListTemplate = optimalDaqList.DaqListTemplate;
                            newDaqList.ChannelLinkTemplate = optimalDaqList.ChannelLinkTemplate;
                            newDaqList.DaqListNode = daqListNode;
                            AddDaqList(newDaqList);
                            optimalDaqList = newDaqList;
                        }
                    }
                    List<Channel> list = new List<Channel>();
                    list.Add(channel);
                    // A moved channel gets its new link before the old one is deleted and is not
                    // counted against the cap, since it already held a link.
                    if (null != sampleDaqListBefore)
                    {
                        optimalDaqList.DaqListNode.CreateSubSystem(optimalDaqList.ChannelLinkTemplate, 1, list, false, false);
                        sampleDaqListBefore.DeleteChildNode(foundChannelLinkBefore, true);
                    }
                    else
                    {
                        // Channels beyond the cap are silently left unlinked.
                        if (lastVisibleChannelIndex < maxChannelCount)
                        {
                            optimalDaqList.DaqListNode.CreateSubSystem(optimalDaqList.ChannelLinkTemplate, 1, list, false, false);
                            lastVisibleChannelIndex++;
                        }
                    }
                }
            }
            RemoveUnusedDaqLists();
        }

        /// <summary>
        /// The first pass deletes empty nodes bound to candidates, when they can be deleted. It
        /// then unbinds each such candidate and moves it to the end, so it serves as a plain
        /// template candidate again. Moving an entry to the end during the backward loop leaves
        /// lower indices untouched. The second pass deletes every empty DaqListXcp child, tracked
        /// or not.
        /// </summary>
        private void RemoveUnusedDaqLists()
        {
            for (int i = availableDaqLists.Count - 1; i >= 0; --i)
            {
                AvailableDaqList oldAvailableDaqList = availableDaqLists[i];
                if ((null != oldAvailableDaqList.DaqListNode) && (oldAvailableDaqList.DaqListNode.ChildList.Count <= 0))
                {
                    try
                    {
                        MalNode parentNode = oldAvailableDaqList.DaqListNode.Parent as MalNode;
                        if (null != parentNode && oldAvailableDaqList.DaqListNode.CanDelete())
                        {
                            parentNode.DeleteChildNode(oldAvailableDaqList.DaqListNode, true);
                            oldAvailableDaqList.DaqListNode = null;
                            availableDaqLists.RemoveAt(i);
                            availableDaqLists.Add(oldAvailableDaqList);
                        }
                    }
                    catch (Exception ex)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "DeleteAutoDaqList {0}: {1}", oldAvailableDaqList.DaqListNode.Name, ex.ToString());
                    }
                }
            }

            for (int i = serviceXcp.ChildList.Count - 1; i >= 0; --i)
            {
                DaqListXcp daqList = serviceXcp.ChildList[i] as DaqListXcp;
                if (null != daqList && daqList.ChildList.Count <= 0)
                {
                    serviceXcp.DeleteChildNode(daqList, true);
                }
            }
        }

        /// <summary>
        /// Returns the first candidate whose range contains the channel rate, or null for an empty
        /// list. Otherwise it keeps the candidate with the smallest maximum above the rate, or the
        /// largest maximum if none is above. For example, at rate 75 with maxima 10, 50, 100 and
        /// 200, the pick moves 10, 50, 100 and keeps 100.
        /// </summary>
        public AvailableDaqList GetOptimalDaqList(Channel channel)
        {
            AvailableDaqList minDistDaqList = null;

            foreach (AvailableDaqList availableDaqList in availableDaqLists)
            {
                if ((availableDaqList.SampleRateMin <= channel.SampleRateValue) && (availableDaqList.SampleRateMax >= channel.SampleRateValue))
                {
                    return (availableDaqList);
                }
                if (((null == minDistDaqList) ||
                    ((availableDaqList.SampleRateMax > minDistDaqList.SampleRateMax) && (minDistDaqList.SampleRateMax < channel.SampleRateValue)) ||
                    ((availableDaqList.SampleRateMax < minDistDaqList.SampleRateMax) && (availableDaqList.SampleRateMax > channel.SampleRateValue))))
                {
                    minDistDaqList = availableDaqList;
                }
            }
            return minDistDaqList;
        }

        /// <summary>
        /// Finds the link whose LinkedChannel is the same object as the channel and removes it from
        /// the list passed in. It then walks up the parents to the first DaqListXcp. If no ancestor
        /// is a DaqListXcp, null is returned while foundChannelLink is still set. If no link
        /// matches, both are null.
        /// </summary>
        public DaqListXcp GetDaqListOfChannel(IList channelLinkList, Channel channel, out MalChannelLink foundChannelLink)
        {
            for (int i = 0; i < channelLinkList.Count; ++i)
            {
                MalChannelLink channelLink = (MalChannelLink)channelLinkList[i];
                if (channelLink.LinkedChannel == channel)
                {
                    channelLinkList.RemoveAt(i);
                    foundChannelLink = channelLink;

                    IParamObject paramObject = channelLink;
                    while (paramObject != null)
                    {
                        if (paramObject is DaqListXcp)
                        {
                            return paramObject as DaqListXcp;
                        }
                        paramObject = paramObject.Parent;
                    }
                    return null;
                }
            }
            foundChannelLink = null;
            return null;
        }
    }

    /// <summary>
    /// Behaves exactly like the base service, except that HandleChannelList links at most 250
    /// channels that had no link before.
    /// </summary>
    public class MalServiceXcpOnEthernetDisplay : MalServiceXcpOnEthernet
    {
        public MalServiceXcpOnEthernetDisplay()
            : base()
        {
        }

        public MalServiceXcpOnEthernetDisplay(IDServer idServer)
            : base(idServer)
        {
        }

        public override int MaxChannelCount
        {
            get
            {
                return 250;
            }
        }
    }
}
