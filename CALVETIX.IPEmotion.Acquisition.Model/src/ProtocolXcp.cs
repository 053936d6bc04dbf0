namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using IPEmotion.Base;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalPool;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Node for XCP protocol handling
    /// </summary>
    public class ProtocolXcp : Protocol, IXcpProtocol, ISeedNKeyedProtocol, IXcpProtocolTransLayer, IMalProtocolXcp, IXcpProtocolEcuDaqLimits
    {
#region XmlNames
        /// <summary>XML element <c>AddressGranularity</c>.</summary>
        protected const string PARAMETER_ADDRESS_GRANULARITY = "addressGranularity";
        /// <summary>XML element <c>AddrExtensionType</c>.</summary>
        protected const string PARAMETER_ADDRESS_EXTENSION_TYPE = "addressExtensionType";
        /// <summary>XML element <c>ByteOrder</c>.</summary>
        protected const string PARAMETER_BYTE_ORDER = "byteOrder";
        /// <summary>XML element <c>CmdTimeout</c>.</summary>
        protected const string PARAMETER_CMD_TIMEOUT = "cmdTimeout";
        /// <summary>XML element <c>DaqConfigType</c>.</summary>
        protected const string PARAMETER_DAQ_CONFIG_TYPE = "daqConfigType";
        /// <summary>XML element <c>GranularityOdtSize</c>.</summary>
        protected const string PARAMETER_GRANULARITY_ODT_SIZE = "granularityOdtSize";
        /// <summary>XML element <c>IdentificationFieldType</c>.</summary>
        protected const string PARAMETER_IDENTIFICATION_FIELD_TYPE = "identificationFieldType";
        /// <summary>XML element <c>MaxCto</c>.</summary>
        protected const string PARAMETER_MAX_CTO = "maxCto";
        /// <summary>XML element <c>MaxDto</c>.</summary>
        protected const string PARAMETER_MAX_DTO = "maxDto";
        /// <summary>XML element <c>MinDaq</c>.</summary>
        protected const string PARAMETER_MIN_DAQ = "minDaq";
        /// <summary>XML element <c>MaxDaq</c>.</summary>
        protected const string PARAMETER_MAX_DAQ = "maxDaq";
        /// <summary>XML element <c>MaxEventChannel</c>.</summary>
        protected const string PARAMETER_MAX_EVENT_CHANNEL = "maxEventChannel";
        /// <summary>XML element <c>MaxOdtEntrySizeDaq</c>.</summary>
        protected const string PARAMETER_MAX_ODT_ENTRY_SIZE_DAQ = "maxOdtEntrySizeDaq";
        /// <summary>XML element <c>OptimizationType</c>.</summary>
        protected const string PARAMETER_OPTIMIZATION_TYPE = "optimizationType";
        /// <summary>XML element <c>OptionalCmdList</c>.</summary>
        protected const string PARAMETER_OPTIONAL_CMD_LIST = "optionalCmdList";
        /// <summary>XML element <c>OverloadIndicationType</c>.</summary>
        protected const string PARAMETER_OVERLOAD_INDICATION_TYPE = "overloadIndicationType";
        /// <summary>XML element <c>PidOffSupported</c>.</summary>
        protected const string PARAMETER_PID_OFF_SUPPORTED = "pidOffSupported";
        /// <summary>XML element <c>PrescalerSupported</c>.</summary>
        protected const string PARAMETER_PRESCALER_SUPPORTED = "prescalerSupported";
        /// <summary>XML element <c>UseEpk</c>.</summary>
        protected const string PARAMETER_USE_EPK = "useEpk";
        /// <summary>XML element <c>ResumeOnSupported</c>.</summary>
        protected const string PARAMETER_RESUME_ON_SUPPORTED = "resumeOnSupported";
        /// <summary>XML element <c>ResumeOn</c>.</summary>
        protected const string PARAMETER_RESUME_ON = "resumeOn";
        /// <summary>XML element <c>Version</c>.</summary>
        protected const string PARAMETER_VERSION = "version";
        /// <summary>XML element <c>WaitTimeAfterError</c>.</summary>
        protected const string PARAMETER_WAIT_TIME_AFTER_ERROR = "waitTime";
        /// <summary>XML element <c>TransportLayerVersion</c>.</summary>
        protected const string PARAMETER_TRANSPORT_LAYER_VERSION = "transportLayerVersion";
        /// <summary>XML element <c>TransportLayerName</c>.</summary>
        protected const string PARAMETER_TRANSPORT_LAYER_NAME = "transportLayerName";
        /// <summary>XML element <c>UseSeedAndKey</c>.</summary>
        protected const string PARAMETER_USE_SEED_AND_KEY = "useSeedAndKey";
        /// <summary>XML element <c>SeedAndKeyFile</c>.</summary>
        protected const string PARAMETER_SEED_AND_KEY_FILE = "seedAndKeyFile";
        /// <summary>XML element <c>SlaveInit</c>.</summary>
        protected const string PARAMETER_SLAVE_INIT = "slaveInit";
        /// <summary>XML element <c>SlaveInitData</c>.</summary>
        protected const string PARAMETER_SLAVE_INIT_DATA = "slaveInitData";
        /// <summary>XML element <c>SlaveInitDataAddress</c>.</summary>
        protected const string PARAMETER_SLAVE_INIT_DATA_ADDRESS = "slaveInitDataAddress";
        /// <summary>XML element <c>SlaveInitDataAddressExtension</c>.</summary>
        protected const string PARAMETER_SLAVE_INIT_DATA_ADDRESS_EXTENSION = "slaveInitDataAddressExtension";
        /// <summary>XML element <c>TimeStampSize</c>.</summary>
        protected const string PARAMETER_TIME_STAMP_SIZE = "timeStampSize";
        /// <summary>XML element <c>TimeStampResolution</c>.</summary>
        protected const string PARAMETER_TIME_STAMP_RESOLUTION = "timeStampResolution";
        /// <summary>XML element <c>TimeStampTicks</c>.</summary>
        protected const string PARAMETER_TIME_STAMP_TICKS = "timeStampTicks";
        /// <summary>XML element <c>TimeStampFixed</c>.</summary>
        protected const string PARAMETER_TIME_STAMP_FIXED = "timeStampFixed";
#endregion XmlNames

        /// <summary>
        /// Protocol default value for address granularity
        /// </summary>
        private const byte defaultAddressGranularity = 0;

        /// <summary>
        /// Protocol default value for address extension type
        /// </summary>
        private const byte defaultAddressExtensionType = 0;

        /// <summary>
        /// Protocol default value for command timeout. The unit is ms.
        /// </summary>
        private const uint defaultCommandTimeout = 0;

        /// <summary>
        /// Protocol default value for DAQ configuration type
        /// </summary>
        private const byte defaultDaqConfigType = 0;

        /// <summary>
        /// Protocol default value for ODT entry size granularity
        /// </summary>
        private const byte defaultGranularityOdtEntrySizeDaq = 0;

        /// <summary>
        /// Protocol default value for identification field type
        /// </summary>
        private const byte defaultIdentificationFieldType = 0;

        /// <summary>
        /// Protocol default value for max CTO
        /// </summary>
        private const byte defaultMaxCto = 0;

        /// <summary>
        /// Protocol default value for max DTO
        /// </summary>
        private const ushort defaultMaxDto = 0;

        /// <summary>
        /// Protocol default value for min DAQ
        /// </summary>
        private const byte defaultMinDaq = 0;

        /// <summary>
        /// Protocol default value for max DAQ
        /// </summary>
        private const ushort defaultMaxDaq = 0;

        /// <summary>
        /// Protocol default value for max event channel
        /// </summary>
        private const ushort defaultMaxEventChannel = 0;

        /// <summary>
        /// Protocol default value for max ODT entry size DAQ
        /// </summary>
        private const byte defaultMaxOdtEntrySizeDaq = 0;

        /// <summary>
        /// Protocol default value for optimization type
        /// </summary>
        private const byte defaultOptimizationType = 0;

        /// <summary>
        /// Protocol default value for overload indication type
        /// </summary>
        private const byte defaultOverloadIndicationType = 0;

        /// <summary>
        /// Protocol default value for version
        /// </summary>
        private const ushort defaultVersion = 0;

        /// <summary>
        /// Protocol default value for wait time after protocol error
        /// </summary>
        private const ushort defaultWaitTimeAfterError = 0;

        private const byte defaultSlaveInitDataAddressExtension = 0;

        /// <summary>
        /// Protocol default value for time stamp size. The unit is bytes.
        /// </summary>
        private const byte defaultTimeStampSize = 0;

        /// <summary>
        /// Protocol default value for time stamp size resolution
        /// </summary>
        private const DaqTimestampUnit defaultTimeStampResolution = DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1MS;

        /// <summary>
        /// Protocol default value for time stamp ticks.
        /// </summary>
        private const int defaultTimeStampTicks = 0;

        /// <summary>
        /// Protocol default value if timestamp size is variable or fixed.
        /// </summary>
        private const bool defaultTimeStampFixed = false;

        /// <summary>
        /// Bitmask for seed and key warning
        /// </summary>
        private const int seedAndKeyWarning = 65536;

        /// <summary>
        /// Commands of this node.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> commands;

        /// <summary>
        /// Is previously defined command liste initialized?
        /// </summary>
        private static bool commandListInited;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolXcp"/> class
        /// </summary>
        public ProtocolXcp()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProtocolXcp with a specified Id
        /// </summary>
        /// <param name="idServer">Id server.</param>
        public ProtocolXcp(CALVETIX.Shared.Model.IDServer idServer) : base(idServer)
        {
        }
#region Node

        /// <summary>
        /// Gets <see cref="AcquisitionNodeType"/> of this node. Derived from <see cref="IPEmotion.Model.IpeMotionNode"/>.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_XCP;
            }
        }

        /// <summary>
        /// Initialize node after it was deserialized.
        /// </summary>
		public override void InitAfterLoad()
        {
            base.InitAfterLoad();

            // Runs after base loading so that the stored flag and file name are available. The
            // parent may not be an Ecu, in which case only the user data folder is searched.
            this.CheckSeedAndKeyFile(this.parent as Ecu);
        }
