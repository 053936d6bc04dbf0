/*
 * Models an imported FlexRay description as a tree of parent and child objects. A protocol object
 * holds cluster and node timing parameters and owns frames as children, and each frame owns its
 * signals and PDUs. A signal reads its frame id, reference and cyclic flag from its parent frame
 * when it has one. FlexRayFrameMap picks, among frames that share one identifier, the one whose
 * cycle pattern fits a given cycle count. The connector reports what FlexRay supports and runs the
 * post-import setup of every FlexRay signal found under it. ECU list and ECU objects hold ECUs and
 * protocols as children in the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    #region Flexray

    /// <summary>
    /// Frames that share one identifier and differ only in their cycle pattern; the FIBEX lookup in
    /// TrafficAnalzerHelper keys one of these lists per identifier in FramesMap.
    /// </summary>
    public class FlexRayFrameMap : List<ImporterFlexRayFrame>
    {
        /// <summary>
        /// Returns the first frame in list order whose pattern includes the cycle count, or null if
        /// none does. A frame matches when the distance between the count and BaseCycle is a
        /// multiple of CycleRepetition.
        /// </summary>
        public ImporterFlexRayFrame GetFrame(int cyclceCount)
        {
            foreach (var frame in this)
            {
                byte cycle = frame.BaseCycle;
                byte repetition = frame.CycleRepetition;
                // Example: BaseCycle 1 and CycleRepetition 4 give |9 - 1| = 8 and 8 % 4 = 0 for
                // count 9, a match, but 1 % 4 = 1 for count 0, no match. CycleRepetition must be
                // nonzero, because integer % by zero throws.
                if (Math.Abs(cyclceCount - cycle) % repetition == 0)
                {
                    return frame;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Wrapper-Class for the FlexRay Connector
    /// </summary>
    public class FlexRayConnector : ImporterConnector, IBusConnectorImporter
    {
        #region IConditions Member
        public override ProtocolTypes SupportedProtocols
        {
            get
            {
                return ProtocolTypes.FlexRay;
            }
        }

        /// <summary>
        /// Returns the same answer whatever protocol is passed in: characteristics are offered only
        /// as measurements.
        /// </summary>
        public override CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto)
        {
            return CharacteristicSupport.AsMeasurement;
        }

        public override bool SupportsCanFD(ProtocolTypes proto)
        {
            return false;
        }

        /// <summary>
        /// Only FlexRay reports event-triggered signals; every other protocol type falls through to
        /// false.
        /// </summary>
        public override bool SupportsEventTriggeredSignals(ProtocolTypes protoType)
        {
            switch (protoType)
            {
                case ProtocolTypes.FlexRay:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Collects the ImporterFlexRaySignal children and lets each one finish its own setup once
        /// the import has filled the tree.
        /// </summary>
        public override void InitAfterImport()
        {
            IParamObjectList signalList = GetChildListWithType(typeof(ImporterFlexRaySignal), true);
            foreach (ImporterFlexRaySignal signal in signalList)
            {
                signal.InitAfterImport();
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain parameter holder: the setters store values without range checks. Frames are attached
    /// through AddFrame and RemoveFrame as children of this object.
    /// </summary>
    public class ImporterFlexRayProtocol :
        ImporterObject,
        IFlexRayProtocol
    {
        public uint Baudrate { get; set; }
        public FlexRayChannelRef ChannelRef { get; set; }
        public byte ColdStartAttempts { get; set; }
        public byte ListenNoise { get; set; }
        public ushort MacroPerCycle { get; set; }
        public byte MaxWithoutClockCorrectionFatal { get; set; }
        public byte MaxWithoutClockCorrectionPassive { get; set; }
        public byte NetworkManagementVectorLength { get; set; }
        public ushort NumberOfMinislots { get; set; }
        public ushort NumberOfStaticSlots { get; set; }
        public ushort OffsetCorrectionStart { get; set; }
        public byte PayloadLengthStatic { get; set; }
        public byte SyncNodeMax { get; set; }

        public byte ActionPointOffset { get; set; }
        public byte CasRxLowMax { get; set; }
        public byte DynamicSlotIdlePhase { get; set; }
        public double Macrotick { get; set; }
        public byte Minislot { get; set; }
        public byte MinislotActionPointOffset { get; set; }
        public ushort Nit { get; set; }
        public ushort StaticSlot { get; set; }
        public byte SymbolWindow { get; set; }
        public byte TssTransmitter { get; set; }
        public byte WakeupSymbolRxIdle { get; set; }
        public byte WakeupSymbolRxLow { get; set; }
        public ushort WakeupSymbolRxWindow { get; set; }
        public byte WakeupSymbolTxIdle { get; set; }
        public byte WakeupSymbolTxLow { get; set; }
        public double Cycle { get; set; }
        public double MaxInitializationError { get; set; }
        public double SampleClockPeriod { get; set; }
        public bool AllowHaltDueToClock { get; set; }
        public byte AllowPassiveToActive { get; set; }
        public byte ClusterDriftDamping { get; set; }
        public byte DecodingCorrection { get; set; }
        public byte DelayCompensationA { get; set; }
        public byte DelayCompensationB { get; set; }
        public byte ExternOffsetCorrection { get; set; }
        public byte ExternRateCorrection { get; set; }
        public bool KeySlotUsedForStartup { get; set; }
        public bool KeySlotUsedForSync { get; set; }
        public ushort LatestTx { get; set; }
        public byte MacroInitialOffsetA { get; set; }
        public byte MacroInitialOffsetB { get; set; }
        public byte MaxPayloadLengthDynamic { get; set; }
        public uint MicroPerCycle { get; set; }
        public ushort OffsetCorrectionOut { get; set; }
        public byte SamplesPerMicrotick { get; set; }
        public bool SingleSlotEnabled { get; set; }
        public FlexRayChannelRef WakeUpChannel { get; set; }
        public byte WakeupPattern { get; set; }

        public ushort AcceptedStartupRange { get; set; }
        public uint ListenTimeout { get; set; }
        public ushort MaxDrift { get; set; }
        public ushort KeySlotUsage { get; set; }
        public ushort KeySlotId { get; set; }
        public byte MicroInitialOffsetA { get; set; }
        public byte MicroInitialOffsetB { get; set; }
        public double Microtick { get; set; }

        public double MicroPerMacroNom { get; set; }
        public ushort RateCorrectionOut { get; set; }

        #region fibex export
        /// <summary>
        /// Builds a new list on every read, keeping each non-null child. Changes to the returned
        /// list do not change the protocol's children.
        /// </summary>
        public ArrayList FrameList
        {
            get
            {
                // used by fibex exporter
                ArrayList trafficFrameList = new ArrayList();
                foreach (ImporterFlexRayFrame frame in childList)
                {
                    if (frame != null)
                    {
                        trafficFrameList.Add(frame);
                    }
                }

                return trafficFrameList;
            }
        }
        #endregion

        #region IFlexRayConnectorParameter Members
        public void AddFrame(IFlexRayFrame frame)
        {
            AddChild(frame);
        }

        public void RemoveFrame(IFlexRayFrame frame)
        {
            RemoveChild(frame);
        }
        #endregion
    }

    public class ImporterFlexRayFrame :
            ImporterObject,
            IFlexRayFrameImporter
    {
        /// <summary>
        /// Cache for SignalList, filled on its first read and never refreshed afterwards. Signals
        /// added or removed through AddSignal or RemoveSignal after that read do not show up in it.
        /// </summary>
        private List<ImporterFlexRaySignal> signalList;

        public List<ImporterFlexRaySignal> SignalList
        {
            get
            {
                if (signalList == null)
                {
                    signalList = new List<ImporterFlexRaySignal>();
                    IParamObjectList paramObjectList = GetChildListWithType(typeof(ImporterFlexRaySignal), true);
                    foreach (IParamObject paramObject in paramObjectList)
                    {
                        signalList.Add(paramObject as ImporterFlexRaySignal);
                    }
                }

                return signalList;
            }
        }
        public uint FrameID { get; set; }
        public ushort Length { get; set; }
        public string Sender { get; set; }
        public FlexRayFrameType FrameType { get; set; }
        public byte BaseCycle { get; set; }
        public byte CycleRepetition { get; set; }
        public double RefreshTime { get; set; }
        public bool IsMultiCycleFrame { get; set; }
        public void AddPdu(IPdu pdu) => AddChild(pdu);
        public void RemovePdu(IPdu pdu) => RemoveChild(pdu);

        /// <summary>
        /// Detaches the signal from this frame before attaching it to the destination. Neither
        /// frame's cached SignalList is updated by this.
        /// </summary>
        public void MoveSignalToFrame(IFlexRaySignal flexRaySignal, IFlexRayFrame destinationFrame)
        {
            RemoveSignal(flexRaySignal);
            destinationFrame.AddSignal(flexRaySignal);
        }

        public FlexRayChannelRef ChannelRef { get; set; }
        #region IFlexRayConnectorParameter Members
        public void AddSignal(IFlexRaySignal signal)
        {
            AddChild(signal);
        }

        public void RemoveSignal(IFlexRaySignal signal)
        {
            RemoveChild(signal);
        }
        #endregion

        #region Fibex export
        public string Comment { get; set; }
        #endregion

        public bool Cyclic { get; set; }
    }

    public class ImporterFlexRaySignal : ImporterSignal, IFlexRaySignal
    {
        /// <summary>
        /// Fallback returned by FrameId only when the signal has no ImporterFlexRayFrame parent;
        /// nothing in this class assigns it.
        /// </summary>
        protected uint frameId;

        /// <summary>
        /// Runs once, guarded by the flag. It sets the byte limit and takes the length from the
        /// parent frame before the base preparation, which then works with those values. The signal
        /// must sit under an ImporterFlexRayFrame here, because importerFrame is used without a
        /// null check.
        /// </summary>
        protected override void PrepareForInterpreter()
        {
            if (isPreparedForInterpreter)
                return;

            // from SignalBase
            maxByteCount = 254;

            // handled in PrepareForInterpreter from SignalBase
            ImporterFlexRayFrame importerFrame = GetParent() as ImporterFlexRayFrame;
            length = importerFrame.Length;

            base.PrepareForInterpreter();
        }

        /// <summary>
        /// Signal name, followed by "/" and the frame name when a parent frame exists; for example,
        /// signal "Speed" in frame "F1" gives "Speed/F1".
        /// </summary>
        public override string Reference
        {
            get
            {
                string reference = Name;
                ImporterFlexRayFrame frame = GetParent() as ImporterFlexRayFrame;
                if (frame != null)
                {
                    reference += "/" + frame.Name;
                }
                return reference;
            }
        }

        public uint FrameId
        {
            get
            {
                ImporterFlexRayFrame frame = GetParent() as ImporterFlexRayFrame;
                if (frame == null)
                {
                    return frameId;
                }

                return frame.FrameID;
            }
        }

        /// <summary>
        /// A parent frame's Cyclic value takes precedence. The setter only stores the local value,
        /// which is read back only when there is no parent frame.
        /// </summary>
        public override bool Cyclic
        {
            get
            {
                ImporterFlexRayFrame frame = Parent as ImporterFlexRayFrame;
                if (frame != null)
                {
                    return frame.Cyclic;
                }

                return cyclic;
            }
            set
            {
                cyclic = value;
            }
        }

        public int UpdateBitPosition { get; set; }
        public MultiplexerType MultiplexerType { get; set; }
        /// <summary>
        /// Multi-cycle entries live in this plain list and are not added as children, unlike data
        /// filters.
        /// </summary>
        public IList<IFlexRaySignalMultiCycle> MultiCycleList { get; } = new List<IFlexRaySignalMultiCycle>();
        public void AddCycle(IFlexRaySignalMultiCycle cycle) => MultiCycleList.Add(cycle);
        public void RemoveCycle(IFlexRaySignalMultiCycle cycle) => MultiCycleList.Remove(cycle);
        public void AddDataFilter(IDataFilter dataFilter) => AddChild(dataFilter);
        public void RemoveDataFilter(IDataFilter dataFilter) => RemoveChild(dataFilter);

        /// <summary>
        /// Builds a new collection of the current data filter children on every read.
        /// </summary>
        public IGenericParamObjectCollection<IDataFilter> DataFilters
        {
            get
            {
                var filters = new GenericImportedParamObjectCollection<IDataFilter>();
                foreach (IDataFilter dataFilter in GetChildListWithType(typeof(IDataFilter), true))
                {
                    filters.Add(dataFilter);
                }
                return filters;
            }
        }
        /// <summary>
        /// Test the update bit or invalidation bit bacl of the channel of the given databuffer.
        /// </summary>
        /// <param name="data">The databyte containing the validation bit</param>
        /// <returns></returns>
        public bool IsValidData(byte[] data)
        {
            // Bit positions of 0 or below mean the signal has no update bit, so bit 0 itself can
            // never serve as one.
            int bit = this.UpdateBitPosition;
            if (bit <= 0)//no update or invalidation bit, always valid
                return true;
            // Example: bit 13 gives bytePos 1, so 2 bytes are copied, and BitArray counts from the
            // low bit of byte 0, so bit 13 is bit 5 of byte 1. data must hold at least bytePos + 1
            // bytes, or Array.Copy throws.
            int bytePos = bit / 8;
            byte[] bytes = new byte[bytePos + 1];
            Array.Copy(data, bytes, bytePos + 1);
            BitArray b = new BitArray(bytes);
            return b.Get(bit);//true if valid
        }
    }
    #endregion

    #region Ecu list
    /// <summary>
    /// Container whose children are the ECUs, added and removed through the parent and child
    /// methods of ImporterObject.
    /// </summary>
    public class ImporterEcuList :
        ImporterObject,
        IEcuList
    {
        #region IEcuList Member
        public void AddEcu(IEcu ecuToAdd)
        {
            AddChild(ecuToAdd);
        }

        public void RemoveEcu(IEcu ecuToRemove)
        {
            RemoveChild(ecuToRemove);
        }
        #endregion
    }

    public class ImporterEcu :
        ImporterObject,
        IEcu
    {
        #region IEcu Members

        public string EcuKey { get; set; }

        public string A2LFile { get; set; }

        public string SourcePath { get; set; }

        public DateTime SourceDate { get; set; }
        /// <summary>
        /// Mapped from DisplayVersion in importer
        /// </summary>
        public string Version { get; set; }
        
        public string Epk { get; set; }
        
        public uint EpkAddress { get; set; }
        
        public string Sgbd { get; set; }
        
        public short EcuType { get; set; }
        #endregion

        #region IEcuTreeHelper Members

        public void AddProtocol(IProtocol protocol)
        {
            base.AddChild(protocol);
        }
        /// <summary>
        /// Queried again from the children on each read, so it always reflects AddProtocol and
        /// RemoveProtocol.
        /// </summary>
        public IParamObjectList Protocols
        {
            get
            {
                return GetChildListWithType(typeof(IProtocol), false);
            }
        }

        public void RemoveProtocol(IProtocol protocol)
        {
            base.RemoveChild(protocol);
        }
        #endregion
    }
    #endregion Ecu list
}
