/*
 * Models an XCP DAQ list during import. The copy constructor takes an existing list and its
 * protocol and copies event, ODT limits, timing and packed-mode settings. It copies ODTs only when
 * the source list is predefined. Once a source list is attached, MaxOdt and MaxOdtEntries write
 * every new value through to it as well. IsValid recomputes the fill-level check only after
 * ListChanged is set. CPU-load data is held as separate CpuLoadConsumption objects built from the
 * given source. AddOdt and RemoveOdt throw here and work only in ImportedXcpPredefinedDaqList,
 * whose Active setter also passes the flag to each signal of the list.
 */
using System;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedXcpDaqList : ImportedDialogDaqList, IXcpPredefinedDaqList, IXcpDaqList, IXcpDaqTransLayer, IXcpDaqListImporter
    {
        /// <summary>
        /// Set only by the copy constructor. While it is non-null, the MaxOdt and MaxOdtEntries
        /// setters also write into this source list.
        /// </summary>
        private IXcpDaqList originalDaqList;

        private byte maxOdt;
        private byte maxOdtEntries;
        /// <summary>
        /// Last result of the fill-level check, reused while ListChanged is false.
        /// </summary>
        private bool _listValid; // flag for optimization
        /// <summary>
        /// Protected so the predefined subclass can add and remove ODTs directly.
        /// </summary>
        protected readonly IOdtList odtList = new ImportedOdtList();

        /// <summary>
        /// Starts as a static list with prescaler 1 and ODT consistency.
        /// </summary>
        public ImportedXcpDaqList()
        {
            IsDynamic = false;
            IsFixedEventNumber = false;
            Prescaler = 1;
            DaqConsistency = DaqConsistency.ODT;
            DaqPackedModeSampleCountValues = null;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not set Prescaler, IsDynamic or
        /// IsFixedEventNumber.
        /// </summary>
        public ImportedXcpDaqList(string listName, string listKey, uint eventNr, uint listNr, DaqType type, DaqConsistency consistency)
            : base(listName, listKey, eventNr, listNr, type)
        {
            DaqConsistency = consistency;
            DaqPackedModeSampleCountValues = null;
        }

        public ImportedXcpDaqList(string listName, uint eventNr, uint listNr, DaqType type, DaqConsistency consistency)
            : base(listName, eventNr, listNr, type)
        {
            DaqConsistency = consistency;
            DaqPackedModeSampleCountValues = null;
        }

        /// <summary>
        /// Copy constructor. Only predefined source lists bring their ODTs along, and
        /// DaqConsistency is taken from the source only for TimeSync and AngularSync lists.
        /// </summary>
        public ImportedXcpDaqList(IXcpDaqList daqList, IXcpProtocol proto)
            : base(GetDaqListName(daqList), GetDaqListKey(daqList), daqList.EventNo, daqList.ListNo, daqList.DaqType)
        {
            // Assigned before the property copies below. The MaxOdt and MaxOdtEntries assignments
            // therefore also write the same values back into the source list.
            originalDaqList = daqList;

            EventPriority = daqList.EventPriority;
            FirstPid = daqList.FirstPid;
            IsPredefined = daqList.IsPredefined;
            ListType = daqList.ListType;
            MaxOdt = daqList.MaxOdt;
            MaxOdtEntries = daqList.MaxOdtEntries;
            Prescaler = daqList.Prescaler;
            SampleInterval = daqList.SampleInterval;
            IsDynamic = daqList.IsDynamic;
            IsFixedEventNumber = daqList.IsFixedEventNumber;
            DaqPackedModeSupported = daqList.DaqPackedModeSupported;
            DaqPackedModeMandatory = daqList.DaqPackedModeMandatory;
            DaqPackedModeMandatory = daqList.DaqPackedModeMandatory;
            DaqPackedModeGroupedBy = daqList.DaqPackedModeGroupedBy;
            DaqPackedModeTimeStampType = daqList.DaqPackedModeTimeStampType;
            DaqPackedModeSampleCount = daqList.DaqPackedModeSampleCount;
            if (daqList.DaqPackedModeSampleCountValues != null)
            {
                DaqPackedModeSampleCountValues = daqList.DaqPackedModeSampleCountValues;
            }
            else
            {
                DaqPackedModeSampleCountValues = null;
            }

            Parent = proto;

            IXcpDaqListImporter daqListImporter = daqList as IXcpDaqListImporter;
            // A source that is not an IXcpDaqListImporter gives an unlimited polling channel
            // count. Example for CycleTime: importer cycle time 0 and SampleInterval 10 give 10,
            // while importer cycle time 5 gives 5.
            MaxPollingChannelCount = daqListImporter != null ? daqListImporter.MaxPollingChannelCount : int.MaxValue;

            CycleTime = (daqListImporter != null && daqListImporter.CycleTime > 0) ? daqListImporter.CycleTime : daqList.SampleInterval;

            // Do not add copy of odts when the list was not predefined originally.
            // Custom list odt count is limited. Import adds to many odts to custom lists.
            var predefinedDaqList = daqList as IXcpPredefinedDaqList;
            if (predefinedDaqList != null && predefinedDaqList.IsPredefined)
            {
                // Cleared first so the list holds exactly the source's ODTs. They go straight into
                // the ODT list without AddOdt, so they are not added as children.
                OdtList.Clear();
                foreach (IOdt odt in predefinedDaqList.OdtList)
                {
                    OdtList.Add(odt);
                }
            }

            // Any DaqType other than TimeSync or AngularSync always falls back to ODT consistency.
            DaqConsistency = ((daqList.DaqType == DaqType.AngularSync) || (daqList.DaqType == DaqType.TimeSync))
                ? daqList.DaqConsistency
                : DaqConsistency.ODT;
        }

        #region IXcpDaqList Members
        /// <summary>
        /// EventNumber is narrowed to ushort, so event numbers above 65535 do not fit.
        /// </summary>
        public ushort EventNo
        {
            get => (ushort)EventNumber;
            set => EventNumber = value;
        }

        public byte EventPriority { get; set; }

        public byte FirstPid { get; set; }

        public bool IsDynamic { get; set; }

        public bool IsPredefined { get; set; }

        public bool IsFixedEventNumber { get; set; }

        public ushort ListNo
        {
            get => (ushort)ListNumber;
            set => ListNumber = value;
        }

        public byte ListType { get; set; }

        public byte MaxOdt
        {
            get => maxOdt;
            set
            {
                if (originalDaqList != null) originalDaqList.MaxOdt = value;

                maxOdt = value;
            }
        }

        public byte MaxOdtEntries
        {
            get => maxOdtEntries;
            set
            {
                if (originalDaqList != null) originalDaqList.MaxOdtEntries = value;

                maxOdtEntries = value;
            }
        }

        public uint NoValueTimeout { get; set; }

        public byte Prescaler { get; set; }

        /// <summary>
        /// The list serves as its own signal list and transport layer. Values given to the
        /// TransportLayer setter are discarded.
        /// </summary>
        public ISignalList SignalList => this;

        public IXcpDaqTransLayer TransportLayer
        {
            get => this;
            set { } 
        }

        // IImportedSignalList
        public void AddSignal(IXcpSignal sig, bool signalAlreadyExists)
        {
            base.AddSignal(sig, signalAlreadyExists);
        }

        // IImportedSignalList
        public void RemoveSignal(IXcpSignal sig, bool signalWillBeReused)
        {
            base.RemoveSignal(sig, signalWillBeReused);
        }

        #endregion

        #region IXcpPredefinedDaqList Members

        public IOdtList OdtList => odtList;

        /// <summary>
        /// Throws in this class. Only ImportedXcpPredefinedDaqList overrides it to add ODTs.
        /// </summary>
        public virtual void AddOdt(IOdt odt)
        {
            throw new NotSupportedException();
        }

        public virtual void RemoveOdt(IOdt odt)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ISignalList Members

        public override bool IsValid
        {
            get
            {
                // the list valid flag can be updated by the AddSignal/RemoveSignal methods in the presentation layer
                // to indicate that the list valid should be calculated again (optimization)
                if (ListChanged)
                {
                    _listValid = DaqListFillLevelInfo.IsValid(this);
                }
                // Reading clears ListChanged, so later reads return the cached value until
                // something sets the flag again.
                ListChanged = false;
                return _listValid;
            }
        }

        #endregion

        public ICpuLoadConsumption CpuLoadDaq { get; private set; }

        public ICpuLoadConsumption CpuLoadStim { get; private set; }

        public double CpuLoadOdtFactorQueue { get; set; }

        public double CpuLoadOdtElementLoad { get; set; }

        /// <summary>
        /// Stores a new copy of the source, so later changes to the source do not reach this list.
        /// Null clears the value.
        /// </summary>
        public void SetCpuLoadDaq(ICpuLoadConsumption src)
        {
            if (src == null)
            {
                CpuLoadDaq = null;
            }
            else
            {
                CpuLoadDaq = new CpuLoadConsumption(src);
            }
        }

        public void SetCpuLoadStim(ICpuLoadConsumption src)
        {
            if (src == null)
            {
                CpuLoadStim = null;
            }
            else
            {
                CpuLoadStim = new CpuLoadConsumption(src);
            }
        }

        public double CycleTime { get; set; }

        public DaqConsistency DaqConsistency { get; set; }

        public bool DaqPackedModeSupported { get; set; }

        public bool DaqPackedModeMandatory { get; set; }

        public DaqPackedModeGroupedBy DaqPackedModeGroupedBy { get; set; }

        public DaqPackedModeTimeStampType DaqPackedModeTimeStampType { get; set; }

        public ushort DaqPackedModeSampleCount { get; set; }

        public ushort[] DaqPackedModeSampleCountValues { get; set; }
    }

    public class CpuLoadConsumption : ICpuLoadConsumption
    {
        #region Implementation of ICpuLoadConsumption

        public double CpuLoadDaqFactor { get; private set; }

        public double CpuLoadOdtFactorDaq { get; private set; }

        public double CpuLoadOdtEntryFactor { get; private set; }

        public System.Collections.Generic.IDictionary<ushort, double> OdtEntrySizeFactorTable { get; private set; }

        #endregion

        /// <summary>
        /// The source and its factor table must not be null. The table's entries are copied one by
        /// one into a new dictionary owned by this object.
        /// </summary>
        public CpuLoadConsumption(ICpuLoadConsumption src)
        {
            CpuLoadDaqFactor = src.CpuLoadDaqFactor;
            CpuLoadOdtFactorDaq = src.CpuLoadOdtFactorDaq;
            CpuLoadOdtEntryFactor = src.CpuLoadOdtEntryFactor;

            OdtEntrySizeFactorTable = new System.Collections.Generic.Dictionary<ushort, double>();
            foreach (ushort key in src.OdtEntrySizeFactorTable.Keys)
            {
                OdtEntrySizeFactorTable.Add(key, src.OdtEntrySizeFactorTable[key]);
            }
        }
    }
    public class ImportedXcpPredefinedDaqList : ImportedXcpDaqList
    {
        public ImportedXcpPredefinedDaqList()
        {

        }

        public ImportedXcpPredefinedDaqList(IXcpDaqList daqList, IXcpProtocol proto)
            : base(daqList, proto)
        {
        }

        /// <summary>
        /// Registers the ODT as a child and adds it to the ODT list. RemoveOdt undoes both steps.
        /// </summary>
        public override void AddOdt(IOdt odt)
        {
            this.AddChild(odt);
            this.odtList.Add(odt);
        }

        public override void RemoveOdt(IOdt odt)
        {
            this.RemoveChild(odt);
            this.odtList.Remove(odt);
        }

        private bool active;
        /// <summary>
        /// The setter applies the value to every signal in the list. The getter returns only the
        /// stored flag and does not read it back from the signals.
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
                foreach (ISignal sig in this.GetSignalList())
                {
                    sig.Active = active;
                }
            }
        }
    }
}