#endregion Node

#region Edit

        /// <summary>
        /// Copies clipboard content to this node
        /// </summary>
        /// <param name="sourceNode">Source node</param>
        /// <param name="insertIndex">Index for insert in parent list</param>
        public override void EditPaste(CALVETIX.IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            // copy data
            ProtocolXcp source = sourceNode as ProtocolXcp;
            // A source of another type is handed to the base with no property copy.
            if (source == null)
            {
                base.EditPaste(sourceNode, insertIndex); // handling unknown types
                return;
            }

            // A failure part-way leaves the earlier properties copied and the later ones
            // unchanged. Children are still copied by the base call afterwards.
            try
            {
                this.AddressGranularity = source.AddressGranularity;
                this.AddrExtensionType = source.AddrExtensionType;
                this.ByteOrder = source.ByteOrder;
                this.CmdTimeout = source.CmdTimeout;
                this.DaqConfigType = source.DaqConfigType;
                this.GranularityOdtEntrySizeDaq = source.GranularityOdtEntrySizeDaq;
                this.IdentificationFieldType = source.IdentificationFieldType;
                this.MaxCto = source.MaxCto;
                this.MaxDto = source.MaxDto;
                this.MinDaq = source.MinDaq;
                this.MaxDaq = source.MaxDaq;
                this.MaxDto = source.MaxDto;
                this.MaxEventChannel = source.MaxEventChannel;
                this.MaxOdtEntrySizeDaq = source.MaxOdtEntrySizeDaq;
                this.OptimizationType = source.OptimizationType;
                this.OptionalCmdList = source.OptionalCmdList;
                this.OverloadIndicationType = source.OverloadIndicationType;
                this.PidOffSupported = source.PidOffSupported;
                this.PrescalerSupported = source.PrescalerSupported;
                this.UseEpk = source.UseEpk;
                this.ResumeOnSupported = source.ResumeOnSupported;
                this.Version = source.Version;
                this.WaitTimeAfterError = source.WaitTimeAfterError;
                this.TransportLayerVersion = source.TransportLayerVersion;
                // The file name is set before the flag, so the check triggered by UseSeedAndKey
                // sees the new file.
                this.SeedAndKeyFilename = source.SeedAndKeyFilename;
                this.UseSeedAndKey = source.UseSeedAndKey;
                this.SlaveInitData = source.SlaveInitData;
                this.SlaveInitDataAddress = source.SlaveInitDataAddress;
                this.SlaveInitDataAdrExtension = source.SlaveInitDataAdrExtension;
                this.TimeStampSize = source.TimeStampSize;
                this.TimeStampResolution = source.TimeStampResolution;
                this.TimeStampTicks = source.TimeStampTicks;
                this.TimeStampFixed = source.TimeStampFixed;
                // ResumeOn is copied last. Its setter may validate against the template and throw,
                // but the fields copied before it are already set by then.
                this.ResumeOn = source.ResumeOn;
            }
            catch (System.Exception e)
            {
                // exception handling avoids overwriting the clipboard failure by presentation layer
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION",
                    "Paste-ProtocolXcp {0}: {1}", this.Name, e.ToString());
            }
            // copy children and perform all notifications
            base.EditPaste(sourceNode, insertIndex);
        }
#endregion Edit

