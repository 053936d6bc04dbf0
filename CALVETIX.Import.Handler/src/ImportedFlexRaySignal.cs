/*
 * Represents an imported FlexRay signal whose parent is either a FlexRay frame or a PDU inside
 * such a frame. Setting Parent caches the protocol, which the protocol name, type and baud rate
 * then read. Sender, message name, frame id and timing are read from the frame reached through
 * Parent. When multi-cycle entries exist, BaseCycle and CycleRepetition come from them as lists
 * ordered by base cycle, joined with "; ". Otherwise both come from the frame. The data-filter
 * collection is created on the first AddDataFilter and dropped again when its last filter is
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedFlexRaySignal : ImportedSignal, IFlexRaySignal, IImportedProtocolFlexRay
    {
        public IList<IFlexRaySignalMultiCycle> MultiCycleList { get; } = new List<IFlexRaySignalMultiCycle>();
        public List<IFlexRaySignal> CycleListSiblings { get; set; } = new List<IFlexRaySignal>();

        /// <summary>
        /// Frame id 0 and update bit position -1 mean no explicit values yet. The signal starts as
        /// a plain, non-multiplexed signal with no Mixed flags set.
        /// </summary>
        public ImportedFlexRaySignal(bool s, string n, string k, string d)
            : base(s, n, k, d)
        {
            FrameId = 0;
            UpdateBitPosition = -1;
            FrameIdMixed = false;
            UpdateBitPositionMixed = false;
            MultiplexerType = MultiplexerType.NormalSignal;
            MultiplexerBitCount = 0;
        }

        internal bool FrameIdMixed { get; set; }

        public bool UpdateBitPositionMixed { get; set; }

        /// <summary>
        /// Copies only the frame id and update bit position on top of the base copy. Multi-cycle
        /// entries, siblings, data filters and send conditions start empty or unset, and the Mixed
        /// flags are cleared.
        /// </summary>
        protected internal ImportedFlexRaySignal(ImportedFlexRaySignal sig)
            : base(sig)
        {
            FrameId = sig.FrameId;
            UpdateBitPosition = sig.UpdateBitPosition;
            FrameIdMixed = false;
            UpdateBitPositionMixed = false;
        }

        #region IFlexRaySignalImporter Members

        /// <summary>
        /// Set only by the Parent setter. Until Parent is assigned it stays null, so ProtocolName,
        /// ProtocolType and Baudrate cannot be read.
        /// </summary>
        IImportedProtocol protocol;
        /// <summary>
        /// Only the setter is overridden. Reads of Parent use the base implementation.
        /// </summary>
        public override IParamObject Parent
        {
            // The protocol is resolved from the frame's parent. With a PDU parent it sits one
            // level higher, so its parents must not be null; a null value clears the protocol.
            set
            {
                base.Parent = value;
                if (value is IPdu)
                {
                    protocol = (IImportedProtocol) value.Parent.Parent;
                }
                else
                {
                    protocol = (value != null) ? (IImportedProtocol) value.Parent : null;
                }
            }
        }

        public uint FrameId { get; set; }

        /// <summary>
        /// Gets and sets the "update bit position". If the value is -1, no explicit update bit
        /// position exists(spec: implicit update bit is in LSB of the signal PDU).
        /// </summary>
        public int UpdateBitPosition { get; set; }

        public string SendConditions { get; set; }

        /// <summary>
        /// Null whenever no filter is held, so DataFilters returns null instead of an empty
        /// collection.
        /// </summary>
        private IGenericParamObjectCollection<IDataFilter> dataFilters;
        public void AddDataFilter(IDataFilter dataFilter)
        {
            if (dataFilters == null)
            {
                dataFilters = new GenericImportedParamObjectCollection<IDataFilter>();
            }
            dataFilters.Add(dataFilter);
        }

        public IGenericParamObjectCollection<IDataFilter> DataFilters
        {
            get { return dataFilters; }
        }

        /// <summary>
        /// Removing the last filter drops the collection, so DataFilters is null again and a later
        /// AddDataFilter creates a new one.
        /// </summary>
        public void RemoveDataFilter(IDataFilter dataFilter)
        {
            if (dataFilters != null)
            {
                dataFilters.Remove(dataFilter);
                if (dataFilters.Count < 1)
                {
                    dataFilters = null;
                }
            }
        }
        #endregion

        public void AddCycle(IFlexRaySignalMultiCycle cycle)
        {
            MultiCycleList.Add(cycle);
        }

        public void RemoveCycle(IFlexRaySignalMultiCycle cycle)
        {
            MultiCycleList.Remove(cycle);
        }

        /// <summary>
        /// Appends to two separate lists. RemoveCycle later removes from MultiCycleList only, so
        /// CycleListSiblings keeps its entry.
        /// </summary>
        public void AddCycleSibling(IFlexRaySignalMultiCycle cycle, IFlexRaySignal signal)
        {
            AddCycle(cycle);
            CycleListSiblings.Add(signal);
        }

        #region Overridden Properties

        /// <summary>
        /// Read from the cached protocol, which must be a FlexRay protocol for the cast to succeed.
        /// Values assigned to the setter are discarded.
        /// </summary>
        public uint Baudrate
        {
            get => ((IImportedProtocolFlexRay)Protocol).Baudrate;
            set {}
        }

        public override string ProtocolName => protocol.ProtocolName;

        public override ProtocolTypes ProtocolType => protocol.ProtocolType;

        public override IImportedProtocol Protocol => protocol;

        public override string Sender => Frame.Sender;

        /// <summary>
        /// Parent must be a FlexRay frame or a PDU whose parent is one. Any other parent type makes
        /// the cast throw.
        /// </summary>
        private IFlexRayFrame Frame => (Parent is IPdu) ? (IFlexRayFrame)Parent.Parent : (IFlexRayFrame)Parent;

        public override string Message => Frame.Name;

        /// <summary>
        /// The FlexRay frame id is reported through the CAN-id member.
        /// </summary>
        public override uint CanId => Frame.FrameID;

        /// <summary>
        /// Only an ImportedPdu parent yields a name. A frame parent, or another PDU type, gives an
        /// empty string.
        /// </summary>
        public override string PduName
        {
            get
            {
                ImportedPdu iPdu = (Parent as ImportedPdu);
                return (iPdu == null) ? string.Empty : iPdu.Name;
            }
        }

        /// <summary>
        /// Example: multi-cycle entries with base cycles 4, 0 and 2 give "0; 2; 4". With no entries
        /// the frame's own base cycle is returned as a single number.
        /// </summary>
        public override string BaseCycle
        {
            get
            {
                if (MultiCycleList != null && MultiCycleList.Count > 0)
                {
                    List<IFlexRaySignalMultiCycle> multiCycleListSorted =
                        this.MultiCycleList.ToList().OrderBy(x => x.BaseCycle).ToList();
                    string baseCycle = string.Empty;
                    foreach (IFlexRaySignalMultiCycle cycle in multiCycleListSorted)
                    {
                        if (!string.IsNullOrEmpty(baseCycle)) baseCycle += "; ";
                        baseCycle += cycle.BaseCycle.ToString();
                    }
                    return baseCycle;
                }
                else
                {
                    return this.Frame.BaseCycle.ToString();
                }
            }
        }

        /// <summary>
        /// Entries are sorted by base cycle, not by repetition, so each value lines up with the
        /// same position in BaseCycle. Example: (base 4, repetition 8) and (base 0, repetition 16)
        /// give "16; 8", matching BaseCycle "0; 4".
        /// </summary>
        public override string CycleRepetition
        {
            get
            {
                if (MultiCycleList != null && MultiCycleList.Count > 0)
                {
                    List<IFlexRaySignalMultiCycle> multiCycleListSorted =
                        this.MultiCycleList.ToList().OrderBy(x => x.BaseCycle).ToList();
                    string cycleRepetition = string.Empty;
                    foreach (IFlexRaySignalMultiCycle cycle in multiCycleListSorted)
                    {
                        if (!string.IsNullOrEmpty(cycleRepetition)) cycleRepetition += "; ";
                        cycleRepetition += cycle.CycleRepetition.ToString();
                    }
                    return cycleRepetition;
                }
                else
                {
                    return this.Frame.CycleRepetition.ToString();
                }
            }
        }
        #endregion
    }
}
