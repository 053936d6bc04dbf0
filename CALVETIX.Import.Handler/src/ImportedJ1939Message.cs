/*
 * Holds one imported J1939 message: its signals, its transmit settings and the per-field Mixed
 * flags. It also decodes the J1939 header fields from CanID on demand. Every decoding property
 * reads only CanID, so changing CanID changes all of them at once. PduFormat decides two things:
 * whether the parameter group number keeps the middle byte, and whether that byte is read as a
 * destination address or as a group extension.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedJ1939Message : SignalList, IJ1939MessageImporter
    {
        #region Importerinterface

        public bool NameMixed { get; set; }

        public bool CanIdMixed { get; set; }

        public bool LengthMixed { get; set; }

        public bool CommentMixed { get; set; }

        public bool CyclicMixed { get; set; }

        public bool SenderMixed { get; set; }

        public bool OnRequestOnlyMixed { get; set; }

        #endregion

        #region Iimportedj1939message

        private bool _onRequestOnly;

        public ushort Length { get; set; }

        public uint CanID { get; set; }

        public string Sender { get; set; }

        public void AddSignal(IJ1939Signal sig)
        {
            // The signal's Parent is pointed at this message before it is stored in the list;
            // RemoveSignal leaves Parent unchanged.
            sig.Parent = this;
            GetSignalList().Add(sig);
        }

        public void RemoveSignal(IJ1939Signal sig)
        {
            GetSignalList().Remove(sig);
        }

        public string Comment { get; set; }

        public double CycleTime { get; set; }

        public bool Cyclic { get; set; }

        public bool OnRequestOnly
        {
            get { return _onRequestOnly; }
            set
            {
                _onRequestOnly = value;

                //Wenn Nachricht im OnRequestOnly-Modus ist (sprich nicht sendet), kann es auch nicht zyklisch sein -> deshalb hier das Update der enthaltenen Signale
                bool effectiveCyclicTimeForChildSignals = Cyclic && !_onRequestOnly;

                // Every entry in the list must be an IJ1939Signal, or the cast below throws
                // InvalidCastException.
                foreach (ISignal signal in GetSignalList())
                {
                    ((IJ1939Signal)signal).Cyclic = effectiveCyclicTimeForChildSignals;
                }
            }
        }

        public void MoveSignalToMessage(IJ1939Signal j1939Signal, IJ1939Message destinationMessage)
        {
            // The signal is removed here before the destination adds it, so it ends up in only the
            // destination's list.
            RemoveSignal(j1939Signal);
            destinationMessage.AddSignal(j1939Signal);
        }

        #endregion

        private const uint PRIO_FIELD_MASK = 0x1C000000;
        private const uint RESERVED_BIT_MASK = 0x02000000;
        private const uint DATA_PAGE_BIT_MASK = 0x01000000;
        /// <summary>
        /// Covers bits 8 to 25, which include the data page and reserved bits; after the shift in
        /// ParameterGroupNumber they land in bits 16 and 17 of the result.
        /// </summary>
        private const uint PARAMETERGROUPNUMBER_WITHOUT_DESTINATIONADDRESS_MASK = 0x03FFFF00; //Bits 8 - 25 (or 26)
        /// <summary>
        /// Drops the destination byte from the PGN: 0x03FFFF00 &amp; 0x03FF0000 = 0x03FF0000.
        /// </summary>
        private const uint PARAMETERGROUPNUMBER_WITH_DESTINATIONADDRESS_MASK = PARAMETERGROUPNUMBER_WITHOUT_DESTINATIONADDRESS_MASK & 0x03FF0000;
        private const uint SOURCE_ADDRESS_BIT_MASK = 0x000000FF;
        private const uint PDUFORMAT_BIT_MASK = 0x00FF0000; //Bits 16 - 24
        private const uint DESTINATION_ADDRESS_BIT_MASK = 0x0000FF00; //Bits 8 -16, Bits 16 - 17 =~ GROUP_EXTENSION_BIT_MASK

        #region J1939 decoding

        public byte Priority
        {
            // Bits 26 to 28 give a value from 0 to 7. For example, CanID 0x18FEF100 masks to
            // 0x18000000, and shifting right by 26 gives 6.
            get { return (byte)((CanID & PRIO_FIELD_MASK) >> 26); }
        }

        public bool Reserved
        {
            get { return (CanID & RESERVED_BIT_MASK) > 0;}
        }

        public bool DataPage
        {
            get { return (CanID & DATA_PAGE_BIT_MASK) > 0; }
        }

        public int ParameterGroupNumber
        {
            get
            {
                // Example for CanID 0x18FEF100: PduFormat is 0xFE (254), so the full mask applies
                // and (0x00FEF100 >> 8) = 0xFEF1. For CanID 0x18EA0017: PduFormat is 0xEA (234),
                // so the destination byte is cleared and the result is 0xEA00.
                uint parameterGroupNumberBitmask = HasDestinationAddress ? PARAMETERGROUPNUMBER_WITH_DESTINATIONADDRESS_MASK : PARAMETERGROUPNUMBER_WITHOUT_DESTINATIONADDRESS_MASK;
                return (int)((CanID & parameterGroupNumberBitmask) >> 8); 
            }
        }

        public byte SourceAddress
        {
            get { return (byte)(CanID & SOURCE_ADDRESS_BIT_MASK); }
        }

        public byte PduFormat
        {
            get { return (byte)((CanID & PDUFORMAT_BIT_MASK) >> 16); }
        }

        public bool HasDestinationAddress
        {
            // PduFormat values 0 to 239 carry a destination address and 240 to 255 carry a group
            // extension, so exactly one of this property and HasGroupExtension is true.
            get { return PduFormat < 240; }
        }

        public bool HasGroupExtension
        {
            get { return PduFormat >= 240; }
        }

        public byte DestinationAddress
        {
            get { return (byte)((CanID & DESTINATION_ADDRESS_BIT_MASK) >> 8); }
        }

        public byte GroupExtension
        {
            // Reads the same bits 8 to 15 as DestinationAddress; HasGroupExtension decides which
            // of the two readings applies.
            get { return (byte) ((CanID & DESTINATION_ADDRESS_BIT_MASK) >> 8); }
        }
        #endregion
    }

    /// <summary>
    /// Inherits all state and decoding from ImportedJ1939Message unchanged and only adds the
    /// IJ1939DiagnosticMessageImporter interface.
    /// </summary>
    public class ImportedJ1939DiagnosticMessage : ImportedJ1939Message, IJ1939DiagnosticMessageImporter
    {
    }
}
