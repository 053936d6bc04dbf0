using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    ///   <para>Represents a XCP protocol.</para>
    /// </summary>
    public abstract class ImportedProtocolXcp : ImportedProtocol, IXcpProtocol, IImportedProtocolXcp
    {
        private byte addressGranularity;

        private byte addrExtensionType;

        private uint cmdTimeout;

        private byte daqConfigType;

        private readonly IGenericParamObjectCollection<IXcpDaqList> daqLists = new GenericImportedParamObjectCollection<IXcpDaqList>();

        private byte granularityOdtEntrySizeDaq;

        private byte identificationFieldType;

        private bool initSlave;

        private byte maxCto;

        private ushort maxDaq;

        private ushort maxDto;

        private ushort maxEventChannel;

        private byte maxOdtEntrySizeDaq;

        private byte minDaq;

        private byte optimizationType;

        private byte overloadIndicationType;

        private bool pidOffSupported;

        private bool prescalerSupported;

        private bool resumeOn;

        private bool resumeOnSupported;

        private bool storeDaqSupported;

        private uint slaveInitDataAddress;

        private byte slaveInitDataAdrExtension;

        private bool timeStampFixed;

        private byte timeStampSize;

        private int timeStampTicks;

        protected IXcpProtocolTransLayer transportLayer;

        private bool useEpk;

        private bool useNoValueTimeout;

        private ushort waitTimeAfterError;

        private readonly IParamObjectList calibrationPages = new ImportedParamObjectList();

        private ByteOrder byteOrder = ByteOrder.INTEL;

        private byte[] optionalCmdList = new byte[0];

        private byte[] slaveInitData = new byte[0];

        private DaqTimestampUnit timeStampResolution = DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1MS;

        private ushort version = 0x0100;
        
        private byte[] optionalCmdListLevel1 = new byte[0];

        private ushort transportLayerVersion = 0x0100;

        #region Constructor

        /// <summary>
        ///   <para>Initializes a new instance of the ImportedProtocolXcp class.
        /// </para>
        /// </summary>
        protected ImportedProtocolXcp()
        {
            this.ProtocolType = ProtocolTypes.None;
        }

        internal ImportedProtocolXcp(ImportedProtocolXcp srcProto) : this()
        {
            // The transport layer is assigned before any other property. Each setter below then
            // writes into it as well as into this copy. Because source and copy hold the same
            // transport layer instance, copying pushes the source's values into that shared layer
            // again.
            this.TransportLayer =  srcProto.TransportLayer;
            // The file name is copied before UseSeedAndKey because UseSeedAndKey is derived from
            // it. Assigning UseSeedAndKey on the next line changes nothing.
            this.SeedAndKeyFilename = srcProto.SeedAndKeyFilename;
            this.UseSeedAndKey = srcProto.UseSeedAndKey;
            this.AddressGranularity = srcProto.AddressGranularity;
            this.AddrExtensionType = srcProto.AddrExtensionType;
            this.ByteOrder = srcProto.ByteOrder;
            this.CmdTimeout = srcProto.CmdTimeout;
            this.DaqConfigType = srcProto.DaqConfigType;
            this.GranularityOdtEntrySizeDaq = srcProto.GranularityOdtEntrySizeDaq;
            this.IdentificationFieldType = srcProto.IdentificationFieldType;
            this.InitSlave = srcProto.InitSlave;
            this.MaxCto = srcProto.MaxCto;
            this.MaxDaq = srcProto.MaxDaq;
            this.MaxDto = srcProto.MaxDto;
            this.MaxEventChannel = srcProto.MaxEventChannel;
            this.MaxOdtEntrySizeDaq = srcProto.MaxOdtEntrySizeDaq;
            this.MinDaq = srcProto.MinDaq;
            this.OptimizationType = srcProto.OptimizationType;
            // The byte arrays are assigned by reference here and for SlaveInitData and
            // OptionalLevel1CmdList. Source and copy share the same array, so changing its
            // contents affects both.
            this.OptionalCmdList = srcProto.OptionalCmdList;
            this.OverloadIndicationType = srcProto.OverloadIndicationType;
            this.PidOffSupported = srcProto.PidOffSupported;
            this.PrescalerSupported = srcProto.PrescalerSupported;
            this.ResumeOn = srcProto.ResumeOn;
            this.ResumeOnSupported = srcProto.ResumeOnSupported;
            this.StoreDaqSupported = srcProto.StoreDaqSupported;
            // If the source has a transport layer, its getter returns the layer's array rather
            // than the source's own field.
            this.SlaveInitData = srcProto.SlaveInitData;
            this.SlaveInitDataAddress = srcProto.SlaveInitDataAddress;
            this.SlaveInitDataAdrExtension = srcProto.SlaveInitDataAdrExtension;
            this.TimeStampFixed = srcProto.TimeStampFixed;
            this.TimeStampResolution = srcProto.TimeStampResolution;
            this.TimeStampSize = srcProto.TimeStampSize;
            this.TimeStampTicks = srcProto.TimeStampTicks;
            this.UseEpk = srcProto.UseEpk;
            this.UseNoValueTimeout = srcProto.UseNoValueTimeout;
            this.Version = srcProto.Version;
            this.WaitTimeAfterError = srcProto.WaitTimeAfterError;
            this.OptionalLevel1CmdList = srcProto.OptionalLevel1CmdList;
            // These version 1.3 values are plain auto-properties. They are never forwarded to the
            // transport layer.
            this.CpuLoadMaxTotal = srcProto.CpuLoadMaxTotal;
            this.DaqMemoryConsumptionDaqMemoryLimit = srcProto.DaqMemoryConsumptionDaqMemoryLimit;
            this.DaqMemoryConsumptionDaqSize = srcProto.DaqMemoryConsumptionDaqSize;
            this.DaqMemoryConsumptionOdtSize = srcProto.DaqMemoryConsumptionOdtSize;
            this.DaqMemoryConsumptionOdtEntrySize = srcProto.DaqMemoryConsumptionOdtEntrySize;
            this.DaqMemoryConsumptionOdtDaqBufferElementSize = srcProto.DaqMemoryConsumptionOdtDaqBufferElementSize;
            this.DaqMemoryConsumptionOdtStimBufferElementSize = srcProto.DaqMemoryConsumptionOdtStimBufferElementSize;
            this.TransportLayerVersion = srcProto.TransportLayerVersion;
            this.TransportLayerName = srcProto.TransportLayerName;
        }
        #endregion

        #region Implementation of IXcpProtocol

        public string SeedAndKeyFilename
        {
            get
            {
                return seedAndKeyFilename;
            }
            set
            {
                this.seedAndKeyFilename = value;
            }
        }
        private string seedAndKeyFilename = String.Empty;

        public bool UseSeedAndKey
        {
            // Derived only from the file name. True exactly when the name is neither null nor
            // empty.
            get { return !string.IsNullOrEmpty(seedAndKeyFilename); }
            // The setter ignores its value so that the interface stays satisfied. To turn seed and
            // key off, clear SeedAndKeyFilename instead.
            set { }
        }

        /// <summary>
        /// <para>Adds a DAQList to this protocol.</para>
        /// </summary>
        /// <param name="daqList">The new DAQ list.</param>
        public void AddDaqList(IXcpDaqList daqList)
        {
            // The parent is set before the list is added, so the list already points back to this
            // protocol when the collection receives it. No check stops the same list from being
            // added twice.
            daqList.Parent = this;
            this.daqLists.Add(daqList);
        }

        /// <summary>
        ///  <para>Gets or sets the address granularity of the ECU.
        /// </para>
        /// </summary>
        /// <value>
        ///   <para>The address granularity of the ECU.</para>
        /// </value>
        public byte AddressGranularity
        {
            set
            {
                this.addressGranularity = value;
                // Every forwarding setter casts the layer to IXcpProtocol. An attached layer that
                // does not implement it throws InvalidCastException on the first assignment. The
                // local field is already updated when that happens.
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).AddressGranularity = value;
            }
            
            // Reads return the local field even when a layer is attached. After the layer changes
            // on its own, it can hold a different value than this getter reports.
            get
            { return this.addressGranularity; }
        }

        /// <summary>
        ///  <para>Gets or sets the address extension type of the ECU.
        /// </para>
        /// </summary>
        /// <value>
        ///  
        ///     
        /// <para>The address extension type of the ECU.</para>
        ///   
        /// </value>
        public byte AddrExtensionType
        {
            set
            {
                this.addrExtensionType = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).AddrExtensionType = value;
            }
            
            get
            { return this.addrExtensionType; }
        }

        /// <summary>
        ///  <para>Gets or sets the byte order of the ECU.
        /// </para>
        /// </summary>
        public ByteOrder ByteOrder
        {
            set
            {
                this.byteOrder = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).ByteOrder = value;
            }
            
            get
            { return this.byteOrder; }
        }

        /// <summary>
        ///  <para>Gets or sets the command timeout of the ECU.
        /// </para>
        /// </summary>
        public uint CmdTimeout
        {
            set
            {
                this.cmdTimeout = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).CmdTimeout = value;
            }
            
            get
            { return this.cmdTimeout; }
        }

        /// <summary>
        ///  <para>Gets or sets the DAQ config type of the ECU.
        /// </para>
        /// </summary>
        public byte DaqConfigType
        {
            set
            {
                this.daqConfigType = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).DaqConfigType = value;
            }
            
            get
            { return this.daqConfigType; }
        }

        /// <summary>
        ///  <para>Gets the collection of DAQ lists.
        /// </para>
        /// </summary>
        /// <value>
        /// 
        ///   <para>The collection of DAQLists.</para>
        /// </value>
        public IGenericParamObjectCollection<IXcpDaqList> DaqListList
        { get { return this.daqLists; } }

        /// <summary>
        ///  <para>Gets or sets the granularity ODT entry size of the ECU.
        /// </para>
        /// </summary>
        public byte GranularityOdtEntrySizeDaq
        {
            set
            {
                this.granularityOdtEntrySizeDaq = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).GranularityOdtEntrySizeDaq = value;
            }
            
            get
            { return this.granularityOdtEntrySizeDaq; }
        }

        /// <summary>
        /// <para>Gets or sets the identification field type of the ECU.
        /// </para>
        /// </summary>
        public byte IdentificationFieldType
        {
            set
            {
                this.identificationFieldType = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).IdentificationFieldType = value;
            }
            
            get
            { return this.identificationFieldType; }
        }

        /// <summary>
        ///  <para>Gets or sets whether the slave must be initialized or not.</para>
        /// </summary>
        public bool InitSlave
        {
            set
            {
                this.initSlave = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).InitSlave = value;
            }
            
            get
            { return this.initSlave; }
        }

        /// <summary>
        /// <para>Gets or sets the max CTO of the ECU.</para>
        /// </summary>
        public byte MaxCto
        {
            set
            {
                this.maxCto = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MaxCto = value;
            }
            
            get
            { return this.maxCto; }
        }

        /// <summary>
        ///  <para>Gets or sets the max DAQ of the ECU.
        /// </para>
        /// </summary>
        public ushort MaxDaq
        {
            set
            {
                this.maxDaq = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MaxDaq = value;
            }
            
            get
            { return this.maxDaq; }
        }

        /// <summary>
        /// <para>Gets or sets the max DTO of the ECU.</para>
        /// </summary>
        public ushort MaxDto
        {
            set
            {
                this.maxDto = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MaxDto = value;
            }
            
            get
            { return this.maxDto; }
        }

        
        /// <summary>
        ///  <para>Gets or sets the max event channel of the ECU.
        /// </para>
        /// </summary>
        public ushort MaxEventChannel
        {
            set
            {
                this.maxEventChannel = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MaxEventChannel = value;
            }
            
            get
            { return this.maxEventChannel; }
        }
        
        
        /// <summary>
        /// <para>Gets or sets the maximum ODT entry size for DAQ processing of the ECU.</para>
        /// </summary>
        public byte MaxOdtEntrySizeDaq
        {
            set
            {
                this.maxOdtEntrySizeDaq = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MaxOdtEntrySizeDaq = value;
            }
            
            get
            { return this.maxOdtEntrySizeDaq; }
        }

        /// <summary>
        ///  <para>Gets or sets the min DAQ of the ECU.
        /// </para>
        /// </summary>
        public byte MinDaq
        {
            set
            {
                this.minDaq = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).MinDaq = value;
            }
            
            get
            { return this.minDaq; }
        }

        /// <summary>
        ///  <para>Gets or sets the optimization type of the ECU.
        /// </para>
        /// </summary>
        public byte OptimizationType
        {
            set
            {
                this.optimizationType = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).OptimizationType = value;
            }
            
            get
            { return this.optimizationType; }
        }

        /// <summary>
        /// <para>Gets or sets the optional command list of the ECU.
        /// </para>
        /// </summary>
        public byte[] OptionalCmdList
        {
            set
            {
                this.optionalCmdList = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).OptionalCmdList = value;
            }
            
            get
            { return this.optionalCmdList; }
        }

        /// <summary>
        /// A new OptionalCommandList is built over the current array on every read. It reflects
        /// later assignments to OptionalCmdList but is not cached.
        /// </summary>
        public OptionalCommandList OptionalCommandList
        { get { return new OptionalCommandList(optionalCmdList); } }


        /// <summary>
        ///  <para>Gets or sets the overload indication type of the ECU.
        /// </para>
        /// </summary>
        public byte OverloadIndicationType
        {
            set
            {
                this.overloadIndicationType = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).OverloadIndicationType= value;
            }
            
            get
            { return this.overloadIndicationType; }
        }

        /// <summary>
        ///  <para>Gets or sets whether PID off is supported or not.
        /// </para>
        /// </summary>
        public bool PidOffSupported
        {
            set
            {
                this.pidOffSupported = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).PidOffSupported = value;
            }
            
            get
            { return this.pidOffSupported; }
        }

        /// <summary>
        /// <para>Gets or sets whether the individual DTO prescaler is supported or not.
        /// </para>
        /// </summary>
        public bool PrescalerSupported
        {
            set
            {
                this.prescalerSupported = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).PrescalerSupported = value;
            }
            
            get
            { return this.prescalerSupported; }
        }

        /// <summary>
        /// <para>Removes a DAQList from this protocol.</para>
        /// </summary>
        /// <param name="daqList">The DAQ list to be removed.</param>
        public void RemoveDaqList(IXcpDaqList daqList)
        {
            // The removed list keeps its Parent reference, because only AddDaqList touches Parent.
            this.daqLists.Remove(daqList);
        }

        /// <summary>
        ///  <para>Gets or sets whether resume mode is active or not.
        /// </para>
        /// </summary>
        public bool ResumeOn
        {
            set
            {
                this.resumeOn = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).ResumeOn = value;
            }
            
            get
            { return this.resumeOn; }
        }

        /// <summary>
        ///  <para>Gets or sets whether resume cursor is supported or not.
        /// </para>
        /// </summary>
        public bool ResumeOnSupported
        {
            set
            {
                this.resumeOnSupported = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).ResumeOnSupported = value;
            }
            
            get
            { return this.resumeOnSupported; }
        }

        /// <summary>
        /// <para>Gets or sets the slave init data of the ECU.
        /// </para>
        /// </summary>
        public byte[] SlaveInitData
        {
            set
            {
                this.slaveInitData = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).SlaveInitData = value;
            }
            
            // Unlike most getters here, this one prefers the attached layer's data. After a layer
            // is attached, a value set earlier only on this object is hidden until it is written
            // again.
            get
            {
                if (this.transportLayer != null)
                    return ((IXcpProtocol) this.transportLayer).SlaveInitData;
                
                return this.slaveInitData;
            }
        }
        
        /// <summary>
        /// <para>Gets or sets the slave init data address of the ECU.
        /// </para>
        /// </summary>
        public uint SlaveInitDataAddress
        {
            set
            {
                this.slaveInitDataAddress = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).SlaveInitDataAddress = value;
            }
            
            get
            { return this.slaveInitDataAddress; }
        }

        /// <summary>
        /// <para>Gets or sets the slave init data adress extension of the ECU.
        /// </para>
        /// </summary>
        public byte SlaveInitDataAdrExtension
        {
            set
            {
                this.slaveInitDataAdrExtension = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).SlaveInitDataAdrExtension = value;
            }
            
            get
            { return this.slaveInitDataAdrExtension; }
        }
        

        /// <summary>
        /// <para>Gets or sets whether time stamp is fixed or not.</para>
        /// </summary>
        public bool TimeStampFixed
        {
            set
            {
                this.timeStampFixed = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).TimeStampFixed = value;
            }
            
            get
            { return this.timeStampFixed; }
        }

        /// <summary>
        /// <para>Gets or sets the time stamp resolution given in units of the array DAQ_TIMESTAMP_UNIT_TABLE.
        /// </para>
        /// </summary>
        public DaqTimestampUnit TimeStampResolution
        {
            set
            {
                this.timeStampResolution = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).TimeStampResolution = value;
            }
            
            get
            { return this.timeStampResolution; }
        }

        /// <summary>
        /// <para>Gets or sets the size of the time stamp of the ECU.
        /// </para>
        /// </summary>
        public byte TimeStampSize
        {
            set
            {
                this.timeStampSize = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).TimeStampSize = value;
            }
            
            get
            { return this.timeStampSize; }
        }
        
        /// <summary>
        /// <para>Gets or sets the ticks of the time stamp of the ECU.
        /// </para>
        /// </summary>
        public int TimeStampTicks
        {
            set
            {
                this.timeStampTicks = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).TimeStampTicks = value;
            }
            
            get
            { return this.timeStampTicks; }
        }

        /// <summary>
        /// <para>Gets or sets the transport layer of the ECU.
        /// </para>
        /// </summary>
        public IXcpProtocolTransLayer TransportLayer
        {
            set
            { this.transportLayer = value; }
            
            get
            { return this.transportLayer; }
        }

        /// <summary>
        /// <para>Gets or sets whether electronic program key is supported or not.
        /// </para>
        /// </summary>
        public bool UseEpk
        {
            set
            {
                this.useEpk = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).UseEpk = value;
            }
            
            get
            { return this.useEpk; }
        }

        /// <summary>
        /// <para>Gets or sets whether no value timeout supported or not.
        /// </para>
        /// </summary>
        public bool UseNoValueTimeout
        {
            set
            {
                this.useNoValueTimeout = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).UseNoValueTimeout = value;
            }
            
            get
            { return this.useNoValueTimeout; }
        }

        /// <summary>
        ///  <para>Gets or sets the version of the ECU.
        /// </para>
        /// </summary>
        public ushort Version
        {
            set
            {
                this.version = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).Version = value;
            }
            
            get
            { return this.version; }
        }

        /// <summary>
        /// <para>Gets or sets the wait time after error of the ECU.</para>
        /// </summary>
        public ushort WaitTimeAfterError
        {
            set
            {
                this.waitTimeAfterError = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).WaitTimeAfterError = value;
            }
            
            get
            { return this.waitTimeAfterError; }
        }

        public IParamObjectList CalibrationPages
        { get { return this.calibrationPages; } }

        public void AddCalibrationPage(IXcpCalibrationPage page)
        {
            // Only one page with number 0 is kept. A second page 0 is ignored without an error,
            // and its Parent stays unset. Pages with any other number may repeat.
            if (page.PageNumber == 0)
            {
                foreach (IXcpCalibrationPage pg in calibrationPages.GetChildList())
                {
                    if (pg.PageNumber == 0)
                        return;
                }
            }

            // The page is added before Parent is assigned, so the collection sees a page whose
            // Parent is still its old value.
            calibrationPages.Add(page);
            page.Parent = this;
        }

        public void RemoveCalibrationPage(IXcpCalibrationPage page)
        {
            calibrationPages.Remove(page);
            // Parent is cleared even when the page was not in the list.
            page.Parent = null;
        }
        #endregion

        #region Implementation of IXcpProtocol 1.3.0.0

        public double CpuLoadMaxTotal { get; set; }
        public UInt32 DaqMemoryConsumptionDaqMemoryLimit { get; set; }
        public UInt16 DaqMemoryConsumptionDaqSize { get; set; }
        public UInt16 DaqMemoryConsumptionOdtSize { get; set; }
        public UInt16 DaqMemoryConsumptionOdtEntrySize { get; set; }
        public UInt16 DaqMemoryConsumptionOdtDaqBufferElementSize { get; set; }
        public UInt16 DaqMemoryConsumptionOdtStimBufferElementSize { get; set; }

        /// <summary>
        /// The default is 0x0100, the same as Version. It is not forwarded to the transport layer.
        /// </summary>
        public ushort TransportLayerVersion
        {
            get { return transportLayerVersion; }
            set { transportLayerVersion = value; }
        }

        /// <summary>
        /// Not forwarded to the transport layer. It starts as null, not empty.
        /// </summary>
        public String TransportLayerName { get; set; }

        public byte[] OptionalLevel1CmdList
        {
            get { return optionalCmdListLevel1; }
            set
            {
                optionalCmdListLevel1 = value;
                if (this.transportLayer != null)
                {
                    ((IXcpProtocol)this.transportLayer).OptionalLevel1CmdList = value;
                }
            }
        }

        public OptionalCommandList OptionalCommandListLevel1
        { get { return new OptionalCommandList(optionalCmdListLevel1); } }

        public bool StoreDaqSupported
        {
            set
            {
                storeDaqSupported = value;
                if (this.transportLayer != null)
                    ((IXcpProtocol) this.transportLayer).StoreDaqSupported = value;
            }

            get
            { return this.storeDaqSupported; }
        }
        #endregion
    }
}