#region Compare

        /// <summary>
        /// Comparison of two status lists (configured and on flash).
        /// </summary>
        /// <param name="compareNode">Node to compare with</param>
        /// <param name="differenceList">List of all differences</param>
        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            // The base differences are always added first. Only seed/key, EPK and resume flags are
            // compared here.
            base.CompareNode(compareNode, differenceList);

            // compare additional properties
            ProtocolXcp current = compareNode as ProtocolXcp;
            // Comparing with a node of another type yields only the base differences.
            if (current == null)
            {
                return;
            }

            // ResumeOn
            if (this.ResumeOn != current.ResumeOn)
            {
                // create the issue for ResumeOn
                NodeDifference myDifferenceResumeOn = new NodeDifference();
                myDifferenceResumeOn.ObjectId = this.Name;
                myDifferenceResumeOn.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.RESUME_ON;
                // Every flag mismatch is recorded with the ParameterChange difference type as it
                // stands, for all three flags.
                myDifferenceResumeOn.Difference = DifferenceType.ParameterChange;
                myDifferenceResumeOn.OriginalValue = ConvertTool.ConvertBooleanToString(this.ResumeOn);
                myDifferenceResumeOn.ComparisonValue = ConvertTool.ConvertBooleanToString(current.ResumeOn);
                differenceList.Add(myDifferenceResumeOn);
            }

            // UseEpk
            if (this.UseEpk != current.UseEpk)
            {
                // create the issue for UseEpk
                NodeDifference myDifferenceUseEpk = new NodeDifference();
                myDifferenceUseEpk.ObjectId = this.Name;
                myDifferenceUseEpk.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_EPK;
                myDifferenceUseEpk.Difference = DifferenceType.ParameterChange;
                myDifferenceUseEpk.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseEpk);
                myDifferenceUseEpk.ComparisonValue = ConvertTool.ConvertBooleanToString(current.UseEpk);
                differenceList.Add(myDifferenceUseEpk);
            }

            // UseSeedAndKey
            if (this.UseSeedAndKey != current.UseSeedAndKey)
            {
                // create the issue for UseSeedAndKey
                NodeDifference myDifferenceUseSeedAndKey = new NodeDifference();
                myDifferenceUseSeedAndKey.ObjectId = this.Name;
                myDifferenceUseSeedAndKey.DifferenceName = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_SEED_AND_KEY;
                myDifferenceUseSeedAndKey.Difference = DifferenceType.ParameterChange;
                myDifferenceUseSeedAndKey.OriginalValue = ConvertTool.ConvertBooleanToString(this.UseSeedAndKey);
                myDifferenceUseSeedAndKey.ComparisonValue = ConvertTool.ConvertBooleanToString(current.UseSeedAndKey);
                differenceList.Add(myDifferenceUseSeedAndKey);
            }
        }
#endregion Compare

#region Dialog
        /// <summary>
        /// True if given tab is displayed for this class
        /// </summary>
        /// <param name="tabIndex">Tab index</param>
        public override bool HasDialogTab(int tabIndex)
        {
            // The Advanced tab is always shown for this node; other tabs are decided by the base.
            if (tabIndex == (int)NodeTab.Advanced)
            {
                return true;
            }
            return base.HasDialogTab(tabIndex);
        }
#endregion Dialog

#region ConsistencyCheck

        /// <summary>
        /// Check configuration of node. If subnode is included the check is recursive.
        /// </summary>
        public override void CheckConfiguration()
        {
            // Check seed/key file exsistence
            this.CheckSeedAndKeyFile(parent as Ecu);
            base.CheckConfiguration();
        }
#endregion ConsistencyCheck

#region Command

        /// <summary>
        /// Initialize non import members of the node
        /// </summary>
        /// <param name="ecu">Source Ecu</param>
        public override void InitNonImportMembers(Ecu ecu)
        {
            // Each default here is applied only when no value is stored yet, so imported or saved
            // values are never overwritten.
            if (!this.HasValue(ProtocolXcp.PARAMETER_USE_EPK))
            {
                // EPK use defaults to on exactly when the ECU has a non-zero EPK address.
                this.SetOrAddValue(ProtocolXcp.PARAMETER_USE_EPK, (ecu.EpkAddress != 0));
            }

            if (!this.HasValue(ProtocolXcp.PARAMETER_RESUME_ON))
            {
                try
                {
                    // ResumeOn goes through its property setter, so template validation can throw.
                    // The exception is traced and the value stays unset.
                    this.ResumeOn = this.ResumeOnSupported;
                }
                catch (System.Exception e)
                {  // No exception handling intended at all -> forward
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION",
                        "InitNonImportMembers::ResumeOn {0}: {1}", this.Name, e.ToString());
                }
            }

            // SeedAndKey availible?
            if (!this.HasValue(ProtocolXcp.PARAMETER_USE_SEED_AND_KEY))
            {
                // Seed and key defaults to on exactly when a key file name is configured. An empty
                // or null name leaves it off.
                this.SetOrAddValue(ProtocolXcp.PARAMETER_USE_SEED_AND_KEY, !System.String.IsNullOrEmpty(this.SeedAndKeyFilename));
            }

            // Runs after the flag default is set, so the check sees the initial UseSeedAndKey
            // value.
            this.CheckSeedAndKeyFile(ecu);
        }

        /// <summary>
        /// Check chosen seed and key file and create error if it doesn't exist.
        /// </summary>
        /// <param name="ecu">Source Ecu</param>
        private void CheckSeedAndKeyFile(Ecu ecu)
        {
            // remove debug warning
            this.RemoveStatusInternal(seedAndKeyWarning);

            // With seed and key disabled the file is never looked up and no warning can be raised.
            if (!this.UseSeedAndKey)
            {
                return;
            }

            string seedAndKeyFileName;

            // A logger system uses the ".dlm" variant of the key file; every other system looks
            // for the name exactly as stored.
            MalSystem malSystem = this.MalSystem as MalSystemLogger;

            if (malSystem != null)
            {
                // Path.ChangeExtension replaces any existing extension, so "key.dll" becomes
                // "key.dlm".
                seedAndKeyFileName = Path.ChangeExtension(this.SeedAndKeyFilename, ".dlm");
            }
            else
            {
                seedAndKeyFileName = this.SeedAndKeyFilename;
            }

            // The user data folder is searched first. If the file is found there, the ECU source
            // path is never checked.
            string seedAndKeyFilePath = ApplicationSettings.GetUserDataDirectory("Custom") + "SeedAndKey" + Path.DirectorySeparatorChar + seedAndKeyFileName;

            // check exsistence in UserData
            if (File.Exists(seedAndKeyFilePath))
            {
                return;
            }

            // check in ecu path
            string ecuSourcePath = String.Empty;

            if (ecu != null)
            {
                ecuSourcePath = ecu.SourcePath;

                // A separator is appended only when it is missing, so the combined path never gets
                // a doubled separator.
                if (!ecuSourcePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    ecuSourcePath += Path.DirectorySeparatorChar;
                }

                seedAndKeyFilePath = ecuSourcePath + seedAndKeyFileName;

                // check exsistence in ecu path
                if (File.Exists(seedAndKeyFilePath))
                {
                    return;
                }
            }

            // not found show warning
            String warningMessage = String.Format(Resources.SEED_AND_KEY_FILE_NOT_EXISTING, seedAndKeyFileName, ecuSourcePath, ApplicationSettings.GetUserDataDirectory("Custom") + "SeedAndKey");
            this.AddStatusWarningInternal(seedAndKeyWarning, warningMessage);
        }

        /// <summary>
        /// Sets member variables from default node
        /// </summary>
        /// <param name="defaultNode">Node holding default values</param>
        protected override void SetFromDefault(MalNode defaultNode)
        {
            // Only values that the default node actually holds are copied. Missing ones keep this
            // node's current value.
            if (defaultNode.HasValue(ProtocolXcp.PARAMETER_USE_EPK))
            {
                this.SetOrAddValue(ProtocolXcp.PARAMETER_USE_EPK, defaultNode.GetValue(ProtocolXcp.PARAMETER_USE_EPK));
            }

            if (defaultNode.HasValue(ProtocolXcp.PARAMETER_RESUME_ON))
            {
                try
                {
                    // The cast assumes the stored default is a bool. Any cast or validation
                    // exception is traced and the current ResumeOn is kept.
                    this.ResumeOn = (bool)defaultNode.GetValue(ProtocolXcp.PARAMETER_RESUME_ON);
                }
                catch (System.Exception e)
                {  // No handling intended at all -> forward
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.DEBUG, "CONFIGURATION",
                        "SetFromDefault::ResumeOn {0}: {1}", this.Name, e.ToString());
                }
            }

            if (defaultNode.HasValue(ProtocolXcp.PARAMETER_USE_SEED_AND_KEY))
            {
                this.SetOrAddValue(ProtocolXcp.PARAMETER_USE_SEED_AND_KEY, defaultNode.GetValue(ProtocolXcp.PARAMETER_USE_SEED_AND_KEY));
            }
        }

        /// <summary>
        /// Method check if a SignalEcu was already included by another node
        /// </summary>
        /// <param name="newSignalEcu">Signal Ecu to check</param>
        /// <returns>Include info</returns>
        public override bool IsSignalEcuIncluded(SignalEcu newSignalEcu)
        {
            // A hard cast: passing any SignalEcu that is not a SignalXcp throws
            // InvalidCastException.
            SignalXcp newSignalXcp = (SignalXcp)newSignalEcu;
            CALVETIX.Shared.Model.IParamObjectList localSignalsList = this.GetChildListWithType(typeof(SignalEcu), true);
            // Every SignalEcu child found recursively must be a SignalXcp, or the foreach cast
            // throws.
            foreach (SignalXcp currentSignal in localSignalsList)
            {
                // A signal counts as included only when both the signal key and the array index
                // match, so different elements of one array are separate entries.
                if ((newSignalEcu.SignalKey == currentSignal.SignalKey) && (newSignalXcp.ArrayIndex == currentSignal.ArrayIndex))
                {
                    return true;
                }
            }
            return false;
        }
#endregion Command

#region IXcpProtocol Members

        /// <summary>
        /// Add elements to DAQ list
        /// </summary>
        /// <param name="daqList">Daq list object to add</param>
        public void AddDaqList(IXcpDaqList daqList)
        {
            // A DaqList is needed here; another IXcpDaqList implementation gives null and fails on
            // the next call.
            DaqList newDaqList = daqList as DaqList;

            // prepare import (of calibration pages)
            newDaqList.BeginImport();
            // adopt as parent
            newDaqList.Parent = this;
            newDaqList.InitAfterCreation();

            this.AddChild(newDaqList);
            // The Created notification fires only after the child is added, so listeners find it
            // in the tree.
            newDaqList.FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Gets DaqList collection as generic item
        /// </summary>
        public CALVETIX.Acquisition.Model.IGenericParamObjectCollection<IXcpDaqList> DaqListList
        {
            get
            {
                DaqListXcpCollection genericDaqList = new DaqListXcpCollection();

                CALVETIX.Shared.Model.IParamObjectList daqList = this.GetChildListWithType(typeof(DaqListXcp), true);

                // The child list is filtered by DaqListXcp recursively, so the cast in the loop
                // holds. The returned collection is new on each call.
                foreach (DaqListXcp element in daqList)
                {
                    genericDaqList.Add(element);
                }

                return genericDaqList;
            }
        }

        /// <summary>
        /// Remove element to DAQ list
        /// </summary>
        /// <param name="daqList">Daq list object</param>
        public void RemoveDaqList(IXcpDaqList daqList)
        {
            DaqList remDaqList = daqList as DaqList;

            // PrepareRemove runs while the list is still a child, before it is detached.
            remDaqList.PrepareRemove();

            this.RemoveChild(remDaqList);
        }

        /// <summary>
        /// Gets/Sets address granularity
        /// </summary>
        public byte AddressGranularity
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_ADDRESS_GRANULARITY, defaultAddressGranularity); 
            }
            set
            {
                if (value == this.AddressGranularity)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_ADDRESS_GRANULARITY, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets address extension type
        /// </summary>
        public byte AddrExtensionType
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_ADDRESS_EXTENSION_TYPE, defaultAddressExtensionType); 
            }
            set
            {
                if (value == this.AddrExtensionType)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_ADDRESS_EXTENSION_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets  byte order
        /// </summary>
        public ByteOrder ByteOrder
        {
            get
            {
                // Stored as an int, then read back as the enum. An unset value reads as big
                // endian.
                return (ByteOrder)this.GetValue(PARAMETER_BYTE_ORDER, ByteOrder.MOTOROLA);
            }
            set
            {
                if (value == this.ByteOrder)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets command timeout
        /// </summary>
        public uint CmdTimeout
        {
            get
            {
                return (uint)this.GetValue(PARAMETER_CMD_TIMEOUT, defaultCommandTimeout); 
            }
            set
            {
                if (value == this.CmdTimeout)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_CMD_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets daq config type.
        /// </summary>
        public byte DaqConfigType
        {
            get 
            { 
                return (byte)this.GetValue(PARAMETER_DAQ_CONFIG_TYPE, defaultDaqConfigType); 
            }
            set
            {
                if (value == this.DaqConfigType)
                {
                    return;
                }
                this.SetOrAddValue(PARAMETER_DAQ_CONFIG_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets daq odt entry size
        /// </summary>
        public byte GranularityOdtEntrySizeDaq
        {
            get 
            { 
                return (byte)this.GetValue(PARAMETER_GRANULARITY_ODT_SIZE, defaultGranularityOdtEntrySizeDaq); 
            }
            set
            {
                if (value == this.GranularityOdtEntrySizeDaq)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_GRANULARITY_ODT_SIZE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets identification field type
        /// </summary>
        public byte IdentificationFieldType
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_IDENTIFICATION_FIELD_TYPE, defaultIdentificationFieldType); 
            }
            set
            {
                if (value == this.IdentificationFieldType)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_IDENTIFICATION_FIELD_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets max CTO
        /// </summary>
        public byte MaxCto
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_MAX_CTO, defaultMaxCto); 
            }
            set
            {
                if (value == this.MaxCto)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MAX_CTO, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets max DTO
        /// </summary>
        public ushort MaxDto
        {
            get
            {
                return (ushort)this.GetValue(PARAMETER_MAX_DTO, defaultMaxDto); 
            }
            set
            {
                if (value == this.MaxDto)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MAX_DTO, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets min DAQ
        /// </summary>
        public byte MinDaq
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_MIN_DAQ, defaultMinDaq); 
            }
            set
            {
                if (value == this.MinDaq)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MIN_DAQ, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets max DAQ
        /// </summary>
        public ushort MaxDaq
        {
            get
            {
                return (ushort)this.GetValue(PARAMETER_MAX_DAQ, defaultMaxDaq); 
            }
            set
            {
                if (value == this.MaxDaq)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MAX_DAQ, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets max event channel
        /// </summary>
        public ushort MaxEventChannel
        {
            get
            {
                return (ushort)this.GetValue(PARAMETER_MAX_EVENT_CHANNEL, defaultMaxEventChannel); 
            }
            set
            {
                if (value == this.MaxEventChannel)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MAX_EVENT_CHANNEL, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets max ODT entry size DAQ
        /// </summary>
        public byte MaxOdtEntrySizeDaq
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_MAX_ODT_ENTRY_SIZE_DAQ, defaultMaxOdtEntrySizeDaq); 
            }
            set
            {
                if (value == this.MaxOdtEntrySizeDaq)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_MAX_ODT_ENTRY_SIZE_DAQ, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets optimization type.</summary>
        public byte OptimizationType
        {
            get 
            { 
                return (byte)this.GetValue(PARAMETER_OPTIMIZATION_TYPE, defaultOptimizationType);
            }
            set
            {
                if (value == this.OptimizationType)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_OPTIMIZATION_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets optional cmd list.</summary>
        public byte[] OptionalCmdList
        {
            get
            {
                if (this.HasValue(PARAMETER_OPTIONAL_CMD_LIST))
                {
                    return (byte[])this.GetValue(PARAMETER_OPTIONAL_CMD_LIST);
                }

                // A fresh empty array is returned when nothing is stored; the default is never
                // stored, so callers can't change it through the returned array.
                return new byte[0];
            }
            set
            {
                // No equality check: assigning the same array still stores and fires a change.
                this.SetOrAddRecordableValue(PARAMETER_OPTIONAL_CMD_LIST, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets overload indication type
        /// </summary>
        public byte OverloadIndicationType
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_OVERLOAD_INDICATION_TYPE, defaultOverloadIndicationType);
            }
            set
            {
                if (value == this.OverloadIndicationType)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_OVERLOAD_INDICATION_TYPE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets the flag which specifies if pid off is supported.</summary>
        public bool PidOffSupported 
        {
            get 
            {
                return (bool)this.GetValue(PARAMETER_PID_OFF_SUPPORTED, false);
            }
            set
            {
                if (value == this.PidOffSupported)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_PID_OFF_SUPPORTED, value); 
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets flag which specifies if oversampling is supported
        /// </summary>
        public bool PrescalerSupported
        {
            get
            {
                return (bool)this.GetValue(PARAMETER_PRESCALER_SUPPORTED, false);
            }
            set
            {
                if (value == this.PrescalerSupported)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_PRESCALER_SUPPORTED, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Use EPK version? for Mal only
        /// </summary>
        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
        public bool UseEpk
        {
            get 
            {
                return (bool)this.GetValue(PARAMETER_USE_EPK, false);
            }
            set
            {
                if (value == this.UseEpk)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_USE_EPK, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets resume status
        /// </summary>
        [MalPropertyPublicBoolean(MalPropertyTarget.Internal)]
        public bool ResumeOn
        {
            get
            {
                return (bool)this.GetValue(PARAMETER_RESUME_ON, false);
            }
            set
            {
                if (value == this.ResumeOn)
                {
                    return;
                }
                MalProperty property = null;
                // Validation and notification through the template property happen only when a
                // template exists and it defines "ResumeOn". Otherwise the value is stored without
                // checks.
                if (this.malTemplate != null)
                {
                    if ((property = this.malTemplate.FindProperty("ResumeOn")) != null)
                    {
                        // Validate runs before the value is stored, so a validation exception
                        // leaves the previous value and fires no change.
                        property.Validate(this, value);
                        this.SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                        // Notify runs after storing, so any handler sees the new value.
                        property.Notify(this, value);
                    }
                    else
                    {
                        this.SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                    }
                }
                else
                {
                    this.SetOrAddRecordableValue(PARAMETER_RESUME_ON, value);
                }
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets the flag which specifies if the resume feature is supported.</summary>
        public bool ResumeOnSupported 
        {
            get 
            {
                return (bool)this.GetValue(PARAMETER_RESUME_ON_SUPPORTED, false);
            }
            set
            {
                if (value == this.ResumeOnSupported)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_RESUME_ON_SUPPORTED, value); 
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/sets the transport layer definition.</summary>
        public IXcpProtocolTransLayer TransportLayer
        {
            get
            {
                // The node serves as its own transport layer, so the transport settings live on
                // this object. Replacing it is not possible.
                return this;
            }
            set
            {
                throw new NotAvailableException(this, "TransportLayer", value);
            }
        }

        /// <summary>Gets/sets the version.</summary>
        public ushort Version
        {
            get 
            {
                return (ushort)this.GetValue(PARAMETER_VERSION, defaultVersion);
            }
            set
            {
                if (value == this.Version)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_VERSION, value); 
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets Wait time after error</summary>
        public ushort WaitTimeAfterError
        {
            get
            {
                return (ushort)this.GetValue(PARAMETER_WAIT_TIME_AFTER_ERROR, defaultWaitTimeAfterError); 
            }
            set
            {
                if (value == this.WaitTimeAfterError)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_WAIT_TIME_AFTER_ERROR, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets if to init slave
        /// </summary>
        public bool InitSlave
        {
            get
            {
                return (bool)this.GetValue(PARAMETER_SLAVE_INIT, false);
            }
            set
            {
                if (value == this.InitSlave)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_SLAVE_INIT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets slave init data
        /// </summary>
        public byte[] SlaveInitData
        {
            get
            {
                if (this.HasValue(PARAMETER_SLAVE_INIT_DATA))
                {
                    return (byte[])this.GetValue(PARAMETER_SLAVE_INIT_DATA);
                }

                // A fresh empty array is returned when nothing is stored.
                return new byte[0];
            }
            set
            {
                // No equality check: every assignment stores and fires a change, even with
                // identical contents.
                this.SetOrAddRecordableValue(PARAMETER_SLAVE_INIT_DATA, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets slave init address
        /// </summary>
        public uint SlaveInitDataAddress
        {
            get
            {
                return (uint)this.GetValue(PARAMETER_SLAVE_INIT_DATA_ADDRESS, 0u);
            }
            set
            {
                if (value == this.SlaveInitDataAddress)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_SLAVE_INIT_DATA_ADDRESS, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets slave init address extension
        /// </summary>
        public byte SlaveInitDataAdrExtension
        {
            get
            {
                return (byte)this.GetValue(PARAMETER_SLAVE_INIT_DATA_ADDRESS_EXTENSION, defaultSlaveInitDataAddressExtension);
            }
            set
            {
                if (value == this.SlaveInitDataAdrExtension)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_SLAVE_INIT_DATA_ADDRESS_EXTENSION, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Enables the usage of the no value to system variable (setup, logger mode only)
        /// </summary>
        public bool UseNoValueTimeout
        {
            // Both accessors always throw.
            get { throw new NotAvailableException(this, "UseNoValueTimeout"); }
            set { throw new NotAvailableException(this, "UseNoValueTimeout", value); }
        }

        /// <summary>Gets/sets the time stamp size.</summary>
        public byte TimeStampSize
        {
            get 
            { 
                return (byte)this.GetValue(PARAMETER_TIME_STAMP_SIZE, defaultTimeStampSize);
            }
            set
            {
                if (value == this.TimeStampSize)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_TIME_STAMP_SIZE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/sets the time stamp size resolution.</summary>
        public DaqTimestampUnit TimeStampResolution
        {
            get 
            { 
                // Stored as an int; unset reads as 1 ms resolution.
                return (DaqTimestampUnit)this.GetValue(PARAMETER_TIME_STAMP_RESOLUTION, defaultTimeStampResolution);
            }
            set
            {
                if (value == this.TimeStampResolution)
                {
                    return;
                }
                // Stored as an int so it reads back through the enum cast in the getter.
                this.SetOrAddRecordableValue(PARAMETER_TIME_STAMP_RESOLUTION, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/sets the time stamp ticks.</summary>
        public int TimeStampTicks
        {
            get 
            { 
                return (int)this.GetValue(PARAMETER_TIME_STAMP_TICKS, defaultTimeStampTicks);
            }
            set
            {
                if (value == this.TimeStampTicks)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_TIME_STAMP_TICKS, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets if time stamp is fixed.</summary>
        public bool TimeStampFixed
        {
            get
            {
                return (bool)this.GetValue(PARAMETER_TIME_STAMP_FIXED, defaultTimeStampFixed);
            }
            set
            {
                if (value == this.TimeStampFixed)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_TIME_STAMP_FIXED, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets the calilbration pages as a generic list type.</summary>
        public CALVETIX.Shared.Model.IParamObjectList CalibrationPages
        {
            get
            {
                return this.GetChildListWithType(typeof(CalibrationXcp), false);
            }
        }

        /// <summary>
        /// Add an calibration page to this protocol node
        /// </summary>
        /// <param name="page">calibration page object to add</param>
        public void AddCalibrationPage(IXcpCalibrationPage page)
        {
            // A hard cast to CalibrationXcp follows, so other IXcpCalibrationPage implementations
            // throw.
            page.Parent = this;
            ((CalibrationXcp)page).InitAfterCreation();
            this.AddChild(page as CalibrationXcp);

            ((CalibrationXcp)page).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Removes an calibration page Object from the Protocol
        /// </summary>
        /// <param name="page">calibration page Object to remove</param>
        public void RemoveCalibrationPage(IXcpCalibrationPage page)
        {
            ((CalibrationXcp)page).PrepareRemove();

            this.RemoveChild(page as CalibrationXcp);
        }

        /// <summary>
        /// Gets or sets CPU load
        /// </summary>
        public double CpuLoadMaxTotal
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets DAQ memory limit
        /// </summary>
        public uint DaqMemoryConsumptionDaqMemoryLimit
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets DAQ list size.
        /// </summary>
        public ushort DaqMemoryConsumptionDaqSize
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets ODT size
        /// </summary>
        public ushort DaqMemoryConsumptionOdtSize
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets ODT entry size.
        /// </summary>
        public ushort DaqMemoryConsumptionOdtEntrySize
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets ODT element DAQ BUFFER size.
        /// </summary>
        public ushort DaqMemoryConsumptionOdtDaqBufferElementSize
        {
            get;
            set;
        }

        /// <summary>
        /// DAQ Memory Consumption. Gets or sets ODT element STIM BUFFER size.
        /// </summary>
        public ushort DaqMemoryConsumptionOdtStimBufferElementSize
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set UseSeedAndKey flag
        /// </summary>
        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
        public bool UseSeedAndKey
        {
            get 
            {
                return (bool)this.GetValue(PARAMETER_USE_SEED_AND_KEY, false);
            }
            set
            {
                if (value == this.UseSeedAndKey)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_USE_SEED_AND_KEY, value);
                // The file check runs after the new flag is stored, because CheckSeedAndKeyFile
                // reads UseSeedAndKey to decide whether to search at all.
                this.CheckSeedAndKeyFile(this.parent as Ecu);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Get or set SeedAndKeyFile name
        /// </summary>
        public string SeedAndKeyFilename
        {
            get
            {
                return (string)this.GetValue(PARAMETER_SEED_AND_KEY_FILE, string.Empty);
            }
            set
            {
                if (value == this.SeedAndKeyFilename)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_SEED_AND_KEY_FILE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>Gets/Sets transport layer version</summary>
        public ushort TransportLayerVersion
        {
            get
            {
                // Shares the default constant with Version, so an unset value reads as 0, shown as
                // "0.0".
                return (ushort)this.GetValue(PARAMETER_TRANSPORT_LAYER_VERSION, defaultVersion);
            }
            set
            {
                if (value == this.TransportLayerVersion)
                {
                    return;
                }
                this.SetOrAddRecordableValue(PARAMETER_TRANSPORT_LAYER_VERSION, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets name of selected XCP transport layer
        /// </summary>
        public string TransportLayerName
        {
            get
            {
                return (string)this.GetValue(PARAMETER_TRANSPORT_LAYER_NAME, string.Empty);
            }
            set
            {
                // Uses Equals on the current value, so a null value is never equal to it and is
                // always stored. The change fires Configured, not ConfiguredRtInit like the other
                // settings.
                if (this.TransportLayerName.Equals(value))
                {
                    return;
                }

                this.SetOrAddRecordableValue(PARAMETER_TRANSPORT_LAYER_NAME, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Gets XCP time slices of Protocol
        /// </summary>
        public List<IMalDaqListXcp> DaqListXcpList
        {
            get
            {
                System.Collections.Generic.List<IMalDaqListXcp> daqListList = new System.Collections.Generic.List<IMalDaqListXcp>();
                // Only direct children are scanned here, unlike DaqListList, which searches
                // recursively.
                foreach (AcquisitionNode an in this.childList)
                {
                    if (an is DaqListXcp)
                    {
                        daqListList.Add(an as DaqListXcp);
                    }
                }
                return daqListList;
            }
        }
#endregion IXcpProtocol Members

#region ImportExportExternalFiles
        /// <summary>
        /// Try to get name of all needed external source files
        /// </summary>
        /// <param name="fileNameList">List of filenames</param>
        public override void GetExternalFiles(System.Collections.Generic.List<ExternalFile> fileNameList)
        {
            base.GetExternalFiles(fileNameList);

            if (!this.UseSeedAndKey)
            {
                return;
            }

            // External files are resolved only under an ECU ancestor. Without one, nothing is
            // added beyond what the base class lists.
            Ecu ecu = this.GetAncestorWithType(typeof(Ecu)) as Ecu;

            if (ecu == null)
            {
                return;
            }

            // dll
            string dll = ecu.SourcePath;

            if (!dll.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dll += Path.DirectorySeparatorChar;
            }

            dll += this.SeedAndKeyFilename;

            // dll export
            if (File.Exists(dll))
            {
                // Exported key files are placed under Custom/SeedAndKey, matching the user data
                // folder that CheckSeedAndKeyFile searches first.
                string msaFilePathDll = "Custom" + Path.DirectorySeparatorChar + "SeedAndKey";
                fileNameList.Add(new ExternalFile(dll, msaFilePathDll));
            }

            // dlm
            MalSystem malSystem = this.MalSystem as MalSystemLogger;

            if (malSystem == null)
            {
                return;
            }

            // The dlm path is derived from the dll path, so it lies in the ECU source folder.
            string dlm = Path.ChangeExtension(dll, ".dlm");

            if (File.Exists(dlm))
            {
                string msaFilePathDlm = "Custom" + Path.DirectorySeparatorChar + "SeedAndKey";
                fileNameList.Add(new ExternalFile(dlm, msaFilePathDlm));
            }
        }
#endregion

#region Macro
        /// <summary>
        /// Properties or commands which can be used for scripting.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static and built once, on first access, then shared by all
                // instances. It copies the base properties at that moment, so later changes in the
                // base are not reflected.
                if (!commandListInited)
                {
                    // Dictionary.Add throws on a duplicate key, so a parameter name that the base
                    // class already exposes would make this first build fail.
                    commands = new System.Collections.Generic.Dictionary<string, string>(base.KnownProperties);                

                    #region Properties

                    commands.Add(PARAMETER_ADDRESS_GRANULARITY, "AddressGranularity");
                    commands.Add(PARAMETER_ADDRESS_EXTENSION_TYPE, "AddrExtensionType");
                    commands.Add(PARAMETER_BYTE_ORDER, "ByteOrder");
                    commands.Add(PARAMETER_CMD_TIMEOUT, "CmdTimeout");
                    // DaqConfigType maps to an empty script name, unlike every other entry.
                    commands.Add(PARAMETER_DAQ_CONFIG_TYPE, "");
                    commands.Add(PARAMETER_GRANULARITY_ODT_SIZE, "GranularityOdtEntrySizeDaq");
                    commands.Add(PARAMETER_IDENTIFICATION_FIELD_TYPE, "IdentificationFieldType");
                    commands.Add(PARAMETER_MAX_CTO, "MaxCto");
                    commands.Add(PARAMETER_MAX_DTO, "MaxDto");
                    commands.Add(PARAMETER_MIN_DAQ, "MinDaq");
                    commands.Add(PARAMETER_MAX_DAQ, "MaxDaq");
                    commands.Add(PARAMETER_MAX_EVENT_CHANNEL, "MaxEventChannel");
                    commands.Add(PARAMETER_MAX_ODT_ENTRY_SIZE_DAQ, "MaxOdtEntrySizeDaq");
                    commands.Add(PARAMETER_OPTIMIZATION_TYPE, "OptimizationType");
                    commands.Add(PARAMETER_OPTIONAL_CMD_LIST, "OptionalCmdList");
                    commands.Add(PARAMETER_OVERLOAD_INDICATION_TYPE, "OverloadIndicationType");
                    commands.Add(PARAMETER_PID_OFF_SUPPORTED, "PidOffSupported");
                    commands.Add(PARAMETER_PRESCALER_SUPPORTED, "PrescalerSupported");
                    commands.Add(PARAMETER_USE_EPK, "UseEpk");
                    commands.Add(PARAMETER_RESUME_ON_SUPPORTED, "ResumeOnSupported");
                    commands.Add(PARAMETER_RESUME_ON, "ResumeOn");
                    commands.Add(PARAMETER_VERSION, "Version");
                    commands.Add(PARAMETER_WAIT_TIME_AFTER_ERROR, "WaitTimeAfterError");
                    commands.Add(PARAMETER_TRANSPORT_LAYER_VERSION, "TransportLayerVersion");
                    commands.Add(PARAMETER_USE_SEED_AND_KEY, "UseSeedAndKey");
                    commands.Add(PARAMETER_SEED_AND_KEY_FILE, "SeedAndKeyFilename");
                    commands.Add(PARAMETER_SLAVE_INIT, "InitSlave");
                    commands.Add(PARAMETER_SLAVE_INIT_DATA, "SlaveInitData");
                    commands.Add(PARAMETER_SLAVE_INIT_DATA_ADDRESS, "SlaveInitDataAddress");
                    commands.Add(PARAMETER_SLAVE_INIT_DATA_ADDRESS_EXTENSION, "SlaveInitDataAdrExtension");
                    commands.Add(PARAMETER_TIME_STAMP_SIZE, "TimeStampSize");
                    commands.Add(PARAMETER_TIME_STAMP_RESOLUTION, "TimeStampResolution");
                    commands.Add(PARAMETER_TIME_STAMP_TICKS, "TimeStampTicks");
                    commands.Add(PARAMETER_TIME_STAMP_FIXED, "TimeStampFixed");
                    // The flag is set only after every Add succeeds. If one throws, the next
                    // access rebuilds the dictionary from scratch.
                    commandListInited = true;

                    #endregion Properties
                }

                return commands;
            }
        }

        #region Scripting

        /// <summary>
        /// Creates a string containing a hierarchical name(path) of this sensor object in a specific language (VBScript, Xml).
        /// </summary>
        /// <returns>Hierarchical path as string</returns>
        public override string HierarchieToScriptCode()
        {
            string hierarchie = string.Empty;

            CALVETIX.Shared.Model.IParamObject mn = this.Parent;

            if (mn != null)
            {
                CALVETIX.Shared.ScriptLanguage scriptLanguage = ScriptRecorder.Language;

                // Only VBScript gets a path; other languages return an empty string.
                if (scriptLanguage == CALVETIX.Shared.ScriptLanguage.VBScript)
                {
                    // add parent "ECU" to script
                    hierarchie = ((IMacroRecording)mn).HierarchieToScriptCode();
                    // ".ProtocolXCP" is appended only when the parent produced a path, so an empty
                    // parent path stays empty.
                    if (hierarchie.Length > 0)
                    {
                        hierarchie += ".ProtocolXCP";
                    }
                }
            }

            return hierarchie;
        }

        /// <summary>
        /// Creates a vbscript of a get or set command
        /// </summary>
        /// <param name="command">get or set command of vbscript</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="hier">Hierarchie</param>
        /// <returns>vbscript string</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Always empty, so no get or set commands are recorded for this node.
            return string.Empty;
        }
        #endregion Scripting

        #endregion Macro

        /// <summary>
        /// Check VersionNumberString, convert it to UShort and return it
        /// </summary>
        /// <param name="versionString">version string</param>
        /// <returns>UShort version</returns>
        private static ushort VersionNumberStringToUshort(string versionString)
        {
            double math;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";

            // A fixed "." separator makes parsing independent of the current culture.
            // AllowDecimalPoint alone rejects signs, exponents, thousands separators and
            // surrounding white space.
            if (!double.TryParse(versionString, NumberStyles.AllowDecimalPoint, numberFormatInfo, out math))
            {
                throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.INVALID_FORMAT);
            }

            // Values below 1 are rejected, so "0.5" and "0" fail with VALUE_NOT_AVAILABLE even
            // though they parse.
            if (math < 1)
            {
                throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
            }

            // Truncating the parsed double keeps only the integer part, e.g. 1.25 gives a major of
            // 1. The minor is then read from the text after the dot, so "1.25" yields a minor of
            // 25, not a quarter.
            uint major = (uint)math;
            uint minor = 0;

            // The minor is parsed from the raw text rather than the double so that "1.10" and
            // "1.1" stay distinct, giving minors 10 and 1.
            int dotIndex = versionString.IndexOf(".");

            if (dotIndex >= 0)
            {
                string minorString = versionString.Remove(0, dotIndex + 1);

                // NumberStyles.None rejects signs, spaces and further dots, so a string such as
                // "1.2.3" fails here even though the double parse above stopped earlier.
                if (!(uint.TryParse(minorString, NumberStyles.None, null, out minor)))
                {
                    throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }

                if (minor > Byte.MaxValue)
                {
                    throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }
            }

            // Packs the version as major in the high byte and minor in the low byte, e.g. "1.0"
            // gives 1*256+0 = 256 and "1.3" gives 259. Minor is limited to 0..255 above, but a
            // major of 256 or more makes the result wrap when it is cast to ushort.
            return (ushort)(major * 256 + minor);
        }

        /// <summary>
        /// gets/sets ui display version
        /// </summary>
        public string VersionUi
        {
            get
            {
                // Unpacks the high byte as major and the low byte as minor, e.g. 259 shows as
                // "1.3". The default of 0 shows as "0.0".
                return (Version / 256) + "." + (Version % 256);
            }
            set
            {
                ushort localValue = VersionNumberStringToUshort(value);

                // Only version 1.0 (packed as 256) is accepted from the UI. Any other well-formed
                // version still throws.
                if (localValue != 256)
                {
                    throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                Version = localValue;
            }
        }

        /// <summary>
        /// gets/sets ui display transport layer version
        /// </summary>
        public string TransportLayerVersionUi
        {
            get
            {
                // Same unpacking as VersionUi, e.g. 256 shows as "1.0".
                return (TransportLayerVersion / 256) + "." + (TransportLayerVersion % 256);
            }
            set
            {
                ushort localValue = VersionNumberStringToUshort(value);

                // Only transport layer version 1.0 (packed as 256) is accepted from the UI. Any
                // other well-formed version throws.
                if (localValue != 256)
                {
                    throw new CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                TransportLayerVersion = localValue;
            }
        }

        /// <summary>
        /// Get or set seed and key file name and extension
        /// </summary>
        [MalPropertyPublicString(MalPropertyTarget.All)]
        public string SeedAndKey
        {
            get
            {
                // Reports the stored name with the extension replaced by the one for the current
                // system, e.g. "key.dll" reads back as "key.dlm" on a logger system.
                return Path.ChangeExtension(SeedAndKeyFilename, SeedAndKeyExtension);
            }
            set
            {
                // The setter stores the name as given, with no extension change. The getter, by
                // contrast, reports it with the system-specific extension.
                SeedAndKeyFilename = value;
                CheckSeedAndKeyFile(this.parent as Ecu);
            }
        }

        /// <summary>
        /// Returns the seed and key file extension
        /// </summary>
        public string SeedAndKeyExtension
        {
            get
            {
                // A logger system uses ".dlm", and any other or unknown system uses ".dll".
                MalSystem malSystem = this.MalSystem as MalSystemLogger;

                if (malSystem != null)
                {
                    return ".dlm";
                }
                else
                {
                    return ".dll";
                }
            }
        }

        /// <summary>
        /// Get or set protocol byte order for UI
        /// </summary>
        public ProtocolByteOrderUi ByteOrderUi
        {
            get
            {
                // Shares the byteOrder key with ByteOrder, so both views change together. The
                // unset default here is INTEL, and the setter always stores and fires a change.
                return (ProtocolByteOrderUi)this.GetValue(PARAMETER_BYTE_ORDER, ProtocolByteOrderUi.INTEL);
            }
            set
            {
                this.SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets/Sets slave init data for UI
        /// </summary>
        public string SlaveInitDataUi
        {
            get
            {
                // The UI text view of the stored bytes. An unset value is shown from an empty
                // array.
                return MalDataType.ByteArrayToString(this.SlaveInitData);
            }
            set
            {
                this.SlaveInitData = MalDataType.ByteArrayFromString(value);
            }
        }

        /// <summary>
        /// Gets/Sets optional Cmd list for UI
        /// </summary>
        public string OptionalCmdListUi
        {
            get
            {
                return MalDataType.ByteArrayToString(this.OptionalCmdList);
            }
            set
            {
                this.OptionalCmdList = MalDataType.ByteArrayFromString(value);
            }
        }

public bool StoreDaqSupported
{
    get { return (bool)GetValue("storeDaqSupported", false); }
    set { SetOrAddRecordableValue("storeDaqSupported", value); }
}

public byte[] OptionalLevel1CmdList
{
    get { return (byte[])GetValue("optionalLevel1CmdList", new byte[0]); }
    set { SetOrAddRecordableValue("optionalLevel1CmdList", value); }
}
    }
}
